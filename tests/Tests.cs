/*
 * xUnit tests that call Program.Main through reflection, write an error-log entry, decode raw
 * receiver bytes and check each battery state's tooltip text. Two tests read log files that the
 * called code leaves in a per-user folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace SolteNia {
    public class Tests {
        /// <summary>
        /// Both log files are expected here, under the roaming application data folder.
        /// </summary>
        static readonly string Dir = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SolteNia");

        [Fact]
        public void AutostartLogsItsStartAndExitsSilentlyBesideARunningCopy() {
            // Holding this named mutex makes Main see a running copy, yet it must still log this
            // PID and return 0.
            using (new Mutex(true, "SolteNia_SingleInstance")) {
                // Main is non-public and static, so it needs these binding flags.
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

        [Fact]
        public void DecodeReadsLevelAndConnectionFlag() {
            int level;
            // Byte 2 acts as the connection flag and byte 3 as the level.
            Assert.Equal(BatteryState.Battery, BatteryReader.Decode(new byte[] { 8, 4, 1, 85 }, out level));
            Assert.Equal(85, level);
            Assert.Equal(BatteryState.Disconnected, BatteryReader.Decode(new byte[] { 8, 4, 0, 0 }, out level));
        }

        [Fact]
        public void ReadWithNoReceiverIsUnavailable() {
            int level;
            // This assumes the test machine has no receiver attached.
            Assert.Equal(BatteryState.Unavailable, BatteryReader.Read(out level));
        }

        [Theory]
        [InlineData(BatteryState.Battery, "电量 85%")]
        [InlineData(BatteryState.Disconnected, "鼠标未连接")]
        [InlineData(BatteryState.Unavailable, "未找到接收器")]
        [InlineData(BatteryState.Error, "电量读取失败")]
        public void TooltipNamesEachState(BatteryState state, string text) {
            // Only the Battery text shows the level passed here.
            Assert.Equal(text, TrayApp.Describe(state, 85));
        }
    }
}
