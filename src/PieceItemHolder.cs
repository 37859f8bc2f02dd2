/*
 * Grows or shrinks a UI holder's width so it can enter or leave a layout, and slides its first
 * child in from the side. FadeIn and FadeOut tween the shared _size width between 0 and STAND_W
 * while the height stays STAND_H, and they push every step into the RectTransform. FadeOut
 * destroys the object when its tween finishes.
 */
using UnityEngine;
using DG.Tweening;

public class PieceItemHolder : MonoBehaviour
{
    public const float STAND_W = 210f;
    public const float STAND_H = 200f;
    /// <summary>
    /// Kept as a field so the tween getter and setter read and write the same value across frames.
    /// </summary>
    Vector2 _size = new Vector2(STAND_W, STAND_H);
    RectTransform _rt;

    void Awake()
    {
        _rt = GetComponent<RectTransform>();
        _rt.sizeDelta = _size;
    }

    void OnDestroy()
    {
        _rt = null;
    }

    /// <summary>
    /// 在淡入中，LayoutElement会丢失width自己的设定 改为使用RectTransfom调整尺寸
    /// </summary>
    public void FadeIn()
    {
        _size.x = 0;
        _rt.sizeDelta = _size;

        DOTween.To(() => _size.x,
            value =>
            {
                _size.x = value;
                _rt.sizeDelta = _size;
            },
           STAND_W,
            0.2f
            )
            .SetEase(Ease.Linear);
    }

    public void FadeOut()
    {
        _size.x = STAND_W;
        _rt.sizeDelta = _size;

        DOTween.To(() => _size.x,
            value =>
            {
                _size.x = value;
                _rt.sizeDelta = _size;
            },
           0,
            0.2f
            )
            .SetEase(Ease.Linear)
            .OnComplete(OnFadeOutDestory);
    }

    public void FlyIn(int idx)
    {
        var child = gameObject.transform.GetChild(0);
        // The child starts 20 units to the right and at z -1, then moves back to x 0.
        child.localPosition = new Vector3(20, 0, -1);
        // For idx 2 the child waits 0.2s and moves for 0.5s, so later items start later but travel
        // faster.
        float delay = idx * 0.1f;
        float duration = 0.6f - idx * 0.05f;
        var tweener = child.DOLocalMoveX(0, duration).SetEase(Ease.Linear);
        tweener.SetDelay(delay);
    }

    void OnFadeOutDestory()
    {
        Destroy(gameObject);
    }
}
