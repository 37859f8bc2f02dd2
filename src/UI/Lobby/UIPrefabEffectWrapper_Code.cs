/*
 * Plays a prefab effect inside the component. Play stops any current effect and stores the path or
 * prefab, duration, reference size and callback. Show then instantiates the prefab, scales it and
 * hosts it in gpHolder through a GoWrapper. It also schedules OnPlayEnd after the duration through
 * TimeManager. When that fires, the effect is stopped if autoRemove is set, and the completion
 * callback runs.
 */
using System.Collections.Generic;
using DelegateDef;
using UnityEngine;
using UnityEngine.SceneManagement;
using FairyGUI;

namespace UI.Lobby
{
    public partial class UIPrefabEffectWrapper
    {
        private string _strPath;
        private float _durSec;
        private calleeVoid calleeComplete;

        GameObject _objPrefab = null;

        const float fixRatio = 100f; // 特效的缩放比例

        private void Show()
        {
            visible = true;

            InitEffectPrefab();
            gpHolder.visible = true; // 需要一个目标物

            _instPrefab = GameObject.Instantiate(_objPrefab);
            // A zero reference size gives a uniform scale of 100. Otherwise x and y stretch to the
            // component size: width 200 with standSize.x 100 gives 200 / 100 * 100 = 200 on x,
            // while z stays 100.
            if (_sizeStand == Vector2.zero)
                _instPrefab.transform.localScale = new Vector3(fixRatio, fixRatio, fixRatio);
            else
            {
                _instPrefab.transform.localScale = new Vector3(width / _sizeStand.x * fixRatio, height / _sizeStand.y * fixRatio, fixRatio);
            }
            // Both Play overloads call Stop, which nulls _wrapper before Show runs, so each play
            // builds a fresh GoWrapper.
            if (_wrapper == null)
            {
                _wrapper = new GoWrapper(_instPrefab);
                gpHolder.SetNativeObject(_wrapper);
            }

            TimeManager.Add(_durSec, OnPlayEnd, false);
        }

        // 回调通知
        private void OnPlayEnd()
        {
            // With autoRemove false, the effect stays on screen after the timer and only the
            // callback runs.
            if(_autoRemove)
                Stop();

            if (calleeComplete != null)
                calleeComplete();
        }

        private void InitEffectPrefab()
        {
            if (_objPrefab != null)
                return;

            // Resources.Load returns null when nothing exists at the path.
            _objPrefab = Resources.Load<GameObject>(_strPath);
        }

        private void Stop(bool hide = true)
        {
            if (_wrapper != null)
            {
                _wrapper.Dispose();
                _wrapper = null;
            }

            // Dispose passes hide as false, so teardown leaves visibility unchanged.
            if (!isDisposed && hide)
                visible = false;
        }

        public override void Dispose()
        {
            Stop(false);

            _objPrefab = null;

            // Removes the OnPlayEnd timer that Show scheduled.
            TimeManager.Remove(OnPlayEnd);

            base.Dispose();
        }

        private GameObject _instPrefab;
        private Vector2 _sizeStand;
        private bool _autoRemove = false;
        private GoWrapper _wrapper;

        public void Play(string strPrefabPath, calleeVoid calleEnd, float durSec, Vector2 standSize, bool autoRemove = true)
        {
            Stop();

            _strPath = strPrefabPath;
            // Cleared so that Show loads the prefab of this path, not one kept from an earlier Play.
            _objPrefab = null;
            _durSec = durSec;
            _sizeStand = standSize;
            calleeComplete = calleEnd;
            _autoRemove = autoRemove;

            Show();    
        }

        public void Play(GameObject objPrefab, calleeVoid calleEnd, float durSec, Vector2 standSize, bool autoRemove=true)
        {
            Stop();

            _objPrefab = objPrefab;
            _durSec = durSec;
            _sizeStand = standSize;
            calleeComplete = calleEnd;
            _autoRemove = autoRemove;

            Show();
        }

        /* 更简洁的 操作钩子 */
        public GameObject FetchNativeObject()
        {
            // Returns the latest instance made by Show, or null before the first play.
            return _instPrefab;
        }
    }
}
