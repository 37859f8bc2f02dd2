/*
 * Registers each Common package component class with FairyGUI's object factory by its item URL, so
 * that creating that item builds the subclass instead of a plain component. It must run before any
 * of these items is created, because every CreateInstance in this package casts the new object to
 * its own class and that cast only succeeds after registration.
 */
using FairyGUI;

namespace UI.Common
{
    public class CommonBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UICoinCom.URL, typeof(UICoinCom));
            UIObjectFactory.SetPackageItemExtension(UIAskFrame.URL, typeof(UIAskFrame));
            UIObjectFactory.SetPackageItemExtension(UIConfirmFrame.URL, typeof(UIConfirmFrame));
            UIObjectFactory.SetPackageItemExtension(UIAdBreakFrame.URL, typeof(UIAdBreakFrame));
            UIObjectFactory.SetPackageItemExtension(UIViewRectCom.URL, typeof(UIViewRectCom));
            UIObjectFactory.SetPackageItemExtension(UILoadingCom.URL, typeof(UILoadingCom));
            UIObjectFactory.SetPackageItemExtension(UIInScreenProbe.URL, typeof(UIInScreenProbe));
            UIObjectFactory.SetPackageItemExtension(UIFlyCoinCom.URL, typeof(UIFlyCoinCom));
            UIObjectFactory.SetPackageItemExtension(UICoinFlyFrame.URL, typeof(UICoinFlyFrame));
            UIObjectFactory.SetPackageItemExtension(UICoinFlyEffect.URL, typeof(UICoinFlyEffect));
            UIObjectFactory.SetPackageItemExtension(UIFlashTipFrame.URL, typeof(UIFlashTipFrame));
        }
    }
}
