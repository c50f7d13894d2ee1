namespace System.Windows.Forms
{
	/// <summary>
	/// While an instance lives, the control's layout and drawing are held; when it is disposed
	/// they resume and the control is drawn once with its new content.
	/// </summary>
	public class LockedControl : IDisposable
	{
		private Control _control;

		public LockedControl( Control control )
		{
			_control = control;
			_control.SuspendLayout();
		}

		public void Dispose()
		{
			_control.ResumeLayout();
			_control.Invalidate();
		}
	}
}
