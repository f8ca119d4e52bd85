using System;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Holds a status and an exception (Item==null, Exception!=null) or just an item (Item!=null, Exception==null).
    /// This is used by Instrument, StatusManager and StatusDefinitions to return a received status, and if there
    /// is an exception while deserializing the received status, it is placed into this item's exception property.
    /// </summary>
    public class ReceivedStatusItem
    {
        /// <summary>
        /// Exactly one of Item and Exception is expected to be set; both are public fields with no
        /// checks.
        /// </summary>
        public ReceivedInstrumentItem Item;
        public Exception Exception;
        public ReceivedStatusItem() { }
    }
}
