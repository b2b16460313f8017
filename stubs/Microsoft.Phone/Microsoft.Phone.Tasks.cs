// A stand-in of the Windows Phone SDK (Microsoft.Phone.Tasks), for building and running the app on
// this machine: only the members that the app calls.
namespace Microsoft.Phone.Tasks
{
    /// <summary>
    /// The phone's connection settings screens, in the phone's own order.
    /// </summary>
    public enum ConnectionSettingsType
    {
        WiFi,
        Bluetooth,
        Cellular,
        AirplaneMode
    }

    public sealed class ConnectionSettingsTask
    {
        public ConnectionSettingsType ConnectionSettingsType { get; set; }

        public void Show()
        {
            Device.Leave("ConnectionSettings: " + this.ConnectionSettingsType);
        }
    }

    public sealed class MarketplaceReviewTask
    {
        public void Show()
        {
            Device.Leave("MarketplaceReview");
        }
    }

    public sealed class MarketplaceDetailTask
    {
        public void Show()
        {
            Device.Leave("MarketplaceDetail");
        }
    }
}
