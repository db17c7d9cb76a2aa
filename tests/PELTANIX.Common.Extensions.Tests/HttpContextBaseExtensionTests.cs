/*
 * Checks BaseUrl through stub request and context classes that supply only Url and
 * ApplicationPath. The result is the scheme, the host, any non-default port and the application
 * path, with the request's own path and query dropped.
 */
using System;
using System.Web;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    public class HttpContextBaseExtensionTests
    {
        private class Request : HttpRequestBase
        {
            public Uri RequestUrl;
            public string AppPath;
            public override Uri Url { get { return RequestUrl; } }
            public override string ApplicationPath { get { return AppPath; } }
        }

        private class Context : HttpContextBase
        {
            public Request CurrentRequest;
            public override HttpRequestBase Request { get { return CurrentRequest; } }
        }

        private static string BaseUrl(string url, string applicationPath)
        {
            var request = new Request { RequestUrl = new Uri(url), AppPath = applicationPath };
            return new Context { CurrentRequest = request }.BaseUrl();
        }

        [Fact]
        public void BaseUrlJoinsSchemeAuthorityAndApplicationPath()
        {
            // Port 8443 is kept, and /shop/cart?id=1 reduces to the application path /shop/.
            Assert.Equal("https://example.test:8443/shop/", BaseUrl("https://example.test:8443/shop/cart?id=1", "/shop/"));
            // The default port 80 is not written.
            Assert.Equal("http://example.test/", BaseUrl("http://example.test/page", "/"));
        }
    }
}
