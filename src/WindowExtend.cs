using FairyGUI;

/// <summary>
/// Base of every game window. OnInit builds contentPane from the package component registered for
/// windowId and fits it to the screen; the fade settings drive the show and close animations.
/// </summary>
public abstract class WindowExtend : Window
{
    private static int _nextUuid = 1;

    public readonly int uuid = _nextUuid++;
    public WindowId windowId;

    public FitScreen fitType = FitScreen.None;
    public bool useModal;
    public float modalAlpha = 0.6f;
    public bool closeWhenClickModal;
    public bool closeWhenEscape;

    public FadeInType fadeInType = FadeInType.None;
    public EaseType fadeInEase = EaseType.QuadOut;
    public float fadeInDuration = 0.3f;
    public FadeOutType fadeOutType = FadeOutType.None;
    public EaseType fadeOutEase = EaseType.QuadIn;
    public float fadeOutDuration = 0.3f;

    private bool _closing;

    /// <summary>
    /// True from Close until the fade-out ends; an Open meanwhile builds a new window.
    /// </summary>
    public bool isClosing
    {
        get { return _closing; }
    }

    protected override void OnInit()
    {
        base.OnInit();
        var info = WinTool.FetchInfo(windowId);
        contentPane = UIPackage.CreateObject(info.pkg, info.res).asCom;
        modal = modal || useModal;
        if (fitType == FitScreen.FullScreen)
        {
            MakeFullScreen();
            contentPane.SetSize(width, height);
        }
        else if (fitType == FitScreen.Center)
        {
            SetSize(contentPane.width, contentPane.height);
            Center();
        }
    }

    protected override void DoShowAnimation()
    {
        if (modal)
        {
            GRoot.inst.modalLayer.alpha = modalAlpha;
        }
        GTweener tweener = null;
        switch (fadeInType)
        {
            case FadeInType.ScaleIn:
                SetScale(0.8f, 0.8f);
                tweener = TweenScale(UnityEngine.Vector2.one, fadeInDuration);
                break;
            case FadeInType.DownIn:
                var to = xy;
                SetXY(x, -height);
                tweener = TweenMove(to, fadeInDuration);
                break;
        }
        if (tweener == null)
        {
            OnShown();
            return;
        }
        tweener.SetEase(fadeInEase).OnComplete(OnShown);
    }

    /// <summary>
    /// Re-shows an instance that WindowManager kept, hidden or still open, for another Open.
    /// </summary>
    public virtual void ReShow(params object[] values)
    {
        if (!isShowing)
        {
            Show();
        }
        BringToFront();
    }

    /// <summary>
    /// Plays the fade-out, then hides, unregisters and disposes the window. Calling it again while
    /// closing does nothing.
    /// </summary>
    public void Close()
    {
        if (_closing || isDisposed)
        {
            return;
        }
        _closing = true;
        touchable = false;
        GTweener tweener = null;
        if (isShowing)
        {
            switch (fadeOutType)
            {
                case FadeOutType.ScaleOut:
                    tweener = TweenScale(new UnityEngine.Vector2(0.8f, 0.8f), fadeOutDuration);
                    break;
                case FadeOutType.DownOut:
                    tweener = TweenMove(new UnityEngine.Vector2(x, GRoot.inst.height), fadeOutDuration);
                    break;
                case FadeOutType.AlphaOut:
                    tweener = TweenFade(0, fadeOutDuration);
                    break;
            }
        }
        if (tweener == null)
        {
            OnCloseEnd();
            return;
        }
        tweener.SetEase(fadeOutEase).OnComplete(OnCloseEnd);
    }

    private void OnCloseEnd()
    {
        if (isDisposed)
        {
            return;
        }
        WindowManager.OnClosed(this);
        HideImmediately();
        Dispose();
    }

    public override void Dispose()
    {
        WindowManager.OnClosed(this);
        base.Dispose();
    }
}
