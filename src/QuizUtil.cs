/// <summary>
/// Declares a static join-once quiz hook whose body does nothing.
/// </summary>
public class QuizUtil
{
    public static void OnJoinQuizOnce()
    {
    }
}
