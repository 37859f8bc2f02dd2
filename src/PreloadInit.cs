/*
 * Boots the preload scene. Awake sets the resolution and the loader, registers windows, UI
 * priorities and the UBB parser, then loads the "Preload" UI package. When that package is ready,
 * it opens the PRELOAD window and starts the auto-updater.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

public class PreloadInit : MonoBehaviour
{
	void Awake()
	{
		GameUtil.InitResolution();
		this.InitLoader();
		UITool.UI_DIR = "UI/";
		WinTool.RegisterWindows();
		UIStacker.InitWinPriority();
		UBBParser.inst = new MyUBBParser();
		UITool.LoadUIPackage("Preload", this.OnUIPreladComplete);
	}

	void Start()
	{
	}

	void Update()
	{
	}

	void OnUIPreladComplete()
	{
		WindowManager.Open(WindowId.PRELOAD);
		AutoUpdater.inst.AutoUpdate();
	}

	void InitLoader()
	{
		// This must come before Init, because IsUrlRequireHeader reads GlobalDef.useAliyun on
		// every load.
		GlobalDef.useAliyun = AliyunUtil.useAliyun;
		if (GlobalDef.useAliyun)
        {
			// Signed gateway headers are registered only for the CN route, and other loads use
			// plain WWW requests.
			LoaderCluster.inst.Init(this, AliyunUtil.Url2Headers, AliyunUtil.IsUrlRequireHeader);
		}
		else
        {
			LoaderCluster.inst.Init(this);
        }		
	}
}
