using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace System.Windows.Forms
{
	public class CheckBoxEx :CheckBox
	{
		private ToolTip _tip;
		private bool _on;
		private string _caption;
		public CheckBoxEx()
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
			
			_on = false;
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

		[Category( "Tooltip" )]
		[DefaultValue( null )]
		public string ToolTipText
		{
			get{ return _caption; }
			set
			{
				_caption = value;
				if( _on )
				{
					_tip.SetToolTip( this, _caption );
				}
			}
		}

		[DefaultValue( false ), Category( "Tooltip" )]
		public bool ToolTipAvailable
		{
			get { return _on; }
			set
			{
				// Turning this on re-applies the stored caption. Turning it off calls RemoveAll,
				// which clears every tip on this ToolTip; the ToolTip serves only this control.
				_on = value;
				if( value )
				{
					_tip.SetToolTip( this, _caption );
				}
				else
				{
					_tip.RemoveAll();
				}
			}
		}
	}
}
