/*
 * Action command that stamps the host's current UTC date and time and its system time-zone id into
 * the payload at the moment it is serialized, not when the command is built.
 */
using System;
using System.IO;
using NodaTime;
using System.Text;

namespace CalroVex.MercuryDeviceSupport
{
    public class MercurySetCombinedSystemTimeCommand : MercuryCommand
    {
        public MercurySetCombinedSystemTimeCommand() : base(MercuryCommsCommonCommandId.MercurySetCombinedSystemTimeCommand, InstrumentCommandType.Action, MercuryCommonAction.MercurySetCombinedSystemTimeCommand)
        {

        }

        public override void WriteToBinary(BinaryWriter writer, int instrumentVersion)
        {
            // The time goes out as eight 16-bit fields: year, month, day of week, day, hour,
            // minute, second, millisecond.
            var time = DateTime.UtcNow;
            writer.Write((ushort)time.Year);
            writer.Write((ushort)time.Month);
            //DayOfWeek, Sunday=0, Monday = 1
            writer.Write((ushort)time.DayOfWeek);
            writer.Write((ushort)time.Day);
            writer.Write((ushort)time.Hour);
            writer.Write((ushort)time.Minute);
            writer.Write((ushort)time.Second);
            writer.Write((ushort)time.Millisecond);
            var zoneName = DateTimeZoneProviders.Tzdb.GetSystemDefault().ToString();
            char[] terminator = new char[] { (char)0 };
            // The zone id goes out as an Int32 count of UTF-16 chars including the terminator,
            // then the chars, then a two-byte zero; a 13-char id writes 14, then 26 bytes, then 2
            // zero bytes.
            writer.Write(zoneName.Length + 1);
            writer.Write(Encoding.Unicode.GetBytes(zoneName));
            writer.Write(Encoding.Unicode.GetBytes(terminator));
        }

        public override object Clone()
        {
            var clone = new MercurySetCombinedSystemTimeCommand();
            clone.CopyFrom(this);
            return clone;
        }
    }
}
