using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace SolteNia {
    public class ProgramTests {
        static readonly string Dir = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SolteNia");

        [Fact]
        public void AutostartLogsItsStartAndExitsSilentlyBesideARunningCopy() {
            using (new Mutex(true, "SolteNia_SingleInstance")) {
                object code = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new[] { "--autostart" } });
                Assert.Equal(0, code);
            }
            Assert.Contains("PID=" + Process.GetCurrentProcess().Id + " ",
                File.ReadAllText(Path.Combine(Dir, "startup.log")));
        }

        [Fact]
        public void ErrorLogAppendsContextAndException() {
            ErrorLog.Write(new InvalidOperationException("boom"), "Test");
            Assert.Contains("[Test] System.InvalidOperationException: boom",
                File.ReadAllText(Path.Combine(Dir, "error.log")));
        }
    }
}
