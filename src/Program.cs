/*
 * Starts the app with one running instance enforced by a named mutex, and logs autostart launches.
 * It sends unhandled and UI-thread exceptions to ErrorLog, then runs TrayApp's message loop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SolteNia {
    static class Program {
        [STAThread]
        static int Main(string[] args) {
            // An --autostart launch appends its PID and executable path to startup.log, and never
            // shows the already-running message box.
            bool isAutostart = args != null && args.Contains("--autostart");
            if (isAutostart) {
                try {
                    string dir = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SolteNia");
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(
                        Path.Combine(dir, "startup.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " PID=" + Process.GetCurrentProcess().Id
                        + " " + Application.ExecutablePath + Environment.NewLine);
                } catch {
                }
            }

            bool createdNew;
            // Requesting initial ownership sets createdNew to false when the name is already held,
            // so a second launch returns 0 at once.
            using (var mutex = new Mutex(true, "SolteNia_SingleInstance", out createdNew)) {
                if (!createdNew) {
                    if (!isAutostart) {
                        MessageBox.Show("迈从电量托盘已在运行（请查看任务栏托盘区）。", "迈从电量",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return 0;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // A thrown object that is not an Exception is wrapped in one carrying its text, so
                // ErrorLog always receives an Exception.
                AppDomain.CurrentDomain.UnhandledException += (s, e) => {
                    ErrorLog.Write(e.ExceptionObject as Exception
                        ?? new Exception(Convert.ToString(e.ExceptionObject)), "Unhandled");
                };
                // A UI-thread exception is logged with the context UI and shown to the user in a
                // warning box.
                Application.ThreadException += (s, e) => {
                    ErrorLog.Write(e.Exception, "UI");
                    MessageBox.Show("发生错误: " + e.Exception.Message, "迈从电量",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                };
                Application.Run(new TrayApp());
                // Keeps the mutex referenced until the message loop returns, so the
                // single-instance lock lasts the whole run.
                GC.KeepAlive(mutex);
            }
            return 0;
        }
    }
}
