/*
 * Wraps an instrument item with the key it is filed under and the time it was received. The public
 * constructor rejects an empty key or a null item, and Clone builds through the private
 * constructor and CopyFrom, which copies key and time and clones the item.
 */
using System;
using CalroVex.CommonComponents.General;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Base class for an Instrument item that also has a key and is timestamped - used for both commands sent and status
    /// received.
    /// </summary>
    public class ReceivedInstrumentItem : IDeepCopyableFrom, ICloneable
    {
        public DateTime ReceivedAt { get; protected set; }
        public string Key { get; protected set; }
        public IInstrumentItem Item { get; protected set; }

        private ReceivedInstrumentItem() { }
        public ReceivedInstrumentItem(string key, IInstrumentItem item, DateTime receivedAt)
        {
            CheckParameter.ForNullOrEmpty(key);
            CheckParameter.ForNull(item);
            Key = key;
            Item = item;
            ReceivedAt = receivedAt;
        }

        public override string ToString()
        {
            // Prints month/day/year with 24-hour time and hundredths of a second, then the key and
            // the item's own ToString.
            return string.Format("{0} {1} {2}", ReceivedAt.ToString("MM/dd/yyyy HH:mm:ss.ff"), Key, Item);
        }

        public void CopyFrom(object o)
        {
            CheckParameter.ForNull(o);
            ReceivedInstrumentItem receivedInstrumentItem = o as ReceivedInstrumentItem;
            CheckParameter.ForAsFailure(receivedInstrumentItem);
            ReceivedAt = receivedInstrumentItem.ReceivedAt;
            Key = receivedInstrumentItem.Key;
            // The item is cloned rather than shared by reference; the source must hold a non-null
            // Item.
            Item = receivedInstrumentItem.Item.Clone() as IInstrumentItem;
        }

        public object Clone()
        {
            var clone = new ReceivedInstrumentItem();
            clone.CopyFrom(this);
            return clone;
        }
    }
}
