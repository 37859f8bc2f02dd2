/*
 * Registers the generated Lobby component classes with FairyGUI's object factory. Each call pairs
 * a package resource URL with the C# type to create for it. Once BindAll has run,
 * UIPackage.CreateObject and the building of nested children produce these subclasses instead of
 * plain GComponent instances. That is what lets each class's CreateInstance cast and the typed
 * GetChild casts in ConstructFromXML succeed. BindAll therefore has to run before any Lobby object
 * is created. The calls inside it are independent of one another, so their relative order carries
 * no meaning.
 */
using FairyGUI;

/**This is an automatically generated class by FairyGUI. Please do not modify it.**/

namespace UI.Lobby
{
    /// <summary>
    /// Holds no state; it only groups the static registration call for this package.
    /// </summary>
    public class LobbyBinder
    {
        /// <summary>
        /// Each call reads the class's own URL constant, so the factory keys are exactly the
        /// strings declared in the generated classes. If a URL constant does not match its resource
        /// in the package, that resource is built as a plain component, and casts to the class fail
        /// when it is constructed.
        /// </summary>
        public static void BindAll()
        {
            // Child-only components are registered as well as full frames, because the factory is
            // consulted for every object created from the package, not just the top-level one.
            UIObjectFactory.SetPackageItemExtension(UIDraggerCom.URL, typeof(UIDraggerCom));
            UIObjectFactory.SetPackageItemExtension(UIRwdWheelCom.URL, typeof(UIRwdWheelCom));
            UIObjectFactory.SetPackageItemExtension(UIMoneyBagCom.URL, typeof(UIMoneyBagCom));
            UIObjectFactory.SetPackageItemExtension(UIDraggerChallengeFrame.URL, typeof(UIDraggerChallengeFrame));
            UIObjectFactory.SetPackageItemExtension(UINailPos.URL, typeof(UINailPos));
            UIObjectFactory.SetPackageItemExtension(UIDraggerLuncher.URL, typeof(UIDraggerLuncher));
            UIObjectFactory.SetPackageItemExtension(UINailWheelCom.URL, typeof(UINailWheelCom));
            UIObjectFactory.SetPackageItemExtension(UITrainingFrame.URL, typeof(UITrainingFrame));
            UIObjectFactory.SetPackageItemExtension(UITrainingItem.URL, typeof(UITrainingItem));
            // A type left out of this list still builds from its resource, but as the base
            // FairyGUI class. Any code that casts it to the generated subclass then throws
            // InvalidCastException, and the subclass's child fields are never assigned.
            UIObjectFactory.SetPackageItemExtension(UIAvtCom.URL, typeof(UIAvtCom));
            UIObjectFactory.SetPackageItemExtension(UIAvtDialogPop.URL, typeof(UIAvtDialogPop));
            UIObjectFactory.SetPackageItemExtension(UICustomCoinEftCom.URL, typeof(UICustomCoinEftCom));
            UIObjectFactory.SetPackageItemExtension(UIManualCollectTipsCom.URL, typeof(UIManualCollectTipsCom));
            UIObjectFactory.SetPackageItemExtension(UIBtnViewAdBig.URL, typeof(UIBtnViewAdBig));
            UIObjectFactory.SetPackageItemExtension(UIGrowthLockCom.URL, typeof(UIGrowthLockCom));
            UIObjectFactory.SetPackageItemExtension(UIGrowthLockBriefCom.URL, typeof(UIGrowthLockBriefCom));
            UIObjectFactory.SetPackageItemExtension(UIItemWrapper.URL, typeof(UIItemWrapper));
            UIObjectFactory.SetPackageItemExtension(UIFlyAdFrame.URL, typeof(UIFlyAdFrame));
            UIObjectFactory.SetPackageItemExtension(UIAdCoinOutEftCom.URL, typeof(UIAdCoinOutEftCom));
            UIObjectFactory.SetPackageItemExtension(UIOpenUpEftCom.URL, typeof(UIOpenUpEftCom));
            UIObjectFactory.SetPackageItemExtension(UIAd4LvUpFrame.URL, typeof(UIAd4LvUpFrame));
            // Types registered next to each other, such as this run up to UIFoodLuncherBg, are
            // still separate entries. Registering a frame does not register the item types it
            // contains; each needs its own line.
            UIObjectFactory.SetPackageItemExtension(UIOfflineRewardFrame.URL, typeof(UIOfflineRewardFrame));
            UIObjectFactory.SetPackageItemExtension(UIFeedChallengeFrame.URL, typeof(UIFeedChallengeFrame));
            UIObjectFactory.SetPackageItemExtension(UIFoodItem.URL, typeof(UIFoodItem));
            UIObjectFactory.SetPackageItemExtension(UIDinerItem.URL, typeof(UIDinerItem));
            UIObjectFactory.SetPackageItemExtension(UIFoodLuncher.URL, typeof(UIFoodLuncher));
            UIObjectFactory.SetPackageItemExtension(UIFeedChallengeRwdFrame.URL, typeof(UIFeedChallengeRwdFrame));
            UIObjectFactory.SetPackageItemExtension(UIDinerFatCom.URL, typeof(UIDinerFatCom));
            UIObjectFactory.SetPackageItemExtension(UIDinerBalenceGoldCom.URL, typeof(UIDinerBalenceGoldCom));
            UIObjectFactory.SetPackageItemExtension(UIFoodLuncherBg.URL, typeof(UIFoodLuncherBg));
            UIObjectFactory.SetPackageItemExtension(UICityItem.URL, typeof(UICityItem));
            UIObjectFactory.SetPackageItemExtension(UICityTipPop.URL, typeof(UICityTipPop));
            UIObjectFactory.SetPackageItemExtension(UIFirmItem.URL, typeof(UIFirmItem));
            UIObjectFactory.SetPackageItemExtension(UICityMapFrame.URL, typeof(UICityMapFrame));
            UIObjectFactory.SetPackageItemExtension(UIDiamondCom.URL, typeof(UIDiamondCom));
            UIObjectFactory.SetPackageItemExtension(UIAd2DiamondCom.URL, typeof(UIAd2DiamondCom));
            UIObjectFactory.SetPackageItemExtension(UIExpendFrame.URL, typeof(UIExpendFrame));
            UIObjectFactory.SetPackageItemExtension(UIBtnCostDiamond.URL, typeof(UIBtnCostDiamond));
            UIObjectFactory.SetPackageItemExtension(UICityExpendBar.URL, typeof(UICityExpendBar));
            UIObjectFactory.SetPackageItemExtension(UICityIcon.URL, typeof(UICityIcon));
            UIObjectFactory.SetPackageItemExtension(UICityFirmSlot.URL, typeof(UICityFirmSlot));
            UIObjectFactory.SetPackageItemExtension(UIFirmOpFrame.URL, typeof(UIFirmOpFrame));
            UIObjectFactory.SetPackageItemExtension(UICollectEffectInGrowth.URL, typeof(UICollectEffectInGrowth));
            UIObjectFactory.SetPackageItemExtension(UIHireTips.URL, typeof(UIHireTips));
            UIObjectFactory.SetPackageItemExtension(UILight.URL, typeof(UILight));
            UIObjectFactory.SetPackageItemExtension(UIAdFlyClusterAskFrame.URL, typeof(UIAdFlyClusterAskFrame));
            UIObjectFactory.SetPackageItemExtension(UIAdFlyClusterRwdFrame.URL, typeof(UIAdFlyClusterRwdFrame));
            UIObjectFactory.SetPackageItemExtension(UIBtnCluster.URL, typeof(UIBtnCluster));
            UIObjectFactory.SetPackageItemExtension(UIBtnViewAd.URL, typeof(UIBtnViewAd));
            UIObjectFactory.SetPackageItemExtension(UIBtnViewAdSml.URL, typeof(UIBtnViewAdSml));
            UIObjectFactory.SetPackageItemExtension(UIBtnBuyPicture.URL, typeof(UIBtnBuyPicture));
            // UIAchieveHeadItem must stay registered for the achievement head list.
            // UIAchieveGlobalCom's renderer converts each list item with as, so an unregistered
            // item would arrive as null.
            UIObjectFactory.SetPackageItemExtension(UIAchieveHeadItem.URL, typeof(UIAchieveHeadItem));
            UIObjectFactory.SetPackageItemExtension(UIAchieveStageFrame.URL, typeof(UIAchieveStageFrame));
            UIObjectFactory.SetPackageItemExtension(UIAchieveStageItem.URL, typeof(UIAchieveStageItem));
            UIObjectFactory.SetPackageItemExtension(UIPictureScreenProbe.URL, typeof(UIPictureScreenProbe));
            UIObjectFactory.SetPackageItemExtension(UILVup.URL, typeof(UILVup));
            UIObjectFactory.SetPackageItemExtension(UIAd4SupervisorUpFrame.URL, typeof(UIAd4SupervisorUpFrame));
            UIObjectFactory.SetPackageItemExtension(UISupervisorUnlockTipFrame.URL, typeof(UISupervisorUnlockTipFrame));
            UIObjectFactory.SetPackageItemExtension(UIAvtNameImg.URL, typeof(UIAvtNameImg));
            UIObjectFactory.SetPackageItemExtension(UIIPOFrame.URL, typeof(UIIPOFrame));
            UIObjectFactory.SetPackageItemExtension(UIIpoUnlockCom.URL, typeof(UIIpoUnlockCom));
            UIObjectFactory.SetPackageItemExtension(UIIPOAskFrame.URL, typeof(UIIPOAskFrame));
            UIObjectFactory.SetPackageItemExtension(UIgushou.URL, typeof(UIgushou));
            UIObjectFactory.SetPackageItemExtension(UIAdMultiRwdAskFrame.URL, typeof(UIAdMultiRwdAskFrame));
            UIObjectFactory.SetPackageItemExtension(UIBtnViewAdNoIcon.URL, typeof(UIBtnViewAdNoIcon));
            UIObjectFactory.SetPackageItemExtension(UIGrowthItem.URL, typeof(UIGrowthItem));
            UIObjectFactory.SetPackageItemExtension(UIGrowthLstCom.URL, typeof(UIGrowthLstCom));
            UIObjectFactory.SetPackageItemExtension(UIGrowthClock.URL, typeof(UIGrowthClock));
            UIObjectFactory.SetPackageItemExtension(UIIncomeBar.URL, typeof(UIIncomeBar));
            UIObjectFactory.SetPackageItemExtension(UIDevourerLevelCom.URL, typeof(UIDevourerLevelCom));
            UIObjectFactory.SetPackageItemExtension(UIBtnLvUpCntChoise.URL, typeof(UIBtnLvUpCntChoise));
            UIObjectFactory.SetPackageItemExtension(UIMainBottomBar.URL, typeof(UIMainBottomBar));
            UIObjectFactory.SetPackageItemExtension(UIBtnMainBottom.URL, typeof(UIBtnMainBottom));
            UIObjectFactory.SetPackageItemExtension(UIIPOReputationGrowEft.URL, typeof(UIIPOReputationGrowEft));
            UIObjectFactory.SetPackageItemExtension(UISettingFrame.URL, typeof(UISettingFrame));
            UIObjectFactory.SetPackageItemExtension(UIUpdateInfoDecCom.URL, typeof(UIUpdateInfoDecCom));
            UIObjectFactory.SetPackageItemExtension(UITextScrollBar.URL, typeof(UITextScrollBar));
            UIObjectFactory.SetPackageItemExtension(UIBtnAdFree.URL, typeof(UIBtnAdFree));
            UIObjectFactory.SetPackageItemExtension(UIBtnBuyItem.URL, typeof(UIBtnBuyItem));
            UIObjectFactory.SetPackageItemExtension(UIRateUsFrame.URL, typeof(UIRateUsFrame));
            UIObjectFactory.SetPackageItemExtension(UIRateUsStar.URL, typeof(UIRateUsStar));
            UIObjectFactory.SetPackageItemExtension(UIMainFrame.URL, typeof(UIMainFrame));
            UIObjectFactory.SetPackageItemExtension(UIPrefabEffectWrapper.URL, typeof(UIPrefabEffectWrapper));
            UIObjectFactory.SetPackageItemExtension(UIAd4UnlockSupervisorFrame.URL, typeof(UIAd4UnlockSupervisorFrame));
            UIObjectFactory.SetPackageItemExtension(UIBtnVipUnlock.URL, typeof(UIBtnVipUnlock));
            UIObjectFactory.SetPackageItemExtension(UIAutoUpdateFrame.URL, typeof(UIAutoUpdateFrame));
            // UIAchieveFrame, UIAchieveGlobalCom, UIAchieveLvLbl, UIAchieveHeadItem and
            // UIAchieveHeadIcon form a nesting chain. The frame casts its comGlobalAchieve child,
            // the global component casts lblCurLv and its list items, and each head item casts
            // comHead. Every link must stay registered, because a missing one breaks the cast in
            // its parent's ConstructFromXML even when the outer frame is registered.
            UIObjectFactory.SetPackageItemExtension(UIAchieveFrame.URL, typeof(UIAchieveFrame));
            UIObjectFactory.SetPackageItemExtension(UIAchieveItem.URL, typeof(UIAchieveItem));
            UIObjectFactory.SetPackageItemExtension(UIAchieveLvLbl.URL, typeof(UIAchieveLvLbl));
            UIObjectFactory.SetPackageItemExtension(UIAchieveGlobalCom.URL, typeof(UIAchieveGlobalCom));
            UIObjectFactory.SetPackageItemExtension(UIAchieveHeadIcon.URL, typeof(UIAchieveHeadIcon));
            UIObjectFactory.SetPackageItemExtension(UIFirmEftIcon.URL, typeof(UIFirmEftIcon));
            UIObjectFactory.SetPackageItemExtension(UICityUnlockTipsFrame.URL, typeof(UICityUnlockTipsFrame));
            UIObjectFactory.SetPackageItemExtension(UIExtractFirmFrame.URL, typeof(UIExtractFirmFrame));
            UIObjectFactory.SetPackageItemExtension(UIBtnLvUp.URL, typeof(UIBtnLvUp));
            UIObjectFactory.SetPackageItemExtension(UIRedTipsCom.URL, typeof(UIRedTipsCom));
            UIObjectFactory.SetPackageItemExtension(UIGuideAdClusterCom.URL, typeof(UIGuideAdClusterCom));
            UIObjectFactory.SetPackageItemExtension(UISweepFinger.URL, typeof(UISweepFinger));
            UIObjectFactory.SetPackageItemExtension(UISceneBgCom.URL, typeof(UISceneBgCom));
            UIObjectFactory.SetPackageItemExtension(UIAchieveTipsPop.URL, typeof(UIAchieveTipsPop));
            UIObjectFactory.SetPackageItemExtension(UIDraggerAdCom.URL, typeof(UIDraggerAdCom));
            UIObjectFactory.SetPackageItemExtension(UIDraggerItemCom.URL, typeof(UIDraggerItemCom));
            UIObjectFactory.SetPackageItemExtension(UIAchievePgPop.URL, typeof(UIAchievePgPop));
            UIObjectFactory.SetPackageItemExtension(UIGuideTipCom.URL, typeof(UIGuideTipCom));
            // UIPrestigeCom and the three numbered prestige classes each carry their own URL
            // constant, so each needs its own registration; one does not cover the others.
            UIObjectFactory.SetPackageItemExtension(UIPrestigeCom.URL, typeof(UIPrestigeCom));
            UIObjectFactory.SetPackageItemExtension(UIPrestigeLv1Com.URL, typeof(UIPrestigeLv1Com));
            UIObjectFactory.SetPackageItemExtension(UIPrestigeLv2Com.URL, typeof(UIPrestigeLv2Com));
            UIObjectFactory.SetPackageItemExtension(UIPrestigeLv3Com.URL, typeof(UIPrestigeLv3Com));
            UIObjectFactory.SetPackageItemExtension(UIRoleCom.URL, typeof(UIRoleCom));
            UIObjectFactory.SetPackageItemExtension(UIIPOReputationRunEft.URL, typeof(UIIPOReputationRunEft));
            UIObjectFactory.SetPackageItemExtension(UIIpoDecCom.URL, typeof(UIIpoDecCom));
            UIObjectFactory.SetPackageItemExtension(UIIpoUnlockItem.URL, typeof(UIIpoUnlockItem));
            UIObjectFactory.SetPackageItemExtension(UIPrestigeLvUpTipsCom.URL, typeof(UIPrestigeLvUpTipsCom));
            UIObjectFactory.SetPackageItemExtension(UIIpoBoardCom.URL, typeof(UIIpoBoardCom));
            UIObjectFactory.SetPackageItemExtension(UIQuizOptionItem.URL, typeof(UIQuizOptionItem));
            UIObjectFactory.SetPackageItemExtension(UIQuizBoardCom.URL, typeof(UIQuizBoardCom));
            UIObjectFactory.SetPackageItemExtension(UIQuizGoingFrame.URL, typeof(UIQuizGoingFrame));
            UIObjectFactory.SetPackageItemExtension(UIQuizRwdFrame.URL, typeof(UIQuizRwdFrame));
            UIObjectFactory.SetPackageItemExtension(UIQuizQuitAskFrame.URL, typeof(UIQuizQuitAskFrame));
            UIObjectFactory.SetPackageItemExtension(UIQuizCoolDownFrame.URL, typeof(UIQuizCoolDownFrame));
            UIObjectFactory.SetPackageItemExtension(UIBtnQuiz.URL, typeof(UIBtnQuiz));
            UIObjectFactory.SetPackageItemExtension(UIAdFlyClusterFrame.URL, typeof(UIAdFlyClusterFrame));
            UIObjectFactory.SetPackageItemExtension(UIAdWingman.URL, typeof(UIAdWingman));
            UIObjectFactory.SetPackageItemExtension(UIDegEaseD_popup.URL, typeof(UIDegEaseD_popup));
            UIObjectFactory.SetPackageItemExtension(UIFlyClusterCfgFrame.URL, typeof(UIFlyClusterCfgFrame));
            UIObjectFactory.SetPackageItemExtension(UISeaFrame.URL, typeof(UISeaFrame));
            UIObjectFactory.SetPackageItemExtension(UIFishBoat.URL, typeof(UIFishBoat));
            UIObjectFactory.SetPackageItemExtension(UIFishingNet.URL, typeof(UIFishingNet));
            // UIShrimpItems, UIShrimpItem and, further down, UIShrimpItemsNew are distinct types
            // with distinct URL constants. Each is looked up separately by the factory.
            UIObjectFactory.SetPackageItemExtension(UIShrimpItems.URL, typeof(UIShrimpItems));
            UIObjectFactory.SetPackageItemExtension(UIShrimpItem.URL, typeof(UIShrimpItem));
            UIObjectFactory.SetPackageItemExtension(UIShrimpInBoart.URL, typeof(UIShrimpInBoart));
            UIObjectFactory.SetPackageItemExtension(UIFishingLayer.URL, typeof(UIFishingLayer));
            UIObjectFactory.SetPackageItemExtension(UIAdDiamondOutEftCom.URL, typeof(UIAdDiamondOutEftCom));
            UIObjectFactory.SetPackageItemExtension(UIBoatOpFrame.URL, typeof(UIBoatOpFrame));
            UIObjectFactory.SetPackageItemExtension(UIFishMan.URL, typeof(UIFishMan));
            UIObjectFactory.SetPackageItemExtension(UIFishRwdFrame.URL, typeof(UIFishRwdFrame));
            UIObjectFactory.SetPackageItemExtension(UIFishManRescuedCom.URL, typeof(UIFishManRescuedCom));
            UIObjectFactory.SetPackageItemExtension(UIFishVideoBoxCom.URL, typeof(UIFishVideoBoxCom));
            UIObjectFactory.SetPackageItemExtension(UIShrimpTrapCom.URL, typeof(UIShrimpTrapCom));
            UIObjectFactory.SetPackageItemExtension(UIShrimpInTrapCom.URL, typeof(UIShrimpInTrapCom));
            UIObjectFactory.SetPackageItemExtension(UIShrimpItemsNew.URL, typeof(UIShrimpItemsNew));
            UIObjectFactory.SetPackageItemExtension(UIFishBuoyItemCom.URL, typeof(UIFishBuoyItemCom));
            UIObjectFactory.SetPackageItemExtension(UIAdIcon.URL, typeof(UIAdIcon));
            UIObjectFactory.SetPackageItemExtension(UIIPOSaleEft.URL, typeof(UIIPOSaleEft));
            UIObjectFactory.SetPackageItemExtension(UIFlyAdHolder.URL, typeof(UIFlyAdHolder));
            UIObjectFactory.SetPackageItemExtension(UIBtnAdMultiRate.URL, typeof(UIBtnAdMultiRate));
            UIObjectFactory.SetPackageItemExtension(UIAdProfitAskFrame.URL, typeof(UIAdProfitAskFrame));
            UIObjectFactory.SetPackageItemExtension(UIIncomeQuickEft.URL, typeof(UIIncomeQuickEft));
            UIObjectFactory.SetPackageItemExtension(UIAdvicePop.URL, typeof(UIAdvicePop));
            UIObjectFactory.SetPackageItemExtension(UIBtnAdToUnlock.URL, typeof(UIBtnAdToUnlock));
            UIObjectFactory.SetPackageItemExtension(UIIpoUnlockCityCom.URL, typeof(UIIpoUnlockCityCom));
            UIObjectFactory.SetPackageItemExtension(UICityIconInIpo.URL, typeof(UICityIconInIpo));
            UIObjectFactory.SetPackageItemExtension(UIRecyclingAnmCom.URL, typeof(UIRecyclingAnmCom));
            UIObjectFactory.SetPackageItemExtension(UITricycle.URL, typeof(UITricycle));
            UIObjectFactory.SetPackageItemExtension(UIAd4LvUpEft.URL, typeof(UIAd4LvUpEft));
            UIObjectFactory.SetPackageItemExtension(UItianshi.URL, typeof(UItianshi));
            UIObjectFactory.SetPackageItemExtension(UIBtnSet.URL, typeof(UIBtnSet));
            UIObjectFactory.SetPackageItemExtension(UIInstallSlider.URL, typeof(UIInstallSlider));
            UIObjectFactory.SetPackageItemExtension(UIGuideContext.URL, typeof(UIGuideContext));
            UIObjectFactory.SetPackageItemExtension(UIGuideArrow.URL, typeof(UIGuideArrow));
            UIObjectFactory.SetPackageItemExtension(UIGuidePopCom.URL, typeof(UIGuidePopCom));
            UIObjectFactory.SetPackageItemExtension(UIFullGuideFrame.URL, typeof(UIFullGuideFrame));
            UIObjectFactory.SetPackageItemExtension(UIGuideDialogCom.URL, typeof(UIGuideDialogCom));
            UIObjectFactory.SetPackageItemExtension(UIPirateSeaFrame.URL, typeof(UIPirateSeaFrame));
            UIObjectFactory.SetPackageItemExtension(UIPirateBoat.URL, typeof(UIPirateBoat));
            UIObjectFactory.SetPackageItemExtension(UIPirateMan.URL, typeof(UIPirateMan));
            UIObjectFactory.SetPackageItemExtension(UIBongFishingLayer.URL, typeof(UIBongFishingLayer));
            UIObjectFactory.SetPackageItemExtension(UIFishItem.URL, typeof(UIFishItem));
            UIObjectFactory.SetPackageItemExtension(UIFishLuncher.URL, typeof(UIFishLuncher));
            UIObjectFactory.SetPackageItemExtension(UIFishBullet.URL, typeof(UIFishBullet));
            UIObjectFactory.SetPackageItemExtension(UIFishBomb.URL, typeof(UIFishBomb));
            UIObjectFactory.SetPackageItemExtension(UIPirateBoatOpFrame.URL, typeof(UIPirateBoatOpFrame));
            UIObjectFactory.SetPackageItemExtension(UITntItemCom.URL, typeof(UITntItemCom));
            UIObjectFactory.SetPackageItemExtension(UICoinBlock.URL, typeof(UICoinBlock));
            UIObjectFactory.SetPackageItemExtension(UIPirateTreasureBlock.URL, typeof(UIPirateTreasureBlock));
            UIObjectFactory.SetPackageItemExtension(UIPirateSeaWorld.URL, typeof(UIPirateSeaWorld));
            UIObjectFactory.SetPackageItemExtension(UIBombFishCfgFrame.URL, typeof(UIBombFishCfgFrame));
            UIObjectFactory.SetPackageItemExtension(UIBombExplosionCom.URL, typeof(UIBombExplosionCom));
            UIObjectFactory.SetPackageItemExtension(UIBagDropCom.URL, typeof(UIBagDropCom));
            // This is the last entry. Position in the method does not matter, so a new Lobby class
            // can be registered anywhere here with a call of the same form, as long as it runs
            // before its resource is created.
            UIObjectFactory.SetPackageItemExtension(UIPrisonRwdCom.URL, typeof(UIPrisonRwdCom));
        }
    }
}
