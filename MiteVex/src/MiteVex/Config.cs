/*
 * Keeps the program's persisted settings (serial port parameters, three named value ranges, UDP
 * endpoints, a firmware flag, chart length and a GPS flag) in one Config instance held in a static
 * field. Each setting is reached through a static property that reads or writes that instance.
 * Load must run before any property is used: it builds a default instance, then replaces it with
 * one deserialized from config.bin, first from the per-user folder and otherwise from the
 * application folder. Save writes the instance back to the per-user folder only, and Validate
 * resets empty or inverted ranges.
 */
namespace MiteVex
{
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Windows.Forms;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// Configuration settings which get saved between shutdowns
    /// </summary>
    [Serializable]
    public class Config
    {
        #region Members      

        /// <summary>
        /// The single live instance, which stays null until Load runs, so every static accessor
        /// below would throw before then. Being static, it is not part of the serialized data.
        /// </summary>
        private static Config _cfg;

        /// <summary>
        /// These field initializers are the defaults used when no file is found or loading fails,
        /// because Load starts from new Config(). Every instance field is serialized, so renaming
        /// or retyping one changes what existing config.bin files can be read back into.
        /// </summary>
        private int baudRate = 115200;
        private int dataBits = 8;
        private StopBits stopBits = StopBits.One;
        private string portName = "COM1";
        private Parity parity = Parity.None;

        /// <summary>
        /// Each value range defaults to -5..5, the same pair Validate restores.
        /// </summary>
        private double value1Max = 5;
        private double value1Min = -5;
        private string value1Name = "Roll";

        private double value2Max = 5;
        private double value2Min = -5;
        private string value2Name = "Pitch";

        private double value3Max = 5;
        private double value3Min = -5;
        private string value3Name = "Heave";

        private bool udpCommunicationActive = false;
        private ushort udpIMUPort = 9500;
        /// <summary>
        /// Exposed as UdpLocalPort.
        /// </summary>
        private ushort udpLocalPortReceiving=9501;
        
        private string udpIMUIpAddress = string.Empty;

        private bool fwVersionLessThan324 = false;
        private int chartLength = 1;

        private bool acceptGPS = false;

        #endregion Members

        #region Static Members
        public static bool UdpCommunicationActive
        {
            get { return _cfg.udpCommunicationActive; }
            set { _cfg.udpCommunicationActive = value; }
        }

        public static ushort UdpIMUPort
        {
            get { return _cfg.udpIMUPort; }
            set { _cfg.udpIMUPort = value; }
        }

        public static ushort UdpLocalPort
        {
            get { return _cfg.udpLocalPortReceiving; }
            set { _cfg.udpLocalPortReceiving = value; }
        }

        public static string UdpIMUIpAddress
        {
            get { return _cfg.udpIMUIpAddress; }
            set { _cfg.udpIMUIpAddress = value; }
        }
        
        /// <summary>
        /// Persisted flag; no code in this class reads it.
        /// </summary>
        public static  bool FwVersionLessThan324
        {
            get { return _cfg.fwVersionLessThan324; }
            set { _cfg.fwVersionLessThan324 = value; }
        }
        #endregion

        /// <summary>
        /// Restricts deserialization of the configuration file to the expected types
        /// </summary>
        private sealed class ConfigBinder : SerializationBinder
        {
            /// <summary>
            /// Matches on the type name alone, ignoring assemblyName, and accepts only Config and
            /// the two serial enums its fields use. Any other name throws SerializationException,
            /// which Load swallows, leaving the defaults in place.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(Config).FullName)
                    return typeof(Config);
                if (typeName == typeof(StopBits).FullName)
                    return typeof(StopBits);
                if (typeName == typeof(Parity).FullName)
                    return typeof(Parity);
                throw new SerializationException("Unexpected type in configuration file: " + typeName);
            }
        }

        /// <summary>
        /// Loads the configurations now from Roaming of the Windows
        /// </summary>
        public static void Load()
        {
             // Defaults are installed first, so a missing, empty or unreadable file, or any
             // exception caught below, still leaves a usable instance.
             _cfg = new Config();
             try
             {
                 // UserDirectory creates the folder if needed and returns an empty string on
                 // failure, in which case nothing is loaded.
                 string userDir = UserDirectory;
                 if (!String.IsNullOrEmpty(userDir))
                 {
                     // UserDirectory ends with a separator, so the file name is appended directly.
                     string file = userDir+"config.bin";
                     if (File.Exists(file))
                     {
                         using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                         {
                             if (fs.Length > 0)
                             {
                                 byte[] buffer = new byte[fs.Length];
                                 fs.Read(buffer, 0, buffer.Length);
                                 if (buffer != null && buffer.Length > 0)
                                 {
                                     using (MemoryStream ms = new MemoryStream(buffer))
                                     {
                                         BinaryFormatter bf = new BinaryFormatter();
                                         // With the binder set, a stream that names any type
                                         // outside the accepted three aborts the whole load.
                                         bf.Binder = new ConfigBinder();
                                         Object obj = bf.Deserialize(ms);
                                         // Only a Config replaces the defaults; any other result
                                         // keeps them.
                                         if (obj != null && obj is Config)
                                         {
                                             _cfg = (Config)obj;
                                         }
                                     }
                                 }
                             }
                         } // using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                     }
                     else
                     { // vechiul continut cu salvarea taxierii in directorul software-lui
                         // Reached only when the per-user file does not exist. A per-user file
                         // that exists but fails to load does not fall back here.
                         string appDir = Application.StartupPath;
                         if (!String.IsNullOrEmpty(appDir))
                         {
                             // This is the same read as above, against the application folder. A
                             // configuration loaded from here is later written to the per-user
                             // folder by Save.
                             file = appDir + @"\config.bin";
                             if (File.Exists(file))
                             {
                                 using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                                 {
                                     if (fs.Length > 0)
                                     {
                                         byte[] buffer = new byte[fs.Length];
                                         fs.Read(buffer, 0, buffer.Length);
                                         if (buffer != null && buffer.Length > 0)
                                         {
                                             using (MemoryStream ms = new MemoryStream(buffer))
                                             {
                                                 BinaryFormatter bf = new BinaryFormatter();
                                                 bf.Binder = new ConfigBinder();
                                                 Object obj = bf.Deserialize(ms);
                                                 if (obj != null && obj is Config)
                                                 {
                                                     _cfg = (Config)obj;
                                                 }
                                             }
                                         }
                                     }
                                 } // using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                             } // if (File.Exists(file))
                         } // if (!String.IsNullOrEmpty(appDir))
                     }

                 } // if (!String.IsNullOrEmpty(userDir))
             }
             catch { }
        }

        /// <summary>
        /// Copies five serial parameters from the given port into the settings. If reading any of
        /// them throws, the assignments already made remain and the rest keep their earlier values.
        /// </summary>
        public static void Set(SerialPortNative comPort)
        {
             try
             {
                 Config.BaudRate = comPort.BaudRate;
                 Config.Parity   = comPort.Parity;
                 Config.PortName = comPort.PortName;
                 Config.StopBits = comPort.StopBits;
                Config.DataBits = comPort.DataBits;
             }
             catch { }
        }

        /// <summary>
        /// Saves the configuration
        /// </summary>
        public static void Save()
        {
             // Does nothing before Load has created the instance.
             if (_cfg != null)
             {
                // If UserDirectory returned an empty string, the path is the bare file name,
                // resolved against the current directory.
                string file = UserDirectory+"config.bin";
                
                 try
                 {
                     using (MemoryStream ms = new MemoryStream())
                     {
                         BinaryFormatter bf = new BinaryFormatter();
                         bf.Serialize(ms, _cfg);
                       
                         // Serializing into memory first means the file is written only after
                         // serialization has fully succeeded. All errors, including write
                         // failures, are swallowed.
                         File.WriteAllBytes(file, ms.ToArray());
                     } // using (MemoryStream ms = new MemoryStream())
                 }
                 catch { }
             }
        }
        
        /// <summary>
        /// Resets a range to -5..5 when its minimum is not strictly below its maximum. For example,
        /// Min 3, Max 3 and Min 6, Max 2 both become -5 and 5, while Min -1, Max 4 is kept. The
        /// three ranges are checked independently.
        /// </summary>
        public static void Validate()
        {
             if (Config.Value1Max == Config.Value1Min || Config.Value1Min >= Config.Value1Max)
             {
                  Config.Value1Max = 5.0;
                  Config.Value1Min = -5.0;
             }
             if (Config.Value2Max == Config.Value2Min || Config.Value2Min >= Config.Value2Max)
             {
                 Config.Value2Max = 5.0;
                 Config.Value2Min = -5.0;
             }
             if (Config.Value3Max == Config.Value3Min || Config.Value3Min >= Config.Value3Max)
             {
                 Config.Value3Max = 5.0;
                  Config.Value3Min = -5.0;
             }
        }

        #region Properties

        /// <summary>
        /// Each property here reads or writes the loaded instance directly, with no checks. A
        /// change persists only once Save runs.
        /// </summary>
        public static int BaudRate
        {
            get { return _cfg.baudRate; }
            set { _cfg.baudRate = value; }
        }

        public static int DataBits
        {
            get { return _cfg.dataBits; }
            set { _cfg.dataBits = value; }
        }

        public static StopBits StopBits
        {
            get { return _cfg.stopBits; }
            set { _cfg.stopBits = value; }
        }

        public static string PortName
        {
            get { return _cfg.portName; }
            set { _cfg.portName = value; }
        }

        public static Parity Parity
        {
            get { return _cfg.parity; }
            set { _cfg.parity = value; }
        }

        public static bool AcceptGPS
        {
            get { return _cfg.acceptGPS; }
            set { _cfg.acceptGPS = value; }
        }

        public static double Value1Max
        {
            get { return _cfg.value1Max; }
            set { _cfg.value1Max = value; }
        }

        public static double Value1Min
        {
            get { return _cfg.value1Min; }
            set { _cfg.value1Min = value; }
        }

        public static string Value1Name
        {
            get { return _cfg.value1Name; }
            set { _cfg.value1Name = value; }
        }

        
        public static double Value2Max
        {
            get { return _cfg.value2Max; }
            set { _cfg.value2Max = value; }
        }

        public static double Value2Min
        {
            get { return _cfg.value2Min; }
            set { _cfg.value2Min = value; }
        }

        public static string Value2Name
        {
            get { return _cfg.value2Name; }
            set { _cfg.value2Name = value; }
        }

        
        public static double Value3Max
        {
            get { return _cfg.value3Max; }
            set { _cfg.value3Max = value; }
        }

        public static double Value3Min
        {
            get { return _cfg.value3Min; }
            set { _cfg.value3Min = value; }
        }

        public static string Value3Name
        {
            get { return _cfg.value3Name; }
            set { _cfg.value3Name = value; }
        }

 
        /// <summary>
        /// No range is enforced here; the default is 1.
        /// </summary>
        public static int ChartLength
        {
            get { return _cfg.chartLength; }
            set { _cfg.chartLength = value; }
        }

        /// <summary>
        /// On every read, creates the folder under the roaming application data folder if it is
        /// missing. The returned path ends with a separator, and any failure yields an empty string
        /// instead of throwing.
        /// </summary>
        public static string UserDirectory
        {
            get
            {
                 try
                 {
                     string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                     // The doubled backslashes produce single separators, including the trailing
                     // one that callers rely on.
                     string settingsFolder = String.Format("{0}\\SELLEZO IMU Configuration Software\\", appData);
                     if (!Directory.Exists(settingsFolder))
                     {
                         Directory.CreateDirectory(settingsFolder);
                     }
                     return settingsFolder;
                 }
                 catch { }
                 return String.Empty;
            }
        }
        #endregion Properties

    }
}
