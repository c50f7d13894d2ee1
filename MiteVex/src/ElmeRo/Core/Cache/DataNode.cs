using System;

namespace ElmeRo.Core.Cache
{
    /// <summary>
    /// One sample of a TimeBuffer: a value, the time it was taken and the buffer average at that
    /// time.
    /// </summary>
    public struct DataNode
    {
        public static readonly DataNode Empty = new DataNode();

        private readonly double _value;
        private readonly DateTime _time;

        public DataNode(double value, DateTime time)
        {
            _value = value;
            _time = time;
            Average = 0;
        }

        public double Value { get { return _value; } }

        public DateTime Time { get { return _time; } }

        public float Average { get; set; }

        /// <summary>
        /// Identifies a node by its time and value, so a chart can tell which samples are new.
        /// </summary>
        public long GetUnique()
        {
            return _time.Ticks ^ BitConverter.DoubleToInt64Bits(_value);
        }

        public static bool operator ==(DataNode a, DataNode b)
        {
            return a._time == b._time && a._value.Equals(b._value);
        }

        public static bool operator !=(DataNode a, DataNode b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is DataNode && this == (DataNode)obj;
        }

        public override int GetHashCode()
        {
            return GetUnique().GetHashCode();
        }
    }
}
