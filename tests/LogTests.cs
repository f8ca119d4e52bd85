/*
 * Tests the communications event log: its in-memory depth limit, one written line per event, how
 * it handles a failing writer and null items, and the text form of events. It also tests
 * ReceivedInstrumentItem text and cloning, how MessageInfo turns typed placeholders into
 * positional ones and copies itself, and that NullApplicationLogger accepts every call.
 */
using System;
using System.IO;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryDeviceSupport;
using Xunit;

namespace CalroVex.MercuryDeviceSupport.Tests
{
    public class LogTests
    {
        /// <summary>
        /// The 120 ms value checks millisecond formatting: CommsEventItem and
        /// ReceivedInstrumentItem show it as .12, so only hundredths appear.
        /// </summary>
        private static readonly DateTime At = new DateTime(2026, 12, 14, 9, 30, 5, 120);

        /// <summary>
        /// A stream whose writes fail while Fail is set.
        /// </summary>
        private class FailingStream : MemoryStream
        {
            /// <summary>
            /// This public field is set to true at first, so the first writes fail; tests clear it
            /// later to let writes succeed.
            /// </summary>
            public bool Fail = true;
            public override void Write(byte[] buffer, int offset, int count)
            {
                if (Fail) throw new IOException("disk full");
                base.Write(buffer, offset, count);
            }
        }

        private static CommsEventItem Sent(uint sequenceNumber)
        {
            return new CommsEventItem { Time = At, Event = CommsEventCategory.SendCommand, SequenceNumber = sequenceNumber, Description = "Ping" };
        }

        [Fact]
        public void CommsEventLogKeepsTheNewestEventsAndWritesEachLine()
        {
            var stream = new MemoryStream();
            // The depth of 2 limits only the in-memory events. Three adds leave a Count of 2,
            // while all three lines reach the stream.
            var log = new CommsEventLog(new StreamWriter(stream), 2);

            log.Add(Sent(1));
            log.Add(Sent(2));
            log.Add(Sent(3));

            Assert.Equal(2, log.Count);
            // The test never flushes or disposes the StreamWriter, so lines appearing here show
            // that Add pushes each line to the stream itself. Each line ends with NewLine, which
            // leaves a trailing empty entry after Split.
            var lines = new StreamReader(new MemoryStream(stream.ToArray())).ReadToEnd().Split(Environment.NewLine);
            Assert.Equal(new[] { Sent(1).ToString(), Sent(2).ToString(), Sent(3).ToString(), "" }, lines);
        }

        [Fact]
        public void CommsEventLogStopsWritingAfterAFailedWrite()
        {
            var stream = new FailingStream();
            var log = new CommsEventLog(new StreamWriter(stream));

            // The IOException does not escape Add, and the event is still kept in memory.
            log.Add(Sent(1));
            stream.Fail = false;
            log.Add(Sent(2));

            Assert.Equal(2, log.Count);
            // After one failed write the log writes nothing more, even though the stream now
            // accepts writes, so the length stays 0 while Count reaches 2.
            Assert.Equal(0, stream.Length);
        }

        [Fact]
        public void CommsEventLogRejectsANullItem()
        {
            Assert.Throws<ArgumentNullException>(() => new CommsEventLog().Add(null));
        }

        [Theory]
        [InlineData(CommsEventCategory.SendCommand, 4u, "12/14/2026 09:30:05.12 SendCommand 25ms 4 Ok Ping ")]
        [InlineData(CommsEventCategory.Connect, null, "12/14/2026 09:30:05.12 Connect Ok Ping ")]
        [InlineData(CommsEventCategory.StatusReceived, 4u, "12/14/2026 09:30:05.12 StatusReceived 4 Ok Ping ")]
        public void CommsEventItemShowsItsForm(CommsEventCategory category, uint? sequenceNumber, string expected)
        {
            var item = new CommsEventItem { Time = At, Event = category, SequenceNumber = sequenceNumber, Description = "Ping", AckTimeMilliSeconds = 25 };
            Assert.Equal(expected, item.ToString());
        }

        [Fact]
        public void ReceivedItemShowsAndClonesItsItem()
        {
            var received = new ReceivedInstrumentItem("Ping", new MercuryPingConnectionCommand(), At);
            var clone = (ReceivedInstrumentItem)received.Clone();

            // The text is the time, the key and the item's ToString. The clone gets its own copy
            // of the item.
            Assert.Equal("12/14/2026 09:30:05.12 Ping MercuryPingConnectionCommand", received.ToString());
            Assert.Equal(received.ToString(), clone.ToString());
            Assert.NotSame(received.Item, clone.Item);
        }

        [Fact]
        public void ReceivedItemRejectsAnEmptyKeyOrNullItem()
        {
            Assert.Throws<ArgumentException>(() => new ReceivedInstrumentItem("", new MercuryPingConnectionCommand(), At));
            Assert.Throws<ArgumentNullException>(() => new ReceivedInstrumentItem("Ping", null, At));
        }

        [Fact]
        public void MessageInfoNumbersItsPlaceholdersAndPacksItsId()
        {
            // Each {name:type} placeholder becomes {0}, {1} and so on in order, and the types are
            // collected into MessageParameters. UniqueId is compared with a fixed packed value.
            var info = new MessageInfo("Heater {zone:int} at {temp:float}", SystemLogLevelEnum.MajorError, InstrumentIdEnum.Dsc, "Heater", 3, "Over", 5, 2, "help");
            var clone = (MessageInfo)info.Clone();

            Assert.Equal("Heater {0} at {1}", info.FormattedMessage);
            Assert.Equal(new[] { "int", "float" }, info.MessageParameters);
            Assert.Equal("1103005", info.UniqueId);
            // Assert.Equal compares nested arrays such as MessageParameters element by element, so
            // this checks the values of every field, not whether the clone shares references.
            Assert.Equal(
                new object[] { info.MessageParameters, info.Level, info.InstrumentId, info.GroupIdName, info.GroupIdNumber, info.MessageIdName, info.MessageIdNumber, info.UserNumber, info.UniqueId, info.FormattedMessage, info.UnFormattedMessage, info.HelpMessage },
                new object[] { clone.MessageParameters, clone.Level, clone.InstrumentId, clone.GroupIdName, clone.GroupIdNumber, clone.MessageIdName, clone.MessageIdNumber, clone.UserNumber, clone.UniqueId, clone.FormattedMessage, clone.UnFormattedMessage, clone.HelpMessage });
        }

        [Fact]
        public void MessageInfoRejectsAPlaceholderWithoutAType()
        {
            // A placeholder without its colon and type fails with IndexOutOfRangeException, not an
            // ArgumentException.
            Assert.Throws<IndexOutOfRangeException>(() => new MessageInfo("Heater {zone}", SystemLogLevelEnum.MajorError, InstrumentIdEnum.Dsc, "Heater", 3, "Over", 5, 2, "help"));
        }

        [Fact]
        public void NullLoggerDiscardsEverything()
        {
            // Every member is called with a pop-up flag and an exception, and the test passes as
            // long as none of them throws.
            IMercuryInstrumentLogDelegate logger = new NullApplicationLogger();
            var e = new Exception("x");
            logger.Log("m", e);
            logger.Debug("m", true, e);
            logger.Info(1, "m", true, e);
            logger.Warning(1, "m", true, e);
            logger.Error(1, "m", true, e);
            logger.DebugConfigOnlyDebug("m", true, e);
        }
    }
}
