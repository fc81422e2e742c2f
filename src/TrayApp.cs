using System.Drawing;
using System.Windows.Forms;

namespace SolteNia {
    /// <summary>
    /// An ApplicationContext rather than a Form, because the program lives in the tray and has no
    /// main window.
    /// </summary>
    class TrayApp : ApplicationContext {
        readonly NotifyIcon icon = new NotifyIcon { Icon = SystemIcons.Information, Visible = true };
        readonly Timer timer = new Timer { Interval = 60000 };

        public TrayApp() {
            icon.ContextMenuStrip = new ContextMenuStrip();
            icon.ContextMenuStrip.Items.Add("退出", null, (s, e) => {
                timer.Dispose();
                // Hidden before disposal, or the icon lingers in the tray until the mouse passes over it.
                icon.Visible = false;
                icon.Dispose();
                ExitThread();
            });
            timer.Tick += (s, e) => ShowBattery();
            ShowBattery();
            timer.Start();
        }

        void ShowBattery() {
            int level;
            icon.Text = Describe(BatteryReader.Read(out level), level);
        }

        internal static string Describe(BatteryState state, int level) {
            switch (state) {
                case BatteryState.Disconnected: return "鼠标未连接";
                case BatteryState.Unavailable: return "未找到接收器";
                case BatteryState.Error: return "电量读取失败";
                default: return "电量 " + level + "%";
            }
        }
    }
}
