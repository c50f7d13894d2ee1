using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace System.IO.Ports
{
    /// <summary>
    /// The program's serial port. Mono's SerialPort cannot open a pseudo-terminal (it fails on the
    /// modem-signal ioctls), so this class drives the device file through libc and termios, which
    /// works on a real tty too. DataReceived is raised on the port's own read thread with each chunk.
    /// </summary>
    public class SerialPortNative : IDisposable
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Termios
        {
            public uint c_iflag, c_oflag, c_cflag, c_lflag;
            public byte c_line;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] c_cc;
            public uint c_ispeed, c_ospeed;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events, revents;
        }

        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int fcntl(int fd, int cmd, int arg);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern int poll(ref PollFd fds, uint nfds, int timeout);
        [DllImport("libc", SetLastError = true)] private static extern int tcgetattr(int fd, ref Termios t);
        [DllImport("libc", SetLastError = true)] private static extern int tcsetattr(int fd, int action, ref Termios t);
        [DllImport("libc")] private static extern int tcflush(int fd, int queue);
        [DllImport("libc")] private static extern void cfmakeraw(ref Termios t);
        [DllImport("libc")] private static extern int cfsetispeed(ref Termios t, uint speed);
        [DllImport("libc")] private static extern int cfsetospeed(ref Termios t, uint speed);

        private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800, F_SETFL = 4;
        private const int EINTR = 4, EAGAIN = 11;
        private const uint CSIZE = 0x30, CSTOPB = 0x40, CREAD = 0x80, PARENB = 0x100, PARODD = 0x200,
            CLOCAL = 0x800, CMSPAR = 0x40000000;
        private const short POLLIN = 1;
        private const int VTIME = 5, VMIN = 6;

        // Rates with a termios code: index i < 16 is code i, the rest are 0x1000 + (i - 15).
        private static readonly int[] Rates = { 0, 50, 75, 110, 134, 150, 200, 300, 600, 1200, 1800, 2400,
            4800, 9600, 19200, 38400, 57600, 115200, 230400, 460800, 500000, 576000, 921600, 1000000,
            1152000, 1500000, 2000000, 2500000, 3000000, 3500000, 4000000 };

        private int _fd = -1;
        private volatile Thread _reader;

        public string PortName { get; set; } = "/dev/ttyS0";
        public int BaudRate { get; set; } = 9600;
        public Parity Parity { get; set; } = Parity.None;
        public int DataBits { get; set; } = 8;
        public StopBits StopBits { get; set; } = StopBits.One;
        /// <summary>Kept for the callers; it changes nothing on this platform.</summary>
        public bool Overlapped { get; set; }
        public bool IsOpen { get { return _fd >= 0; } }

        public event Action<byte[]> DataReceived;

        public void Open()
        {
            if (IsOpen)
                throw new InvalidOperationException("The port is already open.");
            int rate = Array.IndexOf(Rates, BaudRate);
            if (rate < 0)
                throw new ArgumentOutOfRangeException("BaudRate");

            // A device that is missing, busy, denied or no serial port fails silently: IsOpen stays
            // false, and the callers check it.
            int fd = open(PortName, O_RDWR | O_NOCTTY | O_NONBLOCK);
            if (fd < 0)
                return;

            var t = new Termios { c_cc = new byte[32] };
            if (tcgetattr(fd, ref t) != 0)
            {
                close(fd);
                return;
            }
            cfmakeraw(ref t);
            t.c_cflag &= ~(CSIZE | CSTOPB | PARENB | PARODD | CMSPAR);
            t.c_cflag |= CLOCAL | CREAD | (uint)((DataBits - 5) << 4);
            if (StopBits == StopBits.Two || StopBits == StopBits.OnePointFive)
                t.c_cflag |= CSTOPB;
            if (Parity == Parity.Odd || Parity == Parity.Mark)
                t.c_cflag |= PARENB | PARODD;
            else if (Parity == Parity.Even || Parity == Parity.Space)
                t.c_cflag |= PARENB;
            if (Parity == Parity.Mark || Parity == Parity.Space)
                t.c_cflag |= CMSPAR;
            t.c_cc[VMIN] = 1;
            t.c_cc[VTIME] = 0;
            uint speed = (uint)(rate < 16 ? rate : 0x1000 + rate - 15);
            cfsetispeed(ref t, speed);
            cfsetospeed(ref t, speed);
            // Input left from earlier settings is dropped. Reads wait in poll, so the descriptor
            // goes back to blocking mode for writes.
            tcflush(fd, 0);
            if (tcsetattr(fd, 0, ref t) != 0 || fcntl(fd, F_SETFL, 0) != 0)
            {
                close(fd);
                return;
            }

            _fd = fd;
            _reader = new Thread(() => ReadLoop(fd)) { IsBackground = true, Name = "SerialPortNative " + PortName };
            _reader.Start();
        }

        /// <summary>
        /// Stops the read thread and closes the port. No event is raised once Close returns, except
        /// that a handler already running is waited for only one second (it may be blocked in an
        /// Invoke on the thread calling Close); it is the last one its thread raises.
        /// </summary>
        public void Close()
        {
            if (!IsOpen)
                return;
            Thread reader = _reader;
            _reader = null;
            if (reader != Thread.CurrentThread)
                reader.Join(1000);
            close(_fd);
            _fd = -1;
        }

        public void Dispose()
        {
            Close();
        }

        public void Write(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            while (data.Length > 0)
            {
                int n = (int)write(_fd, data, (IntPtr)data.Length);
                if (n < 0)
                {
                    if (Marshal.GetLastWin32Error() == EINTR)
                        continue;
                    throw new IOException("Writing to port '" + PortName + "' failed.");
                }
                var rest = new byte[data.Length - n];
                Buffer.BlockCopy(data, n, rest, 0, rest.Length);
                data = rest;
            }
        }

        // Runs until Close (or a later Open) replaces _reader, or the device hangs up or fails.
        private void ReadLoop(int fd)
        {
            var buffer = new byte[4096];
            var pfd = new PollFd { fd = fd, events = POLLIN };
            while (_reader == Thread.CurrentThread)
            {
                int r = poll(ref pfd, 1, 50);
                if (r < 0 && Marshal.GetLastWin32Error() != EINTR)
                    return;
                if (r <= 0 || _reader != Thread.CurrentThread)
                    continue;
                int n = (int)read(fd, buffer, (IntPtr)buffer.Length);
                if (n < 0)
                {
                    int err = Marshal.GetLastWin32Error();
                    if (err == EINTR || err == EAGAIN)
                        continue;
                }
                if (n <= 0)
                    return;
                var chunk = new byte[n];
                Buffer.BlockCopy(buffer, 0, chunk, 0, n);
                Action<byte[]> handler = DataReceived;
                if (handler != null && _reader == Thread.CurrentThread)
                    handler(chunk);
            }
        }
    }
}
