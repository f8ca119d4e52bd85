/*
 * Holds one communications log entry (time, category, result, optional sequence number, texts and
 * acknowledge time) and renders it as a single text line; CopyFrom copies all seven properties and
 * Clone builds a fresh item through it, so the copy is not changed by later setter calls on the
 * source.
 */
namespace CalroVex.MercuryDeviceSupport
{
    public class CommsEventItem : System.ICloneable, CommonComponents.General.IDeepCopyableFrom
    {
        public System.DateTime Time { get; set; }
        public CommsEventCategory Event { get; set; }
        public CommsEventResult Result { get; set; }
        public uint? SequenceNumber { get; set; }
        public string Description { get; set; }
        public string ExceptionMessage { get; set; }
        public long AckTimeMilliSeconds { get; set; }

        public override string ToString()
        {
            // Only SendCommand lines include the acknowledge time, with an ms suffix; other events
            // leave out the sequence-number field when it is null instead of printing an empty
            // gap. The "/" in the time format is the current culture's date separator.
            if (Event == CommsEventCategory.SendCommand)
                return string.Format("{0} {1} {2}ms {3} {4} {5} {6}", Time.ToString("MM/dd/yyyy HH:mm:ss.ff"), Event, AckTimeMilliSeconds, SequenceNumber, Result, Description, ExceptionMessage);
            else if (!SequenceNumber.HasValue)
                return string.Format("{0} {1} {2} {3} {4}", Time.ToString("MM/dd/yyyy HH:mm:ss.ff"), Event, Result, Description, ExceptionMessage);
            else
                return string.Format("{0} {1} {2} {3} {4} {5}", Time.ToString("MM/dd/yyyy HH:mm:ss.ff"), Event, SequenceNumber, Result, Description, ExceptionMessage);
        }

        public void CopyFrom(object o)
        {
            CommsEventItem commsEventItem = o as CommsEventItem;
            CommonComponents.General.CheckParameter.ForAsFailure(commsEventItem);

            Time = commsEventItem.Time;
            Event = commsEventItem.Event;
            Result = commsEventItem.Result;
            SequenceNumber = commsEventItem.SequenceNumber;
            Description = commsEventItem.Description;
            ExceptionMessage = commsEventItem.ExceptionMessage;
            AckTimeMilliSeconds = commsEventItem.AckTimeMilliSeconds;
        }

        public object Clone()
        {
            CommsEventItem commsEventItem = new CommsEventItem();
            commsEventItem.CopyFrom(this);

            return commsEventItem;
        }
    }
}
