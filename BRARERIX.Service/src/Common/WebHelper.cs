/*
 * Reads the client address, page URL and referrer of the ASP.NET request on the current thread
 * through the static Request property, and returns an empty string when there is no current
 * HttpContext.
 */
using System.Web;
using BRARERIX.Entity;

namespace BRARERIX.Service.Common
{
    /// <summary>
    /// Facts of the current request; empty when there is none.
    /// </summary>
    public class WebHelper : IWebHelper
    {
        private static HttpRequest Request
        {
            get { return HttpContext.Current != null ? HttpContext.Current.Request : null; }
        }

        public string GetCurrentIpAddress()
        {
            return Request != null ? Request.UserHostAddress ?? string.Empty : string.Empty;
        }

        public string GetThisPageUrl(bool includeQueryString)
        {
            if (Request == null)
                return string.Empty;
            return includeQueryString ? Request.Url.ToString() : Request.Url.GetLeftPart(System.UriPartial.Path);
        }

        public string GetUrlReferrer()
        {
            // Each check guards a separate case: there may be no request at all, or a request with
            // no referrer.
            return Request != null && Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : string.Empty;
        }
    }
}
