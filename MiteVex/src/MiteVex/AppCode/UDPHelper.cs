/*
 * Static, stateless helpers for UDP traffic with the device. They join byte buffers, check a
 * 16-bit ones'-complement checksum, and cut a text reply at its first CR LF. They also decode
 * float readings from standard data packets and from two special packet families, which are picked
 * out by fixed header bytes. The rest validate IPv4 strings and port numbers and list broadcast
 * targets for the local network interfaces. GetValuesFromSpecialPackets sends a packet to the KM
 * or Seapath decoder. Both decoders return 20 slots in a fixed order, and a slot holds negative
 * infinity where that format carries no value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace MiteVex.AppCode
{
    public static class UDPHelper
    {
        /// <summary>
        /// Returns a new array: the bytes of first followed by the bytes of second. Neither input
        /// is changed, and two empty arrays give an empty result.
        /// </summary>
        public static Byte[] CombineByteArrays(Byte[] first, Byte[] second)
        {
            Byte[] ret = new Byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, ret, 0, first.Length);
            Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
            return ret;
        }

        public static Byte[] IpAddressToByteArray(string ipAddress)
        {
            string[] split = ipAddress.Split('.');
            return new Byte[] { Byte.Parse(split[0]), Byte.Parse(split[1]), byte.Parse(split[2]), byte.Parse(split[3]) };
        }

        /// <summary>
        /// Adds the data as big-endian 16-bit words, folding any carry back into the low 16 bits,
        /// and passes when the total is 0xFFFF. For example, {0x12,0x34,0xED,0xCB} gives 0x1234 +
        /// 0xEDCB = 0xFFFF, so it returns true. The loop reads data[i + 1], so the buffer is
        /// expected to hold an even number of bytes.
        /// </summary>
        public static bool IsChecksumCorrect(byte[] data)
        {
            UInt32 sum = 0;
            UInt32 carry = 0;
            for (int i = 0, len = data.Length; i < len; i += 1)
            {
                // Carry fold example: sum 0xFFFF plus word 0x0002 is 0x10001, which is above
                // 0xFFFF, so carry = 1 and sum becomes 0x0001 + 1 = 0x0002.
                sum += (UInt32)(data[i] << 8 | data[i + 1]);
                if (sum > 0xFFFF)
                {
                    carry = sum >> 16;
                    sum = (sum & 0xFFFF) + carry;
                }
                // This second increment, together with the one in the loop header, moves i forward
                // two bytes per word.
                i += 1;
            }
            return (sum == 0xFFFF);
        }

        /// <summary>
        /// Copies bytes up to, but not including, the first CR (13) followed by LF (10). The loop
        /// stops one byte before the end, so with no CR LF pair the final byte is not copied. An
        /// empty or one-byte packet gives an empty array.
        /// </summary>
        public static byte[] ExtractCommandResponseFromPacket(byte[] packet)
        {
            List<byte> response = new List<byte>();
            for (int i = 0; i < packet.Length - 1; i++)
            {
                if (packet[i] == 13 && packet[i + 1] == 10)
                {
                    break;
                }
                else
                {
                    response.Add(packet[i]);
                }
            }
            return response.ToArray();
        }

        public static List<float> GetValuesFromPacket(byte[] packet)
        {
            List<float> values = new List<float>();

            // A 92-byte packet holds 18 four-byte floats at offsets 20–88. Any other length is
            // read as 19 floats at offsets 20–92, which needs at least 96 bytes.
            if (packet.Length == 92)
            {
                //18 values
                for (int i = 20; i < 92; i += 4)
                {
                    // Each 4-byte group is reversed because the packet is big-endian, while
                    // BitConverter reads in the machine's byte order (little-endian on typical
                    // hosts).
                    byte[] bytes = new byte[] { packet[i + 3], packet[i + 2], packet[i + 1], packet[i] };
                    values.Add(BitConverter.ToSingle(bytes, 0));
                }
            }
            else
            {
                //19 values
                for (int i = 20; i < 96; i += 4)
                {
                    byte[] bytes = new byte[] { packet[i + 3], packet[i + 2], packet[i + 1], packet[i] };
                    values.Add(BitConverter.ToSingle(bytes, 0));
                }
            }
            return values;
        }

        public static bool IsKMBinary1Packet(byte[] packet)
        {
            // Compares the first four bytes with a fixed header, so the packet must be at least
            // four bytes long.
            return (packet[0] == 35 && packet[1] == 75 && packet[2] == 77 && packet[3] == 66);
        }

        public static bool IsSeapath23Packet(byte[] packet)
        {
            return (packet[0] == 0xaa && packet[1] == 0x51);
        }

        public static bool IsSeapath26Packet(byte[] packet)
        {
            return (packet[0] == 0xaa && packet[1] == 0x53);
        }

        /// <summary>
        /// The KM header is tested first, then both Seapath variants. The result is null when
        /// neither header matches, so callers must check for null.
        /// </summary>
        public static List<float> GetValuesFromSpecialPackets(byte[] packet)
        {
            if (IsKMBinary1Packet(packet))
            {
                return GetValuesFromKM1Packet(packet);
            }
            else if (IsSeapath23Packet(packet) || IsSeapath26Packet(packet))
            {
                return GetValuesFromSeapathPacket(packet);
            }
            return null;
        }

        /// <summary>
        /// Unlike GetValuesFromPacket, these floats are read in the packet's own byte order without
        /// reversing. The highest offset read is 119, so the packet needs at least 120 bytes.
        /// -float.PositiveInfinity is negative infinity and marks each slot this format does not
        /// supply.
        /// </summary>
        public static List<float> GetValuesFromKM1Packet(byte[] packet)
        {
            List<float> values = new List<float>();
            //x
            values.Add(BitConverter.ToSingle(new byte[] { packet[40], packet[41], packet[42], packet[43] }, 0));
            //y
            values.Add(BitConverter.ToSingle(new byte[] { packet[44], packet[45], packet[46], packet[47] }, 0));
            //h
            values.Add(-float.PositiveInfinity);
            //ss   34-35 and 56-59
            values.Add(BitConverter.ToSingle(new byte[] { packet[56], packet[57], packet[58], packet[59] }, 0));
            //ww   36-37 and 60-63
            values.Add(BitConverter.ToSingle(new byte[] { packet[60], packet[61], packet[62], packet[63] }, 0));
            //hh   38   and 64-67
            values.Add(BitConverter.ToSingle(new byte[] { packet[64], packet[65], packet[66], packet[67] }, 0));
            //xv
            values.Add(-float.PositiveInfinity);
            //yv
            values.Add(-float.PositiveInfinity);
            //hv
            values.Add(-float.PositiveInfinity);
            //sv   42-43
            values.Add(-float.PositiveInfinity);
            //sw   44-45
            values.Add(-float.PositiveInfinity);
            //hv   46    and 52-55
            values.Add(BitConverter.ToSingle(new byte[] { packet[52], packet[53], packet[54], packet[55] }, 0));
            //ax
            values.Add(-float.PositiveInfinity);
            //ay
            values.Add(-float.PositiveInfinity);
            //az   74-75 and 76-79
            values.Add(BitConverter.ToSingle(new byte[] { packet[76], packet[77], packet[78], packet[79] }, 0));
            //rr
            values.Add(-float.PositiveInfinity);
            //pp
            values.Add(-float.PositiveInfinity);
            //yy   108   and 116-119
            values.Add(BitConverter.ToSingle(new byte[] { packet[116], packet[117], packet[118], packet[119] }, 0));
            //xa
            values.Add(-float.PositiveInfinity);
            //ya
            values.Add(-float.PositiveInfinity);

            return values;
        }

        /// <summary>
        /// Reads signed 16-bit big-endian fields by swapping each byte pair before ToInt16. The
        /// angle fields scale by 90/2^14, so raw 16384 gives 90.0 and raw -8192 gives -45.0. The
        /// two fields divided by 100 turn raw 150 into 1.5. The multiply by 90 is done in int, and
        /// 32767 * 90 fits easily. The highest offset read is 39.
        /// </summary>
        public static List<float> GetValuesFromSeapathPacket(byte[] packet)
        {
            List<float> values = new List<float>();
            //x
            values.Add(BitConverter.ToInt16(new byte[] { packet[29], packet[28] }, 0) * 90 / (float)Math.Pow(2, 14));
            //y
            values.Add(BitConverter.ToInt16(new byte[] { packet[31], packet[30] }, 0) * 90 / (float)Math.Pow(2, 14));
            //h
            values.Add(-float.PositiveInfinity);
            //ss
            values.Add(BitConverter.ToInt16(new byte[] { packet[35], packet[34] }, 0) * 90 / (float)Math.Pow(2, 14));
            //ww
            values.Add(BitConverter.ToInt16(new byte[] { packet[37], packet[36] }, 0) * 90 / (float)Math.Pow(2, 14));
            //hh
            values.Add(BitConverter.ToInt16(new byte[] { packet[39], packet[38] }, 0) * 90 / (float)Math.Pow(2, 14));
            //xv
            values.Add(-float.PositiveInfinity);
            //yv
            values.Add(-float.PositiveInfinity);
            //hv
            values.Add(-float.PositiveInfinity);
            //sv
            values.Add(-float.PositiveInfinity);
            //sw
            values.Add(-float.PositiveInfinity);
            //hv
            values.Add(BitConverter.ToInt16(new byte[] { packet[21], packet[20] }, 0) / 100f);
            //ax
            values.Add(-float.PositiveInfinity);
            //ay
            values.Add(-float.PositiveInfinity);
            //az
            values.Add(BitConverter.ToInt16(new byte[] { packet[27], packet[26] }, 0) / 100f);
            //rr
            values.Add(-float.PositiveInfinity);
            //pp
            values.Add(-float.PositiveInfinity);
            //yy
            values.Add(-float.PositiveInfinity);
            //xa
            values.Add(-float.PositiveInfinity);
            //ya
            values.Add(-float.PositiveInfinity);

            return values;
        }

        /// <summary>
        /// Only these six hardware ids return true; every other id returns false.
        /// </summary>
        public static bool EthernetSupported(int hwid)
        {
            switch (hwid)
            {
                case 84:
                case 86:
                case 1085:
                case 1086:
                case 211:
                case 212:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Int32.TryParse with its default style accepts surrounding whitespace and a leading sign,
        /// so " 80" and "+80" pass. Text that is not a number, or that overflows, fails. The
        /// accepted range is 0 to 65535 inclusive.
        /// </summary>
        public static bool ValidatePortNumber(string input)
        {
            int portNumber = 0;
            if (!Int32.TryParse(input, out portNumber)) return false;
            return portNumber >= 0 && portNumber <= 65535;
        }

        public static bool IPAddressIsValid(string ipAddress)
        {
            if (ipAddress.Length < 7)
            {
                return false;
            }
            //no spaces allowed
            if (ipAddress.IndexOf(' ') != -1)
            {
                return false;
            }
            string[] split = ipAddress.Split('.');
            if (split.Length != 4)
            {
                return false;
            }
            return IMUIPAddressIsValid(split[0], split[1], split[2], split[3]);
        }

        /// <summary>
        /// Applies the same rule to all four sections: each must parse as an integer from 0 to 255.
        /// The first section that fails returns false.
        /// </summary>
        public static bool IMUIPAddressIsValid(string section1, string section2, string section3, string section4)
        {
            int number = 0;
            bool parsed = Int32.TryParse(section1, out number);
            if (!parsed) return false;
            if ((number < 0) || (number > 255)) return false;

            parsed = Int32.TryParse(section2, out number);
            if (!parsed) return false;
            if ((number < 0) || (number > 255)) return false;

            parsed = Int32.TryParse(section3, out number);
            if (!parsed) return false;
            if ((number < 0) || (number > 255)) return false;

            parsed = Int32.TryParse(section4, out number);
            if (!parsed) return false;
            if ((number < 0) || (number > 255)) return false;

            return true;
        }

        public static bool IpAddressIsBroadcast(string section1, string section2, string section3, string section4)
        {
            // This is a text comparison, so only the exact string "255" matches; "0255" does not.
            return section1 == "255" && section2 == "255" && section3 == "255" && section4 == "255";
        }
        public static bool IpAddressIsAllZeros(string section1, string section2, string section3, string section4)
        {
            return section1 == "0" && section2 == "0" && section3 == "0" && section4 == "0";
        }

        public static bool IsScanCommandResponse(byte[] packet)
        {
            // Compares the first eleven bytes with a fixed sequence, so the packet must be at
            // least eleven bytes long.
            return packet[0] == 36 && packet[1] == 83 && packet[2] == 77 && packet[3] == 67 && packet[4] == 73 && packet[5] == 77 && packet[6] == 85 && packet[7] == 65 && packet[8] == 78 && packet[9] == 83 && packet[10] == 35;
        }

        /// <summary>
        /// Gathers the IPv4 unicast addresses of every interface that is Ethernet or Wi-Fi and is
        /// not receive-only. The interface's up or down status is not checked.
        /// </summary>
        public static List<string> GetNetworkBroadcastAddresses()
        {
            NetworkInterface[] networks = NetworkInterface.GetAllNetworkInterfaces();
            List<string> hostingIPAddresses = new List<string>();

            foreach (NetworkInterface network in networks)
            {
                // Receive-only interfaces are skipped because a broadcast could not be sent
                // through them.
                if (network.IsReceiveOnly)
                {
                    continue;
                }
                if (network.NetworkInterfaceType != NetworkInterfaceType.Ethernet && network.NetworkInterfaceType != NetworkInterfaceType.Wireless80211)
                {
                    continue;
                }
                
                //We found a network that is generally live, let's grab the IPs on it
                foreach (UnicastIPAddressInformation info in network.GetIPProperties().UnicastAddresses)
                {
                    if (info.Address.AddressFamily != AddressFamily.InterNetwork) continue;

                    hostingIPAddresses.Add(info.Address.ToString());
                }
            }
            List<string> broadcastAddresses = new List<string>();
            foreach (string address in hostingIPAddresses)
            {
                string[] split = address.Split('.');
                split[3] = "255";
                broadcastAddresses.Add(String.Join(".", split));
            }
            // The limited broadcast address is always appended last, so the list is never empty,
            // even on a machine with no matching interfaces.
            broadcastAddresses.Add("255.255.255.255");

            return broadcastAddresses;
        }

    }
}
