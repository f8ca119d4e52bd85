using System.IO;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// This class is used to persist objects to the console.  
    /// The idea is that eventually a Mp will call a variation of this for the IInstrumentItem passed peristence stream
    /// </summary>
    public class MercuryInstrumentItemResultsFileReader
    {
        private int _instrumentProtocolVersion;
        private InstrumentItemBase _instrumentItem;

        public MercuryInstrumentItemResultsFileReader(int instrumentProtocolVersion, InstrumentItemBase instrumentItem)
        {
            _instrumentItem = instrumentItem;
            _instrumentProtocolVersion = instrumentProtocolVersion;
        }

        public void ReadFromBinary(BinaryReader reader)
        {
            // The length prefix limits the item to its own bytes, so a short read does not consume
            // the next record.
            int count = reader.ReadInt32();
            BinaryReader memoryStreamReader = new BinaryReader(new MemoryStream(reader.ReadBytes(count)));
            _instrumentItem.ReadFromBinary(memoryStreamReader, _instrumentProtocolVersion);
        }
    } //class 
} //namespace
