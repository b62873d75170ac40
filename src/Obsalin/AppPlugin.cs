/*
 * Exposes one account's working form to the host through IPlugin2: the template form is built
 * around the working form, and start, stop and count reset are all passed to the working form.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using WebView2.DevTools.Dom;
using Microsoft.Web.WebView2.Core;
using static StringCipher;

namespace Obsalin
{
 public class AppPlugin : IPlugin2
 {
  public readonly FrmBelbeNia FrmPlugin;
  public readonly FrmTemplate FrmTemplate;
  public readonly Account Account;
  public AppPlugin(Account account, dynamic frmMenu)
  {
   Account = account;
   FrmPlugin = new FrmBelbeNia(account, frmMenu);
   FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
  }

  public string Name()
  {
   // Joins the account code and id with a separator string that DecryptString produces.
   return Account.Code + DecryptString("矲", 2050455515) + Account.Id;
  }

  public FrmTemplate PluginForm()
  {
   return FrmTemplate;
  }

  public async Task Start()
  {
   FrmPlugin.Start();
  }

  public void Stop()
  {
   FrmPlugin.Close();
  }

  public void ResetCount()
  {
   FrmPlugin.ResetCount();
  }
 }
}
