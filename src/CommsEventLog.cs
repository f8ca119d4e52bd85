/*
 * Keeps recent communications events in a queue sized by depth (default 1000) and can also write
 * each one as a text line to a writer; one lock guards both, so queue order and file order match.
 */
using System.IO;

namespace CalroVex.MercuryDeviceSupport
{
    public class CommsEventLog : IMercuryInstrumentCommsLog
    {
        private readonly FixedSizedQueue<CommsEventItem> _events;
        private StreamWriter _filestream;
        private readonly object _key = new object();

        public CommsEventLog(StreamWriter fs = null, int depth = 1000)
        {
            _events = new FixedSizedQueue<CommsEventItem>(depth);
            _filestream = fs;
        }

        public int Count
        {
            get { lock (_key) return _events.Count; }
        }

        public void Add(CommsEventItem item)
        {
            lock (_key)
            {
                CommonComponents.General.CheckParameter.ForNull(item);

                // The stored entry is a clone, so changes the caller makes to item afterwards do
                // not reach the log.
                _events.Enqueue(item.Clone() as CalroVex.MercuryDeviceSupport.CommsEventItem);
                if (_filestream != null)
                {
                    try
                    {
                        // Flushing after each line keeps the file current; after any write or
                        // flush exception, later events go to the queue only.
                        _filestream.WriteLine(item.ToString());
                        _filestream.Flush();
                    }
                    catch (System.Exception)
                    {
                        _filestream = null;  // stop writing to the file - we have failed
                    }
                }
            }
        }
    }
}
