using System.Xml.Serialization;
using Windows.Networking.Connectivity;

namespace TalleRix.Helper.Marketplace
{
    /// <summary>
    /// Chooses which store is searched: universal, Windows Phone only, or Windows only.
    /// </summary>
    public enum MarketType
    {
        /// <summary>
        /// 通用应用商店
        /// </summary>
        UniversalMarket,
        /// <summary>
        /// Windows Phone 应用商店
        /// </summary>
        WindowsPhoneMarket,
        /// <summary>
        /// Windows 应用商店
        /// </summary>
        WindowsMarket
    }
    /// <summary>
    /// Whether the search terms are matched as keywords or as a publisher name.
    /// </summary>
    public enum SearchTermsType
    {
        Keyword,
        Publisher
    }
}
