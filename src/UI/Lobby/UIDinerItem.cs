/*
 * The diner character panel. InitOutLook builds an NPC model from a prefab and wraps it in
 * gpAnmWrapper. OnHit adds up hit values, widens the model by that total, shows the gained amount
 * and plays the feed transition. rectArea gives the hit area in global coordinates. The static
 * inst holds the most recently constructed instance.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby {
	public class UIDinerItem : GComponent {

        public Controller ctrlState;
		public GGraph gpHitArea;
		public UIDinerFatCom comFat;
		public GGraph gpAnmWrapper;
		public GTextField lblChange;
		public Transition tlFeed;
        public const string URL = "ui://q9n2033efp4vdnwo";

        private Rect _rectArea = Rect.zero;
        /// <summary>
        /// Stays Rect.zero until a position change has set _rectInvalidated. After that, it is
        /// rebuilt from gpHitArea and converted to global coordinates when read.
        /// </summary>
        public Rect rectArea
        {
            get
            {
                if (_rectInvalidated)
                {
                    _rectArea.Set(gpHitArea.x, gpHitArea.y, gpHitArea.width, gpHitArea.height);
                    _rectArea = LocalToGlobal(_rectArea);
                }
                return _rectArea;
            }
        }

        private bool _rectInvalidated = false;

        public static UIDinerItem CreateInstance() {
			return (UIDinerItem)UIPackage.CreateObject("Lobby", "DinerItem");
		}
		
		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);
			
            ctrlState = GetController("ctrlState");
			gpHitArea = (GGraph)GetChild("gpHitArea");
			comFat = (UIDinerFatCom)GetChild("comFat");
			gpAnmWrapper = (GGraph)GetChild("gpAnmWrapper");
			lblChange = (GTextField)GetChild("lblChange");
			tlFeed = GetTransition("tlFeed");
		}
        /// <summary>
        /// Set at construction and cleared after base.Dispose.
        /// </summary>
        public static UIDinerItem inst { get; private set; }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            inst = this;

            onPositionChanged.Add(OnPosChanged);
        }

        public override void Dispose()
        {
            base.Dispose();
            inst = null;
        }

        private void OnPosChanged(EventContext context)
        {
            _rectInvalidated = true;
        }

        /// <summary>
        /// Totals every multiValue since construction; InitOutLook does not reset it.
        /// </summary>
        private int _multiTotal = 0;
        public void OnHit(int multiValue)
        {
            // Hits before InitOutLook has built a model are dropped and not counted.
            if (_instAnm == null)
            {
                return;
            }
            _multiTotal += multiValue;
            _instAnm.GetComponent<Animator>().SetBool("isMoving", false);
            _instAnm.GetComponent<Animator>().SetBool("isMoving", true);
            // Only x grows with the total. For example, hits of 3 and 2 give a total of 5, so the
            // scale is 105, 100, 100.
            _instAnm.transform.localScale = new Vector3(100 + _multiTotal, 100, 100);
            // The label shows twice the single hit, not the total; a hit of 3 reads "+ 6 KG".
            lblChange.text = StringUtil.Format("+ {0} KG", multiValue * 2);

            tlFeed.Play();
        }

        private GameObject _objAnm;
        private GameObject _instAnm;
        private GoWrapper _wrapper;
        public void InitOutLook()
        {
            if(_objAnm == null)
            {
                // The prefab is loaded once per component and reused by later calls.
                _objAnm = Resources.Load<GameObject>("NPC/" + UIAvtCom.ARR_ANM_PREFAB[2]);
            }

            // A model from an earlier call is destroyed, and the wrapper takes the new one.
            Object.Destroy(_instAnm);
            _instAnm = GameObject.Instantiate<GameObject>(_objAnm);
            _instAnm.transform.localScale = new Vector3(100, 100, 100);
            // The wrapper is created once and attached to gpAnmWrapper. Later calls only retarget
            // it to the new model.
            if(_wrapper == null)
            {
                _wrapper = new AnmGoWrapper(_instAnm);
                gpAnmWrapper.SetNativeObject(_wrapper);
            }
            else
            {
                _wrapper.SetWrapTarget(_instAnm, false);
            }
            
            _instAnm.GetComponent<Animator>().SetBool("isMoving",false);

        }

    }
}
