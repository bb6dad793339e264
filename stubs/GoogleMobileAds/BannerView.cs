// Stand-in for the Google Mobile Ads service: a banner that was loaded prints one line when it is shown,
// and one when it is destroyed.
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
        readonly string adUnitId;
        readonly AdPosition position;
        AdRequest request;

        /// <summary>
        /// adSize is ignored in this stub; the real banner uses it.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            this.request = request;
        }

        public void Show()
        {
            if (request != null)
            {
                Console.WriteLine("ad: banner " + adUnitId + " at the " + position);
            }
        }

        public void Destroy()
        {
            Console.WriteLine("ad: banner " + adUnitId + " destroyed");
        }
    }
}
