/*
 * Tests how items are persisted and read back. The system-time reply is parsed from raw bytes and
 * straight from a reader. Versioned records begin with a VERSIONED string, version and body
 * length, while records without that marker are read as the bare body. Results-file records carry
 * only an Int32 length prefix, and the reader skips to the end of each record. Items also
 * round-trip through files and streams, and persistence constraints pick which version an item is
 * read with. The set-time commands are written and read back into a reply because both use the
 * same sixteen-byte layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalroVex.MercuryDeviceSupport;
using Xunit;

namespace CalroVex.MercuryDeviceSupport.Tests
{
    public class RecordTests
    {
        /// <summary>
        /// These are the same sixteen bytes as the example's sample reply.
        /// </summary>
        private static readonly byte[] ReplyBytes = Convert.FromHexString("EA070C0001000E0009001E0005007B00");

        private static short[] Fields(MercuryGetSystemTimeResponse r)
        {
            // The fields are listed in wire order, with day of week in third place.
            return new[] { r.Year, r.Month, r.DayOfWeek, r.Day, r.Hour, r.Minute, r.Second, r.Milliseconds };
        }

        /// <summary>
        /// The eight 16-bit values at the start of the bytes, as written by the set-time commands.
        /// </summary>
        private static short[] Fields(byte[] bytes, int offset = 0)
        {
            // The fields are read as little-endian Int16 values at offset + 2i. The offset lets
            // callers skip a length prefix, for example 4 for a results-file record.
            return Enumerable.Range(0, 8).Select(i => BitConverter.ToInt16(bytes, offset + 2 * i)).ToArray();
        }

        /// <summary>
        /// An item that records the version it is read with.
        /// </summary>
        private class VersionProbe : InstrumentItemBase
        {
            public bool Common;
            public int ReadVersion;
            public override bool IsCommonIDD { get { return Common; } }
            public override void ReadFromBinary(BinaryReader reader, int instrumentVersion) { ReadVersion = instrumentVersion; }
            public override object Clone() { return new VersionProbe(); }
        }

        [Fact]
        public void SystemTimeReplyReadsEightFields()
        {
            var reply = new MercuryGetSystemTimeResponse();
            Exception exception;
            Assert.True(reply.FromBinary(ReplyBytes.ToList(), reply.Version, out exception));
            // ToString shows three millisecond digits, unlike CommsEventItem's two, and leaves out
            // the day-of-week field.
            Assert.Equal("12/14/2026 09:30:05.123", reply.ToString());
            Assert.Equal(new short[] { 2026, 12, 1, 14, 9, 30, 5, 123 }, Fields(reply));

            // ReadFromInstrument reads the bare wire layout from the reader and returns the filled
            // item.
            var read = MercuryInstrumentItemBinaryReader.ReadFromInstrument(new MercuryGetSystemTimeResponse(), new BinaryReader(new MemoryStream(ReplyBytes)));
            Assert.Equal("12/14/2026 09:30:05.123", read.ToString());
            // All-zero fields still print at full width, padded with zeros.
            Assert.Equal("00/00/0000 00:00:00.000", new MercuryGetSystemTimeResponse().ToString());
        }

        [Fact]
        public void ShortReplyIsNotRead()
        {
            Exception exception;
            // Fifteen bytes are one short of sixteen. FromBinary reports the EndOfStreamException
            // through its out parameter, while ReadFromInstrument lets it propagate.
            Assert.False(new MercuryGetSystemTimeResponse().FromBinary(ReplyBytes.Take(15).ToList(), 2, out exception));
            Assert.IsType<EndOfStreamException>(exception);
            Assert.Throws<EndOfStreamException>(() => MercuryInstrumentItemBinaryReader.ReadFromInstrument(new MercuryGetSystemTimeResponse(), new BinaryReader(new MemoryStream(ReplyBytes.Take(15).ToArray()))));

            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // BinaryWriter.Write(string) writes a length-prefixed string, which is the marker
            // ReadFromBinary looks for. Two Int32 values follow: the version 2 and the body
            // length.
            writer.Write("VERSIONED");
            writer.Write(2);
            writer.Write(15);
            writer.Write(ReplyBytes, 0, 15);
            stream.Position = 0;
            // The declared length of 15 matches the bytes actually present, and reading still
            // fails, so a short body is not padded.
            Assert.Throws<EndOfStreamException>(() => MercuryInstrumentItemBinaryReader.ReadFromBinary(new MercuryGetSystemTimeResponse(), new BinaryReader(stream)));
        }

        [Fact]
        public void ReplyCloneCopiesEveryField()
        {
            var reply = new MercuryGetSystemTimeResponse { Year = 1, Month = 2, DayOfWeek = 3, Day = 4, Hour = 5, Minute = 6, Second = 7, Milliseconds = 8, Id = 9 };
            var clone = (MercuryGetSystemTimeResponse)reply.Clone();
            Assert.Equal(Fields(reply), Fields(clone));
            Assert.Equal(9u, clone.Id);
        }

        [Fact]
        public void VersionedRecordReadsBackIntoAReply()
        {
            var stream = new MemoryStream();
            // WriteToBinary writes the VERSIONED marker, version 2, the body length 16 and then
            // the same sixteen bytes the command sends on the wire.
            MercuryInstrumentItemBinaryWriter.WriteToBinary(new MercurySetSystemTimeCommand(), new BinaryWriter(stream));
            stream.Position = 0;
            var reader = new BinaryReader(stream);
            Assert.Equal("VERSIONED", reader.ReadString());
            Assert.Equal(2, reader.ReadInt32());
            Assert.Equal(16, reader.ReadInt32());
            var itemBytes = reader.ReadBytes(16);

            // The stream is rewound so ReadFromBinary sees the marker and handles the header
            // itself before filling the reply.
            stream.Position = 0;
            var reply = (MercuryGetSystemTimeResponse)MercuryInstrumentItemBinaryReader.ReadFromBinary(new MercuryGetSystemTimeResponse(), reader);
            Assert.Equal(Fields(itemBytes), Fields(reply));
        }

        [Fact]
        public void RecordWithoutTheMarkerIsReadInTheDiamondFormat()
        {
            var reader = new BinaryReader(new MemoryStream(ReplyBytes));
            // Without the marker, ReadFromBinary reads the bytes as the bare body, the format this
            // test calls Diamond.
            var reply = MercuryInstrumentItemBinaryReader.ReadFromBinary(new MercuryGetSystemTimeResponse(), reader);
            Assert.Equal("12/14/2026 09:30:05.123", reply.ToString());
        }

        [Fact]
        public void ResultsFileRecordReadsBackIntoAReply()
        {
            var stream = new MemoryStream();
            // A results-file record is an Int32 body length followed by the body, 4 + 16 = 20
            // bytes, with no marker or version.
            new MercuryInstrumentItemResultsFileWriter(2, new MercurySetSystemTimeCommand()).WriteToBinary(new BinaryWriter(stream));
            var bytes = stream.ToArray();
            Assert.Equal(16, BitConverter.ToInt32(bytes, 0));
            Assert.Equal(20, bytes.Length);

            var reply = new MercuryGetSystemTimeResponse();
            stream.Position = 0;
            new MercuryInstrumentItemResultsFileReader(2, reply).ReadFromBinary(new BinaryReader(stream));
            Assert.Equal(Fields(bytes, 4), Fields(reply));
        }

        [Fact]
        public void ResultsFileReaderConsumesOnlyItsOwnRecord()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            new MercuryInstrumentItemResultsFileWriter(2, new MercurySetCombinedSystemTimeCommand()).WriteToBinary(writer);
            new MercuryInstrumentItemResultsFileWriter(2, new MercurySetSystemTimeCommand()).WriteToBinary(writer);
            var bytes = stream.ToArray();
            // The second record starts after the 4-byte prefix plus the first body. The combined
            // body is longer than sixteen bytes because of its zone suffix.
            int second = 4 + BitConverter.ToInt32(bytes, 0);

            stream.Position = 0;
            var reader = new BinaryReader(stream);
            var first = new MercuryGetSystemTimeResponse();
            new MercuryInstrumentItemResultsFileReader(2, first).ReadFromBinary(reader);
            // The get-time reply reads only sixteen bytes, yet the reader moves to the end of the
            // whole record using its length prefix, so the next record starts in the right place.
            Assert.Equal(second, stream.Position);
            var next = new MercuryGetSystemTimeResponse();
            new MercuryInstrumentItemResultsFileReader(2, next).ReadFromBinary(reader);

            Assert.Equal(Fields(bytes, 4), Fields(first));
            Assert.Equal(Fields(bytes, second + 4), Fields(next));
            Assert.Equal(bytes.Length, stream.Position);
        }

        [Fact]
        public void ItemsGoToAndComeFromFilesStreamsAndBytes()
        {
            var file = Path.GetTempFileName();
            Exception exception;
            var command = new MercurySetSystemTimeCommand();
            // Path.GetTempFileName creates an empty file, which ToFile overwrites. The file's
            // first sixteen bytes are the time fields, so with version 2 ToFile writes the bare
            // body rather than a versioned record.
            Assert.True(command.ToFile(file, 2, out exception));
            var fromFile = new MercuryGetSystemTimeResponse();
            Assert.True(fromFile.FromFile(file, 2, out exception));
            Assert.Equal(Fields(File.ReadAllBytes(file)), Fields(fromFile));
            File.Delete(file);

            var stream = new MemoryStream();
            // ToStream writes the same bare body, which is why the stream is rewound before
            // reading and its fields are read from offset 0.
            command.ToStream(stream, 2);
            stream.Position = 0;
            var fromStream = new MercuryGetSystemTimeResponse();
            Assert.True(fromStream.FromStream(stream, 2, out exception));
            Assert.Equal(Fields(stream.ToArray()), Fields(fromStream));
        }

        [Fact]
        public void MissingFileIsNotRead()
        {
            Exception exception;
            // A fresh GUID name under the temp path points at a file that does not exist. FromFile
            // returns false and passes the FileNotFoundException out rather than throwing.
            Assert.False(new MercuryGetSystemTimeResponse().FromFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), 2, out exception));
            Assert.IsType<FileNotFoundException>(exception);
        }

        [Theory]
        [InlineData(false, 2)]
        [InlineData(true, 1)]
        public void ConstraintsReadWithTheItemsVersion(bool common, int version)
        {
            var probe = new VersionProbe { Common = common };
            Exception exception;
            // With constraints (1, 2), common items are read with 1 and all others with 2. The
            // empty byte list is enough because the probe reads nothing.
            Assert.True(probe.FromBinary(new List<byte>(), new InstrumentItemPersistenceContraints(1, 2), out exception));
            Assert.Equal(version, probe.ReadVersion);
        }

        [Fact]
        public void OtherConstraintsOverloadsAreNotImplemented()
        {
            var item = new MercuryGetSystemTimeResponse();
            var constraints = new InstrumentItemPersistenceContraints(1, 2);
            Exception exception;
            Assert.Throws<NotImplementedException>(() => item.ToBinary(constraints));
            Assert.Throws<NotImplementedException>(() => item.ToFile("x", constraints, out exception));
            Assert.Throws<NotImplementedException>(() => item.ToStream(new MemoryStream(), constraints));
            Assert.Throws<NotImplementedException>(() => item.FromFile("x", constraints, out exception));
            Assert.Throws<NotImplementedException>(() => item.FromStream(new MemoryStream(), constraints, out exception));
        }
    }
}
