/*
 * Enumerates four battery states, covering normal, disconnected, unavailable and error cases.
 */
using System.Windows.Forms;

namespace SolteNia {
    public enum BatteryState { Battery, Disconnected, Unavailable, Error }
}
