/*
 * Handles serial communication with the sensor and shows sensor state in the main window. Crane
 * node data from the device fills the per-node text and check boxes and the visualization values,
 * and edited node values are parsed and sent back through SetCraneData. The serial port is
 * created, reconfigured, reopened and disposed here. Received bytes go from comPort_DataReceived
 * to comPort_Safe, and a gap of more than 8 seconds between packets starts the background settings
 * read. Checkbox handlers send a set command, wait for the answer, then send a get on a new
 * thread, and UI updates from other threads go through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using MiteVex.AppCode;
using System.Globalization;

namespace MiteVex
{
    /// <summary>
    /// The Main GUI class
    /// </summary>
    public partial class MainForm : Form
    {
#region COMCODE

#region Communicator

		/// <summary>
		/// Applies crane data received for one node (1 to 5) to that node's controls and to the
		/// visualization; any other node number is ignored. The counter-clockwise check box is derived
		/// from the vector components and is never read from a separate flag.
		/// </summary>
		protected void GotCraneData( int node, double axisX, double axisY, double axisZ, double offset, double distX, double distY, double distZ, int mode )
		{
			// These four locals are bound per node; the default case returns before any control is
			// touched, so they are never null below.
			TextBox textNodeOffset = null;
		    TextBox textNodeDistance = null;
		    CheckBox counterClockwise = null;
		    CheckBox telescopic = null;

			switch ( node )
			{
				case 1:
					textNodeOffset = textOffset1;
				    textNodeDistance = textDistance1;
				    counterClockwise = checkCounterClockWise1;	// CounterClockWise for Crane
				    telescopic = checkTelescopic1;
					break;
				case 2:
					textNodeOffset = textOffset2;
				    textNodeDistance = textDistance2;
					counterClockwise = checkCounterClockWise2;	// CounterClockWise for Crane
				    telescopic = checkTelescopic2;
					break;
				case 3:
					textNodeOffset = textOffset3;
				    textNodeDistance = textDistance3;
					counterClockwise = checkCounterClockWise3;	// CounterClockWise for Crane
				    telescopic = checkTelescopic3;
					break;
				case 4:
					textNodeOffset = textOffset4;
				    textNodeDistance = textDistance4;
					counterClockwise = checkCounterClockWise4;	// CounterClockWise for Crane
				    telescopic = checkTelescopic4;
					break;
				case 5:
					textNodeOffset = textOffset5;
				    textNodeDistance = textDistance5;
					counterClockwise = checkCounterClockWise5;	// CounterClockWise for Crane
				    telescopic = checkTelescopic5;
					break;
				default:
					return;
			}


			// Only mode 1 means telescopic; any other value, including 0 or 2, is treated as not
			// telescopic.
			bool isTelescopic = ( mode == 1 );

            // Node 1 of a rotating crane reads axisZ. When not telescopic it is counter-clockwise
            // only at axisZ == -1; when telescopic only at axisZ == 1.
            if (_craneType == CraneType.Rotating && node == 1)
            {
                if (!isTelescopic)
                {
                    counterClockwise.Checked = axisZ == -1;
                }
                else
                {
                    counterClockwise.Checked = axisZ == 1;
                }
            }
            else
            {
                // All other nodes use axisY when not telescopic and axisZ when telescopic. Either
                // way, -1 means counter-clockwise.
                if (!isTelescopic)
                {
                    counterClockwise.Checked = axisY == -1;
                }
                else
                {
                    counterClockwise.Checked = axisZ == -1;
                }
            }

			// A node counts as configured unless both its Z distance and its offset are zero. The
			// bounds check keeps a node beyond craneNodeConfigured's length from throwing.
			if ( node >= 1 && node - 1 < craneNodeConfigured.Length )
				craneNodeConfigured[ node - 1 ] = ! ( distZ == 0 && offset == 0 );

			// Both values are formatted with two decimals using provider, and the same provider
			// parses them back below, so the round trip stays consistent whatever the culture.
			textNodeDistance.Text = distZ.ToString( "0.00", provider );
			textNodeOffset.Text = offset.ToString( "0.00", provider );
            telescopic.Checked = isTelescopic;

			// Called only after the distance, offset and telescopic controls hold the new values.
			UpdateRemoteHeave();

		    // Nodes outside 1 to 5 have already returned, so exactly one case matches here.
		    switch (node)
		    {
                case 1:
		            // The visualization gets the rounded text value, not the raw distZ: for
		            // example, 3.14159 becomes "3.14" and then 3.14.
		            CraneVisualizationValues.Length1 = double.Parse(textNodeDistance.Text, provider);
		            CraneVisualizationValues.Offset1 = double.Parse(textNodeOffset.Text, provider);
		            CraneVisualizationValues.IsTelescopic1 = isTelescopic;
                    CraneVisualizationValues.IsCounterClockwise1 = counterClockwise.Checked;
		            break;
                case 2:
		            CraneVisualizationValues.Length2 = double.Parse(textNodeDistance.Text, provider);
		            CraneVisualizationValues.Offset2 = double.Parse(textNodeOffset.Text, provider);
		            CraneVisualizationValues.IsTelescopic2 = isTelescopic;
                    CraneVisualizationValues.IsCounterClockwise2 = counterClockwise.Checked;
		            break;
                case 3:
		            CraneVisualizationValues.Length3 = double.Parse(textNodeDistance.Text, provider);
		            CraneVisualizationValues.Offset3 = double.Parse(textNodeOffset.Text, provider);
		            CraneVisualizationValues.IsTelescopic3 = isTelescopic;
                    CraneVisualizationValues.IsCounterClockwise3 = counterClockwise.Checked;
		            break;
                case 4:
		            CraneVisualizationValues.Length4 = double.Parse(textNodeDistance.Text, provider);
		            CraneVisualizationValues.Offset4 = double.Parse(textNodeOffset.Text, provider);
		            CraneVisualizationValues.IsTelescopic4 = isTelescopic;
                    CraneVisualizationValues.IsCounterClockwise4 = counterClockwise.Checked;
		            break;
                case 5:
		            CraneVisualizationValues.Length5 = double.Parse(textNodeDistance.Text, provider);
		            CraneVisualizationValues.Offset5 = double.Parse(textNodeOffset.Text, provider);
		            CraneVisualizationValues.IsTelescopic5 = isTelescopic;
                    CraneVisualizationValues.IsCounterClockwise5 = counterClockwise.Checked;
		            break;
		    }
		}

		/// <summary>
		/// Sends the enum's integer value as text and then blocks in WaitForAnswerSlow before
		/// returning.
		/// </summary>
		protected void SetApplicationType( ApplicationType type )
		{
			SendCommand( Command.CMD_SET_APT, ( ( int ) type ).ToString( "0" ) );

			WaitForAnswerSlow();
		}

		/// <summary>
		/// Unboxing a null SelectedItem to AngleType throws, so UpdateCraneType and
		/// UpdateCraneAngleUnit call this only when both combo boxes have a selection.
		/// </summary>
		protected void SetCrane()
		{
			AngleType angleUnit = ( AngleType ) textAngleUnit.SelectedItem;

			// The device is sent Degrees whenever the user picked Hex.
			if ( angleUnit == AngleType.Hex )
				angleUnit = AngleType.Degrees;

			// The payload is "<mount>,<unit>", where mount is -1 if checkCraneMount is checked and
			// 1 otherwise, for example "-1,1" if Degrees has the value 1.
			SendCommand( Command.CMD_SET_CRT, ( checkCraneMount.Checked ? -1 : 1 ).ToString( "0" ) + "," + ( ( int ) angleUnit ).ToString( "0" ) );

			// A fixed 100 ms pause replaces waiting for an answer.
			Thread.Sleep( 100 );
		}
		
		protected void UpdateGPSStatus( bool status )
		{
			if ( this.InvokeRequired )
				Invoke( ( Action< bool > ) UpdateGPSStatus, status );
		}

		/// <summary>
		/// Formatting and setting the text run on the UI thread through Invoke, with three
		/// decimals, while a LockedControl is held; any exception, such as Invoke on a form without
		/// a handle, is swallowed so the calling thread keeps going.
		/// </summary>
		protected void UpdateRemoteHeaveX( double value )
		{
			try { Invoke((MethodInvoker) delegate { using (new LockedControl(textRemoteHeaveX)) textRemoteHeaveX.Text = value.ToString("0.000", provider); });}catch{}
		}

		/// <summary>
		/// Same pattern as UpdateRemoteHeaveX, for the Y text box.
		/// </summary>
		protected void UpdateRemoteHeaveY( double value )
		{
			try { Invoke((MethodInvoker) delegate { using (new LockedControl(textRemoteHeaveY)) textRemoteHeaveY.Text = value.ToString("0.000", provider); });}catch{}
		}

		/// <summary>
		/// Same pattern as UpdateRemoteHeaveX, for the Z text box.
		/// </summary>
		protected void UpdateRemoteHeaveZ( double value )
		{
			try { Invoke((MethodInvoker) delegate { using (new LockedControl(textRemoteHeaveZ)) textRemoteHeaveZ.Text = value.ToString("0.000", provider); });}catch{}
		}

		/// <summary>
		/// Same Invoke-and-swallow pattern as the remote heave updates, for the CG text boxes.
		/// </summary>
		protected void UpdateCGX( double value )
        {
			try { Invoke((MethodInvoker) delegate { using (new LockedControl(textCGX)) textCGX.Text = value.ToString("0.000", provider); });}catch{}
        }

		protected void UpdateCGY( double value )
        {
			try { Invoke((MethodInvoker) delegate { using (new LockedControl(textCGY)) textCGY.Text = value.ToString("0.000", provider); });}catch{}
        }

		protected void UpdateCGZ( double value )
        {
			try { Invoke((MethodInvoker) delegate { using (new LockedControl(textCGZ)) textCGZ.Text = value.ToString("0.000", provider); });}catch{}
        }

        /// <summary>
        /// Sent with three decimals using provider; no answer is waited for.
        /// </summary>
        protected void SetManualVelocity(double value)
        {
            SendCommand(Command.CMD_SET_VELOCITY, value.ToString("0.000", provider));
		}
		
		/// <summary>
		/// The mode is sent as a plain integer string.
		/// </summary>
		protected void SetVelocityMode(int mode)
		{
            SendCommand(Command.CMD_SET_VELMODE, mode.ToString("0"));
		}

		protected void UpdateAiding()
		{
			// Off the UI thread, the method re-invokes itself there and returns.
			if ( this.InvokeRequired )
			{
				try
				{
					Invoke((MethodInvoker) UpdateAiding );
					return;
				}
				catch
				{
				}
			}

			labelAidingValue.Text = _external.GetAidingInfo();

			// Labels are refreshed only when the aiding source reports changes.
			if ( _external.HasChanges )
			{
				var externalData = _external.GetData();

				// The data is copied into a list so it can be sorted with ExternalDataAgeComparer.
				List< ExternalData > sortedData = new List< ExternalData >();

				foreach ( var item in externalData )
					sortedData.Add( item );

				sortedData.Sort( new ExternalData.ExternalDataAgeComparer() );

				// Later items overwrite the labels, so for each kind the heading or velocity item
				// that sorts last is the one shown.
				foreach ( var item in sortedData )
				{
					if ( item.IsHeading )
					{
						// In these formats "s", "°" and "m/s" are literal text: 2.34 s gives "2.3
						// s", and a heading of 123.6 gives "124 °".
						labelAgeValue2.Text = item.Age.TotalSeconds.ToString( "0.0 s" );
						labelAidingInstrumentValue2.Text = item.Type.ToString();
						labelLastReadingValue2.Text = item.Value.ToString( "0 °" );
					}
					else if ( item.IsVelocity )
					{
						labelAgeValue.Text = item.Age.TotalSeconds.ToString( "0.0 s" );
						labelAidingInstrumentValue.Text = item.Type.ToString();
						labelLastReadingValue.Text = item.Value.ToString( "0.0 m/s" );
					}
				}
			}
		}

        /// <summary>
        /// Does nothing unless Program.AllowHardwareSpecifications is set. Off the UI thread it
        /// re-invokes itself only while the handle exists and the form is not being disposed.
        /// </summary>
        protected void UpdateHardwareSpecification()
		{
			if ( Program.AllowHardwareSpecifications )
			{
				if ( this.InvokeRequired )
				{
					if ( IsHandleCreated && !IsDisposed && !Disposing )
						Invoke( (MethodInvoker) UpdateHardwareSpecification );
				}
				else
				{
					// The six optional tabs are removed first and then re-added according to
					// hardware and firmware, so a repeated call rebuilds the set instead of adding
					// duplicates.
					tabControl.TabPages.Remove( tabRemoteHeave );
					tabControl.TabPages.Remove( tabAiding );
					tabControl.TabPages.Remove( tabTime );
					tabControl.TabPages.Remove( tabCrane );
					tabControl.TabPages.Remove( tabEthernet );
					tabControl.TabPages.Remove( tabMagnetometer );

                    // The last two digits of the four-digit id: 1072 gives "1072", then "72", then
                    // 72; 215 gives "0215", then 15.
                    int suffix = int.Parse(_hwid.ToString("0000").Substring(2, 2));

					// Only two-digit suffixes are shown as "d.d", so 72 becomes "7.2"; a suffix
					// such as 5 leaves the label unchanged.
					if ( suffix.ToString().Length == 2 )
						lblHardwareVersion.Text = suffix.ToString().Substring( 0, 1 ) + "." + suffix.ToString().Substring( 1, 1 );

					// The Aiding tab needs firmware 2.14 or newer with a suffix of 72 to 99, or an
					// id from 211 to 250. It goes before tabReceivedData if that tab is present,
					// otherwise at the end.
					if ( ( _imu >= 2.14 && suffix >= 72 && suffix <= 99 ) || ( _hwid >= 211 && _hwid <= 250 ) )
					{
						//Aiding
                        int tabIndex = tabControl.TabPages.Contains(tabReceivedData) ? tabControl.TabPages.IndexOf(tabReceivedData) : tabControl.TabPages.Count;
                        tabControl.TabPages.Insert(tabIndex, tabAiding);
					}

					// Inserted at tabReceivedData's current index, so when both tabs are added the
					// order is Aiding, RemoteHeave, ReceivedData.
					if ( _imu >= 2.13 )
					{
                        int tabIndex = tabControl.TabPages.Contains(tabReceivedData) ? tabControl.TabPages.IndexOf(tabReceivedData) : tabControl.TabPages.Count;
                        tabControl.TabPages.Insert(tabIndex, tabRemoteHeave);
					}

					groupShifting.Enabled = _imu >= 2.24;

					int index;

					// When tabReceivedData is present, the Time tab goes before whatever page is
					// last; otherwise it is appended.
					if ( _imu >= 2.82 && MiteVex.AppCode.ProtocolManager.RTCAvailable( _hwid ) )
					{
						index = tabControl.TabPages.Contains( tabReceivedData ) ? tabControl.TabPages.Count - 1 : tabControl.TabPages.Count;
						tabControl.TabPages.Insert( index, tabTime );
					}

					if ( MiteVex.AppCode.UDPHelper.EthernetSupported( _hwid ) )
					{
						// IndexOf returns -1 when tabProtocol is absent, which makes the index 0.
						index = tabControl.TabPages.IndexOf( tabProtocol ) + 1;
						tabControl.TabPages.Insert( index, tabEthernet );
					}

					if ( MagnetoSupported( _hwid ) && _imu >= 3.18 )
					{
						// Placed right after tabAiding, which is present only if the Aiding
						// condition above held.
						index = tabControl.TabPages.IndexOf( tabAiding ) + 1;
						tabControl.TabPages.Insert( index, tabMagnetometer );
					}

					// The crane tab follows the remote heave tab and appears only when
					// checkApplicationType is checked.
					if ( checkApplicationType.Checked )
					{
						index = tabControl.TabPages.IndexOf( tabRemoteHeave ) + 1;
						tabControl.TabPages.Insert( index, tabCrane );
					}
					gbRemoteHeaveFilter.Enabled = RemoteHeaveFilterAvailable();
				}
			}
		}
#endregion // Communicator

		/// <summary>
		/// Radians pass through unchanged, and degrees are multiplied by π/180 (180 gives π); any
		/// other unit, such as Hex, throws.
		/// </summary>
		protected double ConvertToRadians( double value )
		{
			if ( Angle == AngleType.Radians )
				return value;
			else if ( Angle == AngleType.Degrees )
				return value * ( Math.PI / 180 );
			else
				throw new NotImplementedException();
		}

		/// <summary>
		/// Every unit other than Radians, Hex included, is treated as degrees here: π/2 gives 90.
		/// </summary>
		protected double ConvertToLocal( double radians )
		{
			if ( Angle == AngleType.Radians )
				return radians;
			else
				return radians * ( 180 / Math.PI );
		}

		/// <summary>
		/// Converts only between radians and degrees; equal types return the value unchanged, and
		/// any other pair throws.
		/// </summary>
		protected double ConvertToUser( double value, AngleType newType, AngleType oldType )
		{
			if ( oldType != newType )
			{
				if ( oldType == AngleType.Radians && newType ==  AngleType.Degrees )
					return value * ( 180 / Math.PI );
				else if ( oldType == AngleType.Degrees && newType == AngleType.Radians )
					return value * ( Math.PI / 180 );
				else
					throw new NotImplementedException();
			}
			else
				return value;
		}

		protected sealed override void OnHandleCreated(EventArgs e)
		{
			// Both checks skip the configuration while the form is hosted in the designer.
			if ( DesignMode )
				return;

			if ( LicenseManager.UsageMode == LicenseUsageMode.Designtime )
				return;

			chart1.Text = Config.Value1Name;
			chart2.Text = Config.Value2Name;
			chart3.Text = Config.Value3Name;

			// Load the settings;
			Config.Validate();

			// Limit controls and chart ranges read the Max and Min values only after
			// Config.Validate has run.
			limitControl1.SetValues( Config.Value1Max, Config.Value1Min );
			limitControl2.SetValues( Config.Value2Max, Config.Value2Min );
			limitControl3.SetValues( Config.Value3Max, Config.Value3Min );

			chart1.SetRange( false, Config.Value1Max, Config.Value1Min );
			chart2.SetRange( false, Config.Value2Max, Config.Value2Min );
			chart3.SetRange( false, Config.Value3Max, Config.Value3Min );

			// The base call raises HandleCreated after the charts are configured.
			base.OnHandleCreated( e );
		}

		protected sealed override void OnShown( EventArgs e )
		{
			base.OnShown( e );
		}

		protected override void OnClosed( EventArgs e )
		{
			// Stores the chart length selection; it is written to disk by Config.Save in
			// MainForm_FormClosed.
			Config.ChartLength = comboLength.SelectedIndex;

			base.OnClosed( e );
		}
#endregion

#region UI-Controls

		/// <summary>
		/// Sends crane settings only when both the crane type and the angle unit have a selection.
		/// </summary>
		protected void UpdateCraneType()
		{
			if ( textCraneType.SelectedItem != null && textAngleUnit.SelectedItem != null )
				SetCrane();
		}

		protected void UpdateCraneAngleUnit()
		{
			if ( textCraneType.SelectedItem != null && textAngleUnit.SelectedItem != null )
				SetCrane();
		}

		/// <summary>
		/// Sends nodes 1 through 5 in order; a node whose text fails to parse is skipped, and the
		/// others are still sent.
		/// </summary>
		private void CraneSetAllOFC()
		{
			CraneSetOFC1();
			CraneSetOFC2();
			CraneSetOFC3();
			CraneSetOFC4();
			CraneSetOFC5();
		}

		private void CraneSetOFC1()
		{
			double offset = 0;
			double distance = 0;

			// Colours are reset first so that an earlier error highlight clears once the input is
			// valid again.
			textOffset1.BackColor = SystemColors.Window;
			textDistance1.BackColor = SystemColors.Window;

			ushort hexOffset;

			bool valid = true;

			// In Hex mode the offset is read as a hexadecimal ushort ("1F" gives 31). If that
			// fails, it falls back to a decimal parse using provider.
			if ( _angle == AngleType.Hex && ushort.TryParse( textOffset1.Text, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out hexOffset ) )
				offset = hexOffset;
			else if ( !double.TryParse( textOffset1.Text, NumberStyles.Float, provider, out offset ) )
			{
				textOffset1.BackColor = Color.Firebrick;
				valid = false;
			}

			// Both fields are checked before returning, so both can be marked Firebrick at once;
			// nothing is sent unless both parse.
			if ( !double.TryParse( textDistance1.Text, NumberStyles.Float, provider, out distance ) )
			{
				textDistance1.BackColor = Color.Firebrick;
				valid = false;
			}

			if ( !valid )
				return;

			SetCraneData( 1, offset, distance, checkCounterClockWise1.Checked, checkTelescopic1.Checked );
		}

		/// <summary>
		/// Same parsing and validation as CraneSetOFC1, for node 2.
		/// </summary>
		private void CraneSetOFC2()
		{
			double offset = 0;
			double distance = 0;

			textOffset2.BackColor = SystemColors.Window;
			textDistance2.BackColor = SystemColors.Window;

			ushort hexOffset;

			bool valid = true;

			if ( _angle == AngleType.Hex && ushort.TryParse( textOffset2.Text, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out hexOffset ) )
				offset = hexOffset;
			else if ( !double.TryParse( textOffset2.Text, NumberStyles.Float, provider, out offset ) )
			{
				textOffset2.BackColor = Color.Firebrick;
				valid = false;
			}

			if ( !double.TryParse( textDistance2.Text, NumberStyles.Float, provider, out distance ) )
			{
				textDistance2.BackColor = Color.Firebrick;
				valid = false;
			}

			if ( !valid )
				return;

			SetCraneData( 2, offset, distance, checkCounterClockWise2.Checked, checkTelescopic2.Checked );
		}

		/// <summary>
		/// Same parsing and validation as CraneSetOFC1, for node 3.
		/// </summary>
		private void CraneSetOFC3()
		{
			double offset = 0;
			double distance = 0;

			textOffset3.BackColor = SystemColors.Window;
			textDistance3.BackColor = SystemColors.Window;

			ushort hexOffset;

			bool valid = true;

			if ( _angle == AngleType.Hex && ushort.TryParse( textOffset3.Text, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out hexOffset ) )
				offset = hexOffset;
			else if ( !double.TryParse( textOffset3.Text, NumberStyles.Float, provider, out offset ) )
			{
				textOffset3.BackColor = Color.Firebrick;
				valid = false;
			}

			if ( !double.TryParse( textDistance3.Text, NumberStyles.Float, provider, out distance ) )
			{
				textDistance3.BackColor = Color.Firebrick;
				valid = false;
			}

			if ( !valid )
				return;

			SetCraneData( 3, offset, distance, checkCounterClockWise3.Checked, checkTelescopic3.Checked );
		}

		/// <summary>
		/// Same parsing and validation as CraneSetOFC1, for node 4.
		/// </summary>
		private void CraneSetOFC4()
		{
			double offset = 0;
			double distance = 0;

			textOffset4.BackColor = SystemColors.Window;
			textDistance4.BackColor = SystemColors.Window;

			ushort hexOffset;

			bool valid = true;

			if ( _angle == AngleType.Hex && ushort.TryParse( textOffset4.Text, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out hexOffset ) )
				offset = hexOffset;
			else if ( !double.TryParse( textOffset4.Text, NumberStyles.Float, provider, out offset ) )
			{
				textOffset4.BackColor = Color.Firebrick;
				valid = false;
			}


			if ( !double.TryParse( textDistance4.Text, NumberStyles.Float, provider, out distance ) )
			{
				textDistance4.BackColor = Color.Firebrick;
				valid = false;
			}

			if ( !valid )
				return;

			SetCraneData( 4, offset, distance, checkCounterClockWise4.Checked, checkTelescopic4.Checked );
		}

		/// <summary>
		/// Same parsing and validation as CraneSetOFC1, for node 5.
		/// </summary>
		private void CraneSetOFC5()
		{
			double offset = 0;
			double distance = 0;

			textOffset5.BackColor = SystemColors.Window;
			textDistance5.BackColor = SystemColors.Window;

			ushort hexOffset;

			bool valid = true;

			if ( _angle == AngleType.Hex && ushort.TryParse( textOffset5.Text, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out hexOffset ) )
				offset = hexOffset;
			else if ( !double.TryParse( textOffset5.Text, NumberStyles.Float, provider, out offset ) )
			{
				textOffset5.BackColor = Color.Firebrick;
				valid = false;
			}

			if ( !double.TryParse( textDistance5.Text, NumberStyles.Float, provider, out distance ) )
			{
				textDistance5.BackColor = Color.Firebrick;
				valid = false;
			}

			if ( !valid )
				return;

			SetCraneData( 5, offset, distance, checkCounterClockWise5.Checked, checkTelescopic5.Checked );
		}

#endregion

	private void EnableCommunicationControls( bool enable )
	{
		miMenu.Enabled = enable;

		btnSelectSensor.Enabled = enable;
		buttonSearch.Enabled = enable;

		btnGetSensorSettings.Enabled = enable;

		// When enabling, the search button stays disabled while UDP communication is active;
		// disabling turns off all four controls.
		if ( enable )
		{
			buttonSearch.Enabled = !Config.UdpCommunicationActive;
		}
	}

	public string GetSerialSettings()
	{
		// Produces, for example, "COM3/115200/None".
		return string.Format( "{0}/{1}/{2}", comPort.PortName, comPort.BaudRate, comPort.Parity.ToString() );
	}

	public void ChangeSettings()
	{
		ChangeSettings( Config.PortName, Config.Parity, Config.DataBits, Config.StopBits, Config.BaudRate );
	}

	public void ChangeSettings( string portName, Parity parity, int dataBits, StopBits stopBits, int baudRate )
	{
		// Active and DataActive are cleared before the port is touched.
		Active = false;
		DataActive = false;

		if ( comPort == null )
		{
			// The port is created, and its DataReceived handler attached, only on the UI thread
			// and only once, when comPort is still null.
			if ( !InvokeRequired )
			{
				comPort = new SerialPortNative();
				comPort.Overlapped = Program.Overlapped;
				comPort.DataReceived += comPort_DataReceived;
			}
			else
				throw new NotImplementedException( "Ups" );
		}

		// Settings are applied to a closed port, so an open port is closed first.
		if ( comPort.IsOpen )
		{
			comPort.Close();
		}

		comPort.PortName = portName;
		comPort.Parity = parity;
		comPort.DataBits = dataBits;
		comPort.StopBits = stopBits;
		comPort.BaudRate = baudRate;

		comPort.Open();
		// After a 20 ms pause, the serial query is sent only if Open actually left the port open.
		Thread.Sleep( 20 );

		if ( comPort.IsOpen )
		{
			SendCommand( Command.CMD_GET_SERIAL, "" );
		}
	}

	public void UpdateSettings()
	{
		// Copies the live port settings into Config without saving; Config.Save runs in
		// MainForm_FormClosed.
		Config.PortName = comPort.PortName;
		Config.BaudRate = comPort.BaudRate;
		Config.DataBits = comPort.DataBits;
		Config.Parity =  comPort.Parity;
		Config.StopBits = comPort.StopBits;
	}

	public void StartGetSettingsThread()
	{
		// Keeps at most one settings thread; a new one starts only if none exists or the last one
		// has finished. The inversion handlers check the same thread.
		if ( m_getSettingsThread == null || !m_getSettingsThread.IsAlive )
		{
			m_getSettingsThread = new Thread( GetSettings );
			m_getSettingsThread.Start();
		}
	}

	/// <summary>
	/// The port is reopened only when the baud rate or the parity differs.
	/// </summary>
	public void Reopen( int baudRate, Parity parity )
	{
		// For example, the same baud rate with a different parity still reopens the port.
		bool reopen = comPort.BaudRate != baudRate || comPort.Parity != parity;

		if ( reopen )
		{
			try
			{
				comPort.Close();
				comPort.BaudRate = baudRate;
				comPort.Parity = parity;
				comPort.Open();

				if ( !comPort.IsOpen )
					return;
				// The combo boxes are reset only when the reopened port is open.
				cbBitrate.SelectedIndex = cbBitrate.Items.Count - 1;
				comboParity.SelectedIndex = 0;
			}
			catch
			{
			}
		}
	}

	public void EchoText( string text )
	{
		// Nothing is echoed unless chkReceive is checked. Invoke blocks the caller until the list
		// box has been updated on its thread.
		if ( chkReceive.Checked )
			lboxReceivedData.Invoke( ( MethodInvoker ) delegate
			{
				lboxReceivedData.Items.Add( text );

				// Keeps at most 1000 lines by dropping the oldest; the view scrolls to the newest
				// line only while AllowStop is true.
				while ( lboxReceivedData.Items.Count > 1000 )
					lboxReceivedData.Items.RemoveAt( 0 );
				if ( AllowStop && lboxReceivedData.Items.Count > 0 )
					lboxReceivedData.TopIndex = lboxReceivedData.Items.Count - 1;

			} );
	}

	public void EchoCmd( string text )
	{
		// Same as EchoText, gated by chkShowCommands, with sent commands prefixed by ">".
		if ( chkShowCommands.Checked )
			lboxReceivedData.Invoke( (MethodInvoker) delegate
				{
					lboxReceivedData.Items.Add( ">" + text );

					while ( lboxReceivedData.Items.Count > 1000 )
						lboxReceivedData.Items.RemoveAt( 0 );
					if ( AllowStop && lboxReceivedData.Items.Count > 0 )
						lboxReceivedData.TopIndex = lboxReceivedData.Items.Count - 1;

				} );
	}

	public void ClearOutput()
	{
		lboxReceivedData.Items.Clear();
		// When AllowStop is false, EndUpdate is called and AllowStop is set back to true, so
		// auto-scroll in EchoText and EchoCmd resumes.
		if ( !AllowStop )
		{
			lboxReceivedData.EndUpdate();
			AllowStop = true;
		}
	}

#region EVENTS
	private void miMenuExit_Click( object sender, EventArgs e )
	{
		Close();
	}
#endregion
				
#region Form Events
	private void MainForm_FormClosed( object sender, FormClosedEventArgs e )
	{
		// UDP is shut down and the port settings are saved before the port is disposed.
		ShutDownUDPCommunicator();

		Config.Set( comPort );
		Config.Save();

		try
		{
			// The handler is detached before Close so no more data events arrive. Errors are
			// ignored, and comPort ends as null, so a later ChangeSettings would create a new
			// port.
			comPort.DataReceived -= comPort_DataReceived;
			comPort.Close();
			comPort.Dispose();
			comPort = null;
		}
		catch { }
	}

    private void comPort_DataReceived(byte[] data)
	{
        // The first packet only starts the clock.
        if (_lastPacketReceivedTime == DateTime.MinValue)
        {
            _lastPacketReceivedTime = DateTime.Now;
        }
		try
		{
			// Data is processed only while the form exists with a handle and is not being
			// disposed.
			if ( Created && !Disposing && IsHandleCreated )
			{
                comPort_Safe(data);

                // The timestamp holds the previous packet's time, so a gap: a packet 9 s after the
                // last one gives 9 > 8 and starts a settings read, unless an import is in
                // progress.
                if ((DateTime.Now - _lastPacketReceivedTime).TotalSeconds > 8.0)
                {
                    _lastPacketReceivedTime = DateTime.Now;

                    if (!_importingSettingsOperationInProgress)
                    {
                        StartGetSettingsThread();
                    }
                }

			}
		}
		catch {}

        // Updated after every packet, even if processing threw, so the 8-second gap always counts
        // from the latest packet.
        _lastPacketReceivedTime = DateTime.Now;
	}

    private void tmrUpdate_Tick(object sender, EventArgs e)
    {
			try
			{
				if ( currentProtocol == null )
				{
					lblProtocol.Text = "Cannot define protocol";
				}
				else
				{
					lblProtocol.Text = currentProtocol.Name;
				}

                // A protocol index of -1 shows DISABLED before the null check is reached.
                if (SelectedProtocolIndex3 == -1)
                {
					lblCurrentProtocol3.Text = "DISABLED";
			    }
				else if ( currentProtocol3 == null )
				{
					lblCurrentProtocol3.Text = "Cannot define protocol";
				}
				else
				{
					lblCurrentProtocol3.Text = currentProtocol3.Name;
				}
			}
			catch
			{
			}
			// Runs outside the try block on every tick.
			UpdateAiding();
    }

	/// <summary>
	/// For any protocol other than TSS1, this returns true without prompting; otherwise the user
	/// must answer Yes to proceed.
	/// </summary>
	private bool ConfirmTSS1Rotation()
	{
		if ( validProtocol != SensorProtocol.TSS1 )
			return true;

		return MessageBox.Show( "The TSS1 string has a different rotational definition than SELLEZO definition. \r\n"
			+ "Of this reason to have the TSS1 rotations according to the TSS1 string standard the pitch inversion is to be checked. \r\n"
			+ "The other inversions are to be left unchecked. \r\n"
			+ "Are you sure that you would like to change the rotational direction in the TSS1 string?", "Confirmation", MessageBoxButtons.YesNo ) == DialogResult.Yes;
	}

	/// <summary>
	/// The same confirmation, for TSS3.
	/// </summary>
	private bool ConfirmTSS3Rotation()
	{
		if ( validProtocol != SensorProtocol.TSS3 )
			return true;

		return MessageBox.Show( "The TSS3 string has a different rotational definition than SELLEZO definition. \r\n"
			+ "Of this reason to have the TSS3 rotations according to the TSS3 string standard the pitch inversion is to be checked. \r\n"
			+ "The other inversions are to be left unchecked. \r\n"
			+ "Are you sure that you would like to change the rotational direction in the TSS3 string?", "Confirmation", MessageBoxButtons.YesNo ) == DialogResult.Yes;
	}

	/// <summary>
	/// The same confirmation, for Simrad EM3000.
	/// </summary>
	private bool ConfirmSimradEM3000Rotation()
	{
		if ( validProtocol != SensorProtocol.SimradEM3000 )
			return true;

		return MessageBox.Show( "The Simrad EM3000 string has a different rotational definition than SELLEZO definition. \r\n"
			+ "Of this reason to have the Simrad EM3000 rotations according to the Simrad EM3000 string standard the pitch inversion is to be checked. \r\n"
			+ "The other inversions are to be left unchecked. \r\n"
			+ "Are you sure that you would like to change the rotational direction in the Simrad EM3000 string?", "Confirmation", MessageBoxButtons.YesNo ) == DialogResult.Yes;
	}

    /// <summary>
    /// The same confirmation, for Simrad EM1000.
    /// </summary>
    private bool ConfirmSimradEM1000Rotation()
    {
        if (validProtocol != SensorProtocol.SimradEM1000)
            return true;

        return MessageBox.Show("The Simrad EM1000 string has a different rotational definition than SELLEZO definition. \r\n"
            + "Of this reason to have the Simrad EM1000 rotations according to the Simrad EM1000 string standard the pitch inversion is to be checked. \r\n"
            + "The other inversions are to be left unchecked. \r\n"
            + "Are you sure that you would like to change the rotational direction in the Simrad EM1000 string?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.Yes;
    }

    /// <summary>
    /// Covers both PRDID and PRDID_CS.
    /// </summary>
    private bool ConfirmPRDIDRotation()
    {
        if (validProtocol != SensorProtocol.PRDID && validProtocol != SensorProtocol.PRDID_CS)
            return true;

        return MessageBox.Show("The PRDID string has a different rotational definition than SELLEZO definition. \r\n"
            + "Of this reason to have the PRDID rotations according to the PRDID string standard the pitch inversion is to be checked. \r\n"
            + "The other inversions are to be left unchecked. \r\n"
            + "Are you sure that you would like to change the rotational direction in the PRDID string?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.Yes;
	}

	private void checkInvertRoll_CheckedChanged(object sender, EventArgs e)
	{
		// While the settings thread is running, changes send no command.
		if ( m_getSettingsThread != null && m_getSettingsThread.IsAlive )
			return;

		// Confirm message for protocols with a different rotational definition
		if ( !ConfirmTSS1Rotation() || !ConfirmTSS3Rotation() || !ConfirmSimradEM3000Rotation() || !ConfirmSimradEM1000Rotation() || !ConfirmPRDIDRotation() )
		{
			// The handler is detached while the check is reverted, so the revert does not re-enter
			// this method and send a command; it is reattached afterwards.
			checkInvertRoll.CheckedChanged -= checkInvertRoll_CheckedChanged;
			checkInvertRoll.Checked = !checkInvertRoll.Checked;
			checkInvertRoll.CheckedChanged += checkInvertRoll_CheckedChanged;

            return;
		}

		// Send settings to sensor
		if ( checkInvertRoll.Checked )
		{
			SendCommand( Command.CMD_SET_ROLL_INVERTION, "1" );
		}
		else
		{
			SendCommand( Command.CMD_SET_ROLL_INVERTION, "0" );
		}
		// Waits for the set to be answered before the read-back.
		WaitForAnswerSlow();

		// The read-back runs on a new thread so the UI thread is not blocked.
		Thread thread = new Thread(
									delegate()
									{
										SendCommand( Command.CMD_GET_ROLL_INVERSION, string.Empty );
									}
									);
		thread.Start();
	}

	private void checkInvertPitch_CheckedChanged(object sender, EventArgs e)
	{
		// Same guard, confirmation and revert logic as the roll handler, for pitch.
		if ( m_getSettingsThread != null && m_getSettingsThread.IsAlive )
			return;

		// Confirm message for protocols with a different rotational definition
		if ( !ConfirmTSS1Rotation() || !ConfirmTSS3Rotation() || !ConfirmSimradEM3000Rotation() || !ConfirmSimradEM1000Rotation() || !ConfirmPRDIDRotation() )
		{
			checkInvertPitch.CheckedChanged -= checkInvertPitch_CheckedChanged;
			checkInvertPitch.Checked = !checkInvertPitch.Checked;
			checkInvertPitch.CheckedChanged += checkInvertPitch_CheckedChanged;

			return;
		}

		// Send settings to sensor
		if ( checkInvertPitch.Checked )
		{
			SendCommand( Command.CMD_SET_PITCH_INVERTION, "1" );
		}
		else
		{
			SendCommand( Command.CMD_SET_PITCH_INVERTION, "0" );
		}
		WaitForAnswerSlow();

		Thread thread = new Thread(
									delegate()
									{
										SendCommand( Command.CMD_GET_PITCH_INVERSION, string.Empty );
									}
									);
		thread.Start();
	}

	private void checkAllowRemoteHeave_CheckedChanged( object sender, EventArgs e )
	{
		// A non-null Tag skips the set command for this one change; the Tag is cleared below, so
		// the next change sends again.
		if ( checkAllowRemoteHeave.Tag == null )
		{
			SendCommand( Command.CMD_SET_ALLOWREMOTEHEAVE, checkAllowRemoteHeave.Checked ? "1" : "0" );
			WaitForAnswerSlow();
		}

		checkAllowRemoteHeave.Tag = null;

		// The current value is always queried afterwards on a background thread.
		Thread thread = new Thread(
									delegate()
									{
										SendCommand( Command.CMD_GET_ALLOWREMOTEHEAVE, string.Empty );
									}
									);
		thread.Start();
	}

	private void checkFilterVibrations_CheckedChanged( object sender, EventArgs e )
	{
		// Same Tag-gated set and background query as the remote heave handler, for the vibration
		// filter.
		if ( checkFilterVibrations.Tag == null )
		{
			SendCommand( Command.CMD_SET_ACCFILTER, checkFilterVibrations.Checked ? "1" : "0" );
			WaitForAnswerSlow();
		}

		checkFilterVibrations.Tag = null;

		Thread thread = new Thread(
									delegate()
									{
										SendCommand( Command.CMD_GET_ACCFILTER, string.Empty );
									}
									);
		thread.Start();
	}
#endregion
    }
}
