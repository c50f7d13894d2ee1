using System.Drawing;
using System.Windows.Forms;

namespace MiteVex
{
    partial class MainForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new MenuStrip();
            this.miMenu = new ToolStripMenuItem();
            this.comportConfigurationToolStripMenuItem = new ToolStripMenuItem();
            this.miLocateSensor = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripMenuItemExportSettings = new ToolStripMenuItem();
            this.toolStripMenuItemImportSettings = new ToolStripMenuItem();
            this.toolStripFactoryDefaults = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.miMenuExit = new ToolStripMenuItem();
            this.miHelp = new ToolStripMenuItem();
            this.miHelpAbout = new ToolStripMenuItem();
            this.statusStrip = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.tslblStatusAppVersion = new ToolStripStatusLabel();
            this.pnlTop = new Panel();
            this.btnSelectSensor = new Button();
            this.buttonSearch = new Button();
            this.btnGetSensorSettings = new Button();
            this.chkSkipReadingSensorData = new CheckBox();
            this.label1 = new Label();
            this.lblIMUType = new Label();
            this.label2 = new Label();
            this.lblHardwareVersion = new Label();
            this.label3 = new Label();
            this.lblProtocol = new Label();
            this.label4 = new Label();
            this.lblRemoteHeaveValue = new Label();
            this.tabControl = new TabControl();
            this.tabMonitor = new TabPage();
            this.flowValues = new FlowLayoutPanel();
            this.valueRoll = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valuePitch = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueHeave = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueSurge = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueSway = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueRollVelocity = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valuePitchVelocity = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueHeaveVelocity = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueYaw = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueYawVelocity = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueSurgeVelocity = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueSwayVelocity = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueAccX = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueAccY = new ElriTra.Modules.mmsModule.Controls.Value();
            this.valueAccZ = new ElriTra.Modules.mmsModule.Controls.Value();
            this.label5 = new Label();
            this.comboData1 = new ComboBox();
            this.limitControl1 = new LimitControl();
            this.label6 = new Label();
            this.comboLength = new ComboBox();
            this.chart1 = new ElriTra.Modules.Basic.Controls.MSChart();
            this.label7 = new Label();
            this.comboData2 = new ComboBox();
            this.limitControl2 = new LimitControl();
            this.chart2 = new ElriTra.Modules.Basic.Controls.MSChart();
            this.label8 = new Label();
            this.comboData3 = new ComboBox();
            this.limitControl3 = new LimitControl();
            this.chart3 = new ElriTra.Modules.Basic.Controls.MSChart();
            this.tabProtocol = new TabPage();
            this.groupProtocol = new GroupBox();
            this.label9 = new Label();
            this.comboProtocols = new ComboBox();
            this.buttonSet = new Button();
            this.label10 = new Label();
            this.comboProtocols3 = new ComboBox();
            this.label11 = new Label();
            this.lblCurrentProtocol3 = new Label();
            this.groupOutputRate = new GroupBox();
            this.label12 = new Label();
            this.spedtSamplingRate = new NumericUpDown();
            this.buttonSetSamplingRate = new Button();
            this.groupBoxBitrateAndParity = new GroupBox();
            this.label13 = new Label();
            this.cbBitrate = new ComboBox();
            this.label14 = new Label();
            this.comboParity = new ComboBox();
            this.buttonSetBitrateAndParity = new Button();
            this.tabEthernet = new TabPage();
            this.groupIMUAddress = new GroupBox();
            this.rbIMUIPAddressIsStatic = new RadioButton();
            this.rbIMUIPAddressIsDynamic = new RadioButton();
            this.label15 = new Label();
            this.txtIMUIPAddressSection1 = new TextBox();
            this.txtIMUIPAddressSection2 = new TextBox();
            this.txtIMUIPAddressSection3 = new TextBox();
            this.txtIMUIPAddressSection4 = new TextBox();
            this.label16 = new Label();
            this.txtIMUPort = new TextBox();
            this.btnSaveIMUIPAddressAndPort = new Button();
            this.groupLocalPort = new GroupBox();
            this.label17 = new Label();
            this.txtLocalPortReceiving = new TextBox();
            this.btnSaveLocalPorts = new Button();
            this.groupEthernetProtocol = new GroupBox();
            this.ddlEthernetProtocol = new ComboBox();
            this.btnSaveEthernetProtocol = new Button();
            this.label18 = new Label();
            this.lblCurrentEthernetProtocol = new Label();
            this.groupTargetIP = new GroupBox();
            this.label19 = new Label();
            this.txtTargetIPSection1 = new TextBox();
            this.txtTargetIPSection2 = new TextBox();
            this.txtTargetIPSection3 = new TextBox();
            this.txtTargetIPSection4 = new TextBox();
            this.btnSaveTargetIPAddress = new Button();
            this.label20 = new Label();
            this.txtTargetIP2Section1 = new TextBox();
            this.txtTargetIP2Section2 = new TextBox();
            this.txtTargetIP2Section3 = new TextBox();
            this.txtTargetIP2Section4 = new TextBox();
            this.btnSaveTargetIPAddress2 = new Button();
            this.groupUdpData = new GroupBox();
            this.chkReceiveUDPData = new CheckBox();
            this.chkShowEthernetCommands = new CheckBox();
            this.label21 = new Label();
            this.txtCustomData = new TextBox();
            this.btnSendCustomData = new Button();
            this.lboxEthernetData = new MiteVex.AppCode.FastListBox();
            this.groupTCP = new GroupBox();
            this.chkSlaveIP1Enabled = new CheckBox();
            this.txtSlaveIP1Section1 = new TextBox();
            this.txtSlaveIP1Section2 = new TextBox();
            this.txtSlaveIP1Section3 = new TextBox();
            this.txtSlaveIP1Section4 = new TextBox();
            this.label22 = new Label();
            this.txtSlavePort1 = new TextBox();
            this.chkSlaveIP2Enabled = new CheckBox();
            this.txtSlaveIP2Section1 = new TextBox();
            this.txtSlaveIP2Section2 = new TextBox();
            this.txtSlaveIP2Section3 = new TextBox();
            this.txtSlaveIP2Section4 = new TextBox();
            this.label23 = new Label();
            this.txtSlavePort2 = new TextBox();
            this.chkSlaveIP3Enabled = new CheckBox();
            this.txtSlaveIP3Section1 = new TextBox();
            this.txtSlaveIP3Section2 = new TextBox();
            this.txtSlaveIP3Section3 = new TextBox();
            this.txtSlaveIP3Section4 = new TextBox();
            this.label24 = new Label();
            this.txtSlavePort3 = new TextBox();
            this.chkSlaveIP4Enabled = new CheckBox();
            this.txtSlaveIP4Section1 = new TextBox();
            this.txtSlaveIP4Section2 = new TextBox();
            this.txtSlaveIP4Section3 = new TextBox();
            this.txtSlaveIP4Section4 = new TextBox();
            this.label25 = new Label();
            this.txtSlavePort4 = new TextBox();
            this.label26 = new Label();
            this.txtSlaveId = new TextBox();
            this.label27 = new Label();
            this.txtFunctionCode = new TextBox();
            this.label28 = new Label();
            this.txtRegisterAddress = new TextBox();
            this.btnSaveTCPSettings = new Button();
            this.groupOutputRates = new GroupBox();
            this.label29 = new Label();
            this.nudPort1And2 = new NumericUpDown();
            this.label30 = new Label();
            this.cmbPort3OutputRate = new ComboBox();
            this.label31 = new Label();
            this.cmbEthernetOutputRate = new ComboBox();
            this.groupEncoder = new GroupBox();
            this.label32 = new Label();
            this.txtEncoderUDPInputPort = new TextBox();
            this.btnEnableEncoderUDPInput = new Button();
            this.groupRPYRates = new GroupBox();
            this.cbRPYRates = new ComboBox();
            this.btnSetRollPitchYawRates = new Button();
            this.tabSettings = new TabPage();
            this.groupOffsets = new GroupBox();
            this.label33 = new Label();
            this.textRollOffset = new TextBox();
            this.buttonSetRollOffset = new Button();
            this.label34 = new Label();
            this.textPitchOffset = new TextBox();
            this.buttonSetPitchOffset = new Button();
            this.label35 = new Label();
            this.edtYawOffset = new TextBox();
            this.buttonSetYawOffset = new Button();
            this.btnSetPhysicalMountingOffsets = new Button();
            this.buttonSetZeroPosition = new Button();
            this.buttonClearZeroPosition = new Button();
            this.groupInversions = new GroupBox();
            this.checkInvertRoll = new CheckBox();
            this.checkInvertPitch = new CheckBox();
            this.checkInvertYaw = new CheckBox();
            this.checkInvertSurgeAccX = new CheckBox();
            this.chkInvertSwayAccY = new CheckBox();
            this.checkInvertHeaveAccZ = new CheckBox();
            this.checkFilterVibrations = new CheckBox();
            this.groupKalman = new GroupBox();
            this.label36 = new Label();
            this.textAngleFilter1 = new TextBox();
            this.buttonSetAngleFilter1 = new Button();
            this.label37 = new Label();
            this.textAngleFilter2 = new TextBox();
            this.buttonSetAngleFilter2 = new Button();
            this.btnSetKalmanFilter = new Button();
            this.buttonDefault = new Button();
            this.groupMounting = new GroupBox();
            this.rbtnIMUtopToTheBow = new RadioButton();
            this.rbtnIMUtopToTheStarboard = new RadioButton();
            this.rbtnIMUtopToTheStern = new RadioButton();
            this.rbtnIMUtopToThePort = new RadioButton();
            this.buttonSetMountingOrientation = new Button();
            this.groupCoordSys = new GroupBox();
            this.radioIMUEarthWithoutG = new RadioButton();
            this.radioIMUEarthWithG = new RadioButton();
            this.radioIMUWithG = new RadioButton();
            this.panelSurgeSwayHeave = new Panel();
            this.rbSurgeSwayHeaveInEarthCoords = new RadioButton();
            this.rbSurgeSwayHeaveInIMUCoords = new RadioButton();
            this.buttonSetCoordSys = new Button();
            this.tabAiding = new TabPage();
            this.groupVelocityAid = new GroupBox();
            this.checkNoAids = new CheckBox();
            this.checkGPSAid = new CheckBox();
            this.checkManualAid = new CheckBox();
            this.label38 = new Label();
            this.numericManualVelocity = new NumericUpDown();
            this.buttonSetGps = new Button();
            this.label39 = new Label();
            this.labelAidingValue = new Label();
            this.label40 = new Label();
            this.labelAidingInstrumentValue = new Label();
            this.label41 = new Label();
            this.labelLastReadingValue = new Label();
            this.label42 = new Label();
            this.labelAgeValue = new Label();
            this.buttonGPSVerify = new Button();
            this.groupHeadingAid = new GroupBox();
            this.checkAcceptGPS = new CheckBox();
            this.label43 = new Label();
            this.labelAidingInstrumentValue2 = new Label();
            this.label44 = new Label();
            this.labelLastReadingValue2 = new Label();
            this.label45 = new Label();
            this.labelAgeValue2 = new Label();
            this.buttonHGVerify = new Button();
            this.groupInputBitrates = new GroupBox();
            this.label46 = new Label();
            this.comboGPS1 = new ComboBox();
            this.buttonSetGPSInput1 = new Button();
            this.label47 = new Label();
            this.comboGPS2 = new ComboBox();
            this.buttonSetGPSInput2 = new Button();
            this.btnSetGpsInput = new Button();
            this.tabMagnetometer = new TabPage();
            this.label48 = new Label();
            this.tabRemoteHeave = new TabPage();
            this.checkApplicationType = new CheckBox();
            this.checkAllowRemoteHeave = new CheckBox();
            this.groupRemoteHeave = new GroupBox();
            this.label49 = new Label();
            this.label50 = new Label();
            this.label51 = new Label();
            this.numericHeaveX = new TextBox();
            this.textRemoteHeaveX = new TextBox();
            this.buttonSetHeaveX = new Button();
            this.label52 = new Label();
            this.numericHeaveY = new TextBox();
            this.textRemoteHeaveY = new TextBox();
            this.buttonSetHeaveY = new Button();
            this.label53 = new Label();
            this.numericHeaveZ = new TextBox();
            this.textRemoteHeaveZ = new TextBox();
            this.buttonSetHeaveZ = new Button();
            this.buttonHeaveSet = new Button();
            this.btnSetHeaveXYZ = new Button();
            this.buttonHeaveClear = new Button();
            this.groupCG = new GroupBox();
            this.label54 = new Label();
            this.textCGX = new TextBox();
            this.buttonSetCGX = new Button();
            this.label55 = new Label();
            this.textCGY = new TextBox();
            this.buttonSetCGY = new Button();
            this.label56 = new Label();
            this.textCGZ = new TextBox();
            this.buttonSetCGZ = new Button();
            this.buttonGravitySet = new Button();
            this.buttonGravityClear = new Button();
            this.gbRemoteHeaveFilter = new GroupBox();
            this.chkEnableRemoteHeaveFilter = new CheckBox();
            this.label57 = new Label();
            this.nudRemoteHeaveFilterLength = new NumericUpDown();
            this.groupShifting = new GroupBox();
            this.label58 = new Label();
            this.numericTimeShift = new NumericUpDown();
            this.buttonSetTimeShift = new Button();
            this.tabCrane = new TabPage();
            this.checkCraneMount = new CheckBox();
            this.label59 = new Label();
            this.textCraneType = new ComboBox();
            this.label60 = new Label();
            this.textAngleUnit = new ComboBox();
            this.label61 = new Label();
            this.comboCraneProtocol = new ComboBox();
            this.groupNodes = new GroupBox();
            this.label62 = new Label();
            this.label63 = new Label();
            this.label64 = new Label();
            this.label65 = new Label();
            this.label66 = new Label();
            this.label67 = new Label();
            this.textOffset1 = new TextBox();
            this.textDistance1 = new TextBox();
            this.checkTelescopic1 = new CheckBox();
            this.checkCounterClockWise1 = new CheckBox();
            this.buttonOFCSet1 = new Button();
            this.label68 = new Label();
            this.textOffset2 = new TextBox();
            this.textDistance2 = new TextBox();
            this.checkTelescopic2 = new CheckBox();
            this.checkCounterClockWise2 = new CheckBox();
            this.buttonOFCSet2 = new Button();
            this.label69 = new Label();
            this.textOffset3 = new TextBox();
            this.textDistance3 = new TextBox();
            this.checkTelescopic3 = new CheckBox();
            this.checkCounterClockWise3 = new CheckBox();
            this.buttonOFCSet3 = new Button();
            this.label70 = new Label();
            this.textOffset4 = new TextBox();
            this.textDistance4 = new TextBox();
            this.checkTelescopic4 = new CheckBox();
            this.checkCounterClockWise4 = new CheckBox();
            this.buttonOFCSet4 = new Button();
            this.label71 = new Label();
            this.textOffset5 = new TextBox();
            this.textDistance5 = new TextBox();
            this.checkTelescopic5 = new CheckBox();
            this.checkCounterClockWise5 = new CheckBox();
            this.buttonOFCSet5 = new Button();
            this.btnSetCraneData = new Button();
            this.groupVerifyCrane = new GroupBox();
            this.buttonVerifyCrane = new Button();
            this.label72 = new Label();
            this.labelAidingInstrumentValue3 = new Label();
            this.label73 = new Label();
            this.labelLastReadingValue3 = new Label();
            this.label74 = new Label();
            this.labelAgeValue3 = new Label();
            this.groupCraneHeave = new GroupBox();
            this.label75 = new Label();
            this.numericHeaveXex = new TextBox();
            this.label76 = new Label();
            this.numericHeaveYex = new TextBox();
            this.label77 = new Label();
            this.numericHeaveZex = new TextBox();
            this.buttonSetHeaveAll = new Button();
            this.button1 = new Button();
            this.panelCrane = new Panel();
            this.pbBase = new PictureBox();
            this.pbArm1 = new PictureBox();
            this.pbArm2 = new PictureBox();
            this.pbArm3 = new PictureBox();
            this.pbArm4 = new PictureBox();
            this.pbArm5 = new PictureBox();
            this.pbHook = new PictureBox();
            this.tabTime = new TabPage();
            this.groupDateTime = new GroupBox();
            this.label78 = new Label();
            this.numericYear = new NumericUpDown();
            this.numericMonth = new NumericUpDown();
            this.numericDay = new NumericUpDown();
            this.label79 = new Label();
            this.spedtHour = new NumericUpDown();
            this.spedtMinute = new NumericUpDown();
            this.spedtSecond = new NumericUpDown();
            this.buttonReadSensorTime = new Button();
            this.buttonSetDateTime = new Button();
            this.buttonReadPCTime = new Button();
            this.buttonSetPCTime = new Button();
            this.tabReceivedData = new TabPage();
            this.chkReceive = new CheckBox();
            this.chkShowCommands = new CheckBox();
            this.buttonClear = new Button();
            this.label80 = new Label();
            this.txtCustomCommandSerial = new TextBox();
            this.btnSendCustomCommandSerial = new Button();
            this.lboxReceivedData = new MiteVex.AppCode.FastListBox();
            this.tmrUpdate = new Timer(this.components);
            this.bgwGetParams = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.spedtSamplingRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort1And2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericManualVelocity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRemoteHeaveFilterLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTimeShift)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spedtHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spedtMinute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spedtSecond)).BeginInit();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabMonitor.SuspendLayout();
            this.flowValues.SuspendLayout();
            this.tabProtocol.SuspendLayout();
            this.groupProtocol.SuspendLayout();
            this.groupOutputRate.SuspendLayout();
            this.groupBoxBitrateAndParity.SuspendLayout();
            this.tabEthernet.SuspendLayout();
            this.groupIMUAddress.SuspendLayout();
            this.groupLocalPort.SuspendLayout();
            this.groupEthernetProtocol.SuspendLayout();
            this.groupTargetIP.SuspendLayout();
            this.groupUdpData.SuspendLayout();
            this.groupTCP.SuspendLayout();
            this.groupOutputRates.SuspendLayout();
            this.groupEncoder.SuspendLayout();
            this.groupRPYRates.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.groupOffsets.SuspendLayout();
            this.groupInversions.SuspendLayout();
            this.groupKalman.SuspendLayout();
            this.groupMounting.SuspendLayout();
            this.groupCoordSys.SuspendLayout();
            this.panelSurgeSwayHeave.SuspendLayout();
            this.tabAiding.SuspendLayout();
            this.groupVelocityAid.SuspendLayout();
            this.groupHeadingAid.SuspendLayout();
            this.groupInputBitrates.SuspendLayout();
            this.tabMagnetometer.SuspendLayout();
            this.tabRemoteHeave.SuspendLayout();
            this.groupRemoteHeave.SuspendLayout();
            this.groupCG.SuspendLayout();
            this.gbRemoteHeaveFilter.SuspendLayout();
            this.groupShifting.SuspendLayout();
            this.tabCrane.SuspendLayout();
            this.groupNodes.SuspendLayout();
            this.groupVerifyCrane.SuspendLayout();
            this.groupCraneHeave.SuspendLayout();
            this.panelCrane.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArm1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArm2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArm3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArm4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArm5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHook)).BeginInit();
            this.tabTime.SuspendLayout();
            this.groupDateTime.SuspendLayout();
            this.tabReceivedData.SuspendLayout();
            this.SuspendLayout();
            // menuStrip
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
            this.miMenu,
            this.miHelp});
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new Size(1000, 24);
            // miMenu
            this.miMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.comportConfigurationToolStripMenuItem,
            this.miLocateSensor,
            this.toolStripSeparator1,
            this.toolStripMenuItemExportSettings,
            this.toolStripMenuItemImportSettings,
            this.toolStripFactoryDefaults,
            this.toolStripSeparator2,
            this.miMenuExit});
            this.miMenu.Name = "miMenu";
            this.miMenu.Text = "&File";

            this.comportConfigurationToolStripMenuItem.Name = "comportConfigurationToolStripMenuItem";
            this.comportConfigurationToolStripMenuItem.Text = "&Comport configuration...";
            this.comportConfigurationToolStripMenuItem.Click += new System.EventHandler(this.comportConfigurationToolStripMenuItem_Click);

            this.miLocateSensor.Name = "miLocateSensor";
            this.miLocateSensor.Text = "&Locate sensor...";
            this.miLocateSensor.Click += new System.EventHandler(this.buttonLocateSensor_Click);

            this.toolStripSeparator1.Name = "toolStripSeparator1";

            this.toolStripMenuItemExportSettings.Name = "toolStripMenuItemExportSettings";
            this.toolStripMenuItemExportSettings.Text = "&Export settings...";
            this.toolStripMenuItemExportSettings.Click += new System.EventHandler(this.toolStripMenuItemExportSettings_Click);

            this.toolStripMenuItemImportSettings.Name = "toolStripMenuItemImportSettings";
            this.toolStripMenuItemImportSettings.Text = "&Import settings...";
            this.toolStripMenuItemImportSettings.Click += new System.EventHandler(this.toolStripMenuItemImportSettings_Click);

            this.toolStripFactoryDefaults.Name = "toolStripFactoryDefaults";
            this.toolStripFactoryDefaults.Text = "&Factory defaults";
            this.toolStripFactoryDefaults.Click += new System.EventHandler(this.toolStripFactoryDefaults_Click);

            this.toolStripSeparator2.Name = "toolStripSeparator2";

            this.miMenuExit.Name = "miMenuExit";
            this.miMenuExit.Text = "E&xit";
            this.miMenuExit.Click += new System.EventHandler(this.miMenuExit_Click);
            // miHelp
            this.miHelp.DropDownItems.AddRange(new ToolStripItem[] {
            this.miHelpAbout});
            this.miHelp.Name = "miHelp";
            this.miHelp.Text = "&Help";

            this.miHelpAbout.Name = "miHelpAbout";
            this.miHelpAbout.Text = "&About...";
            this.miHelpAbout.Click += new System.EventHandler(this.miHelpAbout_Click);
            // statusStrip
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.statusLabel,
            this.tslblStatusAppVersion});
            this.statusStrip.Location = new Point(0, 698);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(1000, 22);

            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Spring = true;
            this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;

            this.tslblStatusAppVersion.Name = "tslblStatusAppVersion";
            this.tslblStatusAppVersion.Text = "Version";
            // pnlTop
            this.pnlTop.Controls.AddRange(new Control[] {
            this.btnSelectSensor,
            this.buttonSearch,
            this.btnGetSensorSettings,
            this.chkSkipReadingSensorData,
            this.label1,
            this.lblIMUType,
            this.label2,
            this.lblHardwareVersion,
            this.label3,
            this.lblProtocol,
            this.label4,
            this.lblRemoteHeaveValue});
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 24);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(1000, 64);

            this.btnSelectSensor.Location = new Point(8, 8);
            this.btnSelectSensor.Name = "btnSelectSensor";
            this.btnSelectSensor.Size = new Size(110, 23);
            this.btnSelectSensor.Text = "Select sensor";
            this.btnSelectSensor.Click += new System.EventHandler(this.buttonSelectSensor_Click);

            this.buttonSearch.Location = new Point(124, 8);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new Size(110, 23);
            this.buttonSearch.Text = "Locate sensor";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);

            this.btnGetSensorSettings.Location = new Point(240, 8);
            this.btnGetSensorSettings.Name = "btnGetSensorSettings";
            this.btnGetSensorSettings.Size = new Size(130, 23);
            this.btnGetSensorSettings.Text = "Get sensor settings";
            this.btnGetSensorSettings.Click += new System.EventHandler(this.buttonGetSensorSettings_Click);

            this.chkSkipReadingSensorData.AutoSize = true;
            this.chkSkipReadingSensorData.Location = new Point(384, 12);
            this.chkSkipReadingSensorData.Name = "chkSkipReadingSensorData";
            this.chkSkipReadingSensorData.Text = "Skip reading sensor data";

            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 42);
            this.label1.Name = "label1";
            this.label1.Text = "IMU type:";

            this.lblIMUType.AutoSize = true;
            this.lblIMUType.Location = new Point(70, 42);
            this.lblIMUType.Name = "lblIMUType";

            this.label2.AutoSize = true;
            this.label2.Location = new Point(220, 42);
            this.label2.Name = "label2";
            this.label2.Text = "Hardware version:";

            this.lblHardwareVersion.AutoSize = true;
            this.lblHardwareVersion.Location = new Point(320, 42);
            this.lblHardwareVersion.Name = "lblHardwareVersion";

            this.label3.AutoSize = true;
            this.label3.Location = new Point(400, 42);
            this.label3.Name = "label3";
            this.label3.Text = "Protocol:";

            this.lblProtocol.AutoEllipsis = true;
            this.lblProtocol.Location = new Point(455, 42);
            this.lblProtocol.Size = new Size(240, 15);
            this.lblProtocol.Name = "lblProtocol";

            this.label4.AutoSize = true;
            this.label4.Location = new Point(700, 42);
            this.label4.Name = "label4";
            this.label4.Text = "Remote heave / friction:";

            this.lblRemoteHeaveValue.AutoSize = true;
            this.lblRemoteHeaveValue.Location = new Point(845, 42);
            this.lblRemoteHeaveValue.Name = "lblRemoteHeaveValue";
            // tabControl
            this.tabControl.Controls.AddRange(new Control[] {
            this.tabMonitor,
            this.tabProtocol,
            this.tabEthernet,
            this.tabSettings,
            this.tabAiding,
            this.tabMagnetometer,
            this.tabRemoteHeave,
            this.tabCrane,
            this.tabTime,
            this.tabReceivedData});
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 88);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new Size(1000, 610);
            // tabMonitor
            this.tabMonitor.Controls.AddRange(new Control[] {
            this.flowValues,
            this.label5,
            this.comboData1,
            this.limitControl1,
            this.label6,
            this.comboLength,
            this.chart1,
            this.label7,
            this.comboData2,
            this.limitControl2,
            this.chart2,
            this.label8,
            this.comboData3,
            this.limitControl3,
            this.chart3});
            this.tabMonitor.Location = new Point(4, 22);
            this.tabMonitor.Name = "tabMonitor";
            this.tabMonitor.Size = new Size(992, 584);
            this.tabMonitor.Text = "Monitor";
            // flowValues
            this.flowValues.Controls.AddRange(new Control[] {
            this.valueRoll,
            this.valuePitch,
            this.valueHeave,
            this.valueSurge,
            this.valueSway,
            this.valueRollVelocity,
            this.valuePitchVelocity,
            this.valueHeaveVelocity,
            this.valueYaw,
            this.valueYawVelocity,
            this.valueSurgeVelocity,
            this.valueSwayVelocity,
            this.valueAccX,
            this.valueAccY,
            this.valueAccZ});
            this.flowValues.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.flowValues.Location = new Point(3, 3);
            this.flowValues.Name = "flowValues";
            this.flowValues.Size = new Size(984, 108);

            this.valueRoll.Name = "valueRoll";
            this.valueRoll.Title = "Roll";

            this.valuePitch.Name = "valuePitch";
            this.valuePitch.Title = "Pitch";

            this.valueHeave.Name = "valueHeave";
            this.valueHeave.Title = "Heave";

            this.valueSurge.Name = "valueSurge";
            this.valueSurge.Title = "Surge";

            this.valueSway.Name = "valueSway";
            this.valueSway.Title = "Sway";

            this.valueRollVelocity.Name = "valueRollVelocity";
            this.valueRollVelocity.Title = "RollVelocity";

            this.valuePitchVelocity.Name = "valuePitchVelocity";
            this.valuePitchVelocity.Title = "PitchVelocity";

            this.valueHeaveVelocity.Name = "valueHeaveVelocity";
            this.valueHeaveVelocity.Title = "HeaveVelocity";

            this.valueYaw.Name = "valueYaw";
            this.valueYaw.Title = "Yaw";

            this.valueYawVelocity.Name = "valueYawVelocity";
            this.valueYawVelocity.Title = "YawVelocity";

            this.valueSurgeVelocity.Name = "valueSurgeVelocity";
            this.valueSurgeVelocity.Title = "SurgeVelocity";

            this.valueSwayVelocity.Name = "valueSwayVelocity";
            this.valueSwayVelocity.Title = "SwayVelocity";

            this.valueAccX.Name = "valueAccX";
            this.valueAccX.Title = "AccX";

            this.valueAccY.Name = "valueAccY";
            this.valueAccY.Title = "AccY";

            this.valueAccZ.Name = "valueAccZ";
            this.valueAccZ.Title = "AccZ";

            this.label5.AutoSize = true;
            this.label5.Location = new Point(6, 119);
            this.label5.Name = "label5";
            this.label5.Text = "Chart 1:";

            this.comboData1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboData1.Location = new Point(60, 116);
            this.comboData1.Name = "comboData1";
            this.comboData1.Size = new Size(150, 21);
            this.comboData1.SelectedIndexChanged += new System.EventHandler(this.comboData1_SelectedIndexChanged);

            this.limitControl1.Location = new Point(222, 116);
            this.limitControl1.Name = "limitControl1";
            this.limitControl1.Size = new Size(215, 24);
            this.limitControl1.ValueChanged += new System.EventHandler(this.limitControl1_ValueChanged);

            this.label6.AutoSize = true;
            this.label6.Location = new Point(460, 119);
            this.label6.Name = "label6";
            this.label6.Text = "Chart length:";

            this.comboLength.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboLength.Items.AddRange(new object[] {
            "1 minute",
            "2 minutes",
            "5 minutes",
            "10 minutes",
            "20 minutes",
            "30 minutes"});
            this.comboLength.Location = new Point(540, 116);
            this.comboLength.Name = "comboLength";
            this.comboLength.Size = new Size(100, 21);
            this.comboLength.SelectedIndexChanged += new System.EventHandler(this.comboLength_SelectedIndexChanged);

            this.chart1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.chart1.Location = new Point(6, 143);
            this.chart1.Name = "chart1";
            this.chart1.Size = new Size(978, 122);

            this.label7.AutoSize = true;
            this.label7.Location = new Point(6, 273);
            this.label7.Name = "label7";
            this.label7.Text = "Chart 2:";

            this.comboData2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboData2.Location = new Point(60, 270);
            this.comboData2.Name = "comboData2";
            this.comboData2.Size = new Size(150, 21);
            this.comboData2.SelectedIndexChanged += new System.EventHandler(this.comboData2_SelectedIndexChanged);

            this.limitControl2.Location = new Point(222, 270);
            this.limitControl2.Name = "limitControl2";
            this.limitControl2.Size = new Size(215, 24);
            this.limitControl2.ValueChanged += new System.EventHandler(this.limitControl2_ValueChanged);

            this.chart2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.chart2.Location = new Point(6, 297);
            this.chart2.Name = "chart2";
            this.chart2.Size = new Size(978, 122);

            this.label8.AutoSize = true;
            this.label8.Location = new Point(6, 427);
            this.label8.Name = "label8";
            this.label8.Text = "Chart 3:";

            this.comboData3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboData3.Location = new Point(60, 424);
            this.comboData3.Name = "comboData3";
            this.comboData3.Size = new Size(150, 21);
            this.comboData3.SelectedIndexChanged += new System.EventHandler(this.comboData3_SelectedIndexChanged);

            this.limitControl3.Location = new Point(222, 424);
            this.limitControl3.Name = "limitControl3";
            this.limitControl3.Size = new Size(215, 24);
            this.limitControl3.ValueChanged += new System.EventHandler(this.limitControl3_ValueChanged);

            this.chart3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.chart3.Location = new Point(6, 451);
            this.chart3.Name = "chart3";
            this.chart3.Size = new Size(978, 122);
            // tabProtocol
            this.tabProtocol.Controls.AddRange(new Control[] {
            this.groupProtocol,
            this.groupOutputRate,
            this.groupBoxBitrateAndParity});
            this.tabProtocol.Location = new Point(4, 22);
            this.tabProtocol.Name = "tabProtocol";
            this.tabProtocol.Size = new Size(992, 584);
            this.tabProtocol.Text = "Protocol";
            // groupProtocol
            this.groupProtocol.Controls.AddRange(new Control[] {
            this.label9,
            this.comboProtocols,
            this.buttonSet,
            this.label10,
            this.comboProtocols3,
            this.label11,
            this.lblCurrentProtocol3});
            this.groupProtocol.Location = new Point(6, 6);
            this.groupProtocol.Name = "groupProtocol";
            this.groupProtocol.Size = new Size(480, 110);
            this.groupProtocol.Text = "Output protocol";

            this.label9.AutoSize = true;
            this.label9.Location = new Point(10, 25);
            this.label9.Name = "label9";
            this.label9.Text = "Protocol 1:";

            this.comboProtocols.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboProtocols.Location = new Point(100, 22);
            this.comboProtocols.Name = "comboProtocols";
            this.comboProtocols.Size = new Size(280, 21);

            this.buttonSet.Location = new Point(390, 21);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Text = "Set";
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);

            this.label10.AutoSize = true;
            this.label10.Location = new Point(10, 55);
            this.label10.Name = "label10";
            this.label10.Text = "Protocol 3:";

            this.comboProtocols3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboProtocols3.Location = new Point(100, 52);
            this.comboProtocols3.Name = "comboProtocols3";
            this.comboProtocols3.Size = new Size(280, 21);

            this.label11.AutoSize = true;
            this.label11.Location = new Point(10, 82);
            this.label11.Name = "label11";
            this.label11.Text = "Current protocol 3:";

            this.lblCurrentProtocol3.AutoSize = true;
            this.lblCurrentProtocol3.Location = new Point(120, 82);
            this.lblCurrentProtocol3.Name = "lblCurrentProtocol3";
            // groupOutputRate
            this.groupOutputRate.Controls.AddRange(new Control[] {
            this.label12,
            this.spedtSamplingRate,
            this.buttonSetSamplingRate});
            this.groupOutputRate.Location = new Point(6, 122);
            this.groupOutputRate.Name = "groupOutputRate";
            this.groupOutputRate.Size = new Size(480, 55);
            this.groupOutputRate.Text = "Output rate";

            this.label12.AutoSize = true;
            this.label12.Location = new Point(10, 25);
            this.label12.Name = "label12";
            this.label12.Text = "Output rate (Hz):";

            this.spedtSamplingRate.Location = new Point(120, 22);
            this.spedtSamplingRate.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.spedtSamplingRate.Name = "spedtSamplingRate";
            this.spedtSamplingRate.Size = new Size(80, 20);
            this.spedtSamplingRate.Value = new decimal(new int[] { 10, 0, 0, 0 });

            this.buttonSetSamplingRate.Location = new Point(390, 21);
            this.buttonSetSamplingRate.Name = "buttonSetSamplingRate";
            this.buttonSetSamplingRate.Text = "Set";
            this.buttonSetSamplingRate.Click += new System.EventHandler(this.buttonSetSamplingRate_Click);
            // groupBoxBitrateAndParity
            this.groupBoxBitrateAndParity.Controls.AddRange(new Control[] {
            this.label13,
            this.cbBitrate,
            this.label14,
            this.comboParity,
            this.buttonSetBitrateAndParity});
            this.groupBoxBitrateAndParity.Location = new Point(6, 183);
            this.groupBoxBitrateAndParity.Name = "groupBoxBitrateAndParity";
            this.groupBoxBitrateAndParity.Size = new Size(480, 55);
            this.groupBoxBitrateAndParity.Text = "Bitrate and parity";

            this.label13.AutoSize = true;
            this.label13.Location = new Point(10, 25);
            this.label13.Name = "label13";
            this.label13.Text = "Bitrate:";

            this.cbBitrate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBitrate.Items.AddRange(new object[] {
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cbBitrate.Location = new Point(70, 22);
            this.cbBitrate.Name = "cbBitrate";
            this.cbBitrate.Size = new Size(100, 21);

            this.label14.AutoSize = true;
            this.label14.Location = new Point(190, 25);
            this.label14.Name = "label14";
            this.label14.Text = "Parity:";

            this.comboParity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboParity.Items.AddRange(new object[] {
            "None",
            "Even",
            "Odd"});
            this.comboParity.Location = new Point(240, 22);
            this.comboParity.Name = "comboParity";
            this.comboParity.Size = new Size(90, 21);

            this.buttonSetBitrateAndParity.Location = new Point(390, 21);
            this.buttonSetBitrateAndParity.Name = "buttonSetBitrateAndParity";
            this.buttonSetBitrateAndParity.Text = "Set";
            this.buttonSetBitrateAndParity.Click += new System.EventHandler(this.buttonSetBitrateAndParity_Click);
            // tabEthernet
            this.tabEthernet.Controls.AddRange(new Control[] {
            this.groupIMUAddress,
            this.groupLocalPort,
            this.groupEthernetProtocol,
            this.groupTargetIP,
            this.groupUdpData,
            this.groupTCP,
            this.groupOutputRates,
            this.groupEncoder,
            this.groupRPYRates,
            this.lboxEthernetData});
            this.tabEthernet.Location = new Point(4, 22);
            this.tabEthernet.Name = "tabEthernet";
            this.tabEthernet.Size = new Size(992, 584);
            this.tabEthernet.Text = "Ethernet";
            // groupIMUAddress
            this.groupIMUAddress.Controls.AddRange(new Control[] {
            this.rbIMUIPAddressIsStatic,
            this.rbIMUIPAddressIsDynamic,
            this.label15,
            this.txtIMUIPAddressSection1,
            this.txtIMUIPAddressSection2,
            this.txtIMUIPAddressSection3,
            this.txtIMUIPAddressSection4,
            this.label16,
            this.txtIMUPort,
            this.btnSaveIMUIPAddressAndPort});
            this.groupIMUAddress.Location = new Point(6, 6);
            this.groupIMUAddress.Name = "groupIMUAddress";
            this.groupIMUAddress.Size = new Size(480, 105);
            this.groupIMUAddress.Text = "IMU IP address and port";

            this.rbIMUIPAddressIsStatic.AutoSize = true;
            this.rbIMUIPAddressIsStatic.Location = new Point(10, 20);
            this.rbIMUIPAddressIsStatic.Name = "rbIMUIPAddressIsStatic";
            this.rbIMUIPAddressIsStatic.Text = "Static";

            this.rbIMUIPAddressIsDynamic.AutoSize = true;
            this.rbIMUIPAddressIsDynamic.Location = new Point(110, 20);
            this.rbIMUIPAddressIsDynamic.Name = "rbIMUIPAddressIsDynamic";
            this.rbIMUIPAddressIsDynamic.Text = "Dynamic (DHCP)";

            this.label15.AutoSize = true;
            this.label15.Location = new Point(10, 48);
            this.label15.Name = "label15";
            this.label15.Text = "IP address:";

            this.txtIMUIPAddressSection1.Location = new Point(110, 45);
            this.txtIMUIPAddressSection1.Name = "txtIMUIPAddressSection1";
            this.txtIMUIPAddressSection1.Size = new Size(36, 20);

            this.txtIMUIPAddressSection2.Location = new Point(150, 45);
            this.txtIMUIPAddressSection2.Name = "txtIMUIPAddressSection2";
            this.txtIMUIPAddressSection2.Size = new Size(36, 20);

            this.txtIMUIPAddressSection3.Location = new Point(190, 45);
            this.txtIMUIPAddressSection3.Name = "txtIMUIPAddressSection3";
            this.txtIMUIPAddressSection3.Size = new Size(36, 20);

            this.txtIMUIPAddressSection4.Location = new Point(230, 45);
            this.txtIMUIPAddressSection4.Name = "txtIMUIPAddressSection4";
            this.txtIMUIPAddressSection4.Size = new Size(36, 20);

            this.label16.AutoSize = true;
            this.label16.Location = new Point(10, 75);
            this.label16.Name = "label16";
            this.label16.Text = "IMU port:";

            this.txtIMUPort.Location = new Point(110, 72);
            this.txtIMUPort.Name = "txtIMUPort";
            this.txtIMUPort.Size = new Size(60, 20);

            this.btnSaveIMUIPAddressAndPort.Location = new Point(390, 71);
            this.btnSaveIMUIPAddressAndPort.Name = "btnSaveIMUIPAddressAndPort";
            this.btnSaveIMUIPAddressAndPort.Text = "Save";
            this.btnSaveIMUIPAddressAndPort.Click += new System.EventHandler(this.btnSaveIMUIPAddressAndPort_Click);
            // groupLocalPort
            this.groupLocalPort.Controls.AddRange(new Control[] {
            this.label17,
            this.txtLocalPortReceiving,
            this.btnSaveLocalPorts});
            this.groupLocalPort.Location = new Point(6, 117);
            this.groupLocalPort.Name = "groupLocalPort";
            this.groupLocalPort.Size = new Size(480, 52);
            this.groupLocalPort.Text = "Configuration software port";

            this.label17.AutoSize = true;
            this.label17.Location = new Point(10, 23);
            this.label17.Name = "label17";
            this.label17.Text = "Port:";

            this.txtLocalPortReceiving.Location = new Point(110, 20);
            this.txtLocalPortReceiving.Name = "txtLocalPortReceiving";
            this.txtLocalPortReceiving.Size = new Size(60, 20);

            this.btnSaveLocalPorts.Location = new Point(390, 19);
            this.btnSaveLocalPorts.Name = "btnSaveLocalPorts";
            this.btnSaveLocalPorts.Text = "Save";
            this.btnSaveLocalPorts.Click += new System.EventHandler(this.btnSaveLocalPorts_Click);
            // groupEthernetProtocol
            this.groupEthernetProtocol.Controls.AddRange(new Control[] {
            this.ddlEthernetProtocol,
            this.btnSaveEthernetProtocol,
            this.label18,
            this.lblCurrentEthernetProtocol});
            this.groupEthernetProtocol.Location = new Point(6, 175);
            this.groupEthernetProtocol.Name = "groupEthernetProtocol";
            this.groupEthernetProtocol.Size = new Size(480, 78);
            this.groupEthernetProtocol.Text = "Ethernet protocol";

            this.ddlEthernetProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ddlEthernetProtocol.Items.AddRange(System.Linq.Enumerable.ToArray(MiteVex.AppCode.EthernetProtocolsManager.Names));
            this.ddlEthernetProtocol.Location = new Point(10, 20);
            this.ddlEthernetProtocol.Name = "ddlEthernetProtocol";
            this.ddlEthernetProtocol.Size = new Size(250, 21);

            this.btnSaveEthernetProtocol.Location = new Point(390, 19);
            this.btnSaveEthernetProtocol.Name = "btnSaveEthernetProtocol";
            this.btnSaveEthernetProtocol.Text = "Save";
            this.btnSaveEthernetProtocol.Click += new System.EventHandler(this.btnSaveEthernetProtocol_Click);

            this.label18.AutoSize = true;
            this.label18.Location = new Point(10, 52);
            this.label18.Name = "label18";
            this.label18.Text = "Current protocol:";

            this.lblCurrentEthernetProtocol.AutoSize = true;
            this.lblCurrentEthernetProtocol.Location = new Point(110, 52);
            this.lblCurrentEthernetProtocol.Name = "lblCurrentEthernetProtocol";
            // groupTargetIP
            this.groupTargetIP.Controls.AddRange(new Control[] {
            this.label19,
            this.txtTargetIPSection1,
            this.txtTargetIPSection2,
            this.txtTargetIPSection3,
            this.txtTargetIPSection4,
            this.btnSaveTargetIPAddress,
            this.label20,
            this.txtTargetIP2Section1,
            this.txtTargetIP2Section2,
            this.txtTargetIP2Section3,
            this.txtTargetIP2Section4,
            this.btnSaveTargetIPAddress2});
            this.groupTargetIP.Location = new Point(6, 259);
            this.groupTargetIP.Name = "groupTargetIP";
            this.groupTargetIP.Size = new Size(480, 80);
            this.groupTargetIP.Text = "Target IP addresses";

            this.label19.AutoSize = true;
            this.label19.Location = new Point(10, 23);
            this.label19.Name = "label19";
            this.label19.Text = "Target 1:";

            this.txtTargetIPSection1.Location = new Point(110, 20);
            this.txtTargetIPSection1.Name = "txtTargetIPSection1";
            this.txtTargetIPSection1.Size = new Size(36, 20);

            this.txtTargetIPSection2.Location = new Point(150, 20);
            this.txtTargetIPSection2.Name = "txtTargetIPSection2";
            this.txtTargetIPSection2.Size = new Size(36, 20);

            this.txtTargetIPSection3.Location = new Point(190, 20);
            this.txtTargetIPSection3.Name = "txtTargetIPSection3";
            this.txtTargetIPSection3.Size = new Size(36, 20);

            this.txtTargetIPSection4.Location = new Point(230, 20);
            this.txtTargetIPSection4.Name = "txtTargetIPSection4";
            this.txtTargetIPSection4.Size = new Size(36, 20);

            this.btnSaveTargetIPAddress.Location = new Point(390, 19);
            this.btnSaveTargetIPAddress.Name = "btnSaveTargetIPAddress";
            this.btnSaveTargetIPAddress.Text = "Save";
            this.btnSaveTargetIPAddress.Click += new System.EventHandler(this.btnSaveTargetIPAddress_Click);

            this.label20.AutoSize = true;
            this.label20.Location = new Point(10, 50);
            this.label20.Name = "label20";
            this.label20.Text = "Target 2:";

            this.txtTargetIP2Section1.Location = new Point(110, 47);
            this.txtTargetIP2Section1.Name = "txtTargetIP2Section1";
            this.txtTargetIP2Section1.Size = new Size(36, 20);

            this.txtTargetIP2Section2.Location = new Point(150, 47);
            this.txtTargetIP2Section2.Name = "txtTargetIP2Section2";
            this.txtTargetIP2Section2.Size = new Size(36, 20);

            this.txtTargetIP2Section3.Location = new Point(190, 47);
            this.txtTargetIP2Section3.Name = "txtTargetIP2Section3";
            this.txtTargetIP2Section3.Size = new Size(36, 20);

            this.txtTargetIP2Section4.Location = new Point(230, 47);
            this.txtTargetIP2Section4.Name = "txtTargetIP2Section4";
            this.txtTargetIP2Section4.Size = new Size(36, 20);

            this.btnSaveTargetIPAddress2.Location = new Point(390, 46);
            this.btnSaveTargetIPAddress2.Name = "btnSaveTargetIPAddress2";
            this.btnSaveTargetIPAddress2.Text = "Save";
            this.btnSaveTargetIPAddress2.Click += new System.EventHandler(this.btnSaveTargetIPAddress2_Click);
            // groupUdpData
            this.groupUdpData.Controls.AddRange(new Control[] {
            this.chkReceiveUDPData,
            this.chkShowEthernetCommands,
            this.label21,
            this.txtCustomData,
            this.btnSendCustomData});
            this.groupUdpData.Location = new Point(6, 345);
            this.groupUdpData.Name = "groupUdpData";
            this.groupUdpData.Size = new Size(480, 80);
            this.groupUdpData.Text = "UDP data";

            this.chkReceiveUDPData.AutoSize = true;
            this.chkReceiveUDPData.Location = new Point(10, 20);
            this.chkReceiveUDPData.Name = "chkReceiveUDPData";
            this.chkReceiveUDPData.Text = "Received UDP data";

            this.chkShowEthernetCommands.AutoSize = true;
            this.chkShowEthernetCommands.Location = new Point(160, 20);
            this.chkShowEthernetCommands.Name = "chkShowEthernetCommands";
            this.chkShowEthernetCommands.Text = "Show commands";

            this.label21.AutoSize = true;
            this.label21.Location = new Point(10, 50);
            this.label21.Name = "label21";
            this.label21.Text = "Custom data:";

            this.txtCustomData.Location = new Point(110, 47);
            this.txtCustomData.Name = "txtCustomData";
            this.txtCustomData.Size = new Size(270, 20);

            this.btnSendCustomData.Location = new Point(390, 46);
            this.btnSendCustomData.Name = "btnSendCustomData";
            this.btnSendCustomData.Text = "Send";
            this.btnSendCustomData.Click += new System.EventHandler(this.btnSendCustomData_Click);

            this.lboxEthernetData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lboxEthernetData.IntegralHeight = false;
            this.lboxEthernetData.Location = new Point(6, 431);
            this.lboxEthernetData.Name = "lboxEthernetData";
            this.lboxEthernetData.Size = new Size(966, 145);
            // groupTCP
            this.groupTCP.Controls.AddRange(new Control[] {
            this.chkSlaveIP1Enabled,
            this.txtSlaveIP1Section1,
            this.txtSlaveIP1Section2,
            this.txtSlaveIP1Section3,
            this.txtSlaveIP1Section4,
            this.label22,
            this.txtSlavePort1,
            this.chkSlaveIP2Enabled,
            this.txtSlaveIP2Section1,
            this.txtSlaveIP2Section2,
            this.txtSlaveIP2Section3,
            this.txtSlaveIP2Section4,
            this.label23,
            this.txtSlavePort2,
            this.chkSlaveIP3Enabled,
            this.txtSlaveIP3Section1,
            this.txtSlaveIP3Section2,
            this.txtSlaveIP3Section3,
            this.txtSlaveIP3Section4,
            this.label24,
            this.txtSlavePort3,
            this.chkSlaveIP4Enabled,
            this.txtSlaveIP4Section1,
            this.txtSlaveIP4Section2,
            this.txtSlaveIP4Section3,
            this.txtSlaveIP4Section4,
            this.label25,
            this.txtSlavePort4,
            this.label26,
            this.txtSlaveId,
            this.label27,
            this.txtFunctionCode,
            this.label28,
            this.txtRegisterAddress,
            this.btnSaveTCPSettings});
            this.groupTCP.Location = new Point(492, 6);
            this.groupTCP.Name = "groupTCP";
            this.groupTCP.Size = new Size(480, 190);
            this.groupTCP.Text = "TCP targets";

            this.chkSlaveIP1Enabled.AutoSize = true;
            this.chkSlaveIP1Enabled.Location = new Point(10, 22);
            this.chkSlaveIP1Enabled.Name = "chkSlaveIP1Enabled";
            this.chkSlaveIP1Enabled.Text = "Target 1";

            this.txtSlaveIP1Section1.Location = new Point(110, 20);
            this.txtSlaveIP1Section1.Name = "txtSlaveIP1Section1";
            this.txtSlaveIP1Section1.Size = new Size(36, 20);

            this.txtSlaveIP1Section2.Location = new Point(150, 20);
            this.txtSlaveIP1Section2.Name = "txtSlaveIP1Section2";
            this.txtSlaveIP1Section2.Size = new Size(36, 20);

            this.txtSlaveIP1Section3.Location = new Point(190, 20);
            this.txtSlaveIP1Section3.Name = "txtSlaveIP1Section3";
            this.txtSlaveIP1Section3.Size = new Size(36, 20);

            this.txtSlaveIP1Section4.Location = new Point(230, 20);
            this.txtSlaveIP1Section4.Name = "txtSlaveIP1Section4";
            this.txtSlaveIP1Section4.Size = new Size(36, 20);

            this.label22.AutoSize = true;
            this.label22.Location = new Point(280, 23);
            this.label22.Name = "label22";
            this.label22.Text = "Port:";

            this.txtSlavePort1.Location = new Point(315, 20);
            this.txtSlavePort1.Name = "txtSlavePort1";
            this.txtSlavePort1.Size = new Size(60, 20);

            this.chkSlaveIP2Enabled.AutoSize = true;
            this.chkSlaveIP2Enabled.Location = new Point(10, 49);
            this.chkSlaveIP2Enabled.Name = "chkSlaveIP2Enabled";
            this.chkSlaveIP2Enabled.Text = "Target 2";

            this.txtSlaveIP2Section1.Location = new Point(110, 47);
            this.txtSlaveIP2Section1.Name = "txtSlaveIP2Section1";
            this.txtSlaveIP2Section1.Size = new Size(36, 20);

            this.txtSlaveIP2Section2.Location = new Point(150, 47);
            this.txtSlaveIP2Section2.Name = "txtSlaveIP2Section2";
            this.txtSlaveIP2Section2.Size = new Size(36, 20);

            this.txtSlaveIP2Section3.Location = new Point(190, 47);
            this.txtSlaveIP2Section3.Name = "txtSlaveIP2Section3";
            this.txtSlaveIP2Section3.Size = new Size(36, 20);

            this.txtSlaveIP2Section4.Location = new Point(230, 47);
            this.txtSlaveIP2Section4.Name = "txtSlaveIP2Section4";
            this.txtSlaveIP2Section4.Size = new Size(36, 20);

            this.label23.AutoSize = true;
            this.label23.Location = new Point(280, 50);
            this.label23.Name = "label23";
            this.label23.Text = "Port:";

            this.txtSlavePort2.Location = new Point(315, 47);
            this.txtSlavePort2.Name = "txtSlavePort2";
            this.txtSlavePort2.Size = new Size(60, 20);

            this.chkSlaveIP3Enabled.AutoSize = true;
            this.chkSlaveIP3Enabled.Location = new Point(10, 76);
            this.chkSlaveIP3Enabled.Name = "chkSlaveIP3Enabled";
            this.chkSlaveIP3Enabled.Text = "Target 3";

            this.txtSlaveIP3Section1.Location = new Point(110, 74);
            this.txtSlaveIP3Section1.Name = "txtSlaveIP3Section1";
            this.txtSlaveIP3Section1.Size = new Size(36, 20);

            this.txtSlaveIP3Section2.Location = new Point(150, 74);
            this.txtSlaveIP3Section2.Name = "txtSlaveIP3Section2";
            this.txtSlaveIP3Section2.Size = new Size(36, 20);

            this.txtSlaveIP3Section3.Location = new Point(190, 74);
            this.txtSlaveIP3Section3.Name = "txtSlaveIP3Section3";
            this.txtSlaveIP3Section3.Size = new Size(36, 20);

            this.txtSlaveIP3Section4.Location = new Point(230, 74);
            this.txtSlaveIP3Section4.Name = "txtSlaveIP3Section4";
            this.txtSlaveIP3Section4.Size = new Size(36, 20);

            this.label24.AutoSize = true;
            this.label24.Location = new Point(280, 77);
            this.label24.Name = "label24";
            this.label24.Text = "Port:";

            this.txtSlavePort3.Location = new Point(315, 74);
            this.txtSlavePort3.Name = "txtSlavePort3";
            this.txtSlavePort3.Size = new Size(60, 20);

            this.chkSlaveIP4Enabled.AutoSize = true;
            this.chkSlaveIP4Enabled.Location = new Point(10, 103);
            this.chkSlaveIP4Enabled.Name = "chkSlaveIP4Enabled";
            this.chkSlaveIP4Enabled.Text = "Target 4";

            this.txtSlaveIP4Section1.Location = new Point(110, 101);
            this.txtSlaveIP4Section1.Name = "txtSlaveIP4Section1";
            this.txtSlaveIP4Section1.Size = new Size(36, 20);

            this.txtSlaveIP4Section2.Location = new Point(150, 101);
            this.txtSlaveIP4Section2.Name = "txtSlaveIP4Section2";
            this.txtSlaveIP4Section2.Size = new Size(36, 20);

            this.txtSlaveIP4Section3.Location = new Point(190, 101);
            this.txtSlaveIP4Section3.Name = "txtSlaveIP4Section3";
            this.txtSlaveIP4Section3.Size = new Size(36, 20);

            this.txtSlaveIP4Section4.Location = new Point(230, 101);
            this.txtSlaveIP4Section4.Name = "txtSlaveIP4Section4";
            this.txtSlaveIP4Section4.Size = new Size(36, 20);

            this.label25.AutoSize = true;
            this.label25.Location = new Point(280, 104);
            this.label25.Name = "label25";
            this.label25.Text = "Port:";

            this.txtSlavePort4.Location = new Point(315, 101);
            this.txtSlavePort4.Name = "txtSlavePort4";
            this.txtSlavePort4.Size = new Size(60, 20);

            this.label26.AutoSize = true;
            this.label26.Location = new Point(10, 133);
            this.label26.Name = "label26";
            this.label26.Text = "Slave id:";

            this.txtSlaveId.Location = new Point(110, 130);
            this.txtSlaveId.Name = "txtSlaveId";
            this.txtSlaveId.Size = new Size(50, 20);

            this.label27.AutoSize = true;
            this.label27.Location = new Point(200, 133);
            this.label27.Name = "label27";
            this.label27.Text = "Function code:";

            this.txtFunctionCode.Location = new Point(290, 130);
            this.txtFunctionCode.Name = "txtFunctionCode";
            this.txtFunctionCode.Size = new Size(50, 20);

            this.label28.AutoSize = true;
            this.label28.Location = new Point(10, 160);
            this.label28.Name = "label28";
            this.label28.Text = "Register address:";

            this.txtRegisterAddress.Location = new Point(110, 157);
            this.txtRegisterAddress.Name = "txtRegisterAddress";
            this.txtRegisterAddress.Size = new Size(50, 20);

            this.btnSaveTCPSettings.Location = new Point(390, 156);
            this.btnSaveTCPSettings.Name = "btnSaveTCPSettings";
            this.btnSaveTCPSettings.Text = "Save";
            this.btnSaveTCPSettings.Click += new System.EventHandler(this.btnSaveTCPSettings_Click);
            // groupOutputRates
            this.groupOutputRates.Controls.AddRange(new Control[] {
            this.label29,
            this.nudPort1And2,
            this.label30,
            this.cmbPort3OutputRate,
            this.label31,
            this.cmbEthernetOutputRate});
            this.groupOutputRates.Location = new Point(492, 202);
            this.groupOutputRates.Name = "groupOutputRates";
            this.groupOutputRates.Size = new Size(480, 105);
            this.groupOutputRates.Text = "Output rates (Hz)";

            this.label29.AutoSize = true;
            this.label29.Location = new Point(10, 23);
            this.label29.Name = "label29";
            this.label29.Text = "Ports 1 and 2:";

            this.nudPort1And2.Location = new Point(110, 20);
            this.nudPort1And2.Name = "nudPort1And2";
            this.nudPort1And2.Size = new Size(60, 20);
            this.nudPort1And2.Value = new decimal(new int[] { 10, 0, 0, 0 });

            this.label30.AutoSize = true;
            this.label30.Location = new Point(10, 50);
            this.label30.Name = "label30";
            this.label30.Text = "Port 3:";

            this.cmbPort3OutputRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPort3OutputRate.Items.AddRange(new object[] {
            "1",
            "2",
            "5",
            "10",
            "20",
            "25",
            "50",
            "100"});
            this.cmbPort3OutputRate.Location = new Point(110, 47);
            this.cmbPort3OutputRate.Name = "cmbPort3OutputRate";
            this.cmbPort3OutputRate.Size = new Size(60, 21);

            this.label31.AutoSize = true;
            this.label31.Location = new Point(10, 77);
            this.label31.Name = "label31";
            this.label31.Text = "Ethernet:";

            this.cmbEthernetOutputRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEthernetOutputRate.Items.AddRange(new object[] {
            "1",
            "2",
            "5",
            "10",
            "20",
            "25",
            "50",
            "100"});
            this.cmbEthernetOutputRate.Location = new Point(110, 74);
            this.cmbEthernetOutputRate.Name = "cmbEthernetOutputRate";
            this.cmbEthernetOutputRate.Size = new Size(60, 21);
            // groupEncoder
            this.groupEncoder.Controls.AddRange(new Control[] {
            this.label32,
            this.txtEncoderUDPInputPort,
            this.btnEnableEncoderUDPInput});
            this.groupEncoder.Location = new Point(492, 313);
            this.groupEncoder.Name = "groupEncoder";
            this.groupEncoder.Size = new Size(480, 52);
            this.groupEncoder.Text = "Encoder UDP input";

            this.label32.AutoSize = true;
            this.label32.Location = new Point(10, 23);
            this.label32.Name = "label32";
            this.label32.Text = "Port:";

            this.txtEncoderUDPInputPort.Location = new Point(110, 20);
            this.txtEncoderUDPInputPort.Name = "txtEncoderUDPInputPort";
            this.txtEncoderUDPInputPort.Size = new Size(60, 20);

            this.btnEnableEncoderUDPInput.Location = new Point(390, 19);
            this.btnEnableEncoderUDPInput.Name = "btnEnableEncoderUDPInput";
            this.btnEnableEncoderUDPInput.Text = "Enable";
            this.btnEnableEncoderUDPInput.Click += new System.EventHandler(this.btnEnableEncoderUDPInput_Click);
            // groupRPYRates
            this.groupRPYRates.Controls.AddRange(new Control[] {
            this.cbRPYRates,
            this.btnSetRollPitchYawRates});
            this.groupRPYRates.Location = new Point(492, 371);
            this.groupRPYRates.Name = "groupRPYRates";
            this.groupRPYRates.Size = new Size(480, 52);
            this.groupRPYRates.Text = "Roll, pitch and yaw rates";

            this.cbRPYRates.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRPYRates.Items.AddRange(new object[] {
            "Disabled",
            "Enabled"});
            this.cbRPYRates.Location = new Point(10, 20);
            this.cbRPYRates.Name = "cbRPYRates";
            this.cbRPYRates.Size = new Size(150, 21);

            this.btnSetRollPitchYawRates.Location = new Point(390, 19);
            this.btnSetRollPitchYawRates.Name = "btnSetRollPitchYawRates";
            this.btnSetRollPitchYawRates.Text = "Set";
            this.btnSetRollPitchYawRates.Click += new System.EventHandler(this.btnSetRollPitchYawRates_Click);
            // tabSettings
            this.tabSettings.Controls.AddRange(new Control[] {
            this.groupOffsets,
            this.groupInversions,
            this.checkFilterVibrations,
            this.groupKalman,
            this.groupMounting,
            this.groupCoordSys});
            this.tabSettings.Location = new Point(4, 22);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Size = new Size(992, 584);
            this.tabSettings.Text = "Settings";
            // groupOffsets
            this.groupOffsets.Controls.AddRange(new Control[] {
            this.label33,
            this.textRollOffset,
            this.buttonSetRollOffset,
            this.label34,
            this.textPitchOffset,
            this.buttonSetPitchOffset,
            this.label35,
            this.edtYawOffset,
            this.buttonSetYawOffset,
            this.btnSetPhysicalMountingOffsets,
            this.buttonSetZeroPosition,
            this.buttonClearZeroPosition});
            this.groupOffsets.Location = new Point(6, 6);
            this.groupOffsets.Name = "groupOffsets";
            this.groupOffsets.Size = new Size(480, 140);
            this.groupOffsets.Text = "Offsets";

            this.label33.AutoSize = true;
            this.label33.Location = new Point(10, 23);
            this.label33.Name = "label33";
            this.label33.Text = "Roll offset (deg):";

            this.textRollOffset.Location = new Point(185, 20);
            this.textRollOffset.Name = "textRollOffset";

            this.buttonSetRollOffset.Location = new Point(295, 19);
            this.buttonSetRollOffset.Name = "buttonSetRollOffset";
            this.buttonSetRollOffset.Text = "Set";
            this.buttonSetRollOffset.Click += new System.EventHandler(this.buttonSetRollOffset_Click);

            this.label34.AutoSize = true;
            this.label34.Location = new Point(10, 50);
            this.label34.Name = "label34";
            this.label34.Text = "Pitch offset (deg):";

            this.textPitchOffset.Location = new Point(185, 47);
            this.textPitchOffset.Name = "textPitchOffset";

            this.buttonSetPitchOffset.Location = new Point(295, 46);
            this.buttonSetPitchOffset.Name = "buttonSetPitchOffset";
            this.buttonSetPitchOffset.Text = "Set";
            this.buttonSetPitchOffset.Click += new System.EventHandler(this.buttonSetPitchOffset_Click);

            this.label35.AutoSize = true;
            this.label35.Location = new Point(10, 77);
            this.label35.Name = "label35";
            this.label35.Text = "Physical Z-axis offset (deg):";

            this.edtYawOffset.Location = new Point(185, 74);
            this.edtYawOffset.Name = "edtYawOffset";

            this.buttonSetYawOffset.Location = new Point(295, 73);
            this.buttonSetYawOffset.Name = "buttonSetYawOffset";
            this.buttonSetYawOffset.Text = "Set";
            this.buttonSetYawOffset.Click += new System.EventHandler(this.buttonSetYawOffset_Click);

            this.btnSetPhysicalMountingOffsets.Location = new Point(10, 105);
            this.btnSetPhysicalMountingOffsets.Name = "btnSetPhysicalMountingOffsets";
            this.btnSetPhysicalMountingOffsets.Size = new Size(140, 23);
            this.btnSetPhysicalMountingOffsets.Text = "Set all offsets";
            this.btnSetPhysicalMountingOffsets.Click += new System.EventHandler(this.btnSetPhysicalMountingOffsets_Click);

            this.buttonSetZeroPosition.Location = new Point(160, 105);
            this.buttonSetZeroPosition.Name = "buttonSetZeroPosition";
            this.buttonSetZeroPosition.Size = new Size(140, 23);
            this.buttonSetZeroPosition.Text = "Set zero position";
            this.buttonSetZeroPosition.Click += new System.EventHandler(this.buttonSetZeroPosition_Click);

            this.buttonClearZeroPosition.Location = new Point(310, 105);
            this.buttonClearZeroPosition.Name = "buttonClearZeroPosition";
            this.buttonClearZeroPosition.Size = new Size(140, 23);
            this.buttonClearZeroPosition.Text = "Clear zero position";
            this.buttonClearZeroPosition.Click += new System.EventHandler(this.buttonClearZeroPosition_Click);
            // groupInversions
            this.groupInversions.Controls.AddRange(new Control[] {
            this.checkInvertRoll,
            this.checkInvertPitch,
            this.checkInvertYaw,
            this.checkInvertSurgeAccX,
            this.chkInvertSwayAccY,
            this.checkInvertHeaveAccZ});
            this.groupInversions.Location = new Point(6, 152);
            this.groupInversions.Name = "groupInversions";
            this.groupInversions.Size = new Size(480, 78);
            this.groupInversions.Text = "Inversions";

            this.checkInvertRoll.AutoSize = true;
            this.checkInvertRoll.Location = new Point(10, 22);
            this.checkInvertRoll.Name = "checkInvertRoll";
            this.checkInvertRoll.Text = "Invert roll";
            this.checkInvertRoll.CheckedChanged += new System.EventHandler(this.checkInvertRoll_CheckedChanged);

            this.checkInvertPitch.AutoSize = true;
            this.checkInvertPitch.Location = new Point(165, 22);
            this.checkInvertPitch.Name = "checkInvertPitch";
            this.checkInvertPitch.Text = "Invert pitch";
            this.checkInvertPitch.CheckedChanged += new System.EventHandler(this.checkInvertPitch_CheckedChanged);

            this.checkInvertYaw.AutoSize = true;
            this.checkInvertYaw.Location = new Point(320, 22);
            this.checkInvertYaw.Name = "checkInvertYaw";
            this.checkInvertYaw.Text = "Invert yaw";
            this.checkInvertYaw.CheckedChanged += new System.EventHandler(this.checkInvertYaw_CheckedChanged);

            this.checkInvertSurgeAccX.AutoSize = true;
            this.checkInvertSurgeAccX.Location = new Point(10, 48);
            this.checkInvertSurgeAccX.Name = "checkInvertSurgeAccX";
            this.checkInvertSurgeAccX.Text = "Invert surge / AccX";
            this.checkInvertSurgeAccX.CheckedChanged += new System.EventHandler(this.checkInvertSurgeAccX_CheckedChanged);

            this.chkInvertSwayAccY.AutoSize = true;
            this.chkInvertSwayAccY.Location = new Point(165, 48);
            this.chkInvertSwayAccY.Name = "chkInvertSwayAccY";
            this.chkInvertSwayAccY.Text = "Invert sway / AccY";
            this.chkInvertSwayAccY.CheckedChanged += new System.EventHandler(this.checkInvertSwayAccY_CheckedChanged);

            this.checkInvertHeaveAccZ.AutoSize = true;
            this.checkInvertHeaveAccZ.Location = new Point(320, 48);
            this.checkInvertHeaveAccZ.Name = "checkInvertHeaveAccZ";
            this.checkInvertHeaveAccZ.Text = "Invert heave / AccZ";
            this.checkInvertHeaveAccZ.CheckedChanged += new System.EventHandler(this.checkInvertHeaveAccZ_CheckedChanged);

            this.checkFilterVibrations.AutoSize = true;
            this.checkFilterVibrations.Location = new Point(12, 238);
            this.checkFilterVibrations.Name = "checkFilterVibrations";
            this.checkFilterVibrations.Text = "Filter vibrations from output readings";
            this.checkFilterVibrations.CheckedChanged += new System.EventHandler(this.checkFilterVibrations_CheckedChanged);
            // groupKalman
            this.groupKalman.Controls.AddRange(new Control[] {
            this.label36,
            this.textAngleFilter1,
            this.buttonSetAngleFilter1,
            this.label37,
            this.textAngleFilter2,
            this.buttonSetAngleFilter2,
            this.btnSetKalmanFilter,
            this.buttonDefault});
            this.groupKalman.Location = new Point(6, 264);
            this.groupKalman.Name = "groupKalman";
            this.groupKalman.Size = new Size(480, 110);
            this.groupKalman.Text = "Kalman filters";

            this.label36.AutoSize = true;
            this.label36.Location = new Point(10, 25);
            this.label36.Name = "label36";
            this.label36.Text = "Angle filter:";

            this.textAngleFilter1.Location = new Point(120, 22);
            this.textAngleFilter1.Name = "textAngleFilter1";

            this.buttonSetAngleFilter1.Location = new Point(230, 21);
            this.buttonSetAngleFilter1.Name = "buttonSetAngleFilter1";
            this.buttonSetAngleFilter1.Text = "Set";
            this.buttonSetAngleFilter1.Click += new System.EventHandler(this.buttonSetAngleFilter1_Click);

            this.label37.AutoSize = true;
            this.label37.Location = new Point(10, 52);
            this.label37.Name = "label37";
            this.label37.Text = "Gravity filter:";

            this.textAngleFilter2.Location = new Point(120, 49);
            this.textAngleFilter2.Name = "textAngleFilter2";

            this.buttonSetAngleFilter2.Location = new Point(230, 48);
            this.buttonSetAngleFilter2.Name = "buttonSetAngleFilter2";
            this.buttonSetAngleFilter2.Text = "Set";
            this.buttonSetAngleFilter2.Click += new System.EventHandler(this.buttonSetAngleFilter2_Click);

            this.btnSetKalmanFilter.Location = new Point(10, 78);
            this.btnSetKalmanFilter.Name = "btnSetKalmanFilter";
            this.btnSetKalmanFilter.Size = new Size(100, 23);
            this.btnSetKalmanFilter.Text = "Set both";
            this.btnSetKalmanFilter.Click += new System.EventHandler(this.btnSetKalmanFilter_Click);

            this.buttonDefault.Location = new Point(120, 78);
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Size = new Size(100, 23);
            this.buttonDefault.Text = "Defaults";
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // groupMounting
            this.groupMounting.Controls.AddRange(new Control[] {
            this.rbtnIMUtopToTheBow,
            this.rbtnIMUtopToTheStarboard,
            this.rbtnIMUtopToTheStern,
            this.rbtnIMUtopToThePort,
            this.buttonSetMountingOrientation});
            this.groupMounting.Location = new Point(492, 6);
            this.groupMounting.Name = "groupMounting";
            this.groupMounting.Size = new Size(480, 125);
            this.groupMounting.Text = "Mounting orientation";

            this.rbtnIMUtopToTheBow.AutoSize = true;
            this.rbtnIMUtopToTheBow.Location = new Point(10, 20);
            this.rbtnIMUtopToTheBow.Name = "rbtnIMUtopToTheBow";
            this.rbtnIMUtopToTheBow.Text = "IMU top to the bow";

            this.rbtnIMUtopToTheStarboard.AutoSize = true;
            this.rbtnIMUtopToTheStarboard.Location = new Point(10, 43);
            this.rbtnIMUtopToTheStarboard.Name = "rbtnIMUtopToTheStarboard";
            this.rbtnIMUtopToTheStarboard.Text = "IMU top to the starboard";

            this.rbtnIMUtopToTheStern.AutoSize = true;
            this.rbtnIMUtopToTheStern.Location = new Point(10, 66);
            this.rbtnIMUtopToTheStern.Name = "rbtnIMUtopToTheStern";
            this.rbtnIMUtopToTheStern.Text = "IMU top to the stern";

            this.rbtnIMUtopToThePort.AutoSize = true;
            this.rbtnIMUtopToThePort.Location = new Point(10, 89);
            this.rbtnIMUtopToThePort.Name = "rbtnIMUtopToThePort";
            this.rbtnIMUtopToThePort.Text = "IMU top to the port";

            this.buttonSetMountingOrientation.Location = new Point(390, 92);
            this.buttonSetMountingOrientation.Name = "buttonSetMountingOrientation";
            this.buttonSetMountingOrientation.Text = "Set";
            this.buttonSetMountingOrientation.Click += new System.EventHandler(this.buttonSetMountingOrientation_Click);
            // groupCoordSys
            this.groupCoordSys.Controls.AddRange(new Control[] {
            this.radioIMUEarthWithoutG,
            this.radioIMUEarthWithG,
            this.radioIMUWithG,
            this.panelSurgeSwayHeave,
            this.buttonSetCoordSys});
            this.groupCoordSys.Location = new Point(492, 137);
            this.groupCoordSys.Name = "groupCoordSys";
            this.groupCoordSys.Size = new Size(480, 150);
            this.groupCoordSys.Text = "Output coordinate system";

            this.radioIMUEarthWithoutG.AutoSize = true;
            this.radioIMUEarthWithoutG.Location = new Point(10, 20);
            this.radioIMUEarthWithoutG.Name = "radioIMUEarthWithoutG";
            this.radioIMUEarthWithoutG.Text = "Earth coordinates without g";

            this.radioIMUEarthWithG.AutoSize = true;
            this.radioIMUEarthWithG.Location = new Point(10, 43);
            this.radioIMUEarthWithG.Name = "radioIMUEarthWithG";
            this.radioIMUEarthWithG.Text = "Earth coordinates with g";

            this.radioIMUWithG.AutoSize = true;
            this.radioIMUWithG.Location = new Point(10, 66);
            this.radioIMUWithG.Name = "radioIMUWithG";
            this.radioIMUWithG.Text = "IMU coordinates with g";
            // panelSurgeSwayHeave
            this.panelSurgeSwayHeave.Controls.AddRange(new Control[] {
            this.rbSurgeSwayHeaveInEarthCoords,
            this.rbSurgeSwayHeaveInIMUCoords});
            this.panelSurgeSwayHeave.Location = new Point(6, 92);
            this.panelSurgeSwayHeave.Name = "panelSurgeSwayHeave";
            this.panelSurgeSwayHeave.Size = new Size(340, 50);

            this.rbSurgeSwayHeaveInEarthCoords.AutoSize = true;
            this.rbSurgeSwayHeaveInEarthCoords.Location = new Point(4, 3);
            this.rbSurgeSwayHeaveInEarthCoords.Name = "rbSurgeSwayHeaveInEarthCoords";
            this.rbSurgeSwayHeaveInEarthCoords.Text = "Surge, sway and heave in earth coordinates";

            this.rbSurgeSwayHeaveInIMUCoords.AutoSize = true;
            this.rbSurgeSwayHeaveInIMUCoords.Location = new Point(4, 26);
            this.rbSurgeSwayHeaveInIMUCoords.Name = "rbSurgeSwayHeaveInIMUCoords";
            this.rbSurgeSwayHeaveInIMUCoords.Text = "Surge, sway and heave in IMU coordinates";

            this.buttonSetCoordSys.Location = new Point(390, 117);
            this.buttonSetCoordSys.Name = "buttonSetCoordSys";
            this.buttonSetCoordSys.Text = "Set";
            this.buttonSetCoordSys.Click += new System.EventHandler(this.buttonSetCoordSys_Click);
            // tabAiding
            this.tabAiding.Controls.AddRange(new Control[] {
            this.groupVelocityAid,
            this.groupHeadingAid,
            this.groupInputBitrates});
            this.tabAiding.Location = new Point(4, 22);
            this.tabAiding.Name = "tabAiding";
            this.tabAiding.Size = new Size(992, 584);
            this.tabAiding.Text = "Aiding";
            // groupVelocityAid
            this.groupVelocityAid.Controls.AddRange(new Control[] {
            this.checkNoAids,
            this.checkGPSAid,
            this.checkManualAid,
            this.label38,
            this.numericManualVelocity,
            this.buttonSetGps,
            this.label39,
            this.labelAidingValue,
            this.label40,
            this.labelAidingInstrumentValue,
            this.label41,
            this.labelLastReadingValue,
            this.label42,
            this.labelAgeValue,
            this.buttonGPSVerify});
            this.groupVelocityAid.Location = new Point(6, 6);
            this.groupVelocityAid.Name = "groupVelocityAid";
            this.groupVelocityAid.Size = new Size(480, 215);
            this.groupVelocityAid.Text = "Velocity aiding";

            this.checkNoAids.AutoSize = true;
            this.checkNoAids.Location = new Point(10, 20);
            this.checkNoAids.Name = "checkNoAids";
            this.checkNoAids.Text = "No aids";
            this.checkNoAids.CheckedChanged += new System.EventHandler(this.checkNoAids_CheckedChanged);

            this.checkGPSAid.AutoSize = true;
            this.checkGPSAid.Location = new Point(10, 43);
            this.checkGPSAid.Name = "checkGPSAid";
            this.checkGPSAid.Text = "GPS velocity aid";
            this.checkGPSAid.CheckedChanged += new System.EventHandler(this.checkGPSAid_CheckedChanged);

            this.checkManualAid.AutoSize = true;
            this.checkManualAid.Location = new Point(10, 66);
            this.checkManualAid.Name = "checkManualAid";
            this.checkManualAid.Text = "Manual velocity";
            this.checkManualAid.CheckedChanged += new System.EventHandler(this.checkManualAid_CheckedChanged);

            this.label38.AutoSize = true;
            this.label38.Location = new Point(10, 95);
            this.label38.Name = "label38";
            this.label38.Text = "Manual velocity (m/s):";

            this.numericManualVelocity.DecimalPlaces = 2;
            this.numericManualVelocity.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericManualVelocity.Location = new Point(150, 92);
            this.numericManualVelocity.Name = "numericManualVelocity";
            this.numericManualVelocity.Size = new Size(80, 20);

            this.buttonSetGps.Location = new Point(240, 91);
            this.buttonSetGps.Name = "buttonSetGps";
            this.buttonSetGps.Text = "Set";
            this.buttonSetGps.Click += new System.EventHandler(this.buttonSetGps_Click);

            this.label39.AutoSize = true;
            this.label39.Location = new Point(10, 123);
            this.label39.Name = "label39";
            this.label39.Text = "Aiding:";

            this.labelAidingValue.AutoSize = true;
            this.labelAidingValue.Location = new Point(110, 123);
            this.labelAidingValue.Name = "labelAidingValue";
            this.labelAidingValue.Text = "N/A";

            this.label40.AutoSize = true;
            this.label40.Location = new Point(10, 145);
            this.label40.Name = "label40";
            this.label40.Text = "Instrument:";

            this.labelAidingInstrumentValue.AutoSize = true;
            this.labelAidingInstrumentValue.Location = new Point(110, 145);
            this.labelAidingInstrumentValue.Name = "labelAidingInstrumentValue";
            this.labelAidingInstrumentValue.Text = "N/A";

            this.label41.AutoSize = true;
            this.label41.Location = new Point(10, 167);
            this.label41.Name = "label41";
            this.label41.Text = "Last reading:";

            this.labelLastReadingValue.AutoSize = true;
            this.labelLastReadingValue.Location = new Point(110, 167);
            this.labelLastReadingValue.Name = "labelLastReadingValue";
            this.labelLastReadingValue.Text = "N/A";

            this.label42.AutoSize = true;
            this.label42.Location = new Point(10, 189);
            this.label42.Name = "label42";
            this.label42.Text = "Age:";

            this.labelAgeValue.AutoSize = true;
            this.labelAgeValue.Location = new Point(110, 189);
            this.labelAgeValue.Name = "labelAgeValue";
            this.labelAgeValue.Text = "N/A";

            this.buttonGPSVerify.Location = new Point(390, 184);
            this.buttonGPSVerify.Name = "buttonGPSVerify";
            this.buttonGPSVerify.Text = "Verify";
            this.buttonGPSVerify.Click += new System.EventHandler(this.buttonGPSVerify_Click);
            // groupHeadingAid
            this.groupHeadingAid.Controls.AddRange(new Control[] {
            this.checkAcceptGPS,
            this.label43,
            this.labelAidingInstrumentValue2,
            this.label44,
            this.labelLastReadingValue2,
            this.label45,
            this.labelAgeValue2,
            this.buttonHGVerify});
            this.groupHeadingAid.Location = new Point(6, 227);
            this.groupHeadingAid.Name = "groupHeadingAid";
            this.groupHeadingAid.Size = new Size(480, 120);
            this.groupHeadingAid.Text = "Heading aiding";

            this.checkAcceptGPS.AutoSize = true;
            this.checkAcceptGPS.Location = new Point(10, 20);
            this.checkAcceptGPS.Name = "checkAcceptGPS";
            this.checkAcceptGPS.Text = "Accept GPS heading input";
            this.checkAcceptGPS.CheckedChanged += new System.EventHandler(this.checkAcceptGPS_CheckedChanged);

            this.label43.AutoSize = true;
            this.label43.Location = new Point(10, 47);
            this.label43.Name = "label43";
            this.label43.Text = "Instrument:";

            this.labelAidingInstrumentValue2.AutoSize = true;
            this.labelAidingInstrumentValue2.Location = new Point(110, 47);
            this.labelAidingInstrumentValue2.Name = "labelAidingInstrumentValue2";
            this.labelAidingInstrumentValue2.Text = "N/A";

            this.label44.AutoSize = true;
            this.label44.Location = new Point(10, 69);
            this.label44.Name = "label44";
            this.label44.Text = "Last reading:";

            this.labelLastReadingValue2.AutoSize = true;
            this.labelLastReadingValue2.Location = new Point(110, 69);
            this.labelLastReadingValue2.Name = "labelLastReadingValue2";
            this.labelLastReadingValue2.Text = "N/A";

            this.label45.AutoSize = true;
            this.label45.Location = new Point(10, 91);
            this.label45.Name = "label45";
            this.label45.Text = "Age:";

            this.labelAgeValue2.AutoSize = true;
            this.labelAgeValue2.Location = new Point(110, 91);
            this.labelAgeValue2.Name = "labelAgeValue2";
            this.labelAgeValue2.Text = "N/A";

            this.buttonHGVerify.Location = new Point(390, 86);
            this.buttonHGVerify.Name = "buttonHGVerify";
            this.buttonHGVerify.Text = "Verify";
            this.buttonHGVerify.Click += new System.EventHandler(this.buttonHGVerify_Click);
            // groupInputBitrates
            this.groupInputBitrates.Controls.AddRange(new Control[] {
            this.label46,
            this.comboGPS1,
            this.buttonSetGPSInput1,
            this.label47,
            this.comboGPS2,
            this.buttonSetGPSInput2,
            this.btnSetGpsInput});
            this.groupInputBitrates.Location = new Point(492, 6);
            this.groupInputBitrates.Name = "groupInputBitrates";
            this.groupInputBitrates.Size = new Size(480, 110);
            this.groupInputBitrates.Text = "Serial input bitrates";

            this.label46.AutoSize = true;
            this.label46.Location = new Point(10, 25);
            this.label46.Name = "label46";
            this.label46.Text = "Input 1:";

            this.comboGPS1.Items.AddRange(new object[] {
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboGPS1.Location = new Point(80, 22);
            this.comboGPS1.Name = "comboGPS1";
            this.comboGPS1.Size = new Size(100, 21);

            this.buttonSetGPSInput1.Location = new Point(190, 21);
            this.buttonSetGPSInput1.Name = "buttonSetGPSInput1";
            this.buttonSetGPSInput1.Text = "Set";
            this.buttonSetGPSInput1.Click += new System.EventHandler(this.buttonSetGPSInput1_Click);

            this.label47.AutoSize = true;
            this.label47.Location = new Point(10, 52);
            this.label47.Name = "label47";
            this.label47.Text = "Input 2:";

            this.comboGPS2.Items.AddRange(new object[] {
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboGPS2.Location = new Point(80, 49);
            this.comboGPS2.Name = "comboGPS2";
            this.comboGPS2.Size = new Size(100, 21);

            this.buttonSetGPSInput2.Location = new Point(190, 48);
            this.buttonSetGPSInput2.Name = "buttonSetGPSInput2";
            this.buttonSetGPSInput2.Text = "Set";
            this.buttonSetGPSInput2.Click += new System.EventHandler(this.buttonSetGPSInput2_Click);

            this.btnSetGpsInput.Location = new Point(10, 78);
            this.btnSetGpsInput.Name = "btnSetGpsInput";
            this.btnSetGpsInput.Size = new Size(100, 23);
            this.btnSetGpsInput.Text = "Set both";
            this.btnSetGpsInput.Click += new System.EventHandler(this.btnSetGpsInput_Click);
            // tabMagnetometer
            this.tabMagnetometer.Controls.AddRange(new Control[] {
            this.label48});
            this.tabMagnetometer.Location = new Point(4, 22);
            this.tabMagnetometer.Name = "tabMagnetometer";
            this.tabMagnetometer.Size = new Size(992, 584);
            this.tabMagnetometer.Text = "Magnetometer";

            this.label48.AutoSize = true;
            this.label48.Location = new Point(10, 10);
            this.label48.Name = "label48";
            this.label48.Text = "The magnetometer has no settings to change here.";
            // tabRemoteHeave
            this.tabRemoteHeave.Controls.AddRange(new Control[] {
            this.checkApplicationType,
            this.checkAllowRemoteHeave,
            this.groupRemoteHeave,
            this.groupCG,
            this.gbRemoteHeaveFilter,
            this.groupShifting});
            this.tabRemoteHeave.Location = new Point(4, 22);
            this.tabRemoteHeave.Name = "tabRemoteHeave";
            this.tabRemoteHeave.Size = new Size(992, 584);
            this.tabRemoteHeave.Text = "Remote heave";

            this.checkApplicationType.AutoSize = true;
            this.checkApplicationType.Location = new Point(10, 8);
            this.checkApplicationType.Name = "checkApplicationType";
            this.checkApplicationType.Text = "Remote heave for crane operation (AHC)";
            this.checkApplicationType.CheckedChanged += new System.EventHandler(this.checkApplicationType_CheckedChanged);

            this.checkAllowRemoteHeave.AutoSize = true;
            this.checkAllowRemoteHeave.Location = new Point(10, 31);
            this.checkAllowRemoteHeave.Name = "checkAllowRemoteHeave";
            this.checkAllowRemoteHeave.Text = "Filter remote heave for relative zero position";
            this.checkAllowRemoteHeave.CheckedChanged += new System.EventHandler(this.checkAllowRemoteHeave_CheckedChanged);
            // groupRemoteHeave
            this.groupRemoteHeave.Controls.AddRange(new Control[] {
            this.label49,
            this.label50,
            this.label51,
            this.numericHeaveX,
            this.textRemoteHeaveX,
            this.buttonSetHeaveX,
            this.label52,
            this.numericHeaveY,
            this.textRemoteHeaveY,
            this.buttonSetHeaveY,
            this.label53,
            this.numericHeaveZ,
            this.textRemoteHeaveZ,
            this.buttonSetHeaveZ,
            this.buttonHeaveSet,
            this.btnSetHeaveXYZ,
            this.buttonHeaveClear});
            this.groupRemoteHeave.Location = new Point(6, 56);
            this.groupRemoteHeave.Name = "groupRemoteHeave";
            this.groupRemoteHeave.Size = new Size(480, 150);
            this.groupRemoteHeave.Text = "Remote heave point (m)";

            this.label49.AutoSize = true;
            this.label49.Location = new Point(40, 20);
            this.label49.Name = "label49";
            this.label49.Text = "New value";

            this.label50.AutoSize = true;
            this.label50.Location = new Point(150, 20);
            this.label50.Name = "label50";
            this.label50.Text = "Sensor value";

            this.label51.AutoSize = true;
            this.label51.Location = new Point(10, 41);
            this.label51.Name = "label51";
            this.label51.Text = "X:";

            this.numericHeaveX.Location = new Point(40, 38);
            this.numericHeaveX.Name = "numericHeaveX";

            this.textRemoteHeaveX.Location = new Point(150, 38);
            this.textRemoteHeaveX.Name = "textRemoteHeaveX";
            this.textRemoteHeaveX.ReadOnly = true;

            this.buttonSetHeaveX.Location = new Point(260, 37);
            this.buttonSetHeaveX.Name = "buttonSetHeaveX";
            this.buttonSetHeaveX.Text = "Set";
            this.buttonSetHeaveX.Click += new System.EventHandler(this.buttonSetHeaveX_Click);

            this.label52.AutoSize = true;
            this.label52.Location = new Point(10, 68);
            this.label52.Name = "label52";
            this.label52.Text = "Y:";

            this.numericHeaveY.Location = new Point(40, 65);
            this.numericHeaveY.Name = "numericHeaveY";

            this.textRemoteHeaveY.Location = new Point(150, 65);
            this.textRemoteHeaveY.Name = "textRemoteHeaveY";
            this.textRemoteHeaveY.ReadOnly = true;

            this.buttonSetHeaveY.Location = new Point(260, 64);
            this.buttonSetHeaveY.Name = "buttonSetHeaveY";
            this.buttonSetHeaveY.Text = "Set";
            this.buttonSetHeaveY.Click += new System.EventHandler(this.buttonSetHeaveY_Click);

            this.label53.AutoSize = true;
            this.label53.Location = new Point(10, 95);
            this.label53.Name = "label53";
            this.label53.Text = "Z:";

            this.numericHeaveZ.Location = new Point(40, 92);
            this.numericHeaveZ.Name = "numericHeaveZ";

            this.textRemoteHeaveZ.Location = new Point(150, 92);
            this.textRemoteHeaveZ.Name = "textRemoteHeaveZ";
            this.textRemoteHeaveZ.ReadOnly = true;

            this.buttonSetHeaveZ.Location = new Point(260, 91);
            this.buttonSetHeaveZ.Name = "buttonSetHeaveZ";
            this.buttonSetHeaveZ.Text = "Set";
            this.buttonSetHeaveZ.Click += new System.EventHandler(this.buttonSetHeaveZ_Click);

            this.buttonHeaveSet.Location = new Point(10, 118);
            this.buttonHeaveSet.Name = "buttonHeaveSet";
            this.buttonHeaveSet.Size = new Size(100, 23);
            this.buttonHeaveSet.Text = "Set X, Y, Z";
            this.buttonHeaveSet.Click += new System.EventHandler(this.buttonHeaveSet_Click);

            this.btnSetHeaveXYZ.Location = new Point(120, 118);
            this.btnSetHeaveXYZ.Name = "btnSetHeaveXYZ";
            this.btnSetHeaveXYZ.Size = new Size(120, 23);
            this.btnSetHeaveXYZ.Text = "Set and read back";
            this.btnSetHeaveXYZ.Click += new System.EventHandler(this.btnSetHeaveXYZ_Click);

            this.buttonHeaveClear.Location = new Point(250, 118);
            this.buttonHeaveClear.Name = "buttonHeaveClear";
            this.buttonHeaveClear.Text = "Clear";
            this.buttonHeaveClear.Click += new System.EventHandler(this.buttonHeaveClear_Click);
            // groupCG
            this.groupCG.Controls.AddRange(new Control[] {
            this.label54,
            this.textCGX,
            this.buttonSetCGX,
            this.label55,
            this.textCGY,
            this.buttonSetCGY,
            this.label56,
            this.textCGZ,
            this.buttonSetCGZ,
            this.buttonGravitySet,
            this.buttonGravityClear});
            this.groupCG.Location = new Point(6, 212);
            this.groupCG.Name = "groupCG";
            this.groupCG.Size = new Size(480, 140);
            this.groupCG.Text = "Centre of gravity (m)";

            this.label54.AutoSize = true;
            this.label54.Location = new Point(10, 23);
            this.label54.Name = "label54";
            this.label54.Text = "X:";

            this.textCGX.Location = new Point(40, 20);
            this.textCGX.Name = "textCGX";

            this.buttonSetCGX.Location = new Point(150, 19);
            this.buttonSetCGX.Name = "buttonSetCGX";
            this.buttonSetCGX.Text = "Set";
            this.buttonSetCGX.Click += new System.EventHandler(this.buttonSetCGX_Click);

            this.label55.AutoSize = true;
            this.label55.Location = new Point(10, 50);
            this.label55.Name = "label55";
            this.label55.Text = "Y:";

            this.textCGY.Location = new Point(40, 47);
            this.textCGY.Name = "textCGY";

            this.buttonSetCGY.Location = new Point(150, 46);
            this.buttonSetCGY.Name = "buttonSetCGY";
            this.buttonSetCGY.Text = "Set";
            this.buttonSetCGY.Click += new System.EventHandler(this.buttonSetCGY_Click);

            this.label56.AutoSize = true;
            this.label56.Location = new Point(10, 77);
            this.label56.Name = "label56";
            this.label56.Text = "Z:";

            this.textCGZ.Location = new Point(40, 74);
            this.textCGZ.Name = "textCGZ";

            this.buttonSetCGZ.Location = new Point(150, 73);
            this.buttonSetCGZ.Name = "buttonSetCGZ";
            this.buttonSetCGZ.Text = "Set";
            this.buttonSetCGZ.Click += new System.EventHandler(this.buttonSetCGZ_Click);

            this.buttonGravitySet.Location = new Point(10, 104);
            this.buttonGravitySet.Name = "buttonGravitySet";
            this.buttonGravitySet.Size = new Size(100, 23);
            this.buttonGravitySet.Text = "Set X, Y, Z";
            this.buttonGravitySet.Click += new System.EventHandler(this.buttonGravitySet_Click);

            this.buttonGravityClear.Location = new Point(120, 104);
            this.buttonGravityClear.Name = "buttonGravityClear";
            this.buttonGravityClear.Text = "Clear";
            this.buttonGravityClear.Click += new System.EventHandler(this.buttonGravityClear_Click);
            // gbRemoteHeaveFilter
            this.gbRemoteHeaveFilter.Controls.AddRange(new Control[] {
            this.chkEnableRemoteHeaveFilter,
            this.label57,
            this.nudRemoteHeaveFilterLength});
            this.gbRemoteHeaveFilter.Location = new Point(492, 6);
            this.gbRemoteHeaveFilter.Name = "gbRemoteHeaveFilter";
            this.gbRemoteHeaveFilter.Size = new Size(480, 78);
            this.gbRemoteHeaveFilter.Text = "Remote heave filter";

            this.chkEnableRemoteHeaveFilter.AutoSize = true;
            this.chkEnableRemoteHeaveFilter.Location = new Point(10, 20);
            this.chkEnableRemoteHeaveFilter.Name = "chkEnableRemoteHeaveFilter";
            this.chkEnableRemoteHeaveFilter.Text = "Enable filter";

            this.label57.AutoSize = true;
            this.label57.Location = new Point(10, 49);
            this.label57.Name = "label57";
            this.label57.Text = "Filter length:";

            this.nudRemoteHeaveFilterLength.Location = new Point(110, 46);
            this.nudRemoteHeaveFilterLength.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudRemoteHeaveFilterLength.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRemoteHeaveFilterLength.Name = "nudRemoteHeaveFilterLength";
            this.nudRemoteHeaveFilterLength.Size = new Size(80, 20);
            this.nudRemoteHeaveFilterLength.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // groupShifting
            this.groupShifting.Controls.AddRange(new Control[] {
            this.label58,
            this.numericTimeShift,
            this.buttonSetTimeShift});
            this.groupShifting.Location = new Point(492, 90);
            this.groupShifting.Name = "groupShifting";
            this.groupShifting.Size = new Size(480, 55);
            this.groupShifting.Text = "Time shift";

            this.label58.AutoSize = true;
            this.label58.Location = new Point(10, 25);
            this.label58.Name = "label58";
            this.label58.Text = "Time shift (ms):";

            this.numericTimeShift.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericTimeShift.Location = new Point(110, 22);
            this.numericTimeShift.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericTimeShift.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this.numericTimeShift.Name = "numericTimeShift";
            this.numericTimeShift.Size = new Size(90, 20);

            this.buttonSetTimeShift.Location = new Point(210, 21);
            this.buttonSetTimeShift.Name = "buttonSetTimeShift";
            this.buttonSetTimeShift.Text = "Set";
            this.buttonSetTimeShift.Click += new System.EventHandler(this.buttonSetTimeShift_Click);
            // tabCrane
            this.tabCrane.Controls.AddRange(new Control[] {
            this.checkCraneMount,
            this.label59,
            this.textCraneType,
            this.label60,
            this.textAngleUnit,
            this.label61,
            this.comboCraneProtocol,
            this.groupNodes,
            this.groupVerifyCrane,
            this.groupCraneHeave,
            this.panelCrane});
            this.tabCrane.Location = new Point(4, 22);
            this.tabCrane.Name = "tabCrane";
            this.tabCrane.Size = new Size(992, 584);
            this.tabCrane.Text = "Crane";

            this.checkCraneMount.AutoSize = true;
            this.checkCraneMount.Location = new Point(10, 8);
            this.checkCraneMount.Name = "checkCraneMount";
            this.checkCraneMount.Text = "IMU is mounted on the crane base";
            this.checkCraneMount.CheckedChanged += new System.EventHandler(this.checkCraneMount_CheckedChanged);

            this.label59.AutoSize = true;
            this.label59.Location = new Point(10, 36);
            this.label59.Name = "label59";
            this.label59.Text = "Crane type:";

            this.textCraneType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.textCraneType.FormattingEnabled = true;
            this.textCraneType.Location = new Point(110, 33);
            this.textCraneType.Name = "textCraneType";
            this.textCraneType.Size = new Size(120, 21);
            this.textCraneType.Format += new ListControlConvertEventHandler(this.textCraneType_Format);
            this.textCraneType.SelectedIndexChanged += new System.EventHandler(this.textCraneType_SelectedIndexChanged);

            this.label60.AutoSize = true;
            this.label60.Location = new Point(10, 63);
            this.label60.Name = "label60";
            this.label60.Text = "Angle unit:";

            this.textAngleUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.textAngleUnit.FormattingEnabled = true;
            this.textAngleUnit.Location = new Point(110, 60);
            this.textAngleUnit.Name = "textAngleUnit";
            this.textAngleUnit.Size = new Size(120, 21);
            this.textAngleUnit.Format += new ListControlConvertEventHandler(this.textAngleUnit_Format);
            this.textAngleUnit.SelectedIndexChanged += new System.EventHandler(this.textAngleUnit_SelectedIndexChanged);

            this.label61.AutoSize = true;
            this.label61.Location = new Point(10, 90);
            this.label61.Name = "label61";
            this.label61.Text = "Crane protocol:";

            this.comboCraneProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboCraneProtocol.FormattingEnabled = true;
            this.comboCraneProtocol.Location = new Point(110, 87);
            this.comboCraneProtocol.Name = "comboCraneProtocol";
            this.comboCraneProtocol.Size = new Size(120, 21);
            this.comboCraneProtocol.Format += new ListControlConvertEventHandler(this.comboCraneProtocol_Format);
            this.comboCraneProtocol.SelectedIndexChanged += new System.EventHandler(this.comboCraneProtocol_SelectedIndexChanged);
            // groupNodes
            this.groupNodes.Controls.AddRange(new Control[] {
            this.label62,
            this.label63,
            this.label64,
            this.label65,
            this.label66,
            this.label67,
            this.textOffset1,
            this.textDistance1,
            this.checkTelescopic1,
            this.checkCounterClockWise1,
            this.buttonOFCSet1,
            this.label68,
            this.textOffset2,
            this.textDistance2,
            this.checkTelescopic2,
            this.checkCounterClockWise2,
            this.buttonOFCSet2,
            this.label69,
            this.textOffset3,
            this.textDistance3,
            this.checkTelescopic3,
            this.checkCounterClockWise3,
            this.buttonOFCSet3,
            this.label70,
            this.textOffset4,
            this.textDistance4,
            this.checkTelescopic4,
            this.checkCounterClockWise4,
            this.buttonOFCSet4,
            this.label71,
            this.textOffset5,
            this.textDistance5,
            this.checkTelescopic5,
            this.checkCounterClockWise5,
            this.buttonOFCSet5,
            this.btnSetCraneData});
            this.groupNodes.Location = new Point(6, 115);
            this.groupNodes.Name = "groupNodes";
            this.groupNodes.Size = new Size(470, 205);
            this.groupNodes.Text = "Crane nodes";

            this.label62.AutoSize = true;
            this.label62.Location = new Point(10, 20);
            this.label62.Name = "label62";
            this.label62.Text = "Node";

            this.label63.AutoSize = true;
            this.label63.Location = new Point(50, 20);
            this.label63.Name = "label63";
            this.label63.Text = "Offset";

            this.label64.AutoSize = true;
            this.label64.Location = new Point(130, 20);
            this.label64.Name = "label64";
            this.label64.Text = "Distance";

            this.label65.AutoSize = true;
            this.label65.Location = new Point(210, 20);
            this.label65.Name = "label65";
            this.label65.Text = "Telescopic";

            this.label66.AutoSize = true;
            this.label66.Location = new Point(280, 20);
            this.label66.Name = "label66";
            this.label66.Text = "Counter-clockwise";

            this.label67.AutoSize = true;
            this.label67.Location = new Point(18, 43);
            this.label67.Name = "label67";
            this.label67.Text = "1";

            this.textOffset1.Location = new Point(50, 40);
            this.textOffset1.Name = "textOffset1";
            this.textOffset1.Size = new Size(70, 20);

            this.textDistance1.Location = new Point(130, 40);
            this.textDistance1.Name = "textDistance1";
            this.textDistance1.Size = new Size(70, 20);

            this.checkTelescopic1.AutoSize = true;
            this.checkTelescopic1.Location = new Point(230, 43);
            this.checkTelescopic1.Name = "checkTelescopic1";

            this.checkCounterClockWise1.AutoSize = true;
            this.checkCounterClockWise1.Location = new Point(310, 43);
            this.checkCounterClockWise1.Name = "checkCounterClockWise1";

            this.buttonOFCSet1.Location = new Point(385, 39);
            this.buttonOFCSet1.Name = "buttonOFCSet1";
            this.buttonOFCSet1.Text = "Set";
            this.buttonOFCSet1.Click += new System.EventHandler(this.buttonOFCSet1_Click);

            this.label68.AutoSize = true;
            this.label68.Location = new Point(18, 70);
            this.label68.Name = "label68";
            this.label68.Text = "2";

            this.textOffset2.Location = new Point(50, 67);
            this.textOffset2.Name = "textOffset2";
            this.textOffset2.Size = new Size(70, 20);

            this.textDistance2.Location = new Point(130, 67);
            this.textDistance2.Name = "textDistance2";
            this.textDistance2.Size = new Size(70, 20);

            this.checkTelescopic2.AutoSize = true;
            this.checkTelescopic2.Location = new Point(230, 70);
            this.checkTelescopic2.Name = "checkTelescopic2";

            this.checkCounterClockWise2.AutoSize = true;
            this.checkCounterClockWise2.Location = new Point(310, 70);
            this.checkCounterClockWise2.Name = "checkCounterClockWise2";

            this.buttonOFCSet2.Location = new Point(385, 66);
            this.buttonOFCSet2.Name = "buttonOFCSet2";
            this.buttonOFCSet2.Text = "Set";
            this.buttonOFCSet2.Click += new System.EventHandler(this.buttonOFCSet2_Click);

            this.label69.AutoSize = true;
            this.label69.Location = new Point(18, 97);
            this.label69.Name = "label69";
            this.label69.Text = "3";

            this.textOffset3.Location = new Point(50, 94);
            this.textOffset3.Name = "textOffset3";
            this.textOffset3.Size = new Size(70, 20);

            this.textDistance3.Location = new Point(130, 94);
            this.textDistance3.Name = "textDistance3";
            this.textDistance3.Size = new Size(70, 20);

            this.checkTelescopic3.AutoSize = true;
            this.checkTelescopic3.Location = new Point(230, 97);
            this.checkTelescopic3.Name = "checkTelescopic3";

            this.checkCounterClockWise3.AutoSize = true;
            this.checkCounterClockWise3.Location = new Point(310, 97);
            this.checkCounterClockWise3.Name = "checkCounterClockWise3";

            this.buttonOFCSet3.Location = new Point(385, 93);
            this.buttonOFCSet3.Name = "buttonOFCSet3";
            this.buttonOFCSet3.Text = "Set";
            this.buttonOFCSet3.Click += new System.EventHandler(this.buttonOFCSet3_Click);

            this.label70.AutoSize = true;
            this.label70.Location = new Point(18, 124);
            this.label70.Name = "label70";
            this.label70.Text = "4";

            this.textOffset4.Location = new Point(50, 121);
            this.textOffset4.Name = "textOffset4";
            this.textOffset4.Size = new Size(70, 20);

            this.textDistance4.Location = new Point(130, 121);
            this.textDistance4.Name = "textDistance4";
            this.textDistance4.Size = new Size(70, 20);

            this.checkTelescopic4.AutoSize = true;
            this.checkTelescopic4.Location = new Point(230, 124);
            this.checkTelescopic4.Name = "checkTelescopic4";

            this.checkCounterClockWise4.AutoSize = true;
            this.checkCounterClockWise4.Location = new Point(310, 124);
            this.checkCounterClockWise4.Name = "checkCounterClockWise4";

            this.buttonOFCSet4.Location = new Point(385, 120);
            this.buttonOFCSet4.Name = "buttonOFCSet4";
            this.buttonOFCSet4.Text = "Set";
            this.buttonOFCSet4.Click += new System.EventHandler(this.buttonOFCSet4_Click);

            this.label71.AutoSize = true;
            this.label71.Location = new Point(18, 151);
            this.label71.Name = "label71";
            this.label71.Text = "5";

            this.textOffset5.Location = new Point(50, 148);
            this.textOffset5.Name = "textOffset5";
            this.textOffset5.Size = new Size(70, 20);

            this.textDistance5.Location = new Point(130, 148);
            this.textDistance5.Name = "textDistance5";
            this.textDistance5.Size = new Size(70, 20);

            this.checkTelescopic5.AutoSize = true;
            this.checkTelescopic5.Location = new Point(230, 151);
            this.checkTelescopic5.Name = "checkTelescopic5";

            this.checkCounterClockWise5.AutoSize = true;
            this.checkCounterClockWise5.Location = new Point(310, 151);
            this.checkCounterClockWise5.Name = "checkCounterClockWise5";

            this.buttonOFCSet5.Location = new Point(385, 147);
            this.buttonOFCSet5.Name = "buttonOFCSet5";
            this.buttonOFCSet5.Text = "Set";
            this.buttonOFCSet5.Click += new System.EventHandler(this.buttonOFCSet5_Click);

            this.btnSetCraneData.Location = new Point(385, 175);
            this.btnSetCraneData.Name = "btnSetCraneData";
            this.btnSetCraneData.Text = "Set all";
            this.btnSetCraneData.Click += new System.EventHandler(this.btnSetCraneData_Click);
            // groupVerifyCrane
            this.groupVerifyCrane.Controls.AddRange(new Control[] {
            this.buttonVerifyCrane,
            this.label72,
            this.labelAidingInstrumentValue3,
            this.label73,
            this.labelLastReadingValue3,
            this.label74,
            this.labelAgeValue3});
            this.groupVerifyCrane.Location = new Point(6, 326);
            this.groupVerifyCrane.Name = "groupVerifyCrane";
            this.groupVerifyCrane.Size = new Size(470, 105);
            this.groupVerifyCrane.Text = "Crane verification";

            this.buttonVerifyCrane.Location = new Point(385, 18);
            this.buttonVerifyCrane.Name = "buttonVerifyCrane";
            this.buttonVerifyCrane.Text = "Verify";
            this.buttonVerifyCrane.Click += new System.EventHandler(this.buttonVerifyCrane_Click);

            this.label72.AutoSize = true;
            this.label72.Location = new Point(10, 23);
            this.label72.Name = "label72";
            this.label72.Text = "Instrument:";

            this.labelAidingInstrumentValue3.AutoSize = true;
            this.labelAidingInstrumentValue3.Location = new Point(110, 23);
            this.labelAidingInstrumentValue3.Name = "labelAidingInstrumentValue3";
            this.labelAidingInstrumentValue3.Text = "N/A";

            this.label73.AutoSize = true;
            this.label73.Location = new Point(10, 45);
            this.label73.Name = "label73";
            this.label73.Text = "Last reading:";

            this.labelLastReadingValue3.AutoSize = true;
            this.labelLastReadingValue3.Location = new Point(110, 45);
            this.labelLastReadingValue3.Name = "labelLastReadingValue3";
            this.labelLastReadingValue3.Text = "N/A";

            this.label74.AutoSize = true;
            this.label74.Location = new Point(10, 67);
            this.label74.Name = "label74";
            this.label74.Text = "Age:";

            this.labelAgeValue3.AutoSize = true;
            this.labelAgeValue3.Location = new Point(110, 67);
            this.labelAgeValue3.Name = "labelAgeValue3";
            this.labelAgeValue3.Text = "N/A";
            // groupCraneHeave
            this.groupCraneHeave.Controls.AddRange(new Control[] {
            this.label75,
            this.numericHeaveXex,
            this.label76,
            this.numericHeaveYex,
            this.label77,
            this.numericHeaveZex,
            this.buttonSetHeaveAll,
            this.button1});
            this.groupCraneHeave.Location = new Point(6, 437);
            this.groupCraneHeave.Name = "groupCraneHeave";
            this.groupCraneHeave.Size = new Size(470, 85);
            this.groupCraneHeave.Text = "Remote heave point (m)";

            this.label75.AutoSize = true;
            this.label75.Location = new Point(10, 25);
            this.label75.Name = "label75";
            this.label75.Text = "X:";

            this.numericHeaveXex.Location = new Point(30, 22);
            this.numericHeaveXex.Name = "numericHeaveXex";
            this.numericHeaveXex.Size = new Size(70, 20);

            this.label76.AutoSize = true;
            this.label76.Location = new Point(110, 25);
            this.label76.Name = "label76";
            this.label76.Text = "Y:";

            this.numericHeaveYex.Location = new Point(130, 22);
            this.numericHeaveYex.Name = "numericHeaveYex";
            this.numericHeaveYex.Size = new Size(70, 20);

            this.label77.AutoSize = true;
            this.label77.Location = new Point(210, 25);
            this.label77.Name = "label77";
            this.label77.Text = "Z:";

            this.numericHeaveZex.Location = new Point(230, 22);
            this.numericHeaveZex.Name = "numericHeaveZex";
            this.numericHeaveZex.Size = new Size(70, 20);

            this.buttonSetHeaveAll.Location = new Point(10, 52);
            this.buttonSetHeaveAll.Name = "buttonSetHeaveAll";
            this.buttonSetHeaveAll.Size = new Size(100, 23);
            this.buttonSetHeaveAll.Text = "Set X, Y, Z";
            this.buttonSetHeaveAll.Click += new System.EventHandler(this.buttonSetHeaveAll_Click);

            this.button1.Location = new Point(120, 52);
            this.button1.Name = "button1";
            this.button1.Size = new Size(120, 23);
            this.button1.Text = "Set and read back";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // panelCrane
            this.panelCrane.Controls.AddRange(new Control[] {
            this.pbBase});
            this.panelCrane.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelCrane.AutoScroll = true;
            this.panelCrane.BorderStyle = BorderStyle.FixedSingle;
            this.panelCrane.Location = new Point(484, 6);
            this.panelCrane.Name = "panelCrane";
            this.panelCrane.Size = new Size(500, 570);
            this.panelCrane.VisibleChanged += new System.EventHandler(this.panelCrane_VisibleChanged);
            // pbBase
            this.pbBase.Controls.AddRange(new Control[] {
            this.pbArm1});
            this.pbBase.Location = new Point(0, 0);
            this.pbBase.Name = "pbBase";
            this.pbBase.Size = new Size(1200, 700);
            // pbArm1
            this.pbArm1.Controls.AddRange(new Control[] {
            this.pbArm2});
            this.pbArm1.BackColor = Color.Transparent;
            this.pbArm1.Location = new Point(0, 0);
            this.pbArm1.Name = "pbArm1";
            this.pbArm1.Size = new Size(1200, 700);
            // pbArm2
            this.pbArm2.Controls.AddRange(new Control[] {
            this.pbArm3});
            this.pbArm2.BackColor = Color.Transparent;
            this.pbArm2.Location = new Point(0, 0);
            this.pbArm2.Name = "pbArm2";
            this.pbArm2.Size = new Size(1200, 700);
            // pbArm3
            this.pbArm3.Controls.AddRange(new Control[] {
            this.pbArm4});
            this.pbArm3.BackColor = Color.Transparent;
            this.pbArm3.Location = new Point(0, 0);
            this.pbArm3.Name = "pbArm3";
            this.pbArm3.Size = new Size(1200, 700);
            // pbArm4
            this.pbArm4.Controls.AddRange(new Control[] {
            this.pbArm5});
            this.pbArm4.BackColor = Color.Transparent;
            this.pbArm4.Location = new Point(0, 0);
            this.pbArm4.Name = "pbArm4";
            this.pbArm4.Size = new Size(1200, 700);
            // pbArm5
            this.pbArm5.Controls.AddRange(new Control[] {
            this.pbHook});
            this.pbArm5.BackColor = Color.Transparent;
            this.pbArm5.Location = new Point(0, 0);
            this.pbArm5.Name = "pbArm5";
            this.pbArm5.Size = new Size(1200, 700);

            this.pbHook.BackColor = Color.Transparent;
            this.pbHook.Location = new Point(0, 0);
            this.pbHook.Name = "pbHook";
            this.pbHook.Size = new Size(1200, 700);
            // tabTime
            this.tabTime.Controls.AddRange(new Control[] {
            this.groupDateTime});
            this.tabTime.Location = new Point(4, 22);
            this.tabTime.Name = "tabTime";
            this.tabTime.Size = new Size(992, 584);
            this.tabTime.Text = "Time";
            // groupDateTime
            this.groupDateTime.Controls.AddRange(new Control[] {
            this.label78,
            this.numericYear,
            this.numericMonth,
            this.numericDay,
            this.label79,
            this.spedtHour,
            this.spedtMinute,
            this.spedtSecond,
            this.buttonReadSensorTime,
            this.buttonSetDateTime,
            this.buttonReadPCTime,
            this.buttonSetPCTime});
            this.groupDateTime.Location = new Point(6, 6);
            this.groupDateTime.Name = "groupDateTime";
            this.groupDateTime.Size = new Size(480, 140);
            this.groupDateTime.Text = "Sensor date and time";

            this.label78.AutoSize = true;
            this.label78.Location = new Point(10, 25);
            this.label78.Name = "label78";
            this.label78.Text = "Date (Y-M-D):";

            this.numericYear.Location = new Point(100, 22);
            this.numericYear.Maximum = new decimal(new int[] { 2099, 0, 0, 0 });
            this.numericYear.Minimum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numericYear.Name = "numericYear";
            this.numericYear.Size = new Size(60, 20);
            this.numericYear.Value = new decimal(new int[] { 2000, 0, 0, 0 });

            this.numericMonth.Location = new Point(165, 22);
            this.numericMonth.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            this.numericMonth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericMonth.Name = "numericMonth";
            this.numericMonth.Size = new Size(45, 20);
            this.numericMonth.Value = new decimal(new int[] { 1, 0, 0, 0 });

            this.numericDay.Location = new Point(215, 22);
            this.numericDay.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numericDay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericDay.Name = "numericDay";
            this.numericDay.Size = new Size(45, 20);
            this.numericDay.Value = new decimal(new int[] { 1, 0, 0, 0 });

            this.label79.AutoSize = true;
            this.label79.Location = new Point(10, 52);
            this.label79.Name = "label79";
            this.label79.Text = "Time (h:m:s):";

            this.spedtHour.Location = new Point(100, 49);
            this.spedtHour.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.spedtHour.Name = "spedtHour";
            this.spedtHour.Size = new Size(45, 20);

            this.spedtMinute.Location = new Point(150, 49);
            this.spedtMinute.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.spedtMinute.Name = "spedtMinute";
            this.spedtMinute.Size = new Size(45, 20);

            this.spedtSecond.Location = new Point(200, 49);
            this.spedtSecond.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.spedtSecond.Name = "spedtSecond";
            this.spedtSecond.Size = new Size(45, 20);

            this.buttonReadSensorTime.Location = new Point(10, 80);
            this.buttonReadSensorTime.Name = "buttonReadSensorTime";
            this.buttonReadSensorTime.Size = new Size(140, 23);
            this.buttonReadSensorTime.Text = "Read sensor time";
            this.buttonReadSensorTime.Click += new System.EventHandler(this.buttonReadSensorTime_Click);

            this.buttonSetDateTime.Location = new Point(160, 80);
            this.buttonSetDateTime.Name = "buttonSetDateTime";
            this.buttonSetDateTime.Size = new Size(140, 23);
            this.buttonSetDateTime.Text = "Set sensor time";
            this.buttonSetDateTime.Click += new System.EventHandler(this.buttonSetDateTime_Click);

            this.buttonReadPCTime.Location = new Point(10, 108);
            this.buttonReadPCTime.Name = "buttonReadPCTime";
            this.buttonReadPCTime.Size = new Size(140, 23);
            this.buttonReadPCTime.Text = "Read PC time";
            this.buttonReadPCTime.Click += new System.EventHandler(this.buttonReadPCTime_Click);

            this.buttonSetPCTime.Location = new Point(160, 108);
            this.buttonSetPCTime.Name = "buttonSetPCTime";
            this.buttonSetPCTime.Size = new Size(140, 23);
            this.buttonSetPCTime.Text = "Set PC time to sensor";
            this.buttonSetPCTime.Click += new System.EventHandler(this.buttonSetPCTime_Click);
            // tabReceivedData
            this.tabReceivedData.Controls.AddRange(new Control[] {
            this.chkReceive,
            this.chkShowCommands,
            this.buttonClear,
            this.label80,
            this.txtCustomCommandSerial,
            this.btnSendCustomCommandSerial,
            this.lboxReceivedData});
            this.tabReceivedData.Location = new Point(4, 22);
            this.tabReceivedData.Name = "tabReceivedData";
            this.tabReceivedData.Size = new Size(992, 584);
            this.tabReceivedData.Text = "Received data";

            this.chkReceive.AutoSize = true;
            this.chkReceive.Checked = true;
            this.chkReceive.Location = new Point(8, 8);
            this.chkReceive.Name = "chkReceive";
            this.chkReceive.Text = "Received data";

            this.chkShowCommands.AutoSize = true;
            this.chkShowCommands.Location = new Point(130, 8);
            this.chkShowCommands.Name = "chkShowCommands";
            this.chkShowCommands.Text = "Show commands";

            this.buttonClear.Location = new Point(260, 4);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Text = "Clear";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);

            this.label80.AutoSize = true;
            this.label80.Location = new Point(360, 9);
            this.label80.Name = "label80";
            this.label80.Text = "Command:";

            this.txtCustomCommandSerial.Location = new Point(430, 5);
            this.txtCustomCommandSerial.Name = "txtCustomCommandSerial";
            this.txtCustomCommandSerial.Size = new Size(300, 20);

            this.btnSendCustomCommandSerial.Location = new Point(740, 4);
            this.btnSendCustomCommandSerial.Name = "btnSendCustomCommandSerial";
            this.btnSendCustomCommandSerial.Text = "Send";
            this.btnSendCustomCommandSerial.Click += new System.EventHandler(this.btnSendCustomCommandSerial_Click);

            this.lboxReceivedData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lboxReceivedData.IntegralHeight = false;
            this.lboxReceivedData.Location = new Point(6, 34);
            this.lboxReceivedData.Name = "lboxReceivedData";
            this.lboxReceivedData.Size = new Size(978, 540);

            this.tmrUpdate.Enabled = true;
            this.tmrUpdate.Interval = 100;
            this.tmrUpdate.Tick += new System.EventHandler(this.tmrUpdate_Tick);

            this.bgwGetParams.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwGetParams_DoWork);
            // MainForm
            this.ClientSize = new Size(1000, 720);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "MiteVex";
            this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.spedtSamplingRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort1And2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericManualVelocity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRemoteHeaveFilterLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTimeShift)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spedtHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spedtMinute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spedtSecond)).EndInit();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabMonitor.ResumeLayout(false);
            this.tabMonitor.PerformLayout();
            this.flowValues.ResumeLayout(false);
            this.flowValues.PerformLayout();
            this.tabProtocol.ResumeLayout(false);
            this.tabProtocol.PerformLayout();
            this.groupProtocol.ResumeLayout(false);
            this.groupProtocol.PerformLayout();
            this.groupOutputRate.ResumeLayout(false);
            this.groupOutputRate.PerformLayout();
            this.groupBoxBitrateAndParity.ResumeLayout(false);
            this.groupBoxBitrateAndParity.PerformLayout();
            this.tabEthernet.ResumeLayout(false);
            this.tabEthernet.PerformLayout();
            this.groupIMUAddress.ResumeLayout(false);
            this.groupIMUAddress.PerformLayout();
            this.groupLocalPort.ResumeLayout(false);
            this.groupLocalPort.PerformLayout();
            this.groupEthernetProtocol.ResumeLayout(false);
            this.groupEthernetProtocol.PerformLayout();
            this.groupTargetIP.ResumeLayout(false);
            this.groupTargetIP.PerformLayout();
            this.groupUdpData.ResumeLayout(false);
            this.groupUdpData.PerformLayout();
            this.groupTCP.ResumeLayout(false);
            this.groupTCP.PerformLayout();
            this.groupOutputRates.ResumeLayout(false);
            this.groupOutputRates.PerformLayout();
            this.groupEncoder.ResumeLayout(false);
            this.groupEncoder.PerformLayout();
            this.groupRPYRates.ResumeLayout(false);
            this.groupRPYRates.PerformLayout();
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            this.groupOffsets.ResumeLayout(false);
            this.groupOffsets.PerformLayout();
            this.groupInversions.ResumeLayout(false);
            this.groupInversions.PerformLayout();
            this.groupKalman.ResumeLayout(false);
            this.groupKalman.PerformLayout();
            this.groupMounting.ResumeLayout(false);
            this.groupMounting.PerformLayout();
            this.groupCoordSys.ResumeLayout(false);
            this.groupCoordSys.PerformLayout();
            this.panelSurgeSwayHeave.ResumeLayout(false);
            this.panelSurgeSwayHeave.PerformLayout();
            this.tabAiding.ResumeLayout(false);
            this.tabAiding.PerformLayout();
            this.groupVelocityAid.ResumeLayout(false);
            this.groupVelocityAid.PerformLayout();
            this.groupHeadingAid.ResumeLayout(false);
            this.groupHeadingAid.PerformLayout();
            this.groupInputBitrates.ResumeLayout(false);
            this.groupInputBitrates.PerformLayout();
            this.tabMagnetometer.ResumeLayout(false);
            this.tabMagnetometer.PerformLayout();
            this.tabRemoteHeave.ResumeLayout(false);
            this.tabRemoteHeave.PerformLayout();
            this.groupRemoteHeave.ResumeLayout(false);
            this.groupRemoteHeave.PerformLayout();
            this.groupCG.ResumeLayout(false);
            this.groupCG.PerformLayout();
            this.gbRemoteHeaveFilter.ResumeLayout(false);
            this.gbRemoteHeaveFilter.PerformLayout();
            this.groupShifting.ResumeLayout(false);
            this.groupShifting.PerformLayout();
            this.tabCrane.ResumeLayout(false);
            this.tabCrane.PerformLayout();
            this.groupNodes.ResumeLayout(false);
            this.groupNodes.PerformLayout();
            this.groupVerifyCrane.ResumeLayout(false);
            this.groupVerifyCrane.PerformLayout();
            this.groupCraneHeave.ResumeLayout(false);
            this.groupCraneHeave.PerformLayout();
            this.panelCrane.ResumeLayout(false);
            this.panelCrane.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArm1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArm2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArm3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArm4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbArm5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHook)).EndInit();
            this.tabTime.ResumeLayout(false);
            this.tabTime.PerformLayout();
            this.groupDateTime.ResumeLayout(false);
            this.groupDateTime.PerformLayout();
            this.tabReceivedData.ResumeLayout(false);
            this.tabReceivedData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal MenuStrip menuStrip;
        internal ToolStripMenuItem miMenu;
        internal ToolStripMenuItem comportConfigurationToolStripMenuItem;
        internal ToolStripMenuItem miLocateSensor;
        internal ToolStripSeparator toolStripSeparator1;
        internal ToolStripMenuItem toolStripMenuItemExportSettings;
        internal ToolStripMenuItem toolStripMenuItemImportSettings;
        internal ToolStripMenuItem toolStripFactoryDefaults;
        internal ToolStripSeparator toolStripSeparator2;
        internal ToolStripMenuItem miMenuExit;
        internal ToolStripMenuItem miHelp;
        internal ToolStripMenuItem miHelpAbout;
        internal StatusStrip statusStrip;
        internal ToolStripStatusLabel statusLabel;
        internal ToolStripStatusLabel tslblStatusAppVersion;
        internal Panel pnlTop;
        internal Button btnSelectSensor;
        internal Button buttonSearch;
        internal Button btnGetSensorSettings;
        internal CheckBox chkSkipReadingSensorData;
        internal Label label1;
        internal Label lblIMUType;
        internal Label label2;
        internal Label lblHardwareVersion;
        internal Label label3;
        internal Label lblProtocol;
        internal Label label4;
        internal Label lblRemoteHeaveValue;
        internal TabControl tabControl;
        internal TabPage tabMonitor;
        internal FlowLayoutPanel flowValues;
        internal ElriTra.Modules.mmsModule.Controls.Value valueRoll;
        internal ElriTra.Modules.mmsModule.Controls.Value valuePitch;
        internal ElriTra.Modules.mmsModule.Controls.Value valueHeave;
        internal ElriTra.Modules.mmsModule.Controls.Value valueSurge;
        internal ElriTra.Modules.mmsModule.Controls.Value valueSway;
        internal ElriTra.Modules.mmsModule.Controls.Value valueRollVelocity;
        internal ElriTra.Modules.mmsModule.Controls.Value valuePitchVelocity;
        internal ElriTra.Modules.mmsModule.Controls.Value valueHeaveVelocity;
        internal ElriTra.Modules.mmsModule.Controls.Value valueYaw;
        internal ElriTra.Modules.mmsModule.Controls.Value valueYawVelocity;
        internal ElriTra.Modules.mmsModule.Controls.Value valueSurgeVelocity;
        internal ElriTra.Modules.mmsModule.Controls.Value valueSwayVelocity;
        internal ElriTra.Modules.mmsModule.Controls.Value valueAccX;
        internal ElriTra.Modules.mmsModule.Controls.Value valueAccY;
        internal ElriTra.Modules.mmsModule.Controls.Value valueAccZ;
        internal Label label5;
        internal ComboBox comboData1;
        internal LimitControl limitControl1;
        internal Label label6;
        internal ComboBox comboLength;
        internal ElriTra.Modules.Basic.Controls.MSChart chart1;
        internal Label label7;
        internal ComboBox comboData2;
        internal LimitControl limitControl2;
        internal ElriTra.Modules.Basic.Controls.MSChart chart2;
        internal Label label8;
        internal ComboBox comboData3;
        internal LimitControl limitControl3;
        internal ElriTra.Modules.Basic.Controls.MSChart chart3;
        internal TabPage tabProtocol;
        internal GroupBox groupProtocol;
        internal Label label9;
        internal ComboBox comboProtocols;
        internal Button buttonSet;
        internal Label label10;
        internal ComboBox comboProtocols3;
        internal Label label11;
        internal Label lblCurrentProtocol3;
        internal GroupBox groupOutputRate;
        internal Label label12;
        internal NumericUpDown spedtSamplingRate;
        internal Button buttonSetSamplingRate;
        internal GroupBox groupBoxBitrateAndParity;
        internal Label label13;
        internal ComboBox cbBitrate;
        internal Label label14;
        internal ComboBox comboParity;
        internal Button buttonSetBitrateAndParity;
        internal TabPage tabEthernet;
        internal GroupBox groupIMUAddress;
        internal RadioButton rbIMUIPAddressIsStatic;
        internal RadioButton rbIMUIPAddressIsDynamic;
        internal Label label15;
        internal TextBox txtIMUIPAddressSection1;
        internal TextBox txtIMUIPAddressSection2;
        internal TextBox txtIMUIPAddressSection3;
        internal TextBox txtIMUIPAddressSection4;
        internal Label label16;
        internal TextBox txtIMUPort;
        internal Button btnSaveIMUIPAddressAndPort;
        internal GroupBox groupLocalPort;
        internal Label label17;
        internal TextBox txtLocalPortReceiving;
        internal Button btnSaveLocalPorts;
        internal GroupBox groupEthernetProtocol;
        internal ComboBox ddlEthernetProtocol;
        internal Button btnSaveEthernetProtocol;
        internal Label label18;
        internal Label lblCurrentEthernetProtocol;
        internal GroupBox groupTargetIP;
        internal Label label19;
        internal TextBox txtTargetIPSection1;
        internal TextBox txtTargetIPSection2;
        internal TextBox txtTargetIPSection3;
        internal TextBox txtTargetIPSection4;
        internal Button btnSaveTargetIPAddress;
        internal Label label20;
        internal TextBox txtTargetIP2Section1;
        internal TextBox txtTargetIP2Section2;
        internal TextBox txtTargetIP2Section3;
        internal TextBox txtTargetIP2Section4;
        internal Button btnSaveTargetIPAddress2;
        internal GroupBox groupUdpData;
        internal CheckBox chkReceiveUDPData;
        internal CheckBox chkShowEthernetCommands;
        internal Label label21;
        internal TextBox txtCustomData;
        internal Button btnSendCustomData;
        internal GroupBox groupTCP;
        internal CheckBox chkSlaveIP1Enabled;
        internal TextBox txtSlaveIP1Section1;
        internal TextBox txtSlaveIP1Section2;
        internal TextBox txtSlaveIP1Section3;
        internal TextBox txtSlaveIP1Section4;
        internal Label label22;
        internal TextBox txtSlavePort1;
        internal CheckBox chkSlaveIP2Enabled;
        internal TextBox txtSlaveIP2Section1;
        internal TextBox txtSlaveIP2Section2;
        internal TextBox txtSlaveIP2Section3;
        internal TextBox txtSlaveIP2Section4;
        internal Label label23;
        internal TextBox txtSlavePort2;
        internal CheckBox chkSlaveIP3Enabled;
        internal TextBox txtSlaveIP3Section1;
        internal TextBox txtSlaveIP3Section2;
        internal TextBox txtSlaveIP3Section3;
        internal TextBox txtSlaveIP3Section4;
        internal Label label24;
        internal TextBox txtSlavePort3;
        internal CheckBox chkSlaveIP4Enabled;
        internal TextBox txtSlaveIP4Section1;
        internal TextBox txtSlaveIP4Section2;
        internal TextBox txtSlaveIP4Section3;
        internal TextBox txtSlaveIP4Section4;
        internal Label label25;
        internal TextBox txtSlavePort4;
        internal Label label26;
        internal TextBox txtSlaveId;
        internal Label label27;
        internal TextBox txtFunctionCode;
        internal Label label28;
        internal TextBox txtRegisterAddress;
        internal Button btnSaveTCPSettings;
        internal GroupBox groupOutputRates;
        internal Label label29;
        internal NumericUpDown nudPort1And2;
        internal Label label30;
        internal ComboBox cmbPort3OutputRate;
        internal Label label31;
        internal ComboBox cmbEthernetOutputRate;
        internal GroupBox groupEncoder;
        internal Label label32;
        internal TextBox txtEncoderUDPInputPort;
        internal Button btnEnableEncoderUDPInput;
        internal GroupBox groupRPYRates;
        internal ComboBox cbRPYRates;
        internal Button btnSetRollPitchYawRates;
        internal TabPage tabSettings;
        internal GroupBox groupOffsets;
        internal Label label33;
        internal TextBox textRollOffset;
        internal Button buttonSetRollOffset;
        internal Label label34;
        internal TextBox textPitchOffset;
        internal Button buttonSetPitchOffset;
        internal Label label35;
        internal TextBox edtYawOffset;
        internal Button buttonSetYawOffset;
        internal Button btnSetPhysicalMountingOffsets;
        internal Button buttonSetZeroPosition;
        internal Button buttonClearZeroPosition;
        internal GroupBox groupInversions;
        internal CheckBox checkInvertRoll;
        internal CheckBox checkInvertPitch;
        internal CheckBox checkInvertYaw;
        internal CheckBox checkInvertSurgeAccX;
        internal CheckBox chkInvertSwayAccY;
        internal CheckBox checkInvertHeaveAccZ;
        internal CheckBox checkFilterVibrations;
        internal GroupBox groupKalman;
        internal Label label36;
        internal TextBox textAngleFilter1;
        internal Button buttonSetAngleFilter1;
        internal Label label37;
        internal TextBox textAngleFilter2;
        internal Button buttonSetAngleFilter2;
        internal Button btnSetKalmanFilter;
        internal Button buttonDefault;
        internal GroupBox groupMounting;
        internal RadioButton rbtnIMUtopToTheBow;
        internal RadioButton rbtnIMUtopToTheStarboard;
        internal RadioButton rbtnIMUtopToTheStern;
        internal RadioButton rbtnIMUtopToThePort;
        internal Button buttonSetMountingOrientation;
        internal GroupBox groupCoordSys;
        internal RadioButton radioIMUEarthWithoutG;
        internal RadioButton radioIMUEarthWithG;
        internal RadioButton radioIMUWithG;
        internal Panel panelSurgeSwayHeave;
        internal RadioButton rbSurgeSwayHeaveInEarthCoords;
        internal RadioButton rbSurgeSwayHeaveInIMUCoords;
        internal Button buttonSetCoordSys;
        internal TabPage tabAiding;
        internal GroupBox groupVelocityAid;
        internal CheckBox checkNoAids;
        internal CheckBox checkGPSAid;
        internal CheckBox checkManualAid;
        internal Label label38;
        internal NumericUpDown numericManualVelocity;
        internal Button buttonSetGps;
        internal Label label39;
        internal Label labelAidingValue;
        internal Label label40;
        internal Label labelAidingInstrumentValue;
        internal Label label41;
        internal Label labelLastReadingValue;
        internal Label label42;
        internal Label labelAgeValue;
        internal Button buttonGPSVerify;
        internal GroupBox groupHeadingAid;
        internal CheckBox checkAcceptGPS;
        internal Label label43;
        internal Label labelAidingInstrumentValue2;
        internal Label label44;
        internal Label labelLastReadingValue2;
        internal Label label45;
        internal Label labelAgeValue2;
        internal Button buttonHGVerify;
        internal GroupBox groupInputBitrates;
        internal Label label46;
        internal ComboBox comboGPS1;
        internal Button buttonSetGPSInput1;
        internal Label label47;
        internal ComboBox comboGPS2;
        internal Button buttonSetGPSInput2;
        internal Button btnSetGpsInput;
        internal TabPage tabMagnetometer;
        internal Label label48;
        internal TabPage tabRemoteHeave;
        internal CheckBox checkApplicationType;
        internal CheckBox checkAllowRemoteHeave;
        internal GroupBox groupRemoteHeave;
        internal Label label49;
        internal Label label50;
        internal Label label51;
        internal TextBox numericHeaveX;
        internal TextBox textRemoteHeaveX;
        internal Button buttonSetHeaveX;
        internal Label label52;
        internal TextBox numericHeaveY;
        internal TextBox textRemoteHeaveY;
        internal Button buttonSetHeaveY;
        internal Label label53;
        internal TextBox numericHeaveZ;
        internal TextBox textRemoteHeaveZ;
        internal Button buttonSetHeaveZ;
        internal Button buttonHeaveSet;
        internal Button btnSetHeaveXYZ;
        internal Button buttonHeaveClear;
        internal GroupBox groupCG;
        internal Label label54;
        internal TextBox textCGX;
        internal Button buttonSetCGX;
        internal Label label55;
        internal TextBox textCGY;
        internal Button buttonSetCGY;
        internal Label label56;
        internal TextBox textCGZ;
        internal Button buttonSetCGZ;
        internal Button buttonGravitySet;
        internal Button buttonGravityClear;
        internal GroupBox gbRemoteHeaveFilter;
        internal CheckBox chkEnableRemoteHeaveFilter;
        internal Label label57;
        internal NumericUpDown nudRemoteHeaveFilterLength;
        internal GroupBox groupShifting;
        internal Label label58;
        internal NumericUpDown numericTimeShift;
        internal Button buttonSetTimeShift;
        internal TabPage tabCrane;
        internal CheckBox checkCraneMount;
        internal Label label59;
        internal ComboBox textCraneType;
        internal Label label60;
        internal ComboBox textAngleUnit;
        internal Label label61;
        internal ComboBox comboCraneProtocol;
        internal GroupBox groupNodes;
        internal Label label62;
        internal Label label63;
        internal Label label64;
        internal Label label65;
        internal Label label66;
        internal Label label67;
        internal TextBox textOffset1;
        internal TextBox textDistance1;
        internal CheckBox checkTelescopic1;
        internal CheckBox checkCounterClockWise1;
        internal Button buttonOFCSet1;
        internal Label label68;
        internal TextBox textOffset2;
        internal TextBox textDistance2;
        internal CheckBox checkTelescopic2;
        internal CheckBox checkCounterClockWise2;
        internal Button buttonOFCSet2;
        internal Label label69;
        internal TextBox textOffset3;
        internal TextBox textDistance3;
        internal CheckBox checkTelescopic3;
        internal CheckBox checkCounterClockWise3;
        internal Button buttonOFCSet3;
        internal Label label70;
        internal TextBox textOffset4;
        internal TextBox textDistance4;
        internal CheckBox checkTelescopic4;
        internal CheckBox checkCounterClockWise4;
        internal Button buttonOFCSet4;
        internal Label label71;
        internal TextBox textOffset5;
        internal TextBox textDistance5;
        internal CheckBox checkTelescopic5;
        internal CheckBox checkCounterClockWise5;
        internal Button buttonOFCSet5;
        internal Button btnSetCraneData;
        internal GroupBox groupVerifyCrane;
        internal Button buttonVerifyCrane;
        internal Label label72;
        internal Label labelAidingInstrumentValue3;
        internal Label label73;
        internal Label labelLastReadingValue3;
        internal Label label74;
        internal Label labelAgeValue3;
        internal GroupBox groupCraneHeave;
        internal Label label75;
        internal TextBox numericHeaveXex;
        internal Label label76;
        internal TextBox numericHeaveYex;
        internal Label label77;
        internal TextBox numericHeaveZex;
        internal Button buttonSetHeaveAll;
        internal Button button1;
        internal Panel panelCrane;
        internal PictureBox pbBase;
        internal PictureBox pbArm1;
        internal PictureBox pbArm2;
        internal PictureBox pbArm3;
        internal PictureBox pbArm4;
        internal PictureBox pbArm5;
        internal PictureBox pbHook;
        internal TabPage tabTime;
        internal GroupBox groupDateTime;
        internal Label label78;
        internal NumericUpDown numericYear;
        internal NumericUpDown numericMonth;
        internal NumericUpDown numericDay;
        internal Label label79;
        internal NumericUpDown spedtHour;
        internal NumericUpDown spedtMinute;
        internal NumericUpDown spedtSecond;
        internal Button buttonReadSensorTime;
        internal Button buttonSetDateTime;
        internal Button buttonReadPCTime;
        internal Button buttonSetPCTime;
        internal TabPage tabReceivedData;
        internal CheckBox chkReceive;
        internal CheckBox chkShowCommands;
        internal Button buttonClear;
        internal Label label80;
        internal TextBox txtCustomCommandSerial;
        internal Button btnSendCustomCommandSerial;
        internal MiteVex.AppCode.FastListBox lboxReceivedData;
        internal MiteVex.AppCode.FastListBox lboxEthernetData;
        internal Timer tmrUpdate;
        internal System.ComponentModel.BackgroundWorker bgwGetParams;
    }
}
