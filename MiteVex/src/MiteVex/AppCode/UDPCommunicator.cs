/*
 * Exchanges UDP datagrams with an IMU sensor over a single socket and turns incoming datagrams
 * into events. StartListening keeps one asynchronous receive pending, and ReceiveCallback re-arms
 * it after each datagram for as long as _listening is set. Each accepted datagram goes to
 * OnNewPacketReceived. That method raises NewPacketReceived for special-format, frame-data and
 * command-reply packets, and SensorDetected for scan responses. SendData and SendScanCommand send
 * on the same socket that receives.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;


namespace MiteVex.AppCode
{
    public class UDPCommunicator:IUDPCommunicator
    {
        #region Constants

        /// <summary>
        /// Frame packets must be exactly 20 + 72 = 92 or 20 + 116 = 136 bytes long;
        /// OnNewPacketReceived treats no other length as frame data.
        /// </summary>
        private const int HEADER_LENGTH = 20;
        private const int FRAME_DATA_LENGTH = 72;
        private const int BIG_FRAME_DATA_LENGTH = 116;

        #endregion


        #region Events

        public event EventHandler<UDPData> NewPacketReceived;
        public event EventHandler<SensorScanData> SensorDetected;

        #endregion


        #region Private members

        private string _imuIpAddress;
        private int _imuPort;
        /// <summary>
        /// Makes SendData target the subnet broadcast address instead of the IMU's own address.
        /// </summary>
        private bool _fwVersionLessThan324;

        /// <summary>
        /// StopListening clears this before closing the socket, so ReceiveCallback stops re-arming.
        /// </summary>
        private bool _listening = false;

        UdpClient _udpListener;

        /// <summary>
        /// EndReceive overwrites this with the sender of each datagram, so the IPAddress.Any value
        /// only matters before the first receive.
        /// </summary>
        IPEndPoint _remoteEndPointFromImuToLocal;

        /// <summary>
        /// Created lazily from _imuIpAddress, either by ReceiveCallback or by SendData, and never
        /// rebuilt afterwards.
        /// </summary>
        IPEndPoint _remoteEndPointFromLocalToImu;

        /// <summary>
        /// Built on the first old-firmware send and reused after that.
        /// </summary>
        IPEndPoint _remoteEndPointFromLocalToImuSubnetBroadcasting;

        IPEndPoint _remoteEndPointFromLocalToImuBroadcasting;

        #endregion


        #region Public functions

        /// <summary>
        /// Binds the socket to localPortReceiving at once. A null or empty imuIpAddress is filled
        /// later from the first datagram's sender.
        /// </summary>
        public UDPCommunicator(int imuPort, int localPortReceiving, string imuIpAddress, bool fwVersionLessThan324)
        {
            _udpListener = new UdpClient(localPortReceiving);
            _udpListener.EnableBroadcast = true;

            _remoteEndPointFromImuToLocal = new IPEndPoint(IPAddress.Any, localPortReceiving);

            _remoteEndPointFromLocalToImuBroadcasting = new IPEndPoint(IPAddress.Broadcast, imuPort);


            _imuIpAddress = imuIpAddress;
            _imuPort = imuPort;

            _fwVersionLessThan324 = fwVersionLessThan324;
        }

        public void StartListening()
        {
            _listening = true;
            // Only one receive is outstanding at a time; each callback starts the next one.
            _udpListener.BeginReceive(new AsyncCallback(ReceiveCallback), null);
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            // Exceptions from EndReceive, address parsing or event subscribers are swallowed, so
            // the receive loop keeps running.
            try
            {
                byte[] receiveBytes = _udpListener.EndReceive(ar, ref _remoteEndPointFromImuToLocal);

                // With no configured address, the first sender becomes the IMU for all later
                // filtering and sends.
                if (_imuIpAddress == null || _imuIpAddress == string.Empty)
                {
                    _imuIpAddress = _remoteEndPointFromImuToLocal.Address.ToString();
                }

                if (_remoteEndPointFromLocalToImu == null)
                {
                    _remoteEndPointFromLocalToImu = new IPEndPoint(IPAddress.Parse(_imuIpAddress), _imuPort);
                }

                // Datagrams from other hosts are dropped unless they are scan responses, so
                // sensors answering a broadcast scan are still reported.
                if (_imuIpAddress == _remoteEndPointFromImuToLocal.Address.ToString() || UDPHelper.IsScanCommandResponse(receiveBytes))
                {
                    OnNewPacketReceived(receiveBytes, _imuIpAddress);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // After StopListening, EndReceive on the closed socket throws and the catch
                // absorbs it; _listening is then false, so the loop ends.
                if (_listening)
                {
                    StartListening();
                }
            }
        }

        public void StopListening()
        {
            _listening = false;
            _udpListener.Close();
            _udpListener = null;
        }

        private bool PacketNeedsSpecialParsing(byte[] packet)
        {
            return UDPHelper.IsKMBinary1Packet(packet) ||
                   UDPHelper.IsSeapath23Packet(packet) ||
                   UDPHelper.IsSeapath26Packet(packet);
        }

        // Occurs every time UDP packet is caught
        public void OnNewPacketReceived(byte[] packet, String imuIPAddress)
        {
            // Special formats are checked first, so a special packet that is 92 or 136 bytes long
            // is never handled as frame data.
            if (PacketNeedsSpecialParsing(packet))
            {
                if (NewPacketReceived != null)
                {
                    NewPacketReceived(this, new UDPData()
                    {
                        Packet = packet,
                        NeedsSpecialParsing = true
                    });
                }
            }
            else if (packet.Length == FRAME_DATA_LENGTH + HEADER_LENGTH ||
                     packet.Length == BIG_FRAME_DATA_LENGTH + HEADER_LENGTH)
            {
                if (NewPacketReceived != null)
                {
                    NewPacketReceived(this, new UDPData()
                    {
                        Packet = packet,
                        IsChecksumCorrect = UDPHelper.IsChecksumCorrect(packet),
                        ImuIPAddress = imuIPAddress,
                        PacketNumber = packet[19]
                    });
                }
            }
            else //not a frame data nor needs special parsing
            {
                // Any other packet is treated as a command reply. Its payload is extracted and
                // marked checksum-correct without being verified.
                if (!UDPHelper.IsScanCommandResponse(packet))
                {
                    if (NewPacketReceived != null)
                    {
                        NewPacketReceived(this, new UDPData()
                        {
                            Packet = UDPHelper.ExtractCommandResponseFromPacket(packet),
                            IsChecksumCorrect = true,
                            ImuIPAddress = imuIPAddress
                        });
                    }
                }
                else
                {
                    if (SensorDetected != null)
                    {
                        // Scan responses carry the IP address in bytes 11–14, the MAC in 15–20,
                        // the serial number in 21–24, the hardware id in 25–26 and the two ports
                        // in 27–30. A packet shorter than 31 bytes throws here.
                        SensorScanData sensorData = new SensorScanData();

                        //IP 
                        sensorData.IPAddress = packet[11].ToString() + "." + packet[12].ToString() + "." + packet[13].ToString() + "." + packet[14].ToString();

                        //MAC
                        sensorData.MAC = packet[15].ToString("X2") + "-" +
                            packet[16].ToString("X2") + "-" +
                            packet[17].ToString("X2") + "-" +
                            packet[18].ToString("X2") + "-" +
                            packet[19].ToString("X2") + "-" +
                            packet[20].ToString("X2");

                        //SerialNumber
                        int serialNumber = 0;
                        // Big-endian assembly: bytes 00 00 01 02 give 0 → 0 → 256 → 256 | 2 = 258.
                        serialNumber = (serialNumber | packet[21]) << 8;
                        serialNumber = (serialNumber | packet[22]) << 8;
                        serialNumber = (serialNumber | packet[23]) << 8;
                        serialNumber = serialNumber | packet[24];
                        sensorData.SerialNumber = serialNumber;

                        //HW ID
                        int hardwareId = 0;
                        hardwareId = (hardwareId | packet[25]) << 8;
                        hardwareId = hardwareId | packet[26];
                        // The cast to Int16 makes values above 0x7FFF negative; for example, FF FF
                        // becomes -1.
                        sensorData.HardwareId = (Int16)hardwareId;

                        int imuPort = 0;
                        // Big-endian port: bytes 1F 90 give 0x1F90 = 8080.
                        imuPort = (imuPort | packet[27]) << 8;
                        imuPort = imuPort | packet[28];
                        sensorData.IMUPort = imuPort.ToString();

                        int localPort = 0;
                        localPort = (localPort | packet[29]) << 8;
                        localPort = localPort | packet[30];
                        sensorData.ConfigurationSoftwarePort = localPort.ToString();

                        //trigger event
                        SensorDetected(this, sensorData);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without sending if the IMU address is unknown. The datagram is the IMU
        /// address bytes from UDPHelper followed by the ASCII command.
        /// </summary>
        public bool SendData(string data)
        {
            if (_imuIpAddress == null || _imuIpAddress == string.Empty)
            {
                return false;
            }

            byte[] imuIpAddressBytes = UDPHelper.IpAddressToByteArray(_imuIpAddress);

            // Encoding.ASCII replaces characters outside ASCII with '?'.
            byte[] dataBytes = Encoding.ASCII.GetBytes(data);

            try
            {
                // Old firmware is reached by subnet broadcast; newer firmware is reached by
                // unicast.
                if (_fwVersionLessThan324)
                {
                    if (_remoteEndPointFromLocalToImuSubnetBroadcasting == null)
                    {
                        //traverse the xxx.xxx.xxx.255 address sequence (e.g.: _remoteEndPointFromLocalToImu = 192.168.245.55;
                        //variable subnetBroadcastAddress = 192.168.245.255
                        var ipParts = _imuIpAddress.Split('.');
                        ipParts[3] = "255";
                        string subnetBroadcastAddress = string.Join(".", ipParts);

                        _remoteEndPointFromLocalToImuSubnetBroadcasting = new IPEndPoint(IPAddress.Parse(subnetBroadcastAddress), _imuPort);
                    }

                    _udpListener.Send(UDPHelper.CombineByteArrays(imuIpAddressBytes, dataBytes),
                    imuIpAddressBytes.Length + dataBytes.Length,
                    _remoteEndPointFromLocalToImuSubnetBroadcasting);
                }
                else
                {
                    if (_remoteEndPointFromLocalToImu == null)
                    {
                        _remoteEndPointFromLocalToImu = new IPEndPoint(IPAddress.Parse(_imuIpAddress), _imuPort);
                    }

                    _udpListener.Send(UDPHelper.CombineByteArrays(imuIpAddressBytes, dataBytes),
                    imuIpAddressBytes.Length + dataBytes.Length,
                    _remoteEndPointFromLocalToImu);
                }

                return true;
            }
            catch
            {
                // Any failure, such as a parse error or a socket that has been closed or set to
                // null, is reported only as false.
                return false;
            }
        }

        /// <summary>
        /// Broadcasts the scan command to each address from UDPHelper. The result is false if any
        /// send fails, and true if there are no addresses. Replies come back through
        /// ReceiveCallback as SensorDetected events.
        /// </summary>
        public bool SendScanCommand()
        {
            var networkBroadcastAddresses = UDPHelper.GetNetworkBroadcastAddresses();
            var sent = true;

            foreach (var networkBroadcastAddress in networkBroadcastAddresses)
            {
                byte[] imuIpAddressBytes = UDPHelper.IpAddressToByteArray(networkBroadcastAddress);

                byte[] dataBytes = Encoding.ASCII.GetBytes("$SMCIMU#0000000000");

                try
                {
                    // The destination port is the IMU port given to the constructor, so only
                    // sensors listening on that port will answer.
                    _udpListener.Send(UDPHelper.CombineByteArrays(imuIpAddressBytes, dataBytes),
                        imuIpAddressBytes.Length + dataBytes.Length,
                        new IPEndPoint(IPAddress.Parse(networkBroadcastAddress), _imuPort));
                }
                catch
                {
                    // One failed address does not stop the scan of the remaining addresses.
                    sent = false;
                }
            }

            return sent;
        }

        #endregion
    }
}
