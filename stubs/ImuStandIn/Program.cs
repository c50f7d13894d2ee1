/*
 * Parses the options in order, so a later --udp-listen undoes --no-udp. It then runs a Sensor
 * until Ctrl+C or the end of stdin and disposes it. A bad or missing option value prints the usage
 * and returns 2.
 */
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading;

namespace ImuStandIn
{
    /// <summary>
    /// Command line of the IMU sensor stand-in (see Sensor.cs): prints the pty path and runs until
    /// Ctrl+C or until stdin closes (stdin on /dev/null is not watched).
    /// </summary>
    public static class Program
    {
        const string Usage = "usage: ImuStandIn.exe [--fw 3.88] [--hwid 1086] [--serial 1083600] [--link /dev/ttyUSB9]\n"
            + "       [--udp-listen 127.0.0.1:9500] [--udp-send 127.0.0.1:9501] [--no-udp]";

        public static int Main(string[] args)
        {
            var o = new SensorOptions();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    var a = args[i];
                    if (a == "--no-udp")
                    {
                        o.UdpListen = null;
                        continue;
                    }
                    var v = args[++i];
                    switch (a)
                    {
                        case "--fw": o.Firmware = v; break;
                        case "--hwid": o.HardwareId = int.Parse(v, CultureInfo.InvariantCulture); break;
                        case "--serial": o.SerialNumber = int.Parse(v, CultureInfo.InvariantCulture); break;
                        case "--link": o.LinkPath = v; break;
                        case "--udp-listen": o.UdpListen = EndPoint(v); break;
                        case "--udp-send": o.UdpSend = EndPoint(v); break;
                        default: throw new FormatException(a);
                    }
                }
            }
            catch (Exception)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            using (var sensor = new Sensor(o))
            {
                sensor.Start();
                Console.WriteLine(sensor.PtyPath);
                Console.WriteLine("IMU stand-in: fw {0}, hwid {1}, serial {2}{3}, UDP {4}; Ctrl+C stops",
                    o.Firmware, o.HardwareId, o.SerialNumber, o.LinkPath == null ? "" : ", linked as " + o.LinkPath,
                    o.UdpListen == null ? "off" : "listens on " + o.UdpListen + ", sends to " + o.UdpSend);
                Console.Out.Flush();
                var done = new ManualResetEvent(false);
                // A shell starts background jobs with SIGINT ignored; back to the default so that
                // Mono takes it over for CancelKeyPress.
                Native.signal(2, IntPtr.Zero);
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    done.Set();
                };
                if (!StdinIsNull())
                {
                    new Thread(() =>
                    {
                        while (Console.In.ReadLine() != null)
                        {
                        }
                        done.Set();
                    }) { IsBackground = true }.Start();
                }
                done.WaitOne();
            }
            return 0;
        }

        static IPEndPoint EndPoint(string text)
        {
            var colon = text.LastIndexOf(':');
            return new IPEndPoint(IPAddress.Parse(text.Substring(0, colon)), int.Parse(text.Substring(colon + 1), CultureInfo.InvariantCulture));
        }

        static bool StdinIsNull()
        {
            var buffer = new byte[256];
            // readlink adds no terminating NUL, so only n bytes are decoded, and -1 gives false.
            var n = Native.readlink("/proc/self/fd/0", buffer, (IntPtr)buffer.Length);
            return n > 0 && Encoding.ASCII.GetString(buffer, 0, n) == "/dev/null";
        }
    }
}
