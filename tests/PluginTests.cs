/*
 * Drives the plug-in the way the host does, against a small site of local HTML files, and checks
 * the name, one full run's results and counters, ResetCount and Stop.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Xunit;

public class PluginTests
{
    /// <summary>
    /// Shows the menu window and the plug-in's window before returning, as the host does.
    /// </summary>
    private static AppPlugin NewPlugin(string code, string id)
    {
        var menu = new Form { IsMdiContainer = true };
        var plugin = new AppPlugin(new Account { Code = code, Id = id }, menu);
        menu.Show();
        plugin.PluginForm().Show();
        return plugin;
    }

    [Fact]
    public void NameJoinsCodeAndIdWithTheSeparator()
    {
        string name = NewPlugin("acme", "42").Name();
        Assert.StartsWith("acme", name);
        Assert.EndsWith("42", name);
        // The separator's text is not fixed, only that it lies between code and id.
        Assert.True(name.Length > "acme42".Length);
    }

    [Fact]
    public void StartCollectsLeadsFromTheFilterUrls()
    {
        string site = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(site);
        File.WriteAllText(Path.Combine(site, "list.html"), "<a data-id='1' href='d1.html'>One</a><a data-id='2' href='d2.html'>Two</a><a rel='next' href='list2.html'>Next</a>");
        File.WriteAllText(Path.Combine(site, "list2.html"), "<a data-id='1' href='d1.html'>One</a><a data-id='3' href='d3.html'>Three</a><a data-id='4' href='missing.html'>Gone</a><a data-id='5' href='d5.html'>Five</a>");
        File.WriteAllText(Path.Combine(site, "d1.html"), "<script id='user'>{\"data\": {\"name\": \"Ani\", \"phone\": \"0812-111\"}}</script>");
        File.WriteAllText(Path.Combine(site, "d2.html"), "<script id='user'>{\"data\": {\"name\": \"Budi\"}}</script>");
        File.WriteAllText(Path.Combine(site, "d3.html"), "<script id='user'>{\"data\": {\"name\": \"Cici\", \"phone\": \"021 555\"}}</script>");
        File.WriteAllText(Path.Combine(site, "d5.html"), "<script id='user'>{\"data\": {\"name\": \"Dodi\", \"phone\": \"+62 813 222\"}}</script>");
        File.WriteAllText(Path.Combine(site, "shop.json"), "{\"PhoneFormat\": \"+62\", \"FilterPhoneInitial\": \"8\", \"IsSaveOnlyHasPhone\": true, \"IntervalListMin\": 0, \"IntervalListMax\": 0, \"IntervalNextPageMin\": 0, \"IntervalNextPageMax\": 0, \"IntervalDetailMin\": 0, \"IntervalDetailMax\": 0, \"FilterUrls\": \"" + new Uri(Path.Combine(site, "list.html")).AbsoluteUri + "\"}");
        // Start reads "<Code>.json" from the current directory, so "shop.json" must be found here.
        Directory.SetCurrentDirectory(site);

        AppPlugin plugin = NewPlugin("shop", "7");
        // Start is not awaited; the loop pumps messages so its awaits, which resume on this
        // thread, can run, for up to about 30 seconds.
        plugin.Start();
        for (int i = 0; i < 3000 && plugin.FrmPlugin.Session.IsProcessing; i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }

        AppSession session = plugin.FrmPlugin.Session;
        Assert.False(session.IsProcessing);
        // Page 2: list.html links to list2.html, which has no next link.
        Assert.Equal(2, session.Page);
        Assert.Equal(new[] { "+62812111", "+62813222" }, session.Results.Select(lead => lead.Phone));
        // Targets are 1, 2, 1, 3, 4, 5: the first 1 and 5 are inserts, the second 1 is an update,
        // and 2 (no phone) and 3 ("21555") are ignored.
        Assert.Equal(new[] { 2, 1, 2 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
        // Target 4 fails to load; it is logged but not counted.
        Assert.Contains(session.Logs, log => log.Message.Contains("missing.html"));
        plugin.ResetCount();
        Assert.Equal(new[] { 0, 0, 0 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
        plugin.Stop();
        Assert.True(plugin.FrmPlugin.IsDisposed);
    }
}
