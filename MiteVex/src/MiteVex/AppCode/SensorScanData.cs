/*
 * Event-argument types for sensor communication: UDPData carries one received UDP packet with its
 * checksum result, source IMU address and packet number, and SensorScanData describes one sensor
 * found by a scan, with its address, MAC, serial number, hardware id and ports.
 */
using System;

namespace MiteVex.AppCode
{
    /// <summary>
    /// Data for sensor wizard scanning event
    /// </summary>
    public class UDPData : EventArgs
    {
        public byte[] Packet { get; set; }
        public bool IsChecksumCorrect { get; set; }
        public string ImuIPAddress { get; set; }
        public byte PacketNumber { get; set; }

        public bool NeedsSpecialParsing { get; set; }
    }

    public class SensorScanData : EventArgs
    {
        public string IPAddress { get; set; }
        public string MAC { get; set; }
        public int SerialNumber { get; set; }
        public short HardwareId { get; set; }
        public string IMUPort { get; set; }
        public string ConfigurationSoftwarePort { get; set; }
    }
}
