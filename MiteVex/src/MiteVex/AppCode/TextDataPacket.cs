using System.Text;

namespace MiteVex
{
    /// <summary>
    /// Frames text out of a byte stream: a frame runs from startString to stopString. A partial
    /// frame is kept between calls; bytes outside frames are dropped, and a start string inside a
    /// frame starts the frame again. OnPacket gets each complete frame without its stop string,
    /// and with its start string only when includeSubStrings is set.
    /// </summary>
    public class TextDataPacket
    {
        public string startString = string.Empty;
        public string stopString = "\r\n";
        public bool includeSubStrings;

        public event TextDataPacketHandler OnPacket;

        private readonly StringBuilder _frame = new StringBuilder();
        private bool _inFrame;

        public void DataReceived(byte[] data, ref int index, int length)
        {
            for (; index < length; index++)
            {
                _frame.Append((char)data[index]);
                if (EndsWith(startString))
                {
                    _frame.Remove(0, _frame.Length - startString.Length);
                    _inFrame = true;
                }
                else if (!_inFrame)
                {
                    if (_frame.Length >= startString.Length)
                        _frame.Remove(0, _frame.Length - startString.Length + 1);
                }
                else if (EndsWith(stopString))
                {
                    int start = includeSubStrings ? 0 : startString.Length;
                    string packet = _frame.ToString(start, _frame.Length - start - stopString.Length);
                    _frame.Length = 0;
                    _inFrame = false;
                    if (OnPacket != null)
                        OnPacket(packet);
                }
            }
        }

        private bool EndsWith(string text)
        {
            if (text.Length == 0 || _frame.Length < text.Length)
                return false;
            for (int i = 0; i < text.Length; i++)
                if (_frame[_frame.Length - text.Length + i] != text[i])
                    return false;
            return true;
        }
    }
}
