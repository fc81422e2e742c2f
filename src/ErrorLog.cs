/*
 * Appends a timestamped exception record, tagged with a caller-supplied context, to error.log in a
 * SolteNia folder under the user's roaming application data.
 */
using System;
using System.IO;

namespace SolteNia {
    static class ErrorLog {
        internal static void Write(Exception ex, string context) {
            try {
                string dir = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SolteNia");
                Directory.CreateDirectory(dir);
                // Any failure while logging is swallowed, so writing an error never raises a new
                // one.
                File.AppendAllText(
                    Path.Combine(dir, "error.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + context + "] " + ex + Environment.NewLine);
            } catch {
            }
        }
    }
}
