// STAND-IN for the IMU motion sensor, a device we don't have. This is not the program's code: it
// only plays the sensor so that MiteVex can be run and tested here. It answers commands over a
// pseudo-terminal (the serial link) and over UDP (the Ethernet link) and streams made-up motion.
// Start: mono ImuStandIn.exe [--fw 3.88] [--hwid 1086] [--serial 1083600] [--link /dev/ttyUSB9]
// [--udp-listen 127.0.0.1:9500] [--udp-send 127.0.0.1:9501] [--no-udp]; it prints the pty path.
// In tests: new Sensor(new SensorOptions { ... }).Start(), then Get/Set/Received; Dispose stops it.
//
// WIRE FORMAT (the same on the serial link and inside UDP packets)
//   Command: "$SMC" + code (the MiteVex Command value) as 3 decimal digits + "#" + argument text
//            (may be empty) + CR LF. CMD_SET_ROLL_OFFSET 01.50 is "$SMC018#01.50", CMD_GET_VERSION
//            is "$SMC025#".
//   Answer:  one line per command: "$SMC" + the same 3 digits + "#" + value + CR LF. A SET answers
//            the value it now holds, a GET the current value, whose text is the argument text of
//            its SET. A code that carries no setting (001 zero position, 005 PRSINT, 014 clear zero
//            position, 030 security number, 126 reset TCP slaves, 131 reboot) and any code not
//            listed below answers its argument text unchanged.
//   Clock:   "$datget#" -> "$datget#YYYYMMDD", "$timget#" -> "$timget#HHMMSS"; "$datset#YYYYMMDD" and
//            "$timset#HHMMSS" set the clock (kept as an offset to the PC clock) and answer the same
//            line with the value now held. Other lines are logged and not answered.
//
// SET / GET codes: value form (default). Flags are 1/0, addresses a,b,c,d, rates integer Hz.
//   002/022 and 138/135 output rate of ports 1-2 (one value; it paces the serial stream): 10
//   139/136 port 3 rate: 10    140/137 Ethernet rate (paces the UDP frames): 10
//   003/021 filter: 0    004 bitrate,parityIndex: 115200,0    015 heave filter: 0
//   006/008/010 heave/surge/sway compensation: 0    007/009/011 their multipliers: 1
//   012/023 roll inversion, 013/024 pitch, 044/045 yaw, 046/047 heave, 048/049 surge, 050/051 sway: 0
//   016/017 protocol,output (SET "p" means output 1; the GET argument is ",output", empty = 1): 2,1 and -1,2
//   018/026 roll, 019/027 pitch, 020/028 yaw offset 00.00: 00.00
//   034/035 KAA: 025.0000000   036/037 KAG: 000.0100000   038/039 KHP, 040/041 KHA: 000.0000000
//   042/043 coordinate system 1|2|3: 1    052/053 surge/sway/heave in earth coordinates 1|2: 1
//   054/055 mounting 1..5: 1    056-058/059-061 remote heave X,Y,Z 0.000: 0.000
//   062-064/065-067 centre of gravity X,Y,Z 0.000: 0.000    070/071 velocity 0.000: 0.000
//   072/073 velocity mode: 0    078/077 allow remote heave, 080/079 allow GPS, 082/081 acc filter: 0
//   084/083 hardware id: 1086    085/086 time shift s 0.000: 0.000    087/088 crane mount,unit: 1,0
//   089/090 crane node: node,ax,ay,az,offset,dx,dy,dz,mode (Parser.TryParseCraneQuery order); the GET
//           argument is the node; default per node 1..5: n,0,0,0,0.00,0.00,0.00,0.00,0
//   091/092 application type: 0    095/094 IMU address: listen address    097/096 destination
//   port (where the sensor sends): send port    099/098 source port (sensor's own): listen port
//   101/100 address static 1 / dynamic 0: 1    103/102 Ethernet protocol number: 0
//   105/104 target address: send address    107/106 target address 2: 0,0,0,0
//   109/108 MAC address hex pairs joined by "-": 02-00-00 + serial as 3 bytes (02-00-00-10-88-D0)
//   111/110 slave id: 1    112/113 function code: 3    114/115 register address: 0
//   118/117 TCP slave index,enabled,a,b,c,d,port; the GET argument is the index; default per index
//           1..4: i,0,0,0,0,0,502
//   120/119 magneto status: 0    122/121 magneto offset angle: 00.00    124/123 magneto filter: 000.0000000
//   128/127 TCP advanced timeout,frequency,handshake: 20,5,3    130/129 GSP: 0
//   142/141 remote heave filter length,enabled: 10,0
//   133 enable encoder UDP input (argument: port), 134 disable (answers -1) / 132: port, -1 when off: -1
//   031 set date and time YYYYMMDD,HHMMSS (the comma is optional) / answer YYYYMMDD,HHMMSS
// GET codes with no SET (plain forms; tests may change them with Sensor.Set):
//   025 firmware version: 3.88    029 serial number: 1083600 (IMU-108-30)    032 time: HHMMSS
//   033 date: YYYYMMDD    076 input bitrates ex1,ex2 (set by 074 and 075, integers): 4800,4800
//   068 velocity aiding, 069 heading aiding, 093 crane query: talker,value,age s (ExternalInput.ParseType
//       talkers): GP,0.000,1.0 / HE,000.0,1.0 / CR,0.0,1.0
//   116 TCP connection status, one flag per slave 1..4: 0,0,0,0    125 magneto reading: yaw 000.0
//
// STREAM (serial): the protocol of output 1 at the rate of code 002, numbers as ProtocolManager:
//   0 $PSMCR, 1 $PSMCS, 2 $PSMCA, 3 $PSMCV, 4 $PSMCT, 5 $PSMCF+serial(7 digits), 6 TSS1
//   (":" aaAAAA shhhhFsrrrr spppp), 10 $PSMCH, 12 $PSMCD (c*hh), 14 $PSMCC*hh, 18 $PRDID (pitch,roll,
//   heading), 22 $PSMCM*hh, 33/36 $PSMCB, 37 $PSMCG*hh, 39 $PSMCI*hh, 41 TSS3 (": " + remote heave,
//   heave, roll, pitch), 43 $PSMCJ, 44 Binary String 4 ("$BIN4," + 18 big-endian floats + CR LF),
//   45 $PRDID*hh, 50 $PSMCK (,00000*hh); analog lines "#01C" + channel + signed 7-character value:
//   16 heave/rate/acc V, 23 roll/pitch/heave V, 24 the same with angles /3, 34 roll/pitch mA,
//   40 heave/pitch/roll mA, 42 heave/rate/acc V, 46 heave/rate/acc mA. Any other number: $PSMCA.
//   Checksums (*hh, XOR between "$" and "*") as ProtocolManager's descriptions show them.
// UDP: packets to the sensor are 4 address bytes + command text (anything after CR or LF is
//   ignored); the answer is the answer line above, CR LF included, in its own packet. "$SMCIMU#..."
//   (the scan) answers "$SMCIMUANS#" + address (4 bytes) + MAC (6) + serial (4, big-endian) +
//   hardware id (2) + IMU port (2) + configuration port (2), taken from the settings above. Data
//   frames (Output.UdpFrame): 20-byte header, then roll, pitch, yaw, surge, sway, heave, their six
//   velocities, acc X, Y, Z, roll/pitch/yaw acceleration as big-endian floats. Everything is sent
//   to the one send address given, nowhere else; the sensor also listens on the a.b.c.255
//   address of its listen address, where the program sends for firmware below 3.24.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace ImuStandIn
{
    public sealed class SensorOptions
    {
        public string Firmware { get; set; } = "3.88";
        public int HardwareId { get; set; } = 1086;
        public int SerialNumber { get; set; } = 1083600;
        /// <summary>Open a pseudo-terminal (the serial link).</summary>
        public bool Pty { get; set; } = true;
        /// <summary>A symbolic link made to the pty slave, e.g. /dev/ttyUSB9; removed on Stop.</summary>
        public string LinkPath { get; set; }
        /// <summary>Address and IMU port the sensor listens on; null: no UDP.</summary>
        public IPEndPoint UdpListen { get; set; } = new IPEndPoint(IPAddress.Loopback, 9500);
        /// <summary>Address and port of the configuration software, where everything UDP goes.</summary>
        public IPEndPoint UdpSend { get; set; } = new IPEndPoint(IPAddress.Loopback, 9501);
    }

    /// <summary>
    /// The IMU sensor stand-in. Start() opens the links and streams; settings are read and changed
    /// by command number with Get and Set; Received logs every line that came in.
    /// </summary>
    public sealed class Sensor : IDisposable
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        readonly object sync = new object();
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        readonly Dictionary<int, int> storeAs = new Dictionary<int, int>();
        readonly HashSet<int> setCodes = new HashSet<int> { 31, 134, 138 };
        readonly List<string> received = new List<string>();
        readonly Stopwatch time = Stopwatch.StartNew();
        readonly List<Socket> sockets = new List<Socket>();
        readonly List<Thread> threads = new List<Thread>();
        TimeSpan clockOffset;
        volatile bool running;
        int master = -1, slave = -1;
        byte[] address;

        public Sensor() : this(new SensorOptions())
        {
        }

        public Sensor(SensorOptions options)
        {
            Options = options;
            var ip = options.UdpListen == null ? IPAddress.Loopback : options.UdpListen.Address;
            if (ip.Equals(IPAddress.Any))
            {
                using (var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    s.Connect(options.UdpSend);
                    ip = ((IPEndPoint)s.LocalEndPoint).Address;
                }
            }
            var send = options.UdpSend;
            var serial = options.SerialNumber;
            values["25"] = options.Firmware;
            values["29"] = serial.ToString(Inv);
            values["68"] = "GP,0.000,1.0";
            values["69"] = "HE,000.0,1.0";
            values["93"] = "CR,0.0,1.0";
            values["116"] = "0,0,0,0";
            values["16:1"] = "2,1";
            values["16:2"] = "-1,2";
            for (int i = 1; i <= 5; i++)
                values["89:" + i] = i + ",0,0,0,0.00,0.00,0.00,0.00,0";
            for (int i = 1; i <= 4; i++)
                values["118:" + i] = i + ",0,0,0,0,0,502";
            Pair(2, 22, "10");
            Pair(139, 136, "10");
            Pair(140, 137, "10");
            Pair(3, 21, "0");
            Pair(4, 0, "115200,0");
            Pair(15, 0, "0");
            foreach (var c in new[] { 6, 8, 10 })
            {
                Pair(c, 0, "0");
                Pair(c + 1, 0, "1");
            }
            Pair(12, 23, "0");
            Pair(13, 24, "0");
            Pair(16, 17, null);
            Pair(18, 26, "00.00");
            Pair(19, 27, "00.00");
            Pair(20, 28, "00.00");
            Pair(34, 35, "025.0000000");
            Pair(36, 37, "000.0100000");
            Pair(38, 39, "000.0000000");
            Pair(40, 41, "000.0000000");
            Pair(42, 43, "1");
            foreach (var c in new[] { 44, 46, 48, 50 })
                Pair(c, c + 1, "0");
            Pair(52, 53, "1");
            Pair(54, 55, "1");
            foreach (var c in new[] { 56, 57, 58, 62, 63, 64 })
                Pair(c, c + 3, "0.000");
            Pair(70, 71, "0.000");
            Pair(72, 73, "0");
            Pair(74, 0, "4800");
            Pair(75, 0, "4800");
            Pair(78, 77, "0");
            Pair(80, 79, "0");
            Pair(82, 81, "0");
            Pair(84, 83, options.HardwareId.ToString(Inv));
            Pair(85, 86, "0.000");
            Pair(87, 88, "1,0");
            Pair(89, 90, null);
            Pair(91, 92, "0");
            Pair(95, 94, string.Join(",", ip.GetAddressBytes()));
            Pair(97, 96, send.Port.ToString(Inv));
            Pair(99, 98, (options.UdpListen == null ? 9500 : options.UdpListen.Port).ToString(Inv));
            Pair(101, 100, "1");
            Pair(103, 102, "0");
            Pair(105, 104, string.Join(",", send.Address.GetAddressBytes()));
            Pair(107, 106, "0,0,0,0");
            Pair(109, 108, string.Format("02-00-00-{0:X2}-{1:X2}-{2:X2}", (serial >> 16) & 255, (serial >> 8) & 255, serial & 255));
            Pair(111, 110, "1");
            Pair(112, 113, "3");
            Pair(114, 115, "0");
            Pair(118, 117, null);
            Pair(120, 119, "0");
            Pair(122, 121, "00.00");
            Pair(124, 123, "000.0000000");
            Pair(128, 127, "20,5,3");
            Pair(130, 129, "0");
            Pair(133, 132, "-1");
            storeAs[134] = 133;
            storeAs[135] = storeAs[138] = 2;
            Pair(142, 141, "10,0");
        }

        public SensorOptions Options { get; }

        /// <summary>The pty slave the program opens, e.g. /dev/pts/3 (null before Start).</summary>
        public string PtyPath { get; private set; }

        /// <summary>Raised on the receiving thread with each line that came in.</summary>
        public event Action<string> CommandReceived;

        /// <summary>The sensor's clock: the PC clock plus what the clock commands moved it by.</summary>
        public DateTime Clock
        {
            get { lock (sync) return DateTime.Now + clockOffset; }
        }

        /// <summary>Every line received so far (serial and UDP), without CR LF.</summary>
        public IList<string> Received
        {
            get { lock (sync) return received.ToList(); }
        }

        public int CommandCount
        {
            get { lock (sync) return received.Count; }
        }

        /// <summary>A copy of the stored settings, keyed by SET code (GET-only codes by their own), with ":selector" for protocol, crane node and TCP slave.</summary>
        public IDictionary<string, string> Settings
        {
            get { lock (sync) return new Dictionary<string, string>(values); }
        }

        /// <summary>The protocol number streamed on the serial link (output 1).</summary>
        public int Protocol
        {
            get { return int.Parse(Get(17, ",1").Split(',')[0], Inv); }
        }

        public void ClearReceived()
        {
            lock (sync)
                received.Clear();
        }

        /// <summary>
        /// The value the sensor answers for a GET (or SET) code; arg is the GET's argument (the
        /// output, node or slave index where there is one).
        /// </summary>
        public string Get(int code, string arg = "")
        {
            lock (sync)
                return Read(code, arg ?? "", true);
        }

        /// <summary>
        /// Stores a value as if its SET had been received (by SET or GET code; GET-only codes such as
        /// 025 firmware or 116 TCP status keep it under their own code). Nothing is logged.
        /// </summary>
        public void Set(int code, string value)
        {
            lock (sync)
                Store(code, value ?? "");
        }

        /// <summary>
        /// Handles one received line (without CR LF) and returns the answer line with CR LF, or null
        /// for a line that is not a command.
        /// </summary>
        public string Handle(string line)
        {
            string answer = null;
            lock (sync)
            {
                received.Add(line);
                var arg = line.Length > 8 ? line.Substring(8) : "";
                int code;
                if (line.StartsWith("$datget#") || line.StartsWith("$datset#") || line.StartsWith("$timget#") || line.StartsWith("$timset#"))
                {
                    var date = line[1] == 'd';
                    DateTime t;
                    if (line[4] == 's' && DateTime.TryParseExact(arg, date ? "yyyyMMdd" : "HHmmss", Inv, DateTimeStyles.None, out t))
                        SetClock(date ? t + Clock.TimeOfDay : Clock.Date + t.TimeOfDay);
                    answer = line.Substring(0, 8) + Clock.ToString(date ? "yyyyMMdd" : "HHmmss", Inv);
                }
                else if (line.Length >= 8 && line.StartsWith("$SMC") && line[7] == '#'
                    && int.TryParse(line.Substring(4, 3), NumberStyles.None, Inv, out code))
                {
                    var isSet = setCodes.Contains(code);
                    if (isSet)
                        Store(code, arg);
                    answer = line.Substring(0, 8) + Read(code, arg, !isSet);
                }
            }
            CommandReceived?.Invoke(line);
            return answer == null ? null : answer + "\r\n";
        }

        public void Start()
        {
            if (running)
                return;
            if (Options.Pty)
                OpenPty();
            if (Options.UdpListen != null)
                OpenUdp();
            running = true;
            threads.Add(new Thread(Loop) { IsBackground = true, Name = "ImuStandIn" });
            foreach (var t in threads)
                t.Start();
        }

        /// <summary>
        /// Stops the threads, closes the links and removes the symbolic link; also cleans up after
        /// a Start that failed half-way.
        /// </summary>
        public void Stop()
        {
            running = false;
            foreach (var t in threads)
                t.Join();
            threads.Clear();
            foreach (var s in sockets)
                s.Close();
            sockets.Clear();
            if (master >= 0 && Options.LinkPath != null)
                Native.unlink(Options.LinkPath);
            if (slave >= 0)
                Native.close(slave);
            if (master >= 0)
                Native.close(master);
            master = slave = -1;
            PtyPath = null;
        }

        public void Dispose()
        {
            Stop();
        }

        void Pair(int set, int get, string value)
        {
            setCodes.Add(set);
            if (get != 0)
                storeAs[get] = set;
            if (value != null)
                values[set.ToString(Inv)] = value;
        }

        /// <summary>
        /// Storage key: the SET code, and for the codes with a selector the selector after ":".
        /// </summary>
        string Key(int code, string arg, bool isGet)
        {
            int set;
            if (!storeAs.TryGetValue(code, out set))
                set = code;
            var fields = arg.Split(',');
            if (set == 16)
            {
                var output = isGet ? arg.Trim(',') : fields.Length > 1 ? fields[1] : "";
                return "16:" + (output == "" ? "1" : output);
            }
            if (set == 89 || set == 118)
                return set + ":" + fields[0];
            return set.ToString(Inv);
        }

        void Store(int code, string arg)
        {
            if (code == 31)
            {
                DateTime t;
                if (DateTime.TryParseExact(arg.Replace(",", ""), "yyyyMMddHHmmss", Inv, DateTimeStyles.None, out t))
                    SetClock(t);
                return;
            }
            if (code == 134)
                arg = "-1";
            var key = Key(code, arg, false);
            values[key] = key.StartsWith("16:") ? arg.Split(',')[0] + "," + key.Substring(3) : arg;
        }

        string Read(int code, string arg, bool isGet)
        {
            var now = DateTime.Now + clockOffset;
            switch (code)
            {
                case 31: return now.ToString("yyyyMMdd,HHmmss", Inv);
                case 32: return now.ToString("HHmmss", Inv);
                case 33: return now.ToString("yyyyMMdd", Inv);
                case 76: return values["74"] + "," + values["75"];
                case 125: return Motion.At(time.Elapsed.TotalSeconds).Yaw.ToString("000.0", Inv);
            }
            string v;
            return values.TryGetValue(Key(code, arg, isGet), out v) ? v : arg;
        }

        void SetClock(DateTime t)
        {
            clockOffset = t - DateTime.Now;
        }

        /// <summary>
        /// Leading digits of a rate setting as Hz; 0 (nothing sent) when there are none.
        /// </summary>
        int Hz(string code)
        {
            string v;
            lock (sync)
                v = values[code];
            int hz;
            return int.TryParse(new string(v.TakeWhile(char.IsDigit).ToArray()), out hz) ? hz : 0;
        }

        void OpenPty()
        {
            master = Native.posix_openpt(Native.O_RDWR | Native.O_NOCTTY | Native.O_NONBLOCK);
            if (master < 0 || Native.grantpt(master) != 0 || Native.unlockpt(master) != 0)
                throw new InvalidOperationException("posix_openpt failed");
            PtyPath = Marshal.PtrToStringAnsi(Native.ptsname(master));
            // The stand-in keeps the slave open itself, so the pty stays usable while the program
            // closes and reopens it, and makes it raw (no echo, no line editing).
            slave = Native.open(PtyPath, Native.O_RDWR | Native.O_NOCTTY | Native.O_NONBLOCK);
            var termios = new byte[256];
            Native.tcgetattr(slave, termios);
            Native.cfmakeraw(termios);
            Native.tcsetattr(slave, 0, termios);
            if (Options.LinkPath != null)
            {
                Native.unlink(Options.LinkPath);
                if (Native.symlink(PtyPath, Options.LinkPath) != 0)
                    throw new InvalidOperationException("cannot link " + Options.LinkPath);
            }
        }

        void OpenUdp()
        {
            var listen = Options.UdpListen;
            var ends = new List<IPEndPoint> { listen };
            var b = listen.Address.GetAddressBytes();
            if (!listen.Address.Equals(IPAddress.Any) && b[3] != 255)
            {
                b[3] = 255;
                ends.Add(new IPEndPoint(new IPAddress(b), listen.Port));
            }
            foreach (var end in ends)
            {
                var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ReceiveTimeout = 200 };
                try
                {
                    s.Bind(end);
                }
                catch (SocketException)
                {
                    // Only the a.b.c.255 socket may be refused; the listen address itself must bind.
                    s.Close();
                    if (end == listen)
                        throw;
                    continue;
                }
                sockets.Add(s);
                threads.Add(new Thread(() => Receive(s)) { IsBackground = true, Name = "ImuStandIn UDP" });
            }
            address = Get(94).Split(',').Select(x => byte.Parse(x, Inv)).ToArray();
        }

        /// <summary>
        /// Reads commands from the pty, answers them and streams the selected protocol at the output
        /// rate; sends the UDP data frames at the Ethernet rate.
        /// </summary>
        void Loop()
        {
            var buffer = new byte[1024];
            var line = new StringBuilder();
            double nextSerial = 0, nextUdp = 0;
            byte packet = 0;
            while (running)
            {
                var t = time.Elapsed.TotalSeconds;
                if (master >= 0)
                {
                    var n = (int)Native.read(master, buffer, (IntPtr)buffer.Length);
                    for (int i = 0; i < n; i++)
                    {
                        var c = (char)buffer[i];
                        if (c != '\r' && c != '\n')
                        {
                            line.Append(c);
                        }
                        else if (line.Length > 0)
                        {
                            var answer = Handle(line.ToString());
                            line.Clear();
                            if (answer != null)
                                WritePty(Encoding.ASCII.GetBytes(answer));
                        }
                    }
                    if (t >= nextSerial)
                    {
                        var hz = Hz("2");
                        if (hz > 0)
                            WritePty(Output.Frame(Protocol, Motion.At(t), Options.SerialNumber, Clock));
                        nextSerial = Next(nextSerial, t, hz);
                    }
                }
                if (sockets.Count > 0 && t >= nextUdp)
                {
                    var hz = Hz("140");
                    if (hz > 0)
                        SendUdp(Output.UdpFrame(Motion.At(t), address, packet++));
                    nextUdp = Next(nextUdp, t, hz);
                }
                Thread.Sleep(2);
            }
        }

        static double Next(double due, double now, int hz)
        {
            if (hz <= 0)
                return now + 0.1;
            due += 1.0 / hz;
            return due < now ? now : due;
        }

        void WritePty(byte[] data)
        {
            // Non-blocking: when nobody reads the pty and its buffer is full, the data is dropped.
            Native.write(master, data, (IntPtr)data.Length);
        }

        void Receive(Socket s)
        {
            var buffer = new byte[2048];
            while (running)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n;
                try
                {
                    n = s.ReceiveFrom(buffer, ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                if (n <= 4)
                    continue;
                var text = Encoding.ASCII.GetString(buffer, 4, n - 4);
                var end = text.IndexOfAny(new[] { '\r', '\n' });
                if (end >= 0)
                    text = text.Substring(0, end);
                var answer = Handle(text);
                if (answer != null)
                    SendUdp(Encoding.ASCII.GetBytes(answer));
                else if (text.StartsWith("$SMCIMU#"))
                    SendUdp(ScanAnswer());
            }
        }

        byte[] ScanAnswer()
        {
            var b = new List<byte>(Encoding.ASCII.GetBytes("$SMCIMUANS#"));
            lock (sync)
            {
                b.AddRange(values["95"].Split(',').Select(x => byte.Parse(x, Inv)));
                b.AddRange(values["109"].Split('-').Select(x => byte.Parse(x, NumberStyles.HexNumber, Inv)));
                var serial = int.Parse(values["29"], Inv);
                b.AddRange(new[] { (byte)(serial >> 24), (byte)(serial >> 16), (byte)(serial >> 8), (byte)serial });
                foreach (var code in new[] { "84", "99", "97" })
                {
                    var v = int.Parse(values[code], Inv);
                    b.AddRange(new[] { (byte)(v >> 8), (byte)v });
                }
            }
            return b.ToArray();
        }

        void SendUdp(byte[] data)
        {
            try
            {
                sockets[0].SendTo(data, Options.UdpSend);
            }
            catch (SocketException)
            {
                // Nothing listens at the send address yet; the next frame tries again.
            }
        }
    }
}
