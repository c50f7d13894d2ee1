/*
 * Declares the shared value sets: sensor and crane protocol numbers, angle and application kinds,
 * Ethernet protocol choices, external device bits, numeric command codes and a serializable TCP
 * target record. None of these types has behavior, so what matters is the number behind each name.
 * Several enums set values explicitly, leave gaps or give two names the same value. Code that
 * casts integers, parses names or switches on these types must therefore follow the listed values,
 * not the declaration order. ProtocolIndex takes most of its values from SensorProtocol, so the
 * two types convert by a plain cast.
 */
namespace MiteVex {
    
    /// <summary>
    /// Values are explicit and not in declaration order; None (-1) and Unknown (-2) are the only
    /// negative ones. A cast from an int is not checked, so any number becomes a SensorProtocol,
    /// even one with no name here; Enum.IsDefined tells the two cases apart.
    /// </summary>
    public enum SensorProtocol {
        None = -1,
        Unknown = -2,
        PRDID = 18,
        PSMCA = 2,
        PSMCC = 14,
        PSMCD = 12,
        PSMCF = 5,
        PSMCH = 10,
        PSMCR = 0,
        PSMCS = 1,
        PSMCV = 3,
        Analog10 = 16,
        Atlas = 13,
        SELLEZO1 = 9,
        SELLEZO2 = 11,
        SimradEM3000 = 15,
        /// <summary>
        /// Equal to PSMCM, since both are 20. The two compare equal, cannot both be case labels in
        /// one switch, and ToString on 20 gives only one of the two names.
        /// </summary>
        SimradEM1000 = 20,
        TSS1 = 6,
        Protocol19 = 19,
        PSMCM = 20,
        AMS = 21,
        MDL = 22,
        Digilog = 23,
        MicroTilt = 24,
        TRH = 25,
        TRO = 26,
        TCM2 = 27,
        CDL1 = 28,
        PSMCBPSMCU = 33,
        Analog = 34,
        BoschRexroth = 35,
        PSMCB = 36,
        PSMCG = 37,
        Analog20 = 38,
        Analog30 = 39,
        /// <summary>
        /// Shares 39 with Analog30, with the same effects as SimradEM1000 and PSMCM sharing 20.
        /// </summary>
        PSMCI = 39,
        Analog40 = 40,
        TSS3 = 41,
        Analog6 = 42,
        PSMCJ = 43,
        Binary4 = 44,
        PRDID_CS = 45,
        Analog7 = 46,
        PSXN = 47,
        PSMCK = 50,
    }
    
    /// <summary>
    /// Members take 0, 1 and 2 by position, so reordering them changes the numbers they convert to.
    /// </summary>
    public enum AngleType {
        
        Degrees,
        
        Radians,
        
        Hex,
    }
    
    /// <summary>
    /// Only two distinct values exist: RemoteHeaveCompensator equals None (0) and CraneConstruction
    /// equals Crane (1). A test against None therefore also matches RemoteHeaveCompensator.
    /// </summary>
    public enum ApplicationType {
        
        None,
        
        Crane,

        RemoteHeaveCompensator = None,

        CraneConstruction = Crane,
    }

    /// <summary>
    /// Protocol numbers the protocol settings test for; TSS3G and UNDEFINED stand for numbers
    /// that no protocol of ProtocolManager has.
    /// </summary>
    public enum ProtocolIndex {
        /// <summary>
        /// Each member taken from SensorProtocol keeps its number. For example,
        /// (ProtocolIndex)SensorProtocol.TSS1 is TSS1 with value 6, and casting it back gives
        /// SensorProtocol.TSS1 again.
        /// </summary>
        TSS1 = SensorProtocol.TSS1,
        TSS3 = SensorProtocol.TSS3,
        SimradEM3000 = SensorProtocol.SimradEM3000,
        /// <summary>
        /// Value 20, which SensorProtocol also gives to PSMCM, so casting PSMCM to this type yields
        /// SimradEM1000.
        /// </summary>
        SimradEM1000 = SensorProtocol.SimradEM1000,
        PRDID = SensorProtocol.PRDID,
        PRDID_CS = SensorProtocol.PRDID_CS,
        /// <summary>
        /// No SensorProtocol member has 48, so casting this member to SensorProtocol gives an
        /// unnamed value.
        /// </summary>
        TSS3G = 48,
        UNDEFINED = SensorProtocol.None,
    }
    
    /// <summary>
    /// PenCO is 0 and PenCR is 1, so default(CraneProtocol) is PenCO.
    /// </summary>
    public enum CraneProtocol {
        
        PenCO,
        
        PenCR,
    }
    
    /// <summary>
    /// None is 0, so a default or unassigned value of this type is None; Rotating is 1 and Sliding
    /// is 2.
    /// </summary>
    public enum CraneType {
        
        None,
        
        Rotating,
        
        Sliding,
    }
    
    /// <summary>
    /// Only ABB_SMART_WINCH sets a value, and each later member counts on from it. The numbers are
    /// 0 and then 2 through 11, and 1 has no name. Inserting a member in the middle renumbers every
    /// member after it.
    /// </summary>
    public enum EthernetProtocols {
        
        ETHERNET_STANDARD,
        
        ABB_SMART_WINCH = 2,
        
        ABB_SMART_WINCH_WITH_UDP,
        
        ABB_SMART_WINCH_PROTOCOL_MODBUS_TCP,
        
        ABB_SMART_WINCH_PROTOCOL_MODBUS_TCP_WITH_UDP,
        
        ETHERNET_STANDARD_2,
        
        SELLEZO_MODBUS,
        
        SELLEZO_MODBUS_TCP_WITH_UDP,
        
        KM_BINARY,
        
        SEAPATH_BINARY23,
        
        SEAPATH_BINARY26,
    }
    
    /// <summary>
    /// Flags lets members combine with |: GPS | SpeedLogger is 6, and ToString gives "GPS,
    /// SpeedLogger".
    /// </summary>
    [System.Flags()]
    public enum ExternalType {
        
        None = 0,
        
        GyroCompass = 1,
        
        GPS = 2,
        
        SpeedLogger = 4,
        
        Unknown = 8,
        
        /// <summary>
        /// Not a single bit: 9 is GyroCompass | Unknown. A value holding both bits equals GNSS, and
        /// GNSS.HasFlag(GyroCompass) and GNSS.HasFlag(Unknown) are both true.
        /// </summary>
        GNSS = 9,
    }
    
    /// <summary>
    /// 142 codes run without gaps from 1 to 0x8E, and 0 has no name. Pairs have no fixed order:
    /// CMD_SET_KAA (0x22) comes before CMD_GET_KAA (0x23), but CMD_GET_ALLOWREMOTEHEAVE (0x4D)
    /// comes before its SET. A GET code therefore cannot be found by adding one to its SET code.
    /// Some codes, such as CMD_SET_SECURITY_NUMBER, have no GET partner.
    /// </summary>
    public enum Command : uint {
        
        CMD_SET_ZERO_POSITION = 1,
        
        CMD_SET_UPDATE_INTERVAL = 2,
        
        CMD_SET_FILTER = 3,
        
        CMD_SET_BITRATE = 4,
        
        CMD_PRSINT = 5,
        
        CMD_SET_HEAVE_COMPENSATION = 6,
        
        CMD_SET_HEAVE_MULTIPLIER = 7,
        
        CMD_SET_SURGE_COMPENSATION = 0x8,
        
        CMD_SET_SURGE_MULTIPLIER = 0x9,
        
        CMD_SET_SWAY_COMPENSATION = 0xA,
        
        CMD_SET_SWAY_MULTIPLIER = 0xB,
        
        CMD_SET_ROLL_INVERTION = 0xC,
        
        CMD_SET_PITCH_INVERTION = 0xD,
        
        CMD_CLEAR_ZERO_POSITION = 0xE,
        
        CMD_SET_HEAVE_FILTER = 0xF,
        
        CMD_SET_PROTOCOL = 0x10,
        
        CMD_GET_PROTOCOL = 0x11,
        
        CMD_SET_ROLL_OFFSET = 0x12,
        
        CMD_SET_PITCH_OFFSET = 0x13,
        
        CMD_SET_YAW_OFFSET = 0x14,
        
        CMD_GET_FILTER = 0x15,
        
        CMD_GET_UPDATE_INTERVAL = 0x16,
        
        CMD_GET_ROLL_INVERSION = 0x17,
        
        CMD_GET_PITCH_INVERSION = 0x18,
        
        CMD_GET_VERSION = 0x19,
        
        CMD_GET_ROLL_OFFSET = 0x1A,
        
        CMD_GET_PITCH_OFFSET = 0x1B,
        
        CMD_GET_YAW_OFFSET = 0x1C,
        
        CMD_GET_SERIAL = 0x1D,
        
        CMD_SET_SECURITY_NUMBER = 0x1E,
        
        CMD_SET_DATETIME = 0x1F,
        
        CMD_GET_TIME = 0x20,
        
        CMD_GET_DATE = 0x21,
        
        CMD_SET_KAA = 0x22,
        
        CMD_GET_KAA = 0x23,
        
        CMD_SET_KAG = 0x24,
        
        CMD_GET_KAG = 0x25,
        
        CMD_SET_KHP = 0x26,
        
        CMD_GET_KHP = 0x27,
        
        CMD_SET_KHA = 0x28,
        
        CMD_GET_KHA = 0x29,
        
        CMD_SET_COORD_SYS = 0x2A,
        
        CMD_GET_COORD_SYS = 0x2B,
        
        CMD_SET_YAW_INVERSION = 0x2C,
        
        CMD_GET_YAW_INVERSION = 0x2D,
        
        CMD_SET_HEAVE_INVERSION = 0x2E,
        
        CMD_GET_HEAVE_INVERSION = 0x2F,
        
        CMD_SET_SURGE_INVERSION = 0x30,
        
        CMD_GET_SURGE_INVERSION = 0x31,
        
        CMD_SET_SWAY_INVERSION = 0x32,
        
        CMD_GET_SWAY_INVERSION = 0x33,
        
        CMD_SET_SURGE_SWAY_HEAVE_IN_EARTH_COORD_SYS = 0x34,
        
        CMD_GET_SURGE_SWAY_HEAVE_IN_EARTH_COORD_SYS = 0x35,
        
        CMD_SET_MOUNTING = 0x36,
        
        CMD_GET_MOUNTING = 0x37,
        
        CMD_SET_RemoteHeaveX = 0x38,
        
        CMD_SET_RemoteHeaveY = 0x39,
        
        CMD_SET_RemoteHeaveZ = 0x3A,
        
        CMD_GET_RemoteHeaveX = 0x3B,
        
        CMD_GET_RemoteHeaveY = 0x3C,
        
        CMD_GET_RemoteHeaveZ = 0x3D,
        
        CMD_SET_CGX = 0x3E,
        
        CMD_SET_CGY = 0x3F,
        
        CMD_SET_CGZ = 0x40,
        
        CMD_GET_CGX = 0x41,
        
        CMD_GET_CGY = 0x42,
        
        CMD_GET_CGZ = 0x43,
        
        CMD_QUERY_VELOCITY = 0x44,
        
        CMD_QUERY_HEADING = 0x45,
        
        CMD_SET_VELOCITY = 0x46,
        
        CMD_GET_VELOCITY = 0x47,
        
        CMD_SET_VELMODE = 0x48,
        
        CMD_GET_VELMODE = 0x49,
        
        CMD_SET_BIT_EX1 = 0x4A,
        
        CMD_SET_BIT_EX2 = 0x4B,
        
        CMD_GET_BITRATES = 0x4C,
        
        CMD_GET_ALLOWREMOTEHEAVE = 0x4D,
        
        CMD_SET_ALLOWREMOTEHEAVE = 0x4E,
        
        CMD_GET_ALLOWGPS = 0x4F,
        
        CMD_SET_ALLOWGPS = 0x50,
        
        CMD_GET_ACCFILTER = 0x51,
        
        CMD_SET_ACCFILTER = 0x52,
        
        CMD_GET_HWR = 0x53,
        
        CMD_SET_HWR = 0x54,
        
        CMD_SET_TIMESHIFT = 0x55,
        
        CMD_GET_TIMESHIFT = 0x56,
        
        CMD_SET_CRT = 0x57,
        
        CMD_GET_CRT = 0x58,
        
        CMD_SET_CRN = 0x59,
        
        CMD_GET_CRN = 0x5A,
        
        CMD_SET_APT = 0x5B,
        
        CMD_GET_APT = 0x5C,
        
        CMD_QUERY_CRANE = 0x5D,
        
        CMD_GET_IMU_IPADDRESS = 0x5E,
        
        CMD_SET_IMU_IPADDRESS = 0x5F,
        
        CMD_GET_IMU_DESTINATION_PORT = 0x60,
        
        CMD_SET_IMU_DESTINATION_PORT = 0x61,
        
        CMD_GET_IMU_SOURCE_PORT = 0x62,
        
        CMD_SET_IMU_SOURCE_PORT = 0x63,
        
        CMD_GET_IMU_IPADDRESS_STATICDYNAMIC = 0x64,
        
        CMD_SET_IMU_IPADDRESS_STATICDYNAMIC = 0x65,
        
        CMD_GET_ETHERNET_PROTOCOL = 0x66,
        
        CMD_SET_ETHERNET_PROTOCOL = 0x67,
        
        CMD_GET_TARGET_IPADDRESS = 0x68,
        
        CMD_SET_TARGET_IPADDRESS = 0x69,
        
        CMD_GET_TARGET_IPADDRESS2 = 0x6A,
        
        CMD_SET_TARGET_IPADDRESS2 = 0x6B,
        
        CMD_GET_MACADDRESS = 0x6C,
        
        CMD_SET_MACADDRESS = 0x6D,
        
        CMD_GET_SLAVE_ID = 0x6E,
        
        CMD_SET_SLAVE_ID = 0x6F,
        
        CMD_SET_FCD = 0x70,
        
        CMD_GET_FCD = 0x71,
        
        CMD_SET_RAD = 0x72,
        
        CMD_GET_RAD = 0x73,
        
        CMD_GET_TCP_CONNECTION_STATUS = 0x74,
        
        CMD_GET_TCP_SLAVE = 0x75,
        
        CMD_SET_TCP_SLAVE = 0x76,
        
        CMD_GET_MAGNETO_STATUS = 0x77,
        
        CMD_SET_MAGNETO_STATUS = 0x78,
        
        CMD_GET_MAGNETO_OFFSETANGLE = 0x79,
        
        CMD_SET_MAGNETO_OFFSETANGLE = 0x7A,
        
        CMD_GET_MAGNETO_KALMAN_FILTER = 0x7B,
        
        CMD_SET_MAGNETO_KALMAN_FILTER = 0x7C,
        
        CMD_GET_MAGNETO_READING = 0x7D,
        
        CMD_RESET_TCPSLAVES = 0x7E,
        
        CMD_GET_TCP_ADVANCED_SETTINGS = 0x7F,
        
        CMD_SET_TCP_ADVANCED_SETTINGS = 0x80,
        
        CMD_GET_GSP = 0x81,
        
        CMD_SET_GSP = 0x82,
        
        CMD_REBOOT = 0x83,
        
        CMD_GET_ENCODER_UDP_INPUT_PORTS = 0x84,
        
        CMD_ENABLE_ENCODER_UDP_INPUT = 0x85,
        
        CMD_DISABLE_ENCODER_UDP_INPUT = 0x86,
        
        /// <summary>
        /// These per-port interval codes sit apart from CMD_SET_UPDATE_INTERVAL (2) and
        /// CMD_GET_UPDATE_INTERVAL (0x16), which stay defined alongside them.
        /// </summary>
        CMD_GET_UPDATE_INTERVAL_PORT_1_2 = 0x87,
        
        CMD_GET_UPDATE_INTERVAL_PORT_3 = 0x88,
        
        CMD_GET_UPDATE_INTERVAL_ETHERNET = 0x89,
        
        CMD_SET_UPDATE_INTERVAL_PORT_1_2 = 0x8A,
        
        CMD_SET_UPDATE_INTERVAL_PORT_3 = 0x8B,
        
        CMD_SET_UPDATE_INTERVAL_ETHERNET = 0x8C,
        
        CMD_GET_REMOTE_HEAVE_FILTER = 0x8D,
        
        CMD_SET_REMOTE_HEAVE_FILTER = 0x8E,
    }
    
    /// <summary>
    /// Serializable marks the struct's three public fields for runtime serialization. Port is a
    /// string like IP, and neither is parsed or range-checked here. default(TCPTarget) has
    /// IsEnabled false and both strings null.
    /// </summary>
    [System.Serializable()]
    public struct TCPTarget {
        
        public bool IsEnabled;
        
        public string IP;
        
        public string Port;
    }
}
