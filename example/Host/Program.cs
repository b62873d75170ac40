/*
 * Plays the host program's part, and no more: makes the account from the command line (code, id)
 * and a menu window, and uses the plug-in only through IPlugin2.
 */
using System;
using System.Windows.Forms;
using Obsalin;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var menu = new Form { IsMdiContainer = true, Width = 1000, Height = 700 };
        IPlugin2 plugin = new AppPlugin(new Account { Code = args[0], Id = args[1] }, menu);
        var strip = new MenuStrip();
        strip.Items.Add("Start", null, (sender, e) => plugin.Start());
        strip.Items.Add("Stop", null, (sender, e) => plugin.Stop());
        strip.Items.Add("Reset count", null, (sender, e) => plugin.ResetCount());
        menu.Controls.Add(strip);
        menu.MainMenuStrip = strip;
        menu.Text = plugin.Name();
        FrmTemplate form = plugin.PluginForm();
        form.WindowState = FormWindowState.Maximized;
        form.Show();
        Application.Run(menu);
    }
}
