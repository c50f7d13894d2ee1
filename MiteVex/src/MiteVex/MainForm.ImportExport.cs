/*
 * Moves IMU configuration between XML files and the connected device. Export asks the device for
 * its current settings, pumps window messages until the status label is cleared, then copies the
 * control values into an IMUConfigurationSettings object and writes it with XmlSerializer. Import
 * reads that object back, writes each value into its matching control and then calls that
 * control's own set handler, so the device is configured one group at a time, with
 * Application.DoEvents between groups. The import ends by reading the sensor settings back into
 * the form. Both menu handlers return early while UDP communication is active, and two further
 * handlers send free text over UDP or serial.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MiteVex.AppCode;

namespace MiteVex
{
	public partial class MainForm : Form
	{

        /// <summary>
        /// Applies an exported file to the device by driving the form's own set handlers. Each
        /// handler reads its input from a control, so every control must be filled before its
        /// handler is called. Parse failures, such as an empty numeric field, throw and end the
        /// import part way through; the import menu handler catches and reports them.
        /// </summary>
        public void ApplySettingsFromFileToDevice(string path)
		{
			// This empty object is passed as the sender to some set handlers; other handlers get
			// null.
			IMUConfigurationSettings settings = new IMUConfigurationSettings();
			IMUConfigurationSettings fileSettings=BuildSettingsObjectFromConfigFile(path);
			
			// Text is set first because buttonSetRollOffset_Click takes its value from
			// textRollOffset, not from its arguments.
			textRollOffset.Text = fileSettings.Roll;
			buttonSetRollOffset_Click(null, null);
			// Lets the form process pending messages, including device replies, before the next
			// group of commands is sent.
			Application.DoEvents();
			
			textPitchOffset.Text = fileSettings.Pitch;
			buttonSetPitchOffset_Click(null, null);
			Application.DoEvents();
			
			edtYawOffset.Text = fileSettings.ZAxis;
			buttonSetYawOffset_Click(settings, null);
			Application.DoEvents();
			
			checkInvertRoll.Checked = fileSettings.InvertRoll;
			checkInvertPitch.Checked = fileSettings.InvertPitch;
			checkInvertYaw.Checked = fileSettings.InvertYaw;
			
			checkInvertSurgeAccX.Checked = fileSettings.InvertSurgeAccX;
			chkInvertSwayAccY.Checked = fileSettings.InvertSwayAccY;
			checkInvertHeaveAccZ.Checked = fileSettings.InvertHeave;
			
			// Code "1" has no radio button, so it is sent straight to the device. Codes 2 to 5
			// select one of the four radio buttons, and the mounting handler then sends that
			// choice.
			if (fileSettings.MountingOrientation == "1")
				this.SendCommand(Command.CMD_SET_MOUNTING,"1");
			else
			{
				rbtnIMUtopToTheBow.Checked = (fileSettings.MountingOrientation == "4");
				rbtnIMUtopToTheStarboard.Checked = (fileSettings.MountingOrientation == "5");
				rbtnIMUtopToTheStern.Checked = (fileSettings.MountingOrientation == "2");
				rbtnIMUtopToThePort.Checked = (fileSettings.MountingOrientation == "3");

				buttonSetMountingOrientation_Click(null, null);
			}
			Application.DoEvents();
			
			// Codes 1, 3 and 2 select one radio button each. Any other code sets all three to
			// unchecked before buttonSetCoordSys_Click reads them.
			radioIMUEarthWithoutG.Checked = (fileSettings.IMUOutputCoordinateSystem == "1");
			radioIMUEarthWithG.Checked = (fileSettings.IMUOutputCoordinateSystem == "3");
			radioIMUWithG.Checked = (fileSettings.IMUOutputCoordinateSystem == "2");
			// Only the earth flag is stored in the file, so the IMU-coordinates button is set to
			// its negation.
			rbSurgeSwayHeaveInEarthCoords.Checked = fileSettings.SurgeSwayHeaveInEarthCoordinates;
			rbSurgeSwayHeaveInIMUCoords.Checked = !fileSettings.SurgeSwayHeaveInEarthCoordinates;
			
			buttonSetCoordSys_Click(null, null);
			Application.DoEvents();
			
			// Decimal.Parse uses the current culture and throws on an empty or non-numeric rate. A
			// value outside the control's range makes the Value setter throw.
			spedtSamplingRate.Value = Decimal.Parse(fileSettings.OutputRate);
			buttonSetSamplingRate_Click(settings,null);
			Application.DoEvents();
			
			textAngleFilter1.Text = fileSettings.KalmanFilter1;
			textAngleFilter2.Text = fileSettings.KalmanFilter2;
			
			buttonSetAngleFilter1_Click(null, null);
			buttonSetAngleFilter2_Click(null, null);
			Application.DoEvents();
			
			cbBitrate.Text = fileSettings.IMUBitrate;
			// Parity is stored as the combo's item index. For example, "2" selects the third
			// entry, and an index past the list throws.
			comboParity.SelectedIndex = int.Parse(fileSettings.IMUParity);
			
			buttonSetBitrateAndParity_Click(settings, null);
			Application.DoEvents();
			
			checkFilterVibrations.Checked = fileSettings.FilterVibrationsFromOutputReadings;
			
			numericTimeShift.Value = decimal.Parse(fileSettings.TimeShift);
			buttonSetTimeShift_Click(null, null);
			Application.DoEvents();
			
			// Export writes an empty string when no protocol was selected, and the device is then
			// left as it is.
			if (! string.IsNullOrEmpty(fileSettings.OutputProtocol))
            {
				ChangeProtocol(int.Parse(fileSettings.OutputProtocol));
			}

            // The second protocol goes only to devices whose _imu value is above 3.2, with ",2"
            // added. For example, "5" is sent as "5,2". Export writes "-1" when no second protocol
            // was selected.
            if (_imu > 3.2)
            {
                if (!string.IsNullOrEmpty(fileSettings.OutputProtocol2))
                {
                    SendCommand(Command.CMD_SET_PROTOCOL, fileSettings.OutputProtocol2+",2");
                }
            }
			Application.DoEvents();
			
			comboGPS1.Text = fileSettings.SerialPortsBitrateInput1;
			comboGPS2.Text = fileSettings.SerialPortsBitrateInput2;
			buttonSetGPSInput1_Click(null, null);
			buttonSetGPSInput2_Click(null, null);
			Application.DoEvents();
			
			checkAcceptGPS.Checked = fileSettings.UseGPSHeadingInput;


			// This flag selects which remote heave path runs below. When it is false, the X/Y/Z
			// values go through the single-axis heave handlers. When it is true, the same values
			// go into the "ex" controls together with the five crane offset groups.
			checkApplicationType.Checked = fileSettings.RemoteHeaveForCraneOperationEnabled;
			Application.DoEvents();
			
			if (! fileSettings.RemoteHeaveForCraneOperationEnabled)
			{
				// Tag is set to 1 before Checked is assigned and, unlike checkCraneMount below, it
				// is not cleared here.
				checkAllowRemoteHeave.Tag = 1;
				checkAllowRemoteHeave.Checked = fileSettings.FilterRemoteHeaveForRelativeZeroPositionRemoteHeave;
				
				numericHeaveX.Text = fileSettings.RemoteHeaveX;
				buttonSetHeaveX_Click(null, null);
				Application.DoEvents();
				
				numericHeaveY.Text = fileSettings.RemoteHeaveY;
				buttonSetHeaveY_Click(null, null);
				Application.DoEvents();
				
				numericHeaveZ.Text = fileSettings.RemoteHeaveZ;
				buttonSetHeaveZ_Click(null, null);
			}
			Application.DoEvents();
			
			// The centre of gravity is sent for both application types, between the two heave
			// branches.
			textCGX.Text = fileSettings.CenterOfGravityX;
			buttonSetCGX_Click(null, null);
			Application.DoEvents();
			
			textCGY.Text = fileSettings.CenterOfGravityY;
			buttonSetCGY_Click(null, null);
			Application.DoEvents();
			
			textCGZ.Text = fileSettings.CenterOfGravityZ;
			buttonSetCGZ_Click(null, null);
			Application.DoEvents();
			
			if (fileSettings.RemoteHeaveForCraneOperationEnabled)
			{
				// In crane mode the three remote heave values from the file fill the "ex" controls
				// and are sent together by button1_Click.
				numericHeaveXex.Text = fileSettings.RemoteHeaveX;
				numericHeaveYex.Text = fileSettings.RemoteHeaveY;
				numericHeaveZex.Text = fileSettings.RemoteHeaveZ;
				
				button1_Click(null, null);
				Application.DoEvents();
				
				// Each of the five crane groups sends an angle offset, a distance, a
				// counter-clockwise flag and a telescopic flag through its own OFC set handler.
				textOffset1.Text = fileSettings.AngleOffset1;
				textDistance1.Text = fileSettings.Distance1;
				checkCounterClockWise1.Checked = fileSettings.Rotation1;
				checkTelescopic1.Checked = fileSettings.Telescopic1;
				buttonOFCSet1_Click(null, null);
				Application.DoEvents();
				
				textOffset2.Text = fileSettings.AngleOffset2;
				textDistance2.Text = fileSettings.Distance2;
				checkCounterClockWise2.Checked = fileSettings.Rotation2;
				checkTelescopic2.Checked = fileSettings.Telescopic2;
				buttonOFCSet2_Click(null, null);
				Application.DoEvents();
				
				textOffset3.Text = fileSettings.AngleOffset3;
				textDistance3.Text = fileSettings.Distance3;
				checkCounterClockWise3.Checked = fileSettings.Rotation3;
				checkTelescopic3.Checked = fileSettings.Telescopic3;
				buttonOFCSet3_Click(null, null);
				Application.DoEvents();
				
				textOffset4.Text = fileSettings.AngleOffset4;
				textDistance4.Text = fileSettings.Distance4;
				checkCounterClockWise4.Checked = fileSettings.Rotation4;
				checkTelescopic4.Checked = fileSettings.Telescopic4;
				buttonOFCSet4_Click(null, null);
				Application.DoEvents();
				
				textOffset5.Text = fileSettings.AngleOffset5;
				textDistance5.Text = fileSettings.Distance5;
				checkCounterClockWise5.Checked = fileSettings.Rotation5;
				checkTelescopic5.Checked = fileSettings.Telescopic5;
				buttonOFCSet5_Click(null, null);
			}
			Application.DoEvents();
			
			// Tag is 1 only while Checked is assigned and is null again afterwards, so any handler
			// that checks Tag sees the import-driven change as marked.
			checkCraneMount.Tag=1;
			checkCraneMount.Checked = fileSettings.IMUIsMountedOnTheCraneBase;
			checkCraneMount.Tag = null;
			
			// The angle unit is stored as the combo index, like parity.
			textAngleUnit.SelectedIndex = int.Parse(fileSettings.AngleUnit);
			
			chkReceive.Checked = fileSettings.ReceivedData;
			chkShowCommands.Checked = fileSettings.ShowSetupCommands;

            // The Ethernet block runs only on hardware that supports Ethernet and only when the
            // file holds an IMU address. Export writes an empty address when its first section was
            // blank, and such a file skips every setting below up to the encoder block, including
            // target IPs and TCP targets.
            if (UDPHelper.EthernetSupported(_hwid) && !string.IsNullOrEmpty(fileSettings.IMUIpAddress))
            {
                if (fileSettings.EthernetImuPort != string.Empty)
                {
                    txtIMUPort.Text = fileSettings.EthernetImuPort;
                }

                if (fileSettings.IsIMUIPAddressStatic)
                {
                    rbIMUIPAddressIsStatic.Checked = true;
                    var ipSections = fileSettings.IMUIpAddress.Split('.');

                    txtIMUIPAddressSection1.Text = ipSections[0];
                    txtIMUIPAddressSection2.Text = ipSections[1];
                    txtIMUIPAddressSection3.Text = ipSections[2];
                    txtIMUIPAddressSection4.Text = ipSections[3];
                }
                else
                {
                    rbIMUIPAddressIsDynamic.Checked = true;
                }

                // The address and the IMU port are saved by one handler after both have been
                // filled.
                btnSaveIMUIPAddressAndPort_Click(settings, null); 

                if (fileSettings.EthernetConfigurationSoftwarePort != string.Empty)
                {
                    txtLocalPortReceiving.Text = fileSettings.EthernetConfigurationSoftwarePort;
                    btnSaveLocalPorts_Click(settings, null);
                }

                // The file holds the protocol as its integer value, which is mapped back to its
                // display name to select the dropdown item.
                ddlEthernetProtocol.SelectedItem = EthernetProtocolsManager.GetEthernetProtocolName(int.Parse(fileSettings.EthernetProtocol));
                btnSaveEthernetProtocol_Click(settings, null);

                if (fileSettings.EthernetTargetIpAddress != string.Empty)
                {
                    var ipSections = fileSettings.EthernetTargetIpAddress.Split('.');

                    txtTargetIPSection1.Text = ipSections[0];
                    txtTargetIPSection2.Text = ipSections[1];
                    txtTargetIPSection3.Text = ipSections[2];
                    txtTargetIPSection4.Text = ipSections[3];

                    btnSaveTargetIPAddress_Click(settings, null);
                }

                // An empty second target clears its four boxes and sends "0,0,0,0" to the device,
                // then waits for the slow reply.
                if (fileSettings.EthernetTargetIpAddress2 != string.Empty)
                {
                    var ipSections = fileSettings.EthernetTargetIpAddress2.Split('.');

                    txtTargetIP2Section1.Text = ipSections[0];
                    txtTargetIP2Section2.Text = ipSections[1];
                    txtTargetIP2Section3.Text = ipSections[2];
                    txtTargetIP2Section4.Text = ipSections[3];

                    btnSaveTargetIPAddress2_Click(settings, null);
                }
                else
                {
                    txtTargetIP2Section1.Text = txtTargetIP2Section2.Text = txtTargetIP2Section3.Text = txtTargetIP2Section4.Text = string.Empty;
                    SendCommand(Command.CMD_SET_TARGET_IPADDRESS2, "0,0,0,0");
                    WaitForAnswerSlow();
                }

                chkReceiveUDPData.Checked = fileSettings.EthernetReceivedData;
                chkShowEthernetCommands.Checked = fileSettings.EthernetShowCommands;

                chkSlaveIP1Enabled.Checked = fileSettings.TCPTarget1.IsEnabled;
                // TCP target addresses are stored comma-separated, not dotted, matching the format
                // export builds. Fewer than four comma-separated parts throw.
                var sections = fileSettings.TCPTarget1.IP.Split(',');
                txtSlaveIP1Section1.Text = sections[0];
                txtSlaveIP1Section2.Text = sections[1];
                txtSlaveIP1Section3.Text = sections[2];
                txtSlaveIP1Section4.Text = sections[3];
                txtSlavePort1.Text = fileSettings.TCPTarget1.Port;

                chkSlaveIP2Enabled.Checked = fileSettings.TCPTarget2.IsEnabled;
                sections = fileSettings.TCPTarget2.IP.Split(',');
                txtSlaveIP2Section1.Text = sections[0];
                txtSlaveIP2Section2.Text = sections[1];
                txtSlaveIP2Section3.Text = sections[2];
                txtSlaveIP2Section4.Text = sections[3];
                txtSlavePort2.Text = fileSettings.TCPTarget2.Port;

                chkSlaveIP3Enabled.Checked = fileSettings.TCPTarget3.IsEnabled;
                sections = fileSettings.TCPTarget3.IP.Split(',');
                txtSlaveIP3Section1.Text = sections[0];
                txtSlaveIP3Section2.Text = sections[1];
                txtSlaveIP3Section3.Text = sections[2];
                txtSlaveIP3Section4.Text = sections[3];
                txtSlavePort3.Text = fileSettings.TCPTarget3.Port;

                chkSlaveIP4Enabled.Checked = fileSettings.TCPTarget4.IsEnabled;
                sections = fileSettings.TCPTarget4.IP.Split(',');
                txtSlaveIP4Section1.Text = sections[0];
                txtSlaveIP4Section2.Text = sections[1];
                txtSlaveIP4Section3.Text = sections[2];
                txtSlaveIP4Section4.Text = sections[3];
                txtSlavePort4.Text = fileSettings.TCPTarget4.Port;
                //slave id, register address and function code
                txtSlaveId.Text = fileSettings.TargetID;
                txtRegisterAddress.Text = fileSettings.RegisterAddress;
                txtFunctionCode.Text = fileSettings.FunctionCode;

                // One handler saves all four TCP targets and the three fields above.
                btnSaveTCPSettings_Click(null, null);
                
                // The advanced values are stored on frmTCPAdvSettings and also sent to the device
                // as one comma-joined command. int.Parse throws if any of them is empty.
                frmTCPAdvSettings.ARPTimeout = int.Parse(fileSettings.ARPTimeout);
                frmTCPAdvSettings.ARPFrequency = int.Parse(fileSettings.ARPFrequency);
                frmTCPAdvSettings.TCPHandshakeTimeout = int.Parse(fileSettings.TCPHandshakeTimeout);

                //ARP Timeout,ARP Frequency,TCP Handshake Timeout
                SendCommand(Command.CMD_SET_TCP_ADVANCED_SETTINGS, fileSettings.ARPTimeout + "," + fileSettings.ARPFrequency + "," + fileSettings.TCPHandshakeTimeout);
                WaitForAnswerSlow();
            }

			// Encoder UDP input: an empty port sends a disable command with "-1", otherwise the
			// port is applied through the enable handler. The slow wait follows in both cases.
			if (UDPEncoderInputAvailable())
			{
			    if (string.IsNullOrEmpty(fileSettings.EncoderUDPInputPort))
                {
			        SendCommand(Command.CMD_DISABLE_ENCODER_UDP_INPUT, "-1");
			    }
                else
                {
			        txtEncoderUDPInputPort.Text = fileSettings.EncoderUDPInputPort;
			        btnEnableEncoderUDPInput_Click(null, null);
			    }
                WaitForAnswerSlow(); 
			    Application.DoEvents();
            }

			// Each per-port update interval is sent only if the file has a value for it. Devices
			// without this feature ignore all three values.
			if (MultiOutputRateAvailable())
			{
			    if (!string.IsNullOrEmpty(fileSettings.OutputRatePort1_2))
                {
			        // The port 1/2 value passes through the numeric control, so what is sent is
			        // the control's decimal formatted back to text. A value outside the control's
			        // range throws here.
			        nudPort1And2.Value = decimal.Parse(fileSettings.OutputRatePort1_2);
                    SendCommand(Command.CMD_SET_UPDATE_INTERVAL_PORT_1_2, nudPort1And2.Value.ToString());
                    WaitForAnswerSlow();
			    }

                if (!string.IsNullOrEmpty(fileSettings.OutputRatePort3))
                {
			        SendCommand(Command.CMD_SET_UPDATE_INTERVAL_PORT_3, fileSettings.OutputRatePort3);
                    WaitForAnswerSlow();
			    }

                if (!string.IsNullOrEmpty(fileSettings.OutputRateEthernet))
                {
			        SendCommand(Command.CMD_SET_UPDATE_INTERVAL_ETHERNET, fileSettings.OutputRateEthernet);
                    WaitForAnswerSlow();
			    }
			}
            // The filter value is sent as exported, in the "length,flag" form built by
            // BuildSettingsObjectFromApplicationControls.
            if (RemoteHeaveFilterAvailable() && !string.IsNullOrEmpty(fileSettings.RemoteHeaveFilter))
            {
                SendCommand(Command.CMD_SET_REMOTE_HEAVE_FILTER, fileSettings.RemoteHeaveFilter);
                WaitForAnswerFast();
            }

            if (RollPitchYawRateAvailable())
            {
                // RPYRates is an integer index and goes straight to SelectedIndex. The thread then
                // sleeps for five seconds after the handler sends it.
                cbRPYRates.SelectedIndex = fileSettings.RPYRates;
                btnSetRollPitchYawRates_Click(null,null);
                System.Threading.Thread.Sleep(5000);
            }

			// After a one-second pause the sensor settings are read back, so the form shows what
			// the device now holds.
			System.Threading.Thread.Sleep(1000);
			
			buttonGetSensorSettings_Click(null, null);
		}
		
		/// <summary>
		/// StreamWriter creates or overwrites the file at path. Serialization and IO exceptions
		/// reach the export handler, which reports them.
		/// </summary>
		private void SaveSettingsToConfigFile(string path)
		{
			var settings = BuildSettingsObjectFromApplicationControls();
			var serializer = new System.Xml.Serialization.XmlSerializer(typeof(IMUConfigurationSettings));
			
			using (var writer = new StreamWriter(path))
				serializer.Serialize(writer, settings);
		}
		
		/// <summary>
		/// Opens the file read-only while still allowing other readers. The XML must match the
		/// IMUConfigurationSettings shape, and malformed content makes Deserialize throw.
		/// </summary>
		private IMUConfigurationSettings BuildSettingsObjectFromConfigFile(string path)
		{
			var serializer = new System.Xml.Serialization.XmlSerializer(typeof(IMUConfigurationSettings));
			
			using (var reader = new FileStream(path, FileMode.Open,FileAccess.Read,FileShare.Read))
			{
				return (IMUConfigurationSettings) serializer.Deserialize(reader);
			}
		}
		
		/// <summary>
		/// Builds the export object from the current control values, field for field in the form
		/// import reads them back.
		/// </summary>
		private IMUConfigurationSettings BuildSettingsObjectFromApplicationControls()
		{
			IMUConfigurationSettings settings=new IMUConfigurationSettings();
			
			settings.Roll = textRollOffset.Text;
			settings.Pitch = textPitchOffset.Text;
			settings.ZAxis = edtYawOffset.Text;
			
			settings.InvertRoll = checkInvertRoll.Checked;
			settings.InvertPitch = checkInvertPitch.Checked;
			settings.InvertYaw = checkInvertYaw.Checked;
			
			settings.InvertSurgeAccX = checkInvertSurgeAccX.Checked;
			settings.InvertSwayAccY = chkInvertSwayAccY.Checked;
			settings.InvertHeave = checkInvertHeaveAccZ.Checked;
			
			// Starts at "1" and lets each checked orientation button override it. If more than one
			// were checked, the last test (port, "3") would win.
			settings.MountingOrientation = "1";
			
			if (rbtnIMUtopToTheBow.Checked)
				settings.MountingOrientation="4";
			if (rbtnIMUtopToTheStarboard.Checked)
				settings.MountingOrientation="5";
			if (rbtnIMUtopToTheStern.Checked)
				settings.MountingOrientation="2";
			if (rbtnIMUtopToThePort.Checked)
				settings.MountingOrientation="3";
			
			// Unlike mounting, there is no default here, so the property is not assigned when none
			// of the three buttons is checked.
			if (radioIMUEarthWithoutG.Checked)
				settings.IMUOutputCoordinateSystem = "1";
			if (radioIMUEarthWithG.Checked)
				settings.IMUOutputCoordinateSystem = "3";
			if (radioIMUWithG.Checked)
				settings.IMUOutputCoordinateSystem = "2";
			
			settings.SurgeSwayHeaveInEarthCoordinates = rbSurgeSwayHeaveInEarthCoords.Checked;
			
			settings.OutputRate = spedtSamplingRate.Value.ToString();
			
			settings.KalmanFilter1 = textAngleFilter1.Text;
			settings.KalmanFilter2 = textAngleFilter2.Text;
			
			settings.IMUBitrate = cbBitrate.Text;
			settings.IMUParity = comboParity.SelectedIndex.ToString();
			
			settings.FilterVibrationsFromOutputReadings = checkFilterVibrations.Checked;
			
			settings.TimeShift = numericTimeShift.Value.ToString();
			
			// An unselected first protocol is saved as empty, and import then skips it. An
			// unselected second protocol is saved as "-1".
			settings.OutputProtocol = currentProtocol!=null? currentProtocol.Index.ToString() : string.Empty;
            settings.OutputProtocol2 = currentProtocol3 != null ? currentProtocol3.Index.ToString() : "-1";
            settings.SerialPortsBitrateInput1 = comboGPS1.Text;
			settings.SerialPortsBitrateInput2 = comboGPS2.Text;
			
			settings.UseGPSHeadingInput = checkAcceptGPS.Checked;
			
			settings.RemoteHeaveForCraneOperationEnabled = checkApplicationType.Checked;
			settings.FilterRemoteHeaveForRelativeZeroPositionRemoteHeave = checkAllowRemoteHeave.Checked;
			
			// Remote heave is always taken from the non-"ex" controls, even though import fills
			// the "ex" controls in crane mode.
			settings.RemoteHeaveX = numericHeaveX.Text;
			settings.RemoteHeaveY = numericHeaveY.Text;
			settings.RemoteHeaveZ = numericHeaveZ.Text;
			
			settings.CenterOfGravityX = textCGX.Text;
			settings.CenterOfGravityY = textCGY.Text;
			settings.CenterOfGravityZ = textCGZ.Text;
			
			// Parity and angle unit are saved as combo indices, so import depends on the same item
			// order.
			settings.AngleUnit = textAngleUnit.SelectedIndex.ToString();
			
			settings.IMUIsMountedOnTheCraneBase = checkCraneMount.Checked;
			
			settings.AngleOffset1 = textOffset1.Text;
			settings.Distance1 = textDistance1.Text;
			settings.Rotation1 = checkCounterClockWise1.Checked;
			settings.Telescopic1 = checkTelescopic1.Checked;
			
			settings.AngleOffset2 = textOffset2.Text;
			settings.Distance2 = textDistance2.Text;
			settings.Rotation2 = checkCounterClockWise2.Checked;
			settings.Telescopic2 = checkTelescopic2.Checked;
			
			settings.AngleOffset3 = textOffset3.Text;
			settings.Distance3 = textDistance3.Text;
			settings.Rotation3 = checkCounterClockWise3.Checked;
			settings.Telescopic3 = checkTelescopic3.Checked;
			
			settings.AngleOffset4 = textOffset4.Text;
			settings.Distance4 = textDistance4.Text;
			settings.Rotation4 = checkCounterClockWise4.Checked;
			settings.Telescopic4 = checkTelescopic4.Checked;
			
			settings.AngleOffset5 = textOffset5.Text;
			settings.Distance5 = textDistance5.Text;
			settings.Rotation5 = checkCounterClockWise5.Checked;
			settings.Telescopic5 = checkTelescopic5.Checked;
			
			settings.ReceivedData = chkReceive.Checked;
			settings.ShowSetupCommands = chkShowCommands.Checked;

            // On hardware without Ethernet support none of the Ethernet or TCP properties are
            // assigned.
            if (UDPHelper.EthernetSupported(_hwid))
            {
                // An address is saved only when its first section is not blank, and each part is
                // joined with dots. A blank first section gives an empty string, which makes
                // import skip the whole Ethernet block.
                if (txtIMUIPAddressSection1.Text.Trim().Length > 0)
                {
                    settings.IMUIpAddress = txtIMUIPAddressSection1.Text + "." +
                                            txtIMUIPAddressSection2.Text + "." +
                                            txtIMUIPAddressSection3.Text + "." +
                                            txtIMUIPAddressSection4.Text;
                }
                else
                {
                    settings.IMUIpAddress = string.Empty;
                }
                settings.IsIMUIPAddressStatic = rbIMUIPAddressIsStatic.Checked;
                settings.EthernetImuPort = txtIMUPort.Text;

                settings.EthernetConfigurationSoftwarePort = txtLocalPortReceiving.Text;
                // The protocol comes from the label showing the current protocol, not from the
                // dropdown, and is stored as its integer value.
                settings.EthernetProtocol = ((int)EthernetProtocolsManager.GetEthernetProtocol(lblCurrentEthernetProtocol.Text)).ToString();
                
                if (txtTargetIPSection1.Text.Trim().Length > 0)
                {
                    settings.EthernetTargetIpAddress = txtTargetIPSection1.Text + "." +
                                                    txtTargetIPSection2.Text + "." +
                                                    txtTargetIPSection3.Text + "." +
                                                    txtTargetIPSection4.Text;
                }
                else
                {
                    settings.EthernetTargetIpAddress = string.Empty;
                }

                if (txtTargetIP2Section1.Text.Trim().Length > 0)
                {
                    settings.EthernetTargetIpAddress2 = txtTargetIP2Section1.Text + "." +
                                                        txtTargetIP2Section2.Text + "." +
                                                        txtTargetIP2Section3.Text + "." +
                                                        txtTargetIP2Section4.Text;
                }
                else
                {
                    settings.EthernetTargetIpAddress2 = string.Empty;
                }

                settings.EthernetReceivedData = chkReceiveUDPData.Checked;
                settings.EthernetShowCommands = chkShowEthernetCommands.Checked;

                // Each TCP target joins its four sections with commas, the form import splits on.
                // Four blank sections give ",,,".
                settings.TCPTarget1 = new TCPTarget
                {
                    IsEnabled = chkSlaveIP1Enabled.Checked,
                    IP = txtSlaveIP1Section1.Text
                        + "," + txtSlaveIP1Section2.Text
                        + "," + txtSlaveIP1Section3.Text
                        + "," + txtSlaveIP1Section4.Text,
                    Port = txtSlavePort1.Text
                };

                settings.TCPTarget2 = new TCPTarget
                {
                    IsEnabled = chkSlaveIP2Enabled.Checked,
                    IP = txtSlaveIP2Section1.Text
                        + "," + txtSlaveIP2Section2.Text
                        + "," + txtSlaveIP2Section3.Text
                        + "," + txtSlaveIP2Section4.Text,
                    Port = txtSlavePort2.Text
                };

                settings.TCPTarget3 = new TCPTarget
                {
                    IsEnabled = chkSlaveIP3Enabled.Checked,
                    IP = txtSlaveIP3Section1.Text
                        + "," + txtSlaveIP3Section2.Text
                        + "," + txtSlaveIP3Section3.Text
                        + "," + txtSlaveIP3Section4.Text,
                    Port = txtSlavePort3.Text
                };

                settings.TCPTarget4 = new TCPTarget
                {
                    IsEnabled = chkSlaveIP4Enabled.Checked,
                    IP = txtSlaveIP4Section1.Text
                        + "," + txtSlaveIP4Section2.Text
                        + "," + txtSlaveIP4Section3.Text
                        + "," + txtSlaveIP4Section4.Text,
                    Port = txtSlavePort4.Text
                };

                //slave id, register address and function code
                settings.TargetID = txtSlaveId.Text;
                settings.RegisterAddress = txtRegisterAddress.Text;
                settings.FunctionCode = txtFunctionCode.Text;

                settings.ARPTimeout = frmTCPAdvSettings.ARPTimeout.ToString();
                settings.ARPFrequency = frmTCPAdvSettings.ARPFrequency.ToString();
                settings.TCPHandshakeTimeout = frmTCPAdvSettings.TCPHandshakeTimeout.ToString();
            }

            // The features below have their own hardware checks, as import has.
            if (RollPitchYawRateAvailable())
            {
                // Each of the following features has its own hardware check, and a property is
                // left unassigned when its feature is absent.
                settings.RPYRates = cbRPYRates.SelectedIndex;
            }

            if (UDPEncoderInputAvailable())
            {
                settings.EncoderUDPInputPort = txtEncoderUDPInputPort.Text;
            }

            if (MultiOutputRateAvailable())
            {
                settings.OutputRatePort1_2 = nudPort1And2.Value.ToString();
                // Combo items are trimmed because their text may be padded. The trimmed text is
                // sent to the device unchanged on import.
                settings.OutputRatePort3 = cmbPort3OutputRate.SelectedItem.ToString().Trim();
                settings.OutputRateEthernet = cmbEthernetOutputRate.SelectedItem.ToString().Trim();
            }
            if (RemoteHeaveFilterAvailable())
            {
                // Joins the filter length with an enabled flag. For example, a length of 20 with
                // the box checked gives "20,1".
                settings.RemoteHeaveFilter = nudRemoteHeaveFilterLength.Value + "," + (chkEnableRemoteHeaveFilter.Checked ? "1" : "0");
            }

			return settings;
		}

		/// <summary>
		/// Export works only over serial. After the file is chosen, a full read of the device
		/// refreshes the controls, so the file reflects the device rather than edits that were
		/// never sent.
		/// </summary>
		void toolStripMenuItemExportSettings_Click(object sender, EventArgs e)
		{	
			if (Config.UdpCommunicationActive)
			{
				MessageBox.Show("Export settings is only available when serial communication is active.", "Export settings...", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			using (var dialog = new SaveFileDialog())
			{
				dialog.Filter = "Xml files (*.xml)|*.xml";
				dialog.DefaultExt = "xml";

				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				
				MessageBox.Show("Before exporting the settings a Read Configuration operation will take place.", "Export settings", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				statusLabel.Text = "Reading IMU configuration in progress";
				
				buttonGetSensorSettings_Click(null, null);
				
				Application.DoEvents();
				
				// This waits for the read operation to clear the status label, pumping messages so
				// replies can be processed. The loop keeps going for as long as the text is not
				// empty.
				while (statusLabel.Text != String.Empty)
					Application.DoEvents();
				
				try
				{
					SaveSettingsToConfigFile(dialog.FileName);
					MessageBox.Show("Export settings completed successfully.", "Export settings", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch(Exception ex)
				{
					MessageBox.Show("Error occured while trying to export settings: " + ex.Message, "Export settings", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		/// <summary>
		/// Import works only over serial. While it runs, the tabs are disabled, a wait cursor is
		/// shown and _importingSettingsOperationInProgress is true.
		/// </summary>
		void toolStripMenuItemImportSettings_Click(object sender, EventArgs e)
		{	
			if (Config.UdpCommunicationActive)
			{
				MessageBox.Show("Import settings is only available when serial communication is active.", "Import settings...", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			using (var dialog = new OpenFileDialog())
			{
				dialog.Filter = "Xml files (*.xml)|*.xml";

				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				
				MessageBox.Show("Import settings operation will now start. Please wait until it completes.", "Import settings", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				
				_importingSettingsOperationInProgress = true;
				try
				{
					statusLabel.Text = "Importing configuration settings...";
					tabControl.Enabled = false;
					this.Cursor = Cursors.WaitCursor;
						
					ApplySettingsFromFileToDevice(dialog.FileName);

					this.Cursor = Cursors.Default;
					MessageBox.Show("Import settings operation completed.", "Import settings", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (Exception ex)
				{	
					this.Cursor = Cursors.Default;
					MessageBox.Show("Error occured while importing settings: " + ex.Message, "Import settings", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				// These resets run after both success and a caught failure, so the form is usable
				// again and the flag is cleared.
				tabControl.Enabled = true;
				statusLabel.Text = string.Empty;
				
				_importingSettingsOperationInProgress = false;
			}
		}

        /// <summary>
        /// Sends the trimmed text over UDP followed by CRLF and "0000". It does nothing when no UDP
        /// communicator exists.
        /// </summary>
        void btnSendCustomData_Click(object sender, EventArgs e)
        {
            if (_udpCommunicator==null)
                return;

            var data = txtCustomData.Text.Trim() + "\r\n" + "0000";
            _udpCommunicator.SendData(data);

            if (chkShowEthernetCommands.Checked)
            {
                EchoEthernetCommand(data);    
            }
        }

        /// <summary>
        /// Writes the trimmed text plus CRLF to the serial port. dataReceived is reset before the
        /// write, so only data arriving after this command sets it again.
        /// </summary>
        void btnSendCustomCommandSerial_Click(object sender, EventArgs e)
        {
			if (ComPortIsNotAlive())
				return;
			
            string command = txtCustomCommandSerial.Text.Trim() + "\r\n";
			
			dataReceived=false;
			
			comPort.Write(command);
			
			if (chkShowCommands.Checked)
				EchoCmd(command);
        }
	}
}
