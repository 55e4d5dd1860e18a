// Stand-in for MarcTron's Plugin.MtAdmob (an ad service, not served here): the interstitial calls and the banner
// view that the Mobile TV pages use. It loads and shows no ad.
using Xamarin.Forms;

namespace MarcTron.Plugin
{
    public static class CrossMTAdmob
    {
        public static MTAdmob Current { get; } = new MTAdmob();
    }

    public class MTAdmob
    {
        public void LoadInterstitial(string adUnit) { }
        public void ShowInterstitial() { }
    }
}

namespace MarcTron.Plugin.Controls
{
    public class MTAdView : View { }
}
