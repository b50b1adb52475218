// Stand-in for the VMAX ad SDK's manager: no ads are served here; each call prints what it would show, and
// whether the banner shows is kept.
using UnityEngine;

public class VMAXAll
{
	public bool BannerShown { get; private set; }

	public static VMAXAll Instance
	{
		get { return Engine.Service<VMAXAll>(); }
	}

	public void Init()
	{
		Engine.Print("Ads: initialized");
	}

	public void ShowBanner()
	{
		BannerShown = true;
		Engine.Print("Ads: banner shown");
	}

	public void HideBanner()
	{
		BannerShown = false;
		Engine.Print("Ads: banner hidden");
	}

	public void ShowInterstital()
	{
		Engine.Print("Ads: interstitial shown");
	}
}
