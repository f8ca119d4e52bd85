/*
 * Decodes the instrument's system time reply as eight 16-bit fields and formats it for display. It
 * writes nothing itself, because MercuryResponse empties WriteToBinary. CopyFrom, which Clone
 * uses, lets the base copy Id, Name, UserName and Type before it copies the time fields.
 */
using System;
using System.IO;

namespace CalroVex.MercuryDeviceSupport
{
    public class MercuryGetSystemTimeResponse : MercuryResponse
    {
        public Int16 Year { get; set; }

        public Int16 Month { get; set; }

        public Int16 DayOfWeek { get; set; }

        public Int16 Day { get; set; }

        public Int16 Hour { get; set; }

        public Int16 Minute { get; set; }

        public Int16 Second { get; set; }

        public Int16 Milliseconds { get; set; }
        
        public override void ReadFromBinary(BinaryReader reader, int instrumentVersion)
        {
            // The base reads an Int32 version only when IsVersioned is true, which this class
            // leaves false, so the time fields start at the first byte.
            base.ReadFromBinary(reader, instrumentVersion);

            // Little-endian Int16 values in this fixed order, 16 bytes in all, matching the order
            // MercurySetSystemTimeCommand writes; a shorter message throws EndOfStreamException,
            // which FromBinary turns into a false result.
            Year         = reader.ReadInt16();
            Month        = reader.ReadInt16();
            DayOfWeek    = reader.ReadInt16();
            Day          = reader.ReadInt16();
            Hour         = reader.ReadInt16();
            Minute       = reader.ReadInt16();
            Second       = reader.ReadInt16();
            Milliseconds = reader.ReadInt16();
        }

        public override string ToString()
        {
            // DayOfWeek is not used; the fields are shown as read, so out-of-range fields,
            // including all zeros, still give a display string.
            return string.Format("{0:00}/{1:00}/{2:0000} {3:00}:{4:00}:{5:00}.{6:000}", Month, Day, Year, Hour, Minute, Second, Milliseconds);
        }

        public override void CopyFrom(object o)
        {
            base.CopyFrom(o);

            CommonComponents.General.CheckParameter.ForNull(o);
            // The as-cast gives null for any other type, which ForAsFailure checks before the
            // fields are read.
            MercuryGetSystemTimeResponse mercuryGetSystemTimeResponse = o as MercuryGetSystemTimeResponse;
            CommonComponents.General.CheckParameter.ForAsFailure(mercuryGetSystemTimeResponse);

            Year         = mercuryGetSystemTimeResponse.Year;
            Month        = mercuryGetSystemTimeResponse.Month;
            DayOfWeek    = mercuryGetSystemTimeResponse.DayOfWeek;
            Day          = mercuryGetSystemTimeResponse.Day;
            Hour         = mercuryGetSystemTimeResponse.Hour;
            Minute       = mercuryGetSystemTimeResponse.Minute;
            Second       = mercuryGetSystemTimeResponse.Second;
            Milliseconds = mercuryGetSystemTimeResponse.Milliseconds;
        }
        public override object Clone()
        {
            MercuryGetSystemTimeResponse newOut = new MercuryGetSystemTimeResponse();
            newOut.CopyFrom(this);

            return newOut;
        }
    }
}
