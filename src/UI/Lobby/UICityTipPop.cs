/*
 * A popup above a city on the map. With no CityInst it shows the unlock value and state 0, and it
 * is visible only if ExpendModel says the unlock popup is needed. With a city it is always
 * visible. Its state page then encodes which firm slots are filled, and each head icon's ctrlType
 * shows that slot's firm id.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
	public class UICityTipPop : GComponent
    {

		public Controller ctrlState;
		public GTextField lblUnlockValue;
		public UIAchieveHeadIcon firmFree;
		public UIAchieveHeadIcon firmAd;
		public const string URL = "ui://q9n2033efp4vdnx7";

		public static UICityTipPop CreateInstance()
		{
			return (UICityTipPop)UIPackage.CreateObject("Lobby", "CityTipPop");
		}
		
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			ctrlState = GetController("ctrlState");
			lblUnlockValue = (GTextField)GetChild("lblUnlockValue");
			firmFree = (UIAchieveHeadIcon)GetChild("firmFree");
			firmAd = (UIAchieveHeadIcon)GetChild("firmAd");
		}
		
		public void UpdateInfo(CITY_TYPE type)
		{
			// Looks up the city and defers to the two-argument overload.
			CityInst city = ExpendModel.instHack.FetchCityInst(type);
            UpdateInfo(city, type);
		}

        public void UpdateInfo(CityInst city,CITY_TYPE type)
        {
            if (city == null)
            {
                visible = ExpendModel.instHack.NeedShowUnlockPop(type);
                lblUnlockValue.text = StringUtil.Format(GameText.TIPS_116, BigNumberUtil.Int2Str(CityInfoSet.FetchUnlockValue(type), false, 5));
                ctrlState.selectedIndex = 0;
                return;
            }

            visible = true;
            // State starts at 1 and adds 1 for a free firm and 2 for an ad firm. No firms gives 1,
            // free only gives 2, ad only gives 3 and both give 4.
            int state = 1;
            if (city.firmFree > 0)
            {
                // The firm id is used directly as the head icon's page index.
                firmFree.ctrlType.selectedIndex = city.firmFree;
                state += 1;
            }

            if (city.firmAd > 0)
            {
                firmAd.ctrlType.selectedIndex = city.firmAd;
                state += 2;
            }

            ctrlState.selectedIndex = state;
        }
	}
}
