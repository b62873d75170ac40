/*
 * Stand-in for the WebView2 browser control and its DevTools DOM library, whose engine runs on
 * Windows only. Navigate downloads the address for real (http and file addresses) and raises
 * NavigationCompleted; the DevTools context gives the HTML of the page loaded last.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        public Core.CoreWebView2 CoreWebView2 { get; private set; }

        public Task EnsureCoreWebView2Async()
        {
            if (CoreWebView2 == null) CoreWebView2 = new Core.CoreWebView2();
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; internal set; }
    }

    public class CoreWebView2
    {
        internal string Content = "";
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public async void Navigate(string uri)
        {
            bool success = true;
            try { Content = await new WebClient { Encoding = Encoding.UTF8 }.DownloadStringTaskAsync(uri); }
            catch (Exception) { Content = ""; success = false; }
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs { IsSuccess = success });
        }
    }
}

namespace WebView2.DevTools.Dom
{
    public class WebView2DevToolsContext
    {
        private readonly Microsoft.Web.WebView2.Core.CoreWebView2 _core;
        internal WebView2DevToolsContext(Microsoft.Web.WebView2.Core.CoreWebView2 core) { _core = core; }
        public Task<string> GetContentAsync() => Task.FromResult(_core.Content);
    }

    public static class CoreWebView2Extensions
    {
        public static Task<WebView2DevToolsContext> CreateDevToolsContextAsync(this Microsoft.Web.WebView2.Core.CoreWebView2 core)
            => Task.FromResult(new WebView2DevToolsContext(core));
    }
}
