using UnityEngine;
using GoogleMobileAds.Api;

/*
 * Keeps the banner ad at the bottom of the screen: hidden until UIManager shows it with the info
 * view, and never shown once the game has been paid to remove ads.
 */
public class AdsManager : MonoBehaviour {

	public static AdsManager instance = null;

	public string adUnitId;

	private BannerView _bannerView;

	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			Destroy(this);
			return;
		}

		_bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		_bannerView.LoadAd(new AdRequest.Builder().Build());
		_bannerView.Hide();
	}

	public void ShowBanner () {
		if (!GameData.instance.removeAdsWasPurchased) {
			_bannerView.Show();
		}
	}

	public void HideBanner () {
		_bannerView.Hide();
	}
}
