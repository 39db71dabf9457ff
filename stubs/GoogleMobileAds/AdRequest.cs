// Stand-in for the Google Mobile Ads SDK, an ad service that is not rebuilt here: an ad request.
namespace GoogleMobileAds.Api
{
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
}
