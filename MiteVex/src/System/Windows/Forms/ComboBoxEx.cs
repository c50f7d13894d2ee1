/*
 * Adds a balloon tooltip with an info icon and an "Info" title to a combo box. The tooltip starts
 * unavailable. The text is stored on each set but reaches the tooltip only while ToolTipAvailable
 * is true, and enabling availability applies whatever text was stored earlier.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace System.Windows.Forms
{
	public class ComboBoxEx:ComboBox
	{
		private ToolTip _tip;
		private bool _toolTipAvailable;
		private string _toolTipText;

        public ComboBoxEx()
		{
			InitToolTip();
		}

		private void InitToolTip()
		{
			_tip = new ToolTip();
			_tip.IsBalloon = true;
			_tip.ToolTipIcon = ToolTipIcon.Info;
			_tip.ToolTipTitle = "Info";
			_tip.UseAnimation = true;
			_tip.UseFading = true;
			
			_toolTipAvailable = false;
		}

		protected override void OnHandleDestroyed( EventArgs e )
		{
			// The tooltip is disposed only at runtime, not while the designer or a property change
			// recreates the handle.
			if((!DesignMode) && (!RecreatingHandle) && (System.ComponentModel.LicenseManager.UsageMode == LicenseUsageMode.Runtime))
			{
				_tip.Dispose();
				_tip = null;
			}
			base.OnHandleDestroyed( e );
		}

		[Category( "Tooltip" ),
		DefaultValue( null )]
		public string ToolTipText
		{
			get{ return _toolTipText; }
			set
			{
				_toolTipText = value;
				// While the tooltip is unavailable, the new text is only remembered, for use when
				// availability is switched on.
				if( _toolTipAvailable )
				{
					_tip.SetToolTip( this, _toolTipText );
				}
			}
		}

		[DefaultValue( false ), Category( "Tooltip" )]
		public bool ToolTipAvailable
		{
			get { return _toolTipAvailable; }
			set
			{
				_toolTipAvailable = value;
				if( value )
				{
					_tip.SetToolTip( this, _toolTipText );
				}
				else
				{
					// Disabling removes all tooltip text held by this tooltip instance.
					_tip.RemoveAll();
				}
			}
		}
	}
}
