using System;
using System.IO;
using System.Collections.Generic;

using CalroVex;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Reads items written with or without the versioned header.
    /// </summary>
    public class MercuryInstrumentItemBinaryReader
    {
        /// <summary>
        /// Static function to read an IInstrumentItem from a binary stream.  A stream written by
        /// MercuryInstrumentItemBinaryWriter.WriteToBinary starts with an identifier; a stream without it
        /// is read in the Diamond format.
        /// </summary>
        /// <param name="instrumentItem">the instrument item</param>
        /// <param name="reader">the binary reader to read from</param>
        public static IInstrumentItem ReadFromBinary(IInstrumentItem instrumentItem, System.IO.BinaryReader reader)
        {
            int version = 0;
            bool VersionedPersisted;

            // Saved so the stream can be rewound when no header is found; the stream must be
            // seekable.
            long position = reader.BaseStream.Position;
            try
            {
                // Any read failure, such as reading past the end, is treated as a stream without
                // the header.
                VersionedPersisted = (reader.ReadString() == "VERSIONED");
            }
            catch
            {
                VersionedPersisted = false;
            }

            // We either read the version string, or an int for the diamond version.
            if (VersionedPersisted)
            {
                // Layout after the marker is version, byte count, then that many item bytes.
                version = reader.ReadInt32();
                int count = reader.ReadInt32();
                byte[] message = reader.ReadBytes(count);
                Exception exception;
                // A failed parse throws its exception instead of returning a half-read item.
                if (!instrumentItem.FromBinary(new List<byte>(message), version, out exception))
                {
                    throw exception;
                }
            }
            else
            {
                // Return stream to original location and assume stream is in Diamond format.
                reader.BaseStream.Position = position;
                version = 0;
                Exception exception;
                instrumentItem.FromStream(reader.BaseStream, version, out exception);
            }

            return instrumentItem;
        }

        /// <summary>
        /// Static function to read an IInstrumentItem from a binary stream.  The read only works on the length of the
        /// binary stream.
        /// </summary>
        /// <param name="instrumentItem">the instrument item</param>
        /// <param name="reader">the binary reader to read from</param>
        public static IInstrumentItem ReadFromInstrument(IInstrumentItem instrumentItem, System.IO.BinaryReader reader)
        {
            long length = reader.BaseStream.Length;
            // Reads the full stream length, so the reader is expected to start at position zero.
            byte[] message = reader.ReadBytes((int)length);
            Exception exception;
            if (!instrumentItem.FromBinary(new List<byte>(message), instrumentItem.Version, out exception))
            {
                throw exception;
            }
            return instrumentItem;
        }
    }
}
