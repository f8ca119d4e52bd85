/*
 * Logging delegate whose methods all have empty bodies, so handing it to the device support
 * discards every message, code, exception and pop-up request.
 */
using CalroVex.InstrumentSupport;
using System;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Used to completely disable the Mercury device support's logging.
    /// </summary>
    public class NullApplicationLogger : IMercuryInstrumentLogDelegate
    {
        // Core Logging
        public void Log(String message, Exception exception = null)
        {}
        /// <summary>
        /// postPopUp is ignored too, so no dialog appears through this logger whatever the caller
        /// asks.
        /// </summary>
        public void Debug(String message, bool postPopUp = false, Exception exception = null)
        { }
        public void Info(ushort code, String message, bool postPopUp = false, Exception exception = null)
        { }
        public void Warning(ushort code, String message, bool postPopUp = false, Exception exception = null)
        { }
        public void Error(ushort code, String message, bool postPopUp = false, Exception exception = null)
        { }
        public void DebugConfigOnlyDebug(string message, bool postPopUp = false, Exception exception = null)
        { }
    }
}
