using FairyGUI;

/// <summary>
/// Scrolls a list by finger drags: a vertical finger moves the list's vertical scroll position,
/// otherwise the horizontal one.
/// </summary>
public class VListFinger
{
    private GList _list;
    private bool _vertical;
    private SwipeGesture _swiper;

    public void InitGesture(GList list, bool vertical)
    {
        _list = list;
        _vertical = vertical;
        _swiper = new SwipeGesture(list);
        _swiper.onMove.Add(OnMove);
    }

    private void OnMove(EventContext context)
    {
        if (_vertical)
        {
            _list.scrollPane.posY -= _swiper.delta.y;
        }
        else
        {
            _list.scrollPane.posX -= _swiper.delta.x;
        }
    }

    public void Dispose()
    {
        if (_swiper != null)
        {
            _swiper.Dispose();
            _swiper = null;
        }
        _list = null;
    }
}
