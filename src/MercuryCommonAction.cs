namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Command names, also used as item names and display strings.
    /// </summary>
    public class MercuryCommonAction
    {
        // NOTE: Action names are new and do not replace:
        // Command Parameter names, Reponse names, what is 
        // at risk is class names... Do not evolve similar 
        // naming with Mercury definitions
        // instrument command names
        public const string MercuryPingConnectionCommand     = "MercuryPingConnectionCommand";
        public const string MercuryGetSystemTimeCommand      = "MercuryGetSystemTimeCommand";
        public const string MercurySetSystemTimeCommand      = "MercurySetSystemTimeCommand";
        public const string MercurySetCombinedSystemTimeCommand = "MercurySetCombinedSystemTimeCommand";
        public const string MercuryGetInstrumentVersionCommand = "MercuryGetInstrumentVersionCommand";
    }
}
