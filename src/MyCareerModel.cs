/*
 * Single shared instance reached through inst, with a cntLikeNew count that only this class can
 * set; OnAppQuit hands off to OnAutoSave.
 */
using HotFix;

public class MyCareerModel
{
	public int cntLikeNew{ get; private set; }
	
	private bool _cacheInvalid;
	private static readonly MyCareerModel _inst = new MyCareerModel();
	
	static MyCareerModel()
	{
		
	}

	private MyCareerModel()
	{
		
	}
	
	public static MyCareerModel inst
	{
		get
		{
			return _inst;
		}
	}

	public void Init()
	{
		
	}

    public void OnAppQuit()
	{
		OnAutoSave();
    }

    private void OnAutoSave()
    {
    }
}
