using System;
using System.Linq;
using HidSharp;

namespace SolteNia {
    static class BatteryReader {
        const int VendorId = 0x3554;
        // Feature report, both ways: [0] report id, [1] command; the answer: [2] connected flag (0: no mouse), [3] level in percent.
        const byte ReportId = 0x08;
        const byte BatteryCommand = 0x04;
        const int ConnectedIndex = 2;
        const int LevelIndex = 3;

        internal static BatteryState Read(out int level) {
            level = 0;
            try {
                HidDevice receiver = DeviceList.Local.GetHidDevices(VendorId).FirstOrDefault();
                if (receiver == null) {
                    return BatteryState.Unavailable;
                }
                using (HidStream stream = receiver.Open()) {
                    // Windows takes a feature report only at the device's full report length.
                    var report = new byte[receiver.GetMaxFeatureReportLength()];
                    report[0] = ReportId;
                    report[1] = BatteryCommand;
                    stream.SetFeature(report);
                    stream.GetFeature(report);
                    return Decode(report, out level);
                }
            } catch (Exception ex) {
                ErrorLog.Write(ex, "Battery");
                return BatteryState.Error;
            }
        }

        /// <summary>
        /// Kept apart from the I/O, so that a test can hand it bytes.
        /// </summary>
        internal static BatteryState Decode(byte[] answer, out int level) {
            level = answer[LevelIndex];
            return answer[ConnectedIndex] == 0 ? BatteryState.Disconnected : BatteryState.Battery;
        }
    }
}
