/*
 * The working form: walks the listing pages of the filter URLs in the browser, reads each listing's
 * seller into a Lead and keeps the run's state and counters in Session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    /// <summary>
    /// Crawls listing pages in the embedded browser and turns each listing into a seller lead.
    /// Start reloads settings, then follows each filter URL's rel=next chain, collecting data-id
    /// links into Session.Targets up to TargetLimit. A second pass opens each target, reads the
    /// seller from its script#user JSON and inserts or updates a Lead. All run state lives in
    /// Session. OpenPage and Wait give null or false once IsProcessing goes false, which is how
    /// closing the form ends a run.
    /// </summary>
    public class FrmBelbeNia : Form
    {
        public readonly AppSession Session;
        private readonly Microsoft.Web.WebView2.WinForms.WebView2 Browser = new Microsoft.Web.WebView2.WinForms.WebView2 { Dock = DockStyle.Top, Height = 150 };
        private readonly DataGridView GridResults = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly ListBox ListLogs = new ListBox { Dock = DockStyle.Bottom, Height = 120 };
        private readonly Label LabelCount = new Label { Dock = DockStyle.Bottom };
        private readonly Random Rnd = new Random();

        public FrmBelbeNia(Account account, dynamic frmMenu)
        {
            Session = new AppSession(account.Code, account.Id, new AppSettings());
            Controls.AddRange(new Control[] { GridResults, Browser, ListLogs, LabelCount });
            // A running Start sees this at its next page load or wait and returns.
            FormClosed += (sender, e) => Session.IsProcessing = false;
            ShowData();
        }

        public async Task Start()
        {
            string file = Session.Code + ".json";
            // Settings come from "<Code>.json" in the current directory, or defaults when that
            // file is absent.
            Session.Cfg = File.Exists(file) ? JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(file)) : new AppSettings();
            AppSettings cfg = Session.Cfg;
            Session.Targets = new List<LeadTarget>();
            // Targets and Page restart each run, but ListIds and Results carry over, so a second
            // run turns repeat ids into updates.
            Session.Page = 1;
            Session.IsProcessing = true;
            await Browser.EnsureCoreWebView2Async();
            // Lines are split on '\n' and trimmed, which also drops a trailing '\r'; blank lines
            // are skipped.
            foreach (string filterUrl in cfg.FilterUrls.Split('\n').Select(line => line.Trim()).Where(line => line != ""))
            {
                string url = filterUrl;
                Session.IsStopScroll = false;
                // Targets is shared by all filter URLs, so once the limit is reached, later filter
                // URLs add nothing.
                while (Session.Targets.Count < Session.TargetLimit)
                {
                    IHtmlDocument page = await OpenPage(url, cfg.IntervalListMin, cfg.IntervalListMax);
                    // This check comes before the null check so that a stop is not mistaken for a
                    // failed load, which only ends this filter URL.
                    if (!Session.IsProcessing) return;
                    if (page == null) break;
                    // Take keeps the total at or under TargetLimit; duplicate ids are kept here
                    // and become updates in the second pass.
                    foreach (var link in page.QuerySelectorAll("a[data-id]").Take(Session.TargetLimit - Session.Targets.Count))
                        Session.Targets.Add(new LeadTarget { Id = link.GetAttribute("data-id"), Title = link.TextContent.Trim(), Url = new Uri(new Uri(url), link.GetAttribute("href")).AbsoluteUri });
                    AddLog("Page " + Session.Page + ": " + Session.Targets.Count + " targets");
                    string next = page.QuerySelector("a[rel=next]")?.GetAttribute("href");
                    Session.IsStopScroll = next == null;
                    if (Session.IsStopScroll) break;
                    if (!await Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax)) return;
                    url = new Uri(new Uri(url), next).AbsoluteUri;
                    Session.Page += 1;
                }
            }
            foreach (LeadTarget target in Session.Targets)
            {
                IHtmlDocument page = await OpenPage(target.Url, cfg.IntervalDetailMin, cfg.IntervalDetailMax);
                if (!Session.IsProcessing) return;
                if (page == null) continue;
                // A missing script or one with no data falls back to an empty seller, so the phone
                // becomes "".
                OlxUserData user = JsonConvert.DeserializeObject<OlxUser>(page.QuerySelector("script#user")?.TextContent ?? "")?.data ?? new OlxUserData();
                string phone = FormatPhone(user.phone);
                // With IsSaveOnlyHasPhone off, a lead without a phone is saved with Phone "".
                if (phone == "" && cfg.IsSaveOnlyHasPhone)
                {
                    Session.JmlIgnored += 1;
                    AddLog("Ignored " + target.Id + ": no phone");
                    continue;
                }
                List<Lead> results = new List<Lead>(Session.Results);
                Lead lead = new Lead { Id = target.Id, Title = target.Title, Url = target.Url, Name = user.name, Phone = phone };
                // This index is reused on Results, so ListIds and Results must keep the same
                // order.
                int index = Session.ListIds.IndexOf(target.Id);
                if (index < 0)
                {
                    results.Add(lead);
                    Session.ListIds.Add(target.Id);
                    Session.JmlInsert += 1;
                }
                else
                {
                    results[index] = lead;
                    Session.JmlUpdate += 1;
                }
                Session.SetData(results, Session.Logs);
                AddLog((index < 0 ? "Inserted " : "Updated ") + target.Id);
            }
            Session.IsProcessing = false;
            AddLog("Done");
        }

        public void ResetCount()
        {
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
            ShowData();
        }

        /// <summary>
        /// Opens the address in the browser and waits min..max seconds; gives null when the page
        /// fails to load or the run has stopped meanwhile.
        /// </summary>
        private async Task<IHtmlDocument> OpenPage(string url, int min, int max)
        {
            var completed = new TaskCompletionSource<bool>();
            EventHandler<CoreWebView2NavigationCompletedEventArgs> handler = (sender, e) => completed.TrySetResult(e.IsSuccess);
            // Subscribing before Navigate keeps a fast completion from being missed.
            Browser.CoreWebView2.NavigationCompleted += handler;
            Browser.CoreWebView2.Navigate(url);
            bool success = await completed.Task;
            // Unsubscribing stops later navigations from reaching this finished source.
            Browser.CoreWebView2.NavigationCompleted -= handler;
            if (!success)
            {
                AddLog("Failed to load " + url);
                return null;
            }
            if (!await Wait(min, max)) return null;
            WebView2DevToolsContext context = await Browser.CoreWebView2.CreateDevToolsContextAsync();
            return new HtmlParser().ParseDocument(await context.GetContentAsync());
        }

        /// <summary>
        /// Waits a random min..max seconds; gives false when the run has stopped meanwhile.
        /// </summary>
        private async Task<bool> Wait(int min, int max)
        {
            // Next excludes its upper bound, hence max + 1; with min = max = 0 there is no delay.
            await Task.Delay(Rnd.Next(min, max + 1) * 1000);
            return Session.IsProcessing;
        }

        private string FormatPhone(string phone)
        {
            // Example: "+62 813 222" gives digits "62813222", then "813222"; "0812-111" gives
            // "812111".
            string digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
            if (digits.StartsWith("62", StringComparison.Ordinal)) digits = digits.Substring(2);
            else if (digits.StartsWith("0", StringComparison.Ordinal)) digits = digits.Substring(1);
            // With PhoneFormat "+62" and FilterPhoneInitial "8", "813222" becomes "+62813222",
            // while "021 555" reduces to "21555" and gives "".
            return digits == "" || !digits.StartsWith(Session.Cfg.FilterPhoneInitial, StringComparison.Ordinal) ? "" : Session.Cfg.PhoneFormat + digits;
        }

        private void AddLog(string message)
        {
            Session.SetData(Session.Results, new List<Log>(Session.Logs) { new Log { Time = DateTime.Now, Message = message } });
            ShowData();
        }

        private void ShowData()
        {
            // Logs added after the form closes are still recorded, but the disposed controls are
            // left alone.
            if (IsDisposed) return;
            GridResults.DataSource = Session.Results;
            ListLogs.DataSource = Session.Logs.Select(log => log.Time.ToString("HH:mm:ss") + " " + log.Message).ToList();
            // Selecting the last item keeps the newest log in view; an empty list gives -1, which
            // clears the selection.
            ListLogs.SelectedIndex = ListLogs.Items.Count - 1;
            LabelCount.Text = "Insert: " + Session.JmlInsert + "   Update: " + Session.JmlUpdate + "   Ignored: " + Session.JmlIgnored;
        }
    }
}
