namespace CalroVex.MercuryDeviceSupport 
{
    /// <summary>
    /// Information needed to persist an IInstrumentItem both to the machine and over the comms
    /// </summary>
    public class InstrumentItemPersistenceContraints
    {
        /// <summary>
        /// Holds both version numbers; which one a read uses depends on the item's IsCommonIDD
        /// flag.
        /// </summary>
        public InstrumentItemPersistenceContraints(int commonIDDVersion, int instrumentProtocolVersion)
        {
            CommonIDDVersion = commonIDDVersion;
            InstrumentProtocolVersion = instrumentProtocolVersion;
        }

        /// <summary>
        /// Copy constructor; a null argument throws when its properties are read.
        /// </summary>
        public InstrumentItemPersistenceContraints(InstrumentItemPersistenceContraints constraints)
            : this(constraints.CommonIDDVersion, constraints.InstrumentProtocolVersion)
        {
        }

        /// <summary>
        /// The version number of the instrument being persisted (e.g. Diamond instrument control
        /// protocol version number)
        /// </summary>
        public int InstrumentProtocolVersion { get; set; }
    
        /// <summary>
        /// The version number of the common IDD being persisted (e.g., Calibration Protocol) NOTE: this does not
        /// include the version of the instrument's protocol implementation
        /// </summary>
        public int CommonIDDVersion { get; set; }
    }
}
