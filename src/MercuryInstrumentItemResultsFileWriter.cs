using System.IO;
using System.Linq;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// This class is used to persist objects over to the console.  
    /// The idea is that eventually a Mp will call a variation of this for the IInstrumentItem passed peristence stream
    /// </summary>
    public class MercuryInstrumentItemResultsFileWriter
    {
        private int _instrumentProtocolVersion;
        private InstrumentItemBase _instrumentItem;

        public MercuryInstrumentItemResultsFileWriter(int instrumentProtocolVersion, InstrumentItemBase instrumentItem)
        {
            _instrumentItem = instrumentItem;
            _instrumentProtocolVersion = instrumentProtocolVersion;
        }

        /// <summary>
        /// Writes a 4-byte length then the item bytes, matching
        /// MercuryInstrumentItemResultsFileReader.
        /// </summary>
        public void WriteToBinary(BinaryWriter writer)
        {
            MemoryStream memoryStream = new MemoryStream();

            BinaryWriter memoryStreamWriter = new BinaryWriter(memoryStream);
            _instrumentItem.WriteToBinary(memoryStreamWriter, _instrumentProtocolVersion);

            // The count is the byte length, so a 10-byte item is stored as 14 bytes.
            writer.Write(memoryStream.ToArray().Count());
            writer.Write(memoryStream.ToArray());
        }
    } //class 
} //namespace
