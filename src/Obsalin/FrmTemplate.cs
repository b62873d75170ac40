/*
 * The window that the host shows: a child of the host's menu window, holding the working form.
 */
using System.Windows.Forms;

namespace Obsalin
{
    public class FrmTemplate : Form
    {
        public FrmTemplate(Account account, dynamic frmMenu, Form frmPlugin)
        {
            MdiParent = frmMenu;
            Text = account.Code + " " + account.Id;
            frmPlugin.TopLevel = false;
            frmPlugin.FormBorderStyle = FormBorderStyle.None;
            frmPlugin.Dock = DockStyle.Fill;
            Controls.Add(frmPlugin);
            frmPlugin.Show();
        }
    }
}
