// Stand-in for the Google Mobile Ads plugin's banner API (BannerView, AdSize, AdRequest): it keeps
// what it is given and calls no ad service. Compiled with the game, which holds AdPosition.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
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
        public BannerView(String adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
            Size = adSize;
            Position = position;
        }

        public String AdUnitId { get; private set; }

        public AdSize Size { get; private set; }

        public AdPosition Position { get; private set; }

        /// <summary>
        /// The request last loaded; null until LoadAd.
        /// </summary>
        public AdRequest Request { get; private set; }

        public bool Destroyed { get; private set; }

        public void LoadAd(AdRequest request)
        {
            Request = request;
        }

        public void Destroy()
        {
            Destroyed = true;
        }
    }
}
