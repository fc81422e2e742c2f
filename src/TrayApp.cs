using System.Drawing;
using System.Windows.Forms;

namespace SolteNia {
    /// <summary>
    /// An ApplicationContext rather than a Form, because the program lives in the tray and has no
    /// main window.
    /// </summary>
    class TrayApp : ApplicationContext {
        readonly NotifyIcon icon = new NotifyIcon { Icon = SystemIcons.Information, Text = "迈从电量", Visible = true };

        public TrayApp() {
            icon.ContextMenuStrip = new ContextMenuStrip();
            icon.ContextMenuStrip.Items.Add("退出", null, (s, e) => {
                // Hidden before disposal, or the icon lingers in the tray until the mouse passes over it.
                icon.Visible = false;
                icon.Dispose();
                ExitThread();
            });
        }
    }
}
