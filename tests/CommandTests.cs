/*
 * Checks what each common command writes to the wire, including clock fields taken from the local
 * or UTC clock and the time-zone suffix of the combined command. It also checks the command ids
 * and that Clone keeps the base fields. Further tests cover the descriptions, the refusal to read
 * bytes into a command, InstrumentCommand construction and sequence numbering, action-status ids,
 * and the inclusive range checks on the three enums.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using CalroVex.MercuryDeviceSupport;
using NodaTime;
using Xunit;

namespace CalroVex.MercuryDeviceSupport.Tests
{
    public class CommandTests
    {
        /// <summary>
        /// The using block flushes and closes the writer before ToArray, which still works on the
        /// closed MemoryStream.
        /// </summary>
        internal static byte[] Wire(IInstrumentItem item)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                MercuryInstrumentItemBinaryWriter.WriteToInstrument(item, writer);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// Writes the item and checks that its eight clock fields lie between the clock read just
        /// before and just after the write.
        /// </summary>
        private static byte[] WireCheckingClock(IInstrumentItem item, Func<DateTime> clock)
        {
            var before = clock();
            // The written fields hold only whole milliseconds, so before is cut down to whole
            // milliseconds. For example, a clock at 10:00:00.1234567 writes 10:00:00.123, which
            // would fall below an untruncated before.
            before = before.AddTicks(-(before.Ticks % TimeSpan.TicksPerMillisecond));
            var bytes = Wire(item);
            var after = clock();
            var reader = new BinaryReader(new MemoryStream(bytes));
            // The fields are in wire order: year, month, day of week, day, hour, minute, second,
            // millisecond. The DateTime skips f[2], and the day of week is checked on its own,
            // with Sunday as 0.
            var f = Enumerable.Range(0, 8).Select(i => (int)reader.ReadUInt16()).ToArray();
            var written = new DateTime(f[0], f[1], f[3], f[4], f[5], f[6], f[7]);
            Assert.InRange(written, before, after);
            Assert.Equal((int)written.DayOfWeek, f[2]);
            return bytes;
        }

        [Fact]
        public void CommandsWriteTheirWireBytes()
        {
            Assert.Empty(Wire(new MercuryPingConnectionCommand()));
            Assert.Empty(Wire(new MercuryGetSystemTimeCommand()));
            Assert.Empty(Wire(new MercuryGetInstrumentVersionCommand()));
            // The plain set-time command writes only the sixteen clock bytes, taken from local
            // time.
            Assert.Equal(16, WireCheckingClock(new MercurySetSystemTimeCommand(), () => DateTime.Now).Length);

            // The combined command writes UTC clock fields, then an Int32 at offset 16 that counts
            // UTF-16 characters including a terminating null, then the NodaTime TZDB
            // system-default zone id as UTF-16LE. A three-character id gives a count of 4 and
            // eight bytes from offset 20.
            var combined = WireCheckingClock(new MercurySetCombinedSystemTimeCommand(), () => DateTime.UtcNow);
            var zone = DateTimeZoneProviders.Tzdb.GetSystemDefault().Id;
            Assert.Equal(zone.Length + 1, BitConverter.ToInt32(combined, 16));
            Assert.Equal(Encoding.Unicode.GetBytes(zone + "\0"), combined.Skip(20).ToArray());
        }

        [Theory]
        [InlineData(typeof(MercuryPingConnectionCommand), 15u)]
        [InlineData(typeof(MercuryGetSystemTimeCommand), 1u)]
        [InlineData(typeof(MercuryGetInstrumentVersionCommand), 0u)]
        [InlineData(typeof(MercurySetSystemTimeCommand), 65537u)]
        [InlineData(typeof(MercurySetCombinedSystemTimeCommand), 0x00010023u)]
        public void CommandsHaveTheirIdAndCloneKeepsTheBaseFields(Type commandType, uint id)
        {
            // Activator needs each command type to have a public parameterless constructor. The
            // constructor sets the Id under test.
            var command = (MercuryCommand)Activator.CreateInstance(commandType);
            Assert.Equal(id, command.Id);
            command.Id = 7;
            command.Name = "name";
            command.UserName = "user";
            command.Type = InstrumentCommandType.None;

            // The fields are changed after construction, so the clone must copy them rather than
            // rebuild defaults, and it must keep the concrete type.
            var clone = (MercuryCommand)command.Clone();

            Assert.IsType(commandType, clone);
            Assert.Equal(new object[] { 7u, "name", "user", InstrumentCommandType.None }, new object[] { clone.Id, clone.Name, clone.UserName, clone.Type });
        }

        [Fact]
        public void PingAndVersionShowTheCommandName()
        {
            Assert.Equal(MercuryCommonAction.MercuryPingConnectionCommand, new MercuryPingConnectionCommand().ToString());
            Assert.Equal(MercuryCommonAction.MercuryGetInstrumentVersionCommand, new MercuryGetInstrumentVersionCommand().ToString());
        }

        [Fact]
        public void ReadingACommandFails()
        {
            Exception exception;
            // The byte content is irrelevant. Commands refuse to be read and report this through
            // the out exception rather than by throwing.
            Assert.False(new MercurySetSystemTimeCommand().FromBinary(new byte[16].ToList(), 2, out exception));
            Assert.Equal("ReadFromBinary should not be called on commands", exception.Message);
        }

        [Fact]
        public void InstrumentCommandTakesItsParametersAndNextSequenceNumber()
        {
            var parameters = new MercuryPingConnectionCommand();
            var first = new InstrumentCommand("Ping", InstrumentCommandType.GetProperty, parameters);
            var second = new InstrumentCommand("Ping", InstrumentCommandType.GetProperty, parameters);

            Assert.Equal(InstrumentCommandResult.Ok, first.Result);
            // SubCommandId comes from the parameters' Id, which is 15 for ping.
            Assert.Equal(15u, first.SubCommandId);
            // The sequence number comes from a counter shared across instances, so the same
            // parameters still give consecutive numbers.
            Assert.Equal(first.SequenceNumber + 1, second.SequenceNumber);
            // OutDescription joins the command type, the key and the parameters' ToString.
            Assert.Equal("GetProperty Ping MercuryPingConnectionCommand", first.OutDescription);
        }

        [Theory]
        [InlineData(null, InstrumentCommandType.Action)]
        [InlineData("Ping", (InstrumentCommandType)2)]
        public void InstrumentCommandRejectsANullKeyOrBadType(string key, InstrumentCommandType type)
        {
            // ThrowsAny accepts subclasses, so a null key and an unnamed type value both pass
            // whichever ArgumentException kind they raise.
            Assert.ThrowsAny<ArgumentException>(() => new InstrumentCommand(key, type, new MercuryPingConnectionCommand()));
        }

        [Fact]
        public void ActionStatusMovesTheCommandIntoTheActionStatusRange()
        {
            var command = new MercurySetCombinedSystemTimeCommand();
            var status = new MercuryActionStatus(command);

            // The low 16 bits, 0x0023, are kept and the high half becomes 0x0004. The name is
            // "ACTION_STATUS:" followed by the command class name.
            Assert.Equal(0x00040023u, status.Id);
            Assert.Equal("ACTION_STATUS:MercurySetCombinedSystemTimeCommand", status.Name);
            // Clone keeps a reference to the same command object rather than copying it.
            Assert.Same(command, ((MercuryActionStatus)status.Clone()).Command);
        }

        [Theory]
        [InlineData(typeof(InstrumentCommandType))]
        [InlineData(typeof(ConnectAs))]
        [InlineData(typeof(InstrumentCommandResult))]
        public void ParameterChecksAcceptTheNamedSpanOnly(Type enumType)
        {
            // Cast<int> works because these enums are int-backed. The checks accept from the
            // lowest defined value to the highest, inclusive, and reject one step beyond either
            // end.
            var values = Enum.GetValues(enumType).Cast<int>().ToArray();
            Action<int> check = value =>
            {
                if (enumType == typeof(InstrumentCommandType)) CheckParameterHelper.ForBadInstrumentCommandType((InstrumentCommandType)value);
                else if (enumType == typeof(ConnectAs)) CheckParameterHelper.ForBadConnectAs((ConnectAs)value);
                else CheckParameterHelper.ForBadInstrumentCommandResult((InstrumentCommandResult)value);
            };

            check(values.Min());
            check(values.Max());
            Assert.Throws<ArgumentOutOfRangeException>(() => check(values.Min() - 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => check(values.Max() + 1));
        }
    }
}
