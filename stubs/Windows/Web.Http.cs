// Stand-in for the phone's Windows Runtime: Windows.Web.Http, handing on to System.Net.Http, so
// that the usual http_proxy setting applies.
namespace Windows.Web.Http
{
    public sealed class HttpClient : global::System.Net.Http.HttpClient
    {
    }
}
