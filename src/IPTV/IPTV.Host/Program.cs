using System;
using Xamarin.Forms.Platform;

namespace IPTV.Host
{
    // The phone's part, as IPTV.Android's MainActivity would do it: start the platform with the app.
    static class Program
    {
        static void Main()
        {
            // Returns only when the platform quits; the process is then ended below.
            ConsolePlatform.Run(new App());
            // Play's ad thread runs while its page is shown: end the process when the platform quits
            Environment.Exit(0);
        }
    }
}
