namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// base class for responses
    /// </summary>
    /// <remarks>
    /// NOTE: Supports default NULL Response Parameter
    /// </remarks>
    public abstract class MercuryResponse : InstrumentItemBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MercuryResponse() : base(0, InstrumentCommandType.Action, "")
        {
        }

        /// <summary>
        /// Nothing happens here, no write to binary
        /// </summary>
        public override void WriteToBinary(System.IO.BinaryWriter writer, int instrumentVersion)
        {
        }
    }
}
