/*
 * Opens the Store page for an app by building an ms-windows-store URI and passing it to the system
 * launcher. ContentIdentifier picks the product and falls back to the running app's AppId when
 * empty. Market picks between the appid query form and the PFN form.
 */
using System;
using Windows.ApplicationModel.Store;
using Windows.System;

namespace TalleRix.Helper.Marketplace
{
    public sealed class MarketplaceDetailTask
    {
        public MarketplaceDetailTask()
        {
            // Defaults to the appid form of the URI.
            this.Market = MarketType.WindowsPhoneMarket;
        }

        public string ContentIdentifier { get; set; }

        public MarketType Market { get; set; }

        public async void Show()
        {
            string productId = string.IsNullOrEmpty(this.ContentIdentifier)
                                   ? CurrentApp.AppId.ToString()
                                   : this.ContentIdentifier;

            string uri = string.Empty;

            if (this.Market == MarketType.WindowsPhoneMarket)
            {
                // The URI to launch
                uri = string.Format("ms-windows-store:navigate?appid={0}", productId);
            }
            else if (this.Market == MarketType.WindowsMarket)
            {
                // The URI to launch
                uri = string.Format("ms-windows-store:PDP?PFN={0}", productId);
            }

            // A Market value other than these two leaves uri empty, so nothing is launched.
            if (!string.IsNullOrEmpty(uri))
            {
                // Launch the URI
                await Launcher.LaunchUriAsync(new Uri(uri));
            }
        }
    }
}
