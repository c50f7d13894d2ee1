/*
 * Starts the Windows Forms application. Command-line flags are first read into static properties,
 * then Config.Load runs, and MainForm is shown on the message loop. AllowHardwareSpecifications
 * can be set only by Parse, while Overlapped stays writable from anywhere.
 * IMUConfigurationSettings is a serializable holder of IMU, crane, serial-port and Ethernet
 * settings, most of them kept as strings, with no behaviour of its own.
 */
using System;
using System.Windows.Forms;

namespace MiteVex
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs the UI thread to be a single-threaded apartment for COM-based
        /// features such as the clipboard and common dialogs.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Arguments are parsed first so both flags hold their final values before Config.Load
            // runs and MainForm is built.
            Parse(args);

            Config.Load();

            Application.EnableVisualStyles();
            // This must run before any window is created. Passing true makes controls default to
            // GDI+ text rendering rather than GDI.
            Application.SetCompatibleTextRenderingDefault(true);
            // Blocks on the message loop until the main form closes, after which Main returns.
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Parses parameters, if any.
        /// </summary>
        /// <param name="args"></param>
        private static void Parse(string[] args)
        {
            //Setting defaults
            Overlapped = true;
            // Both defaults are set before the arguments are read, so each flag stays true unless
            // an argument turns it off.
            AllowHardwareSpecifications = true;

            if (args != null && args.Length > 0)
            {
                // Arguments are handled in order, so a later -overlapped setting overrides an
                // earlier one.
                foreach (string arg in args)
                {
                    // Matching is exact and case-sensitive. An argument without "=" that is not
                    // -nohw is ignored.
                    if (arg == "-nohw")
                        AllowHardwareSpecifications = false;
                    else if (arg.Contains("="))
                    {
                        // Empty entries are dropped, so "-overlapped=" yields a single element and
                        // an empty value. Any text after a second "=" is lost, since only the
                        // first two parts are read.
                        string[] nvPair = arg.Split(new []{"="}, StringSplitOptions.RemoveEmptyEntries);
                        string name = nvPair[0];
                        string value = nvPair.Length > 1 ? nvPair[1] : string.Empty;

                        // Names other than -overlapped are ignored without error.
                        switch (name)
                        {
                            case "-overlapped":
                                // Only the exact lowercase value false turns overlapping off.
                                // Anything else, including an empty value or False, sets it to
                                // true; for example, -overlapped=no leaves Overlapped true.
                                if (value == "false")
                                    Overlapped = false;
                                else
                                    Overlapped = true;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set only by Parse, so it keeps the command-line value for the life of the process.
        /// </summary>
        public static bool AllowHardwareSpecifications { get; private set; }
        /// <summary>
        /// Publicly writable, so code outside this class can change the startup value that Parse
        /// set.
        /// </summary>
        public static bool Overlapped { get; set; }
    }

    /// <summary>
    /// The Serializable attribute lets serializers that require it persist instances of this class.
    /// </summary>
    [Serializable()]
    public class IMUConfigurationSettings
    {
        /// <summary>
        /// Angle properties
        /// </summary>
        public string Roll { get; set; }
        public string Pitch { get; set; }
        public string ZAxis { get; set; }

        // Adjusting output rotation
        public bool InvertRoll { get; set; }
        public bool InvertPitch { get; set; }
        public bool InvertYaw { get; set; }
        public bool InvertSurgeAccX { get; set; }
        public bool InvertSwayAccY { get; set; }
        public bool InvertHeave { get; set; }

        public string MountingOrientation { get; set; }

        public string IMUOutputCoordinateSystem { get; set; }
        public bool SurgeSwayHeaveInEarthCoordinates { get; set; }

        public string OutputRate { get; set; }
        public string KalmanFilter1 { get; set; }
        public string KalmanFilter2 { get; set; }
        public string IMUBitrate { get; set; }

        public string IMUParity { get; set; }

        public bool FilterVibrationsFromOutputReadings { get; set; }
        public string TimeShift { get; set; }

        public string OutputProtocol { get; set; }
        public string OutputProtocol2 { get; set; }
        public bool DisplayCharts { get; set; }
        public string SerialPortsBitrateInput1 { get; set; }
        public string SerialPortsBitrateInput2 { get; set; }

        public bool UseGPSHeadingInput { get; set; }

        public bool RemoteHeaveForCraneOperationEnabled { get; set; }
        public bool FilterRemoteHeaveForRelativeZeroPositionRemoteHeave { get; set; }

        public string RemoteHeaveX { get; set; }
        public string RemoteHeaveY { get; set; }
        public string RemoteHeaveZ { get; set; }

        public string CenterOfGravityX { get; set; }
        public string CenterOfGravityY { get; set; }
        public string CenterOfGravityZ { get; set; }

        public string AngleUnit { get; set; }

        // Crane properties
        public bool IMUIsMountedOnTheCraneBase { get; set; }
        /// <summary>
        /// Each of the five crane sections, numbered 1 to 5, has an angle offset and a distance
        /// held as text, plus flags for rotation and telescoping.
        /// </summary>
        public string AngleOffset1 { get; set; }
        public string Distance1 { get; set; }
        public bool Rotation1 { get; set; }
        public bool Telescopic1 { get; set; }
        public string AngleOffset2 { get; set; }
        public string Distance2 { get; set; }
        public bool Rotation2 { get; set; }
        public bool Telescopic2 { get; set; }
        public string AngleOffset3 { get; set; }
        public string Distance3 { get; set; }
        public bool Rotation3 { get; set; }
        public bool Telescopic3 { get; set; }
        public string AngleOffset4 { get; set; }
        public string Distance4 { get; set; }
        public bool Rotation4 { get; set; }
        public bool Telescopic4 { get; set; }
        public string AngleOffset5 { get; set; }
        public string Distance5 { get; set; }
        public bool Rotation5 { get; set; }
        public bool Telescopic5 { get; set; }

        public bool ReceivedData { get; set; }
        public bool ShowSetupCommands { get; set; }

        //Ethernet
        public bool EthernetReceivedData { get; set; }
        public bool EthernetShowCommands { get; set; }

        //Source
        public bool IsIMUIPAddressStatic { get; set; }

        public string IMUIpAddress { get; set; }
        public string EthernetImuPort { get; set; }
        public string EthernetConfigurationSoftwarePort { get; set; }
        public string EthernetProtocol { get; set; }
        public string EthernetTargetIpAddress { get; set; }
        public string EthernetTargetIpAddress2 { get; set; }
        public TCPTarget TCPTarget1 { get; set; }
        public TCPTarget TCPTarget2 { get; set; }
        public TCPTarget TCPTarget3 { get; set; }
        public TCPTarget TCPTarget4 { get; set; }

        public string TargetID { get; set; }
        public string RegisterAddress { get; set; }
        public string FunctionCode { get; set; }

        public string ARPTimeout { get; set; }
        public string ARPFrequency { get; set; }
        public string TCPHandshakeTimeout { get; set; }
        /// <summary>
        /// Unlike most of the numeric settings here, RPYRates is held as an int rather than as
        /// text.
        /// </summary>
        public int RPYRates { get; set; }
        public string EncoderUDPInputPort { get; set; }
        public string OutputRatePort1_2 { get; set; }
        public string OutputRatePort3 { get; set; }
        public string OutputRateEthernet { get; set; }
        public string RemoteHeaveFilter { get; set; }
    }
}
