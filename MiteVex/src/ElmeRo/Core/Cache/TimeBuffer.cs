using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;

namespace ElmeRo.Core.Cache
{
    /// <summary>
    /// Holds DataNodes that cover a span of time. Expired nodes at the front are overwritten with
    /// DataNode.Empty and skipped through _nullStart instead of being removed one at a time, so
    /// logical index 0 is _list[_nullStart].
    /// </summary>
    public class TimeBuffer
    {

        private List<DataNode> _list;
        private TimeSpan _length;
        private double _sum, _avg, _maxAvg;
        /// <summary>
        /// _nullStart counts the dead slots at the front of _list. _indexMax and _indexMin are
        /// physical indices into _list, not logical ones.
        /// </summary>
        private int _nullStart, _indexMax, _indexMin;
        private float _totalAvg;
        public bool AllowAdd = true;
        public readonly object SyncRemove = new object();
        public readonly object SyncAdd = new object();
        public bool SuspendRemove = false;

        /// <summary>
        /// Static registry keyed by UniqueID. Only buffers with a non-empty Guid are entered, and a
        /// later buffer with the same id replaces the earlier entry. Entries are weak, so an unused
        /// buffer can be collected; its finalizer then removes its entry through Unregister.
        /// </summary>
        public static Dictionary<Guid, WeakReference> Directory = new Dictionary<Guid, WeakReference>();

        private object _owner = null;
        private readonly Guid _uniqueID;

        public delegate void NewItems(TimeBuffer buffer, int index, int count);
        public delegate void OldItems(TimeBuffer buffer, int index, int count);

        /// <summary>
        /// Creates a new instance of a Buffer, with given TimeSpan
        /// </summary>
        /// <param name="length">TimeSpan</param>
        public TimeBuffer(TimeSpan length)
        {
            _list = new List<DataNode>();
            _length = length;
            Register();
        }

        public TimeBuffer(TimeSpan length, Guid unique)
        {
            _list = new List<DataNode>();
            _length = length;
            _uniqueID = unique;
            Register();
        }

        public TimeBuffer(TimeSpan length, Guid unique, object owner)
        {
            _list = new List<DataNode>();
            _length = length;
            _uniqueID = unique;
            _owner = owner;
            Register();
        }

        /// <summary>
        /// Copies the list and statistics but not the id or owner, so _uniqueID stays Guid.Empty
        /// and Register adds nothing to Directory.
        /// </summary>
        public TimeBuffer(TimeBuffer buffer)
        {
            _list = new List<DataNode>(buffer._list);
            _length = buffer.Length;
            _nullStart = buffer._nullStart;
            _avg = buffer._avg;
            _maxAvg = buffer._maxAvg;
            _sum = buffer._sum;
            _indexMax = buffer._indexMax;
            _indexMin = buffer._indexMin;
            _totalAvg = buffer._totalAvg;
            Register();
        }

        ~TimeBuffer()
        {
            Unregister();
        }

        private void Register()
        {
            if (HasUniqueID)
            {
                lock (Directory)
                {
                    Directory[UniqueID] = new WeakReference(this);
                }
            }
        }

        private void Unregister()
        {
            WeakReference entry;

            // Runs on the finalizer thread. An entry still alive belongs to a later buffer with the
            // same id and is kept.
            if (HasUniqueID)
            {
                lock (Directory)
                {
                    if (Directory.TryGetValue(UniqueID, out entry) && !entry.IsAlive)
                    {
                        Directory.Remove(UniqueID);
                    }
                }
            }
        }

        public string GenerateInfo()
        {
            StringBuilder sb;
            lock (_list)
            {
                sb = new StringBuilder();
                sb.AppendLine(string.Format("Buffer Length: {0}", Length));
                sb.AppendLine(string.Format("Max: {0}", Max));
                sb.AppendLine(string.Format("Min: {0}", Min));
                sb.AppendLine(string.Format("Avg: {0}", Avg));
                sb.AppendLine(string.Format("First Value: {0}", FirstValue));
                sb.AppendLine(string.Format("Last Value: {0}", LastValue));
                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine();

                for (int i = 0; i < Count; i++)
                {
                    var time = this[i].Time;
                    sb.AppendLine(string.Format("[{1}/{2}/{3} {4}:{5}:{6}.{7}];{0};", this[i].Value, time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second, time.Millisecond));
                }
            }
            return sb.ToString();
        }

        public string GenerateXInfo()
        {
            StringBuilder sb;
            lock (_list)
            {
                sb = new StringBuilder();
                for (int i = 0; i < Count; i++)
                {
                    sb.AppendLine(this[i].Value.ToString("0.000", System.Globalization.NumberFormatInfo.InvariantInfo));
                }
            }
            return sb.ToString();
        }

        public string GenerateYInfo()
        {
            StringBuilder sb;
            lock (_list)
            {
                sb = new StringBuilder();
                for (int i = 0; i < Count; i++)
                {
                    sb.AppendLine(this[i].Time.ToLongDateString());
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets a cloned version of this buffer
        /// </summary>
        /// <returns></returns>
        public TimeBuffer Clone()
        {
            // Built with TimeSpan.MaxValue so nothing can expire while it is filled; the real
            // Length is assigned at the end. It has no id, so it is not registered.
            var buffer = new TimeBuffer(TimeSpan.MaxValue);
            var nodes = new DataNode[_list.Count];
            _list.CopyTo(nodes);
            buffer._list = new List<DataNode>(nodes);
            buffer._avg = _avg;
            buffer._indexMax = _indexMax;
            buffer._indexMin = _indexMin;
            buffer._maxAvg = _maxAvg;
            buffer._nullStart = _nullStart;
            buffer._sum = _sum;
            buffer._totalAvg = _totalAvg;
            buffer.Length = Length;
            return buffer;
        }

        /// <summary>
        /// Adds a new value to buffer. calculates new
        /// minimum and maximum value
        /// </summary>
        /// <param name="value">value to be added</param>
        public virtual void Add(double value)
        {
            Add(new DataNode(value, DateTime.Now));
        }

        /// <summary>
        /// Adds a new value to buffer. calculates new
        /// minimum and maximum value
        /// </summary>
        /// <param name="node">value to be added</param>
        public virtual void Add(DataNode node)
        {
            // With AllowAdd false the node is dropped without notice.
            if (!AllowAdd)
                return;

            // Expiry runs before the new node is appended, so Full judges only the span already
            // stored.
            if (Full)
            {
                SelfCheck();
            }

            // On an empty list both indices point at slot 0, so the first node becomes both
            // minimum and maximum.
            if (_list.Count == 0)
            {
                _indexMin = 0;
                _indexMax = 0;
            }

            lock (_list)
            {
                lock (SyncAdd)
                {
                    // Stamped with the average from before this node was included. SelfCheck
                    // subtracts this stored value from _totalAvg when the node expires.
                    node.Average = (float)Avg;
                    _list.Add(node);
                }
            }
            // NaN is stored but left out of the sum, yet it still counts in InnerSize. For
            // example, 2, NaN, 4 gives a sum of 6, an InnerSize of 3 and an average of 2.
            if (!double.IsNaN(node.Value))
            {
                _sum += node.Value;
            }

            if (InnerValid)
            {
                _avg = _sum / InnerSize;
            }

            // Highest average since the last Clear. It is never lowered when nodes expire.
            if (_list.Count == 1 || _maxAvg < _avg)
            {
                _maxAvg = _avg;
            }

            // Because of >= and <=, a tie moves the index to the newest node, which expires last.
            if (node.Value >= Max)
            {
                _indexMax = _list.Count - 1;
            }

            if (node.Value <= Min)
            {
                _indexMin = _list.Count - 1;
            }

            // Adds up the average each node was stamped with, which SelfCheck subtracts again on
            // expiry; MasterAvg divides this total by Count.
            _totalAvg += node.Average;
        }

        public virtual void Add(TimeBuffer buffer)
        {
            if (buffer != null && buffer.Count > 0)
            {
                for (int i = 0; i < buffer.Count; i++)
                {

                    // Only nodes newer than the current last node are appended, which keeps time
                    // order and skips overlap with data already held.
                    if (Count > 0)
                    {
                        if (buffer[i].Time > LastValue.Time)
                        {
                            Add(buffer[i]);
                        }
                    }
                    else
                    {
                        Add(buffer[i]);
                    }
                }
            }
        }

        //SelfCheck:
        //Scans values from NullStart to the end, and removes any
        //values which are too old for th buffer's length
        private void SelfCheck()
        {
            SelfCheck(false);
        }

        //SelfCheck:
        //Scans values from NullStart to the end, and removes any
        //values which are too old for th buffer's length
        private void SelfCheck(bool compareWithFirst)
        {
            // While SuspendRemove is set nothing expires and the buffer keeps growing.
            if (SuspendRemove)
            {
                return;
            }

            double oldMax = Max;
            double oldMin = Min;
            bool forceReIndex = false;
            // Walks from the oldest live node and stops at the first one still inside the span, so
            // nodes must be in time order. FirstValue moves forward as _nullStart grows.
            // compareWithFirst measures the span from oldest to newest; otherwise age is measured
            // against DateTime.Now.
            for (int i = _nullStart; i < _list.Count; i++)
            {
                bool expired;

                if (compareWithFirst)
                {
                    expired = LastValue.Time - FirstValue.Time > _length;
                }
                else
                {
                    if (FirstValue != DataNode.Empty)
                    {
                        expired = DateTime.Now - FirstValue.Time > _length;
                    }
                    else
                    {
                        expired = true;
                    }
                }

                //If true, the value is to be removed
                if (expired)
                {
                    double value = _list[i].Value;
                    _totalAvg -= _list[i].Average;

                    RemoveValue(value);

                    _nullStart++;
                    // If the removed value held an extreme and that extreme's index now lies in
                    // the dead prefix, the indices have to be rebuilt.
                    if (value >= oldMax && _nullStart > _indexMax)
                    {
                        forceReIndex = true;
                    }

                    if (value <= oldMin && _nullStart > _indexMin)
                    {
                        forceReIndex = true;
                    }

                    _list[i] = DataNode.Empty;
                }
                else
                {
                    break;
                }
            }

            //Change percent
            double changePercent = (_nullStart / (double)_list.Count) * 100.0d;

            if (changePercent > 20.0d || forceReIndex)
            {
                _list.RemoveRange(0, _nullStart);
                _nullStart = _indexMax = _indexMin = 0;
                // Max and Min read the current indices, which start at 0, so the rescan keeps a
                // running extreme. Ties again take the later index.
                for (int i = 0; i < _list.Count; i++)
                {
                    var v = _list[i].Value;

                    if (v >= Max)
                        _indexMax = i;

                    if (v <= Min)
                        _indexMin = i;
                }
            }
        }

        //RemoveValue:
        //Subtracts given "value" from Sum; NaN was never added to it
        protected virtual void RemoveValue(double value)
        {
            if (!double.IsNaN(value))
            {
                _sum -= value;
            }
        }

        public List<DataNode> GetRawData()
        {
            return GetRawData(false);
        }

        /// <summary>
        /// Returns a copy of the live nodes after an expiry pass.
        /// </summary>
        public List<DataNode> GetRawData(bool compareWithFirst)
        {
            //Force a self time check
            SelfCheck(compareWithFirst);

            //Create list and copy values in
            List<DataNode> list;
            lock (_list)
            {
                list = new List<DataNode>(_list.Count - _nullStart);
                list.AddRange(_list.GetRange(_nullStart, _list.Count - _nullStart));
            }

            return list;
        }

        /// <summary>
        /// Returns the backing list itself, dead prefix included. Read only from index for count
        /// entries, and do not hold the list across Add, because compaction shifts the entries.
        /// </summary>
        public List<DataNode> GetInternal(out int index, out int count)
        {
            index = _nullStart;
            count = _list.Count - _nullStart;
            return _list;
        }

        /// <summary>
        /// Copies from the first live node. count must not exceed Count and array must have room,
        /// or List.CopyTo throws.
        /// </summary>
        public void CopyTo(ref DataNode[] array, int count)
        {
            lock (_list)
            {
                _list.CopyTo(_nullStart, array, 0, count);
            }
        }

        public int Capacity
        {
            get { return _list.Capacity; }
        }

        public void CalcMinMax()
        {
        }

        /// <summary>
        /// Clears entire Buffer
        /// </summary>
        public virtual void Clear()
        {
            _list.Clear();
            _nullStart = 0;
            _avg = 0d;
            _maxAvg = 0d;
            _sum = 0d;
            _totalAvg = 0;
            _indexMax = 0;
            _indexMin = 0;
        }

        /// <summary>
        /// Returns a portion of a buffer (based on timespan)
        /// </summary>
        /// <param name="time">TimeSpan given</param>
        /// <returns>Sub Buffer</returns>
        public TimeBuffer GetBuffer(TimeSpan time)
        {
            return GetBuffer(time, DateTime.Now);
        }

        /// <summary>
        /// Returns a portion of a buffer (based on timespan)
        /// </summary>
        /// <param name="time">TimeSpan given</param>
        /// <returns>Sub Buffer</returns>
        public TimeBuffer GetBuffer(TimeSpan time, DateTime end)
        {
            // Keeps nodes younger than time as measured from end. The target has an unlimited
            // length while it is filled, so nothing expires during the copy.
            TimeBuffer buffer;
            buffer = new TimeBuffer(TimeSpan.MaxValue);
            lock (_list)
            {
                try
                {
                    for (int i = 0; i < Count; i++)
                    {
                        if (((end - this[i].Time) < time))
                        {
                            buffer.Add(this[i]);
                        }
                    }
                }
                catch { }
            }
            buffer.Length = time;
            return buffer;
        }

        protected virtual double Sum
        {
            get { return _sum; }
        }

        public virtual double Avg
        {
            get { return _avg; }
        }

        public virtual double Total
        {
            get
            { return _sum; }
        }

        /// <summary>
        /// Number of items in buffer
        /// </summary>
        public int Count
        {
            // Live nodes only; the dead prefix is excluded.
            get { return _list.Count - _nullStart; }
        }

        /// <summary>
        /// Highest value in the buffer
        /// </summary>
        public virtual double Max
        {
            // Returns 0 when the buffer is empty, which looks the same as a stored 0.
            get
            {
                lock (_list)
                {
                    if (_list.Count - _nullStart > 0)
                    {
                        if (_indexMax >= 0 && _indexMax < _list.Count)
                        {
                            return _list[_indexMax].Value;
                        }
                        else
                            return 0;
                    }
                    else
                        return 0;
                }
            }
        }

        public virtual double MaxAvg
        {
            get
            {
                return _maxAvg;
            }
        }

        /// <summary>
        /// Lowest value in the buffer
        /// </summary>
        public virtual double Min
        {
            get
            {
                lock (_list)
                {
                    if (_list.Count - _nullStart > 0)
                    {
                        if (_indexMax >= 0 && _indexMax < _list.Count)
                        {
                            return _list[_indexMin].Value;
                        }
                        else
                            return 0;
                    }
                    else
                        return 0;
                }
            }
        }

        /// <summary>
        /// Is the Buffer full?
        /// </summary>
        public bool Full
        {
            get
            {
                // Needs at least two live nodes. The span is measured from first to last, not
                // against the current time.
                if (Count > 1)
                    return (LastValue.Time - FirstValue.Time > _length);
                else
                    return false;
            }
        }

        /// <summary>
        /// Gets a value at the given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public DataNode this[int index]
        {
            get
            {
                // An out-of-range index returns a new zero node stamped now instead of throwing.
                if (Count > 0)
                {
                    if (_list.Count > _nullStart + index)
                    {
                        return _list[_nullStart + index];
                    }
                }

                return new DataNode(0, DateTime.Now);
            }
        }

        public DataNode FirstValue
        {
            get
            {
                if (Count > 0)
                    return _list[_nullStart];
                else
                    return new DataNode(0, DateTime.Now);
            }
        }

        public DataNode LastValue
        {
            get
            {
                if (Count > 0)
                {
                    if (_list[_list.Count - 1] != DataNode.Empty)
                    {
                        return _list[_list.Count - 1];
                    }
                }

                //Empty
                return new DataNode(0, DateTime.Now);
            }
        }

        /// <summary>
        /// Length of Buffer
        /// </summary>
        public TimeSpan Length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>
        /// Determines if there is a value
        /// </summary>
        public bool InnerValid
        {
            get
            {
                return (InnerSize > 0);
            }
        }

        /// <summary>
        /// Size of internal buffer
        /// </summary>
        public int InnerSize
        {
            get
            {
                return (_list.Count - _nullStart);
            }
        }

        /// <summary>
        /// Gets all the values in the buffer, and adds it to a new list
        /// </summary>
        /// <returns></returns>
        public List<double> GetValues()
        {
            List<double> list = new List<double>(Count);
            // Walks the whole backing list and skips Empty slots, which leaves out the dead
            // prefix.
            lock (this)
            {
                foreach (var n in _list)
                {
                    if (n != DataNode.Empty)
                    {
                        list.Add(n.Value);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the backing list
        /// </summary>
        public List<DataNode> List
        {
            get { return _list; }
        }

        public float MasterAvg
        {
            get
            {
                // This is float division, so a Count of 0 gives NaN or infinity instead of
                // throwing.
                return _totalAvg / Count;
            }
        }

        public Guid UniqueID
        {
            get { return _uniqueID; }
        }

        public bool HasUniqueID
        {
            get { return UniqueID != Guid.Empty; }
        }

        public object Owner
        {
            get { return _owner; }
        }

        public bool HasOwner
        {
            get { return Owner != null; }
        }
    }
}
