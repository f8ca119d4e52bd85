/*
 * Defines the Action command with id 65537 that sends the PC's current local time; the payload is
 * built when WriteToBinary runs, not when the command is created, and Clone copies only the
 * inherited identity fields.
 */
using System;
using System.IO;

namespace CalroVex.MercuryDeviceSupport
{
    public class MercurySetSystemTimeCommand : MercuryCommand
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MercurySetSystemTimeCommand() : base(MercuryCommsCommonCommandId.MercurySetSystemTimeCommand, InstrumentCommandType.Action, MercuryCommonAction.MercurySetSystemTimeCommand)
        {
        }

        public override void WriteToBinary(BinaryWriter writer, int instrumentVersion)
        {
            // No version prefix is written and instrumentVersion is ignored; each field goes out
            // as a little-endian UInt16, 16 bytes in all, with DayOfWeek as 0 for Sunday through 6
            // for Saturday.
            DateTime dateTimeNow = DateTime.Now;

            writer.Write((UInt16)dateTimeNow.Year);
            writer.Write((UInt16)dateTimeNow.Month);
            writer.Write((UInt16)dateTimeNow.DayOfWeek);
            writer.Write((UInt16)dateTimeNow.Day);
            writer.Write((UInt16)dateTimeNow.Hour);
            writer.Write((UInt16)dateTimeNow.Minute);
            writer.Write((UInt16)dateTimeNow.Second);
            writer.Write((UInt16)dateTimeNow.Millisecond);
        }

        /// <summary>
        /// clone
        /// </summary>
        /// <returns>a clone of this object</returns>
        public override object Clone()
        {
            MercurySetSystemTimeCommand command = new MercurySetSystemTimeCommand();
            command.CopyFrom(this);

            return command;
        }
    }
}
