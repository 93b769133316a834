// Stand-in for the ad network (GoogleMobileAds.Api: AdSize, AdRequest, BannerView): no ad is fetched
// or drawn. A banner remembers whether it is shown and prints load, and show and hide where they change it. The position is
// the plugin's own AdPosition, which lives with the game's scripts.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        // The banner the game made last, for the host's screen and the tests.
        public static BannerView current;

        public bool isShown;

        public BannerView(string adUnitId, AdSize adSize, Enum position)
        {
            current = this;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[ads] load banner");
        }

        public void Show()
        {
            if (isShown) return;
            isShown = true;
            Console.WriteLine("[ads] show banner");
        }

        public void Hide()
        {
            if (!isShown) return;
            isShown = false;
            Console.WriteLine("[ads] hide banner");
        }
    }
}
