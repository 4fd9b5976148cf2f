// Stand-in for the maker's WebView2 browser control, whose renderer does not run here: a plain control that
// fetches a page's HTML (file: and http: addresses alike) and, as WebView2's request filter does, blocks the
// addresses that match a pattern given to InitFilterUrl, where * stands for any run of characters.
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Scraper_Base.Common
{
    public class Browser : Control
    {
        private readonly List<Regex> filters = new List<Regex>();

        public void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
        {
            foreach (string url in urls)
            {
                filters.Add(new Regex("^" + Regex.Escape(url).Replace(@"\*", ".*") + "$"));
            }
        }

        public async Task<string> GetHtml(string url)
        {
            if (filters.Exists(filter => filter.IsMatch(url)))
            {
                throw new WebException("Blocked by filter: " + url, WebExceptionStatus.RequestCanceled);
            }
            using (WebClient client = new WebClient())
            {
                return await client.DownloadStringTaskAsync(url);
            }
        }
    }
}
