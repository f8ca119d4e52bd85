/*
 * Defines where the Mercury device support sends its log output: a plain Log call, Debug, and
 * coded Info, Warning and Error levels, each optionally carrying an exception and a pop-up flag.
 * NullApplicationLogger accepts every call and drops it.
 */
using System;

namespace CalroVex.InstrumentSupport
{
    /// <summary>
    /// Receives the Mercury device support's log output; NullApplicationLogger discards it.
    /// </summary>
    public interface IMercuryInstrumentLogDelegate
    {
        void Log(String message, Exception exception = null);
        void Debug(String message, bool postPopUp = false, Exception exception = null);
        void Info(ushort code, String message, bool postPopUp = false, Exception exception = null);
        void Warning(ushort code, String message, bool postPopUp = false, Exception exception = null);
        void Error(ushort code, String message, bool postPopUp = false, Exception exception = null);
        void DebugConfigOnlyDebug(string message, bool postPopUp = false, Exception exception = null);
    }
}
