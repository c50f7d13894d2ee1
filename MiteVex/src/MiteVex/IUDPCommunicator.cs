/*
 * Declares handler delegates and plain data structs for the SELLEZO, Atlas and Simrad protocols,
 * plus the UDP communicator interface in MiteVex.AppCode. The Data structs hold integer fields,
 * and the SELLEZO and Atlas ones also hold a CurrentDataIndex. The Result structs, which the
 * handlers receive, hold doubles. No code here converts one into the other.
 */
using System;

namespace MiteVex {

    public delegate void SELLEZOHandler(SELLEZOProtocolResult data);
    public delegate void AtlasHandler(AtlasProtocolResult data);
    public delegate void SimradHandler(SimradProtocolResult data);
    public delegate void TextDataPacketHandler(string data);

    public struct SELLEZOProtocolResult {
        public double roll;
        public double pitch;
    }

    public struct AtlasProtocolResult {
        public double roll;
        public double pitch;
        public double heave;
        public Byte status;
    }

    public struct SimradProtocolResult {
        public double roll;
        public double pitch;
        public double heave;
        public double yaw;
    }

    public struct SELLEZOProtocolData {
        public int IntRoll;
        public int IntPitch;
        public int CRC;
        public int DataLength;
        public int CurrentDataIndex;
        public short SIntRoll;
        public short SIntPitch;
    }

    public struct AtlasProtocolData {
        public short SIntRoll;
        public short SIntPitch;
        public short SIntHeave;
        public Byte Status;
        public Byte CurrentDataIndex;
        /// <summary>
        /// The array is null by default, and copying the struct copies only the reference, so all
        /// copies share one buffer.
        /// </summary>
        public Byte[] Data;
    }

    public struct SimradProtocolData {
        public short SIntRoll;
        public short SIntPitch;
        public short SIntHeave;
        public short SIntYaw;
        public Byte status;
    }

}

namespace MiteVex.AppCode {

    public interface IUDPCommunicator {
        event EventHandler<UDPData> NewPacketReceived;
        event EventHandler<SensorScanData> SensorDetected;

        void StartListening();
        void StopListening();
        bool SendData(string data);
        bool SendScanCommand();
    }

}
