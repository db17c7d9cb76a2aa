using System.Web;

namespace PELTANIX.Common.Extensions
{
    /// <summary>
    /// Class of HttpContext Extentions
    /// </summary>
    public static class HttpContextBaseExtension
    {
        /// <summary>
        /// Gets the base URL.
        /// </summary>
        /// <param name="httpContext">The HTTP context.</param>
        /// <returns>Returns the BaseUrl</returns>
        public static string BaseUrl(this HttpContextBase httpContext)
        {
            HttpRequestBase req = httpContext.Request;
            return (req.Url.Scheme + "://" + req.Url.Authority + req.ApplicationPath.TrimEnd('/') + "/").Trim();
        }
    }
}
