using System.Collections.Generic;

namespace CalroVex.MercuryDeviceSupport
{
    /// <summary>
    /// Queue that holds at most depth items, dropping the oldest when a new one would exceed it.
    /// </summary>
    public class FixedSizedQueue<T>
    {
        private readonly Queue<T> _queue = new Queue<T>();
        private readonly int _depth;

        public FixedSizedQueue(int depth)
        {
            _depth = depth;
        }

        public int Count
        {
            get { return _queue.Count; }
        }

        public void Enqueue(T item)
        {
            _queue.Enqueue(item);
            while (_queue.Count > _depth)
            {
                _queue.Dequeue();
            }
        }
    }
}
