using UnityEngine;

/// <summary>
/// Lives in the Lobby scene and hands its per-frame Update to whoever polls input every frame.
/// </summary>
public class GameInit : MonoBehaviour
{
    public static GameInit inst { get; private set; }

    public event DelegateDef.calleeVoid calleeMonoUpdate;

    void Awake()
    {
        inst = this;
    }

    void Update()
    {
        calleeMonoUpdate?.Invoke();
    }

    void OnDestroy()
    {
        if (inst == this)
        {
            inst = null;
        }
    }
}
