/*
 * Keeps a bomb count for the Lobby TntItemCom and shows it in lblCnt as "X" followed by the
 * number. Construction sets the static inst and a starting count of 5. AppendBomb adds to the
 * count. UseBombOnce takes one away, but only while the count is above zero. Every change redraws
 * the label.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt TntItemCom
/// </summary>
namespace UI.Lobby
{
	public class UITntItemCom : FairyGUI.GComponent
    {
        public FairyGUI.GTextField lblCnt;
        public const string URL = "ui://q9n2033exemodo1f";

        public static UITntItemCom CreateInstance()
        {
            return (UITntItemCom)FairyGUI.UIPackage.CreateObject("Lobby", "TntItemCom");
        }

        public UITntItemCom()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            lblCnt = (FairyGUI.GTextField)this.GetChild("lblCnt");
        }

        public static UITntItemCom inst { get; private set; }
        public int cntBomb { get; private set; }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            inst = this;
            // Each construction resets the count to 5, so the label first reads "X5".
            cntBomb = 5;
            updateCnt();
        }

        public override void Dispose()
        {
            inst = null;
            base.Dispose();
        }

        public void AppendBomb(int cnt)
        {
            // cnt is added as given, so a negative value lowers the count.
            cntBomb += cnt;
            updateCnt();
        }

        public void UseBombOnce()
        {
            if (cntBomb > 0)
            {
                cntBomb -= 1;
            }
            // The label is redrawn even when the count was already 0.
            updateCnt();
        }

        private void updateCnt()
        {
            lblCnt.text = "X" + cntBomb;
        }
    }
}
