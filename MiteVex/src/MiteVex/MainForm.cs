/*
 * Main window of a sensor configuration and monitoring tool, holding the state that the rest of
 * the partial class reads and writes. The constructor wires three text packet parsers and one
 * binary packet parser to their handlers, fills the protocol, angle, crane and data combos, and
 * builds the crane picture from nested picture boxes. The hardware id and firmware version in
 * _hwid and _imu gate features and decide which protocols are listed, and both are 0 until set
 * elsewhere. Requests can block on WaitForAnswerFast or WaitForAnswerSlow, which poll the
 * dataReceived flag until it is true or a timeout passes.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.IO.Ports;
using MiteVex.AppCode;
using System.ComponentModel;
using System.Collections.Generic;

namespace MiteVex
{
    /// <summary>
    /// Main form.
    /// </summary>
    public partial class MainForm : Form
    {
		/// <summary>
		/// Timeouts in milliseconds, compared against differences of Environment.TickCount in the
		/// wait loops below.
		/// </summary>
		private const long answerTimeOutFast = 200;
		private const long answerTimeOutSlow = 1000;

		#region Feature availability

		/// <summary>
		/// True only for hardware ids 212 to 298 inclusive with firmware 3.52 or later. For
		/// example, _hwid 250 with _imu 3.52 gives true, and _hwid 299 gives false. While both
		/// fields are still 0 it is false.
		/// </summary>
		private bool RollPitchYawRateAvailable()
		{
			return _hwid >= 212 && _hwid < 299 && _imu >= 3.52;
		}


		/// <summary>
		/// Both conditions must hold: firmware 3.56 or later and hardware that
		/// UDPHelper.EthernetSupported accepts.
		/// </summary>
		private bool UDPEncoderInputAvailable()
		{
			return _imu >= 3.56 && UDPHelper.EthernetSupported(_hwid);
		}


		/// <summary>
		/// Same hardware test as UDP encoder input, with a higher firmware floor of 3.59.
		/// </summary>
		private bool MultiOutputRateAvailable()
		{
			return _imu >= 3.59 && UDPHelper.EthernetSupported(_hwid);
		}

		/// <summary>
		/// Depends on firmware alone. Versions compare as doubles, so 3.65 is below the 3.7 floor.
		/// </summary>
		private bool RemoteHeaveFilterAvailable()
		{
			return _imu >= 3.7;
		}

		#endregion Feature availability

        #region Variables
         public DateTime LastDraw { get; set; }
         public bool AllowStop { get; set; }
         public DateTime LastDrawEthernet { get; set; }
         public bool AllowStopEthernet { get; set; }
         /// <summary>
         /// Fixed 60 ms interval that nothing can set; a new TimeSpan is built on each read.
         /// </summary>
         public TimeSpan TimeRefresh { get { return new TimeSpan(0, 0, 0, 0, 60); } }
        /// <summary>
        /// Data listed or not.
        /// </summary>
        private bool _active;
        public bool Active { get { return _active; } set { _active = value; } }
        /// <summary>
        /// Second tab open or not.
        /// </summary>
        private bool _dataActive;
        public bool DataActive { get { return _dataActive; } set { _dataActive = value; } }
        /// <summary>
        /// Mentions which SELLEZO protocol is using.
        /// </summary>
        private SensorProtocol validProtocol = SensorProtocol.None;
        /// <summary>
        /// Data packet change sensor value.
        /// </summary>
        private TextDataPacket textProtocolDataPacket;
        /// <summary>
        /// Data packet change sensor value.
        /// </summary>
        TextDataPacket tss1ProtocolDataPacket;
        /// <summary>
        /// Data packet change sensor value.
        /// </summary>
        TextDataPacket boschProtocolDataPacket;

        /// <summary>
        /// Data packet change sensor value.
        /// </summary>
        private BinaryDataPacket binProtocolDataPacket;
        /// <summary>
        /// Current protocol.
        /// </summary>
        private Protocol currentProtocol;
        /// <summary>
        /// Current protocol of the third output.
        /// </summary>
        private Protocol currentProtocol3;
        /// <summary>
        /// Real-time data appearing when connect to COM port.
        /// </summary>
        private SensorValues sensorValues;
        /// <summary>
        /// A value of -1 means no SELLEZO-type protocol has been found.
        /// </summary>
        private int protocolIndex = -1;//SELLEZO-type protocol in ifaceData
        /// <summary>
        /// Read-only; the unit changes only through the _angle field.
        /// </summary>
        public AngleType Angle { get { return _angle; } }

        private bool startupSensorGotParams = false;
        /// <summary>
        /// Polled by the two wait loops, which never clear it; if it is already true when a wait
        /// starts, the wait returns at once.
        /// </summary>
        private bool dataReceived = false;
        /// <summary>
        /// Returns the Index of the selected Protocol, or 0 when nothing is selected, so a result
        /// of 0 can also mean no selection.
        /// </summary>
        public int SelectedProtocolIndex { get { return (comboProtocols.SelectedItem != null) ? ((Protocol)comboProtocols.SelectedItem).Index : 0; } 
            set 
            {
                // The cached currentProtocol and the combo selection change together, so the
                // getter returns the new index. With no match, both keep their old values.
                foreach (object item in comboProtocols.Items)
                {
                    if (item is Protocol)
                    {
                        Protocol protocol = item as Protocol;
                        if (protocol != null)
                            if (protocol.Index == value)
                            {
                                currentProtocol = protocol;
                                // Only the combo selection goes through RunOnForm; currentProtocol
                                // is assigned directly on the calling thread.
                                RunOnForm(delegate { comboProtocols.SelectedItem = protocol; });
                                break;
                            }
                    }
                }
            } 
        }

        /// <summary>
        /// Unlike the first output, the getter returns the stored field, which is written even when
        /// no item matches, and the combo3 selection is not changed. On no match, currentProtocol3
        /// keeps its old value.
        /// </summary>
        public int SelectedProtocolIndex3 { 
            get
            {
                return this._selectedProtocolIndex3;
            }
            set
            {
                this._selectedProtocolIndex3 = value;
                foreach (object item in comboProtocols3.Items)
                {
                    if (item is Protocol)
                    {
                        Protocol protocol = item as Protocol;
                        if (protocol != null)
                            if (protocol.Index == value)
                            {
                                currentProtocol3 = protocol;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Null when nothing is selected, unlike SelectedProtocolIndex, which falls back to 0.
        /// </summary>
        public Protocol SelectedProtocolValue { get { return (comboProtocols.SelectedItem != null) ? (Protocol)comboProtocols.SelectedItem : null; } }

        public CraneProtocol SelectedCraneProtocol
        {
            // The constructor selects PenCO, so a value is present from startup.
            get { return (CraneProtocol)comboCraneProtocol.SelectedItem; }
            set { comboCraneProtocol.SelectedItem = value; }
        }


        /// <summary>
        /// Offset collection state: an on/off flag, a sample count and running sums of roll and
        /// pitch.
        /// </summary>
        private bool collectOffset = false;
        private int valuesCollectedForOffsets = 0;
        private double sumRoll = 0;
        private double sumPitch = 0;


        private PleaseWaitFrm m_pleaseWait = new PleaseWaitFrm();
        private DateTime m_offsetCollectionStart = DateTime.Now;
        /// <summary>
        /// Five-second interval; the start time above is taken when the form object is constructed.
        /// </summary>
        private TimeSpan m_waitInterval = new TimeSpan(0, 0, 5);
        #endregion

        /// <summary>
        /// Current hackForHW
        /// </summary>
        private bool _useHacksTSS1 = false;

        #region External
        /// <summary>
        /// External Input 
        /// </summary>
        public ExternalInput _external = new ExternalInput();
        /// <summary>
        /// Both start at 0, so every feature check returns false and the first protocol list is
        /// built for id 0, firmware 0.
        /// </summary>
        private int _hwid = 0;
        private double _imu = 0;
        private ApplicationType _applicationType = ApplicationType.None;
        private readonly CraneType _craneType = CraneType.Rotating;
        private AngleType _angle = AngleType.Degrees;
        private bool _angleChanging = false;
        /// <summary>
        /// Five flags, all false at start.
        /// </summary>
        private bool[] craneNodeConfigured = new bool[5];
        private TimeSpan timeShift = TimeSpan.Zero;
        /// <summary>
        /// Each chart buffer is built with a two-minute TimeSpan.
        /// </summary>
        private readonly ElmeRo.Core.Cache.TimeBuffer chartBuffer1 = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private readonly ElmeRo.Core.Cache.TimeBuffer chartBuffer2 = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private readonly ElmeRo.Core.Cache.TimeBuffer chartBuffer3 = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        #endregion
        #region FFT

        /// <summary>
        /// Fifteen motion and acceleration buffers, each built with the same two-minute TimeSpan as
        /// the chart buffers.
        /// </summary>
        private ElmeRo.Core.Cache.TimeBuffer RollBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer PitchBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer HeaveBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer SurgeBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer SwayBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer RollVelocityBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer PitchVelocityBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer HeaveVelocityBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer YawBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer YawVelocityBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer SurgeVelocityBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer SwayVelocityBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer AccXBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer AccYBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));
        private ElmeRo.Core.Cache.TimeBuffer AccZBuffer = new ElmeRo.Core.Cache.TimeBuffer(TimeSpan.FromMinutes(2));

        #endregion FFT

        #region Crane

        private MiteVex.CraneVisualization.CraneVisualisationData CraneVisualizationValues =
            new CraneVisualization.CraneVisualisationData();

        /// <summary>
        /// Last draw crane
        /// </summary>
        private DateTime lastCraneDraw = DateTime.Now;
        #endregion

        #region Tcp Settings

        /// <summary>
        /// DateTime.MinValue stands for no answer yet, so the time elapsed since it is very large.
        /// </summary>
        private DateTime _lastTCPDogAnswerTime = DateTime.MinValue;

        #endregion

        #region Multi module config

        /// <summary>
        /// All four slave flags start disabled.
        /// </summary>
        bool slave1Enabled = false;
        bool slave2Enabled = false;
        bool slave3Enabled = false;
        bool slave4Enabled = false;

        #endregion

        #region Third Protocol Output
        /// <summary>
        /// Selected protocol index of the third output.
        /// </summary>
        int _selectedProtocolIndex3 = -1;
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Form initializing.
        /// </summary>
        public MainForm()
        {
            // Must run first, because every control used below is created here.
            InitializeComponent();
            // Set before the design-time check, so the version label shows in the designer as
            // well.
            tslblStatusAppVersion.Text = "Version: " + global::System.Windows.Forms.Application.ProductVersion;
            // At design time, return before the parsers, Config values and resources are touched.
            if (DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            // The time and crane tabs start hidden; their TabPage objects still exist and can be
            // added back.
            tabControl.TabPages.Remove(tabTime);
            tabControl.TabPages.Remove(tabCrane);

            // Text parser for packets that start with "$" and end with CRLF, delivered to
            // OnTextPacket.
            textProtocolDataPacket = new TextDataPacket();
            textProtocolDataPacket.startString = "$";
            textProtocolDataPacket.stopString = "\r\n";
            textProtocolDataPacket.includeSubStrings = false;
            textProtocolDataPacket.OnPacket += new TextDataPacketHandler(OnTextPacket);

            // TSS1 parser: starts with ":" and is the only text parser with includeSubStrings
            // true.
            tss1ProtocolDataPacket = new TextDataPacket();
            tss1ProtocolDataPacket.startString = ":";
            tss1ProtocolDataPacket.stopString = "\r\n";
            tss1ProtocolDataPacket.includeSubStrings = true;
            tss1ProtocolDataPacket.OnPacket += new TextDataPacketHandler(OnTSS1Packet);

            // Bosch-style parser: "#" start, CRLF end, delivered to OnBoschPacket.
            boschProtocolDataPacket = new TextDataPacket();
            boschProtocolDataPacket.startString = "#";
            boschProtocolDataPacket.stopString = "\r\n";
            boschProtocolDataPacket.includeSubStrings = false;
            boschProtocolDataPacket.OnPacket += new TextDataPacketHandler(OnBoschPacket);

            // Built while _hwid and _imu are still 0, so the list reflects the defaults.
            UpdateProtocolsDropdownItems();

            sensorValues = new SensorValues();

            // One binary parser raises four separate events, and each goes to its own handler.
            binProtocolDataPacket = new BinaryDataPacket();
            binProtocolDataPacket.OnSELLEZO1Packet += new SELLEZOHandler(OnSELLEZO1Data);
            binProtocolDataPacket.OnSELLEZO2Packet += new SELLEZOHandler(OnSELLEZO2Data);
            binProtocolDataPacket.OnAtlasPacket += new AtlasHandler(OnAtlasData);
            binProtocolDataPacket.OnSimradPacket += new SimradHandler(OnSimradData);

            // This static property turns off, for every control in the process, the check that
            // throws when a control is used from a thread other than the one that created it.
            Control.CheckForIllegalCrossThreadCalls = false;

            checkAcceptGPS.Checked = Config.AcceptGPS;

            textCraneType.Items.Clear();
            // Only Rotating is offered, which matches the readonly _craneType.
            textCraneType.Items.Add(CraneType.Rotating);

            textCraneType.SelectedIndex = 0;

            // The handler is detached while items are filled and index 0 is set, so startup does
            // not run textAngleUnit_SelectedIndexChanged; it is attached again after.
            textAngleUnit.SelectedIndexChanged -= textAngleUnit_SelectedIndexChanged;
            textAngleUnit.Items.Clear();
            textAngleUnit.Items.Add(AngleType.Degrees);
            textAngleUnit.Items.Add(AngleType.Radians);
            // Index 0 is Degrees, the first item added above, so the form starts in degrees as
            // the _angle field does.
            textAngleUnit.SelectedIndex = 0;
            textAngleUnit.SelectedIndexChanged += textAngleUnit_SelectedIndexChanged;

            comboCraneProtocol.Items.Clear();
            comboCraneProtocol.Items.Add(CraneProtocol.PenCO);
            comboCraneProtocol.Items.Add(CraneProtocol.PenCR);
            comboCraneProtocol.SelectedItem = CraneProtocol.PenCO;

            // The stored chart length is used directly as an index, so a value outside
            // comboLength's item range makes the SelectedIndex setter throw
            // ArgumentOutOfRangeException.
            comboLength.SelectedIndex = Config.ChartLength;

            this.menuStrip.Renderer = new Office2007Renderer();

            // Fills the three data combos and selects the names stored in Config.
            LoadDataValues();
            #region Crane
            //set bitmaps
            bmpBase = new Bitmap(Properties.Resources._base, sizeBase);
            // Scaled to sizeBase and sizeHook, which are the resources' own dimensions.
            bmpHook = new Bitmap(Properties.Resources.hook, sizeHook);


            // Picture boxes are chained base, arm1 to arm5, then hook. Each child has its parent's
            // size at (0,0), so all layers share one coordinate space and draw over each other.
            pbBase.Controls.Add(pbArm1);
            pbArm1.Size = pbBase.Size;
            pbArm1.Location = new Point(0, 0);
            pbArm1.Controls.Add(pbArm2);
            pbArm2.Size = pbArm1.Size;
            pbArm2.Location = new Point(0, 0);
            pbArm2.Controls.Add(pbArm3);
            pbArm3.Size = pbArm2.Size;
            pbArm3.Location = new Point(0, 0);
            pbArm3.Controls.Add(pbArm4);
            pbArm4.Size = pbArm3.Size;
            pbArm4.Location = new Point(0, 0);
            pbArm4.Controls.Add(pbArm5);
            pbArm5.Size = pbArm4.Size;
            pbArm5.Location = new Point(0, 0);
            pbArm5.Controls.Add(pbHook);
            pbHook.Size = pbArm5.Size;
            pbHook.Location = new Point(0, 0);

            // Both points centre the base image horizontally. fixPointBase sits at the bottom, and
            // pointBase is 300 px higher. For example, with a box of 1000×800 and a bitmap of
            // 200×100, X is 400, pointBase.Y is 400 and fixPointBase.Y is 700.
            pointBase = new PointF((pbBase.Width - bmpBase.Width) / 2f, pbBase.Height - bmpBase.Height - 300);
            fixPointBase = new PointF((pbBase.Width - bmpBase.Width) / 2f, pbBase.Height - bmpBase.Height);

            // Rotation point: horizontal centre of the base image, 5 px below its top. Both fields
            // use the same formula from pointBase, so they are equal; with the example above they
            // are (500, 405).
            rotPointBase = new PointF((pointBase.X) + (bmpBase.Width / 2f), pointBase.Y + 5);
            fixRotPointBase = new PointF((pointBase.X) + (bmpBase.Width / 2f), pointBase.Y + 5);

           

            // The base layout is copied into the 'based' arm.
            based.point = pointBase;
            based.rotPoint = rotPointBase;
            based.fixPoint = fixPointBase;
            based.fixRotPoint = fixRotPointBase;

            //arm images
            armImages.Add(Properties.Resources.arm1);
            // Arm images are stored in this order (arm1, arm2, arm3, armtele, armtele1, armtele2),
            // so list positions 0 to 5 follow it.
            armImages.Add(Properties.Resources.arm2);
            armImages.Add(Properties.Resources.arm3);
            armImages.Add(Properties.Resources.armtele);
            armImages.Add(Properties.Resources.armtele1);
            armImages.Add(Properties.Resources.armtele2);
            #endregion

        }

        #region Protocol

        /// <summary>
        /// Checks for alive COM port
        /// </summary>
        /// <returns></returns>
        internal bool ComPortIsNotAlive()
        {
			// True both when no port object exists and when it exists but is closed.
			return (comPort == null || !comPort.IsOpen);
        }

        /// <summary>
        /// Updated protocol items on dropdown list
        /// </summary>
        private void UpdateProtocolsDropdownItems()
        {
        	// Clearing also drops the current selections. Both combos are filled from separate
        	// GetProtocols calls using the current _imu and _hwid.
        	comboProtocols.Items.Clear();
            comboProtocols.Items.AddRange(ProtocolManager.GetProtocols( _imu, _hwid).ToArray());
            comboProtocols3.Items.Clear();
            comboProtocols3.Items.AddRange(ProtocolManager.GetProtocols(_imu, _hwid).ToArray());
		}


        /// <summary>
        /// Builds a "first / second" label. The first part is N/A below firmware 2.13. Otherwise it
        /// is "Yes (AHC)" for the crane application, or Yes if any heave offset is non-zero. The
        /// second part is N/A below 2.5, or Yes if any CG value is non-zero. Text that does not
        /// parse counts as zero. For example, _imu 2.2, non-crane, heave Y "1.5" gives "Yes / N/A".
        /// </summary>
        private void UpdateRemoteHeave()
        {

            string remoteHeave = string.Empty;

            double axisValue;
            bool isRemoteHeaveValid = (double.TryParse(numericHeaveX.Text, NumberStyles.Float, provider, out axisValue) && axisValue != 0) ||
                                (double.TryParse(numericHeaveY.Text, NumberStyles.Float, provider, out axisValue) && axisValue != 0) ||
                                (double.TryParse(numericHeaveZ.Text, NumberStyles.Float, provider, out axisValue) && axisValue != 0);

            bool isFrictionValid = (double.TryParse(textCGX.Text, NumberStyles.Float, provider, out axisValue) && axisValue != 0) ||
                                  (double.TryParse(textCGY.Text, NumberStyles.Float, provider, out axisValue) && axisValue != 0) ||
                                  (double.TryParse(textCGZ.Text, NumberStyles.Float, provider, out axisValue) && axisValue != 0);

            if (_imu >= 2.13)
            {
                if (_applicationType == ApplicationType.Crane)
                {
                    remoteHeave = "Yes (AHC)";
                }
                else if (isRemoteHeaveValid)
                    remoteHeave = "Yes";
                else
                    remoteHeave = "No";
            }
            else
                remoteHeave = "N/A";


            if (_imu >= 2.5)
            {
                if (isFrictionValid)
                    remoteHeave += " / Yes";
                else
                    remoteHeave += " / No";
            }
            else
                remoteHeave += " / N/A";

            this.lblRemoteHeaveValue.Text = remoteHeave;
        }

        /// <summary>
        /// Updated protocol bit rate values
        /// </summary>
        private void UpdateBitRate()
        {
            // Picks the combo items whose strings equal the port's baud rate and Parity name, such
            // as "None". Without a match, the selection stays as it was. Any exception, including
            // one from a null comPort, ends the method; a baud rate already selected stays.
            try
            {
                int bitrate = comPort.BaudRate;
                Parity parity = comPort.Parity;
                int i;
                for (i = 0; i < cbBitrate.Items.Count; i++)
                {
                    if (cbBitrate.Items[i] as string == bitrate.ToString())
                    {
                        cbBitrate.SelectedIndex = i;
                        break;
                    }
                }
                for (i = 0; i < comboParity.Items.Count; i++)
                {
                    if (comboParity.Items[i] as string == parity.ToString())
                    {
                        comboParity.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Loads data values
        /// </summary>
        private void LoadDataValues()
        {

            // The same names are added to all three combos in the same order, then each combo
            // selects its stored name from Config.
            var names = SensorValues.GetDataNames();

            foreach (var name in names)
            {
                comboData1.Items.Add(name);
                comboData2.Items.Add(name);
                comboData3.Items.Add(name);
            }

            comboData1.SelectedItem = Config.Value1Name;
            comboData2.SelectedItem = Config.Value2Name;
            comboData3.SelectedItem = Config.Value3Name;
        }

        #endregion

        #region Communication

        /// <summary>
        /// Answer waiting (Fast - 200ms).
        /// </summary>
        protected void WaitForAnswerFast()
        {
            // Environment.TickCount is an int that wraps after about 24.9 days; the subtraction is
            // done in int, so a wrap during a wait still gives the elapsed time.
            int startTicks = Environment.TickCount;
            // Blocks the calling thread, sleeping about 1 ms per pass, until dataReceived is true
            // or 200 ms pass. Callers read dataReceived to tell which happened. The steps of
            // Environment.TickCount are often coarser than 1 ms.
            while ((Environment.TickCount - startTicks) < answerTimeOutFast && (!dataReceived))
                Thread.Sleep(1);
        }

        /// <summary>
        /// Answer waiting (Slow - 1000ms).
        /// </summary>
        protected void WaitForAnswerSlow()
        {
            // Same loop as the fast wait, with the 1000 ms limit.
            int startTicks = Environment.TickCount;
            while ((Environment.TickCount - startTicks) < answerTimeOutSlow && (!dataReceived))
                Thread.Sleep(1);
        }

        #endregion

        #region ChartDisplay

        double pixelsPerMillimetre = 7.559055118;
        float joinSpace = 15f;
        #endregion
        #region Packet recognition
        /// <summary>
        /// Protocol recognition (as soon as data packet received).
        /// </summary>
        protected void RecognizeProtocol(string packet)
        {
        }
        #endregion
        #region Imports/Exports Settings
        /// <summary>
        /// invalidate some fields for import settings
        /// </summary>
        private bool _importingSettingsOperationInProgress = false;
        /// <summary>
        /// Set elsewhere to stop reading settings partway.
        /// </summary>
        private bool _abortGetSettings = false;

        /// <summary>
        /// MinValue stands for no packet received yet.
        /// </summary>
        DateTime _lastPacketReceivedTime = DateTime.MinValue;
        #endregion

        private MiteVex.CraneVisualization.Arm lastArm = new CraneVisualization.Arm();

        #region Crane visualisation
        private List<Image> armImages = new List<Image>();

        private Bitmap bmpBase = null;
        private Bitmap bmpHook = null;

        private Size sizePB = new Size(3035, 1513);
        private Size sizeBase = new Size(Properties.Resources._base.Width, Properties.Resources._base.Height);
        private Size sizeHook = new Size(Properties.Resources.hook.Width, Properties.Resources.hook.Height);

        private PointF pointBase = new PointF();
        private PointF pointHook = new PointF();

        private PointF fixPointBase = new PointF();
        private PointF rotPointBase = new PointF();


        private PointF fixRotPointBase = new PointF();

        private MiteVex.CraneVisualization.Arm arm1 = new CraneVisualization.Arm();
        private MiteVex.CraneVisualization.Arm arm2 = new CraneVisualization.Arm();
        private MiteVex.CraneVisualization.Arm arm3 = new CraneVisualization.Arm();
        private MiteVex.CraneVisualization.Arm arm4 = new CraneVisualization.Arm();
        private MiteVex.CraneVisualization.Arm arm5 = new CraneVisualization.Arm();
        private MiteVex.CraneVisualization.Arm based = new CraneVisualization.Arm();
        #endregion

        /// <summary>
        /// Dialogs are created once with the form and reused each time they are shown.
        /// </summary>
        private EthernetAdvancedSettings dlgEthernetAdvancedSettings = new EthernetAdvancedSettings();
        private MacAddressesForWinchForm dlgMacwinch = new MacAddressesForWinchForm();
        frmTCPAdvancedSettings frmTCPAdvSettings = new frmTCPAdvancedSettings();
    }
}
