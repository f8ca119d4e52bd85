namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Numeric subcommand ids used as item Ids; values are defined by the instrument.
    /// </summary>
    public class MercuryCommsCommonCommandId
    {
        // unknown command 
        public const uint Default = 0xFFFFFFFF; 

        // Common commands that can be exposed to allow UIs to determine common comms 
        // parms (version available)

        public const uint MercuryGetSystemTimeCommand        = 1;
        public const uint MercurySetSystemTimeCommand        = 65537;
        public const uint MercuryPingConnectionCommand       = 15;
        public const uint MercurySetCombinedSystemTimeCommand = 65571;
        public const uint MercuryGetInstrumentVersionCommand = 0;
    }
}
