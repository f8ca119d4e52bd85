using System;
using System.Linq;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Writes items either with a versioned header or as raw bytes.
    /// </summary>
    public class MercuryInstrumentItemBinaryWriter
    {
        /// <summary>
        /// Static function to write an IInstrumentItem to a binary stream.  This will also write an identifier
        /// before the instrument item.  The corresponding ReadFromBinary can read from a binary file written by
        /// this function.
        /// </summary>
        /// <param name="instrumentItem">the instrument item</param>
        /// <param name="writer">the binary writer to write to</param>
        public static void WriteToBinary(IInstrumentItem instrumentItem, System.IO.BinaryWriter writer)
        {
            // BinaryWriter writes the marker length-prefixed, matching the ReadString check in the
            // reader.
            writer.Write("VERSIONED");
            writer.Write(instrumentItem.Version);
            // The item is serialised with its own Version, which is also written just before.
            byte[] versionedBuffer = instrumentItem.ToBinary(instrumentItem.Version).ToArray();
            writer.Write(versionedBuffer.Count());
            writer.Write(versionedBuffer);
        }

        /// <summary>
        /// Static function to write an IInstrumentItem to a binary stream.  THis will only operate on the 
        /// behavior of the stream.
        /// </summary>
        /// <param name="instrumentItem">the instrument item</param>
        /// <param name="writer">the binary writer to write to</param>
        public static void WriteToInstrument(IInstrumentItem instrumentItem, System.IO.BinaryWriter writer)
        {
            // No header or length, so the reader must know the byte count from the stream.
            writer.Write(instrumentItem.ToBinary(instrumentItem.Version).ToArray<byte>());
        }
    }
}
