using UnityEngine;

/// <summary>
/// Lives in the Lobby scene and hosts the coroutines of classes that are not MonoBehaviours.
/// </summary>
public class Core : MonoBehaviour
{
    public static Core inst { get; private set; }

    void Awake()
    {
        inst = this;
    }

    void OnDestroy()
    {
        if (inst == this)
        {
            inst = null;
        }
    }
}
