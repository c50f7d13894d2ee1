using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ImuStandIn
{
    /// <summary>
    /// The made-up motion the sensor stand-in reports (see Sensor.cs): slow sines, with their
    /// velocities and accelerations. Angles in degrees, distances in metres.
    /// </summary>
    public sealed class Motion
    {
        public double Roll, Pitch, Yaw, Surge, Sway, Heave;
        public double RollVelocity, PitchVelocity, YawVelocity, SurgeVelocity, SwayVelocity, HeaveVelocity;
        public double RollAcc, PitchAcc, YawAcc, AccX, AccY, AccZ;

        public static Motion At(double t)
        {
            var m = new Motion();
            Sine(t, 5, 10, 0, out m.Roll, out m.RollVelocity, out m.RollAcc);
            Sine(t, 3, 8, 1, out m.Pitch, out m.PitchVelocity, out m.PitchAcc);
            Sine(t, 10, 60, 0, out m.Yaw, out m.YawVelocity, out m.YawAcc);
            m.Yaw += 90;
            Sine(t, 0.3, 9, 2, out m.Surge, out m.SurgeVelocity, out m.AccX);
            Sine(t, 0.4, 11, 3, out m.Sway, out m.SwayVelocity, out m.AccY);
            Sine(t, 1.5, 12, 0.5, out m.Heave, out m.HeaveVelocity, out m.AccZ);
            return m;
        }

        static void Sine(double t, double amplitude, double period, double phase, out double value, out double velocity, out double acc)
        {
            var w = 2 * Math.PI / period;
            value = amplitude * Math.Sin(w * t + phase);
            velocity = amplitude * w * Math.Cos(w * t + phase);
            acc = -amplitude * w * w * Math.Sin(w * t + phase);
        }
    }

    /// <summary>
    /// Builds the streamed output of the sensor stand-in: the serial protocols and the UDP data frame.
    /// </summary>
    public static class Output
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// One output of the given protocol number (ProtocolManager numbering), CR LF included.
        /// Numbers without a form of their own give the PSMCA sentence.
        /// </summary>
        public static byte[] Frame(int protocol, Motion m, int serial, DateTime clock)
        {
            string date = clock.ToString("yyyy-MM-dd", Inv), time = clock.ToString("HH:mm:ss", Inv);
            switch (protocol)
            {
                case 0: return Line(Nmea(false, "$PSMCR", A(m.Roll), A(m.Pitch)));
                case 1: return Line(Nmea(false, "$PSMCS", A(m.Roll), A(m.Pitch), B(m.Heave)));
                case 3: return Line(Nmea(false, "$PSMCV", A(m.Roll), A(m.Pitch), B(m.Heave), B(m.RollVelocity), B(m.PitchVelocity), B(m.HeaveVelocity)));
                case 4: return Line(Nmea(false, "$PSMCT", clock.ToString("yyyy/MM/dd", Inv), clock.ToString("HH:mm:ss.ff", Inv), B(m.Roll), B(m.Pitch), B(m.Heave)));
                case 5: return Line(Nmea(false, "$PSMCF" + (serial % 10000000).ToString("0000000"), A(m.Roll), A(m.Pitch), B(m.Heave), B(m.Surge), B(m.Sway)));
                case 6: return Line(":" + ((int)Math.Min(255, Math.Round(Math.Abs(m.AccX) / 0.0383))).ToString("X2")
                    + AccZ(m.AccZ).ToString("X4") + " " + Tss(m.Heave) + "F" + Tss(m.Roll) + " " + Tss(m.Pitch));
                case 10: return Line(Nmea(false, "$PSMCH", A(m.Roll), A(m.Pitch), B(m.Heave), B(m.HeaveVelocity)));
                case 12: return Line(Nmea(true, "$PSMCD", B(m.Roll), B(m.Pitch), B(m.RollVelocity), B(m.PitchVelocity), B(m.YawVelocity), "0"));
                case 14: return Line(Nmea(true, "$PSMCC", B(m.Roll), B(m.Pitch), Y(m.Yaw), B(m.Surge), B(m.Sway), B(m.Heave),
                    B(m.SurgeVelocity), B(m.SwayVelocity), B(m.HeaveVelocity), A(m.AccX), A(m.AccY), A(m.AccZ)));
                case 16: return Analog(m.Heave * 20, m.HeaveVelocity * 50, m.AccZ * 100);
                case 18: return Line(Nmea(false, "$PRDID", B(m.Pitch), B(m.Roll), F(m.Yaw, "000.00")));
                case 22: return Line(Nmea(true, "$PSMCM", B(m.Roll), B(m.Pitch), Y(m.Yaw), B(m.Surge), B(m.Sway), B(m.Heave),
                    B(m.RollVelocity), B(m.PitchVelocity), B(m.YawVelocity), A(m.AccX), A(m.AccY), A(m.AccZ)));
                case 23: return Analog(m.Roll, m.Pitch, m.Heave);
                case 24: return Analog(m.Roll / 3, m.Pitch / 3, m.Heave);
                case 33:
                case 36: return Line(Nmea(false, "$PSMCB", B(m.Roll), B(m.Pitch), B(m.Yaw), B(m.RollVelocity), B(m.PitchVelocity), B(m.YawVelocity),
                    A(m.RollAcc), A(m.PitchAcc), A(m.YawAcc), B(m.Surge), B(m.Sway), B(m.Heave),
                    B(m.SurgeVelocity), B(m.SwayVelocity), B(m.HeaveVelocity), A(m.AccX), A(m.AccY), A(m.AccZ)));
                case 34: return Analog(4 + m.Roll * 0.8, 4 + m.Pitch * 0.8);
                case 37: return Line(Nmea(true, "$PSMCG", date, time, B(m.Roll), B(m.Pitch), B(m.Surge), B(m.Sway), B(m.Heave), A(m.AccX), A(m.AccY), A(m.AccZ)));
                case 39: return Line(Nmea(true, "$PSMCI", B(m.Roll), B(m.Pitch), Y(m.Yaw), B(m.RollVelocity), B(m.PitchVelocity), B(m.YawVelocity),
                    B(m.Surge), B(m.Sway), B(m.Heave), B(m.SurgeVelocity), B(m.SwayVelocity), B(m.HeaveVelocity)));
                case 40: return Analog(12 + m.Heave * 8 / 6, 12 + m.Pitch * 8 / 60, 12 + m.Roll * 8 / 60);
                case 41: return Line(": " + Tss(m.Heave) + " " + Tss(m.Heave) + " " + Tss(m.Roll) + " " + Tss(m.Pitch));
                case 42: return Analog(m.Heave * 2, m.HeaveVelocity * 2, m.AccZ * 2);
                case 43: return Line(Nmea(false, "$PSMCJ", date, time, B(m.Roll), B(m.Pitch), A(m.RollAcc), A(m.PitchAcc), B(m.Heave), A(m.AccX), A(m.AccY), A(m.AccZ)));
                case 44:
                    var bin = new byte[80];
                    Encoding.ASCII.GetBytes("$BIN4,").CopyTo(bin, 0);
                    Floats(bin, 6, m.Roll, m.Pitch, m.Yaw, m.RollVelocity, m.PitchVelocity, m.YawVelocity, m.RollAcc, m.PitchAcc, m.YawAcc,
                        m.Surge, m.Sway, m.Heave, m.SurgeVelocity, m.SwayVelocity, m.HeaveVelocity, m.AccX, m.AccY, m.AccZ);
                    bin[78] = 13;
                    bin[79] = 10;
                    return bin;
                case 45: return Line(Nmea(true, "$PRDID", B(m.Pitch), B(m.Roll), F(m.Yaw, "000.00")));
                case 46: return Analog(12 + m.Heave * 1.6, 12 + m.HeaveVelocity * 1.6, 12 + m.AccZ * 1.6);
                case 50: return Line(Nmea(true, "$PSMCK", A(m.Heave), A(m.HeaveVelocity), A(m.AccZ), B(m.Roll), B(m.Pitch), "00000"));
                default: return Line(Nmea(false, "$PSMCA", A(m.Roll), A(m.Pitch), B(m.Heave), B(m.Surge), B(m.Sway)));
            }
        }

        /// <summary>
        /// The 92-byte UDP data frame: 20-byte header (bytes 0-3 the sensor's address, 4-5 the frame
        /// length, 16-17 the ones' complement checksum, 19 the packet number, the rest 0), then 18
        /// big-endian floats.
        /// </summary>
        public static byte[] UdpFrame(Motion m, byte[] address, byte number)
        {
            var b = new byte[92];
            address.CopyTo(b, 0);
            b[5] = 92;
            b[19] = number;
            Floats(b, 20, m.Roll, m.Pitch, m.Yaw, m.Surge, m.Sway, m.Heave, m.RollVelocity, m.PitchVelocity, m.YawVelocity,
                m.SurgeVelocity, m.SwayVelocity, m.HeaveVelocity, m.AccX, m.AccY, m.AccZ, m.RollAcc, m.PitchAcc, m.YawAcc);
            uint sum = 0;
            for (int i = 0; i < b.Length; i += 2)
            {
                sum += (uint)(b[i] << 8 | b[i + 1]);
                sum = (sum & 0xFFFF) + (sum >> 16);
            }
            sum = ~sum & 0xFFFF;
            b[16] = (byte)(sum >> 8);
            b[17] = (byte)sum;
            return b;
        }

        /// <summary>
        /// Fields joined by commas after the head; with checksum, "*" and the XOR of the characters
        /// between "$" and "*" as two hex digits.
        /// </summary>
        public static string Nmea(bool checksum, string head, params string[] fields)
        {
            var s = head + "," + string.Join(",", fields);
            return checksum ? s + "*" + s.Skip(1).Aggregate(0, (x, c) => x ^ c).ToString("X2") : s;
        }

        static byte[] Line(string text)
        {
            return Encoding.ASCII.GetBytes(text + "\r\n");
        }

        /// <summary>
        /// One "#01C" + channel digit + signed 7-character value line per channel.
        /// </summary>
        static byte[] Analog(params double[] values)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
                sb.Append("#01C").Append(i).Append(F(Math.Max(-99, Math.Min(99, values[i])), "00.000")).Append("\r\n");
            return Encoding.ASCII.GetBytes(sb.ToString());
        }

        static void Floats(byte[] b, int offset, params double[] values)
        {
            foreach (var v in values)
            {
                var x = BitConverter.GetBytes((float)v);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(x);
                x.CopyTo(b, offset);
                offset += 4;
            }
        }

        /// <summary>
        /// TSS1 vertical acceleration: counts of 0.000625 in a two's-complement word.
        /// </summary>
        static int AccZ(double v)
        {
            var n = (int)Math.Round(v / 0.000625);
            return n >= 0 ? Math.Min(n, 32767) : Math.Max(n, -32768) + 65536;
        }

        /// <summary>
        /// TSS1/TSS3 field: sign (space or "-") and four digits in hundredths.
        /// </summary>
        static string Tss(double v)
        {
            return (v < 0 ? "-" : " ") + Math.Min(9999, Math.Round(Math.Abs(v) * 100)).ToString("0000", Inv);
        }

        static string F(double v, string format)
        {
            return (v < 0 ? "-" : "+") + Math.Abs(v).ToString(format, Inv);
        }

        static string A(double v) { return F(v, "00.000"); }
        static string B(double v) { return F(v, "00.00"); }
        static string Y(double v) { return F(v, "000.0"); }
    }
}
