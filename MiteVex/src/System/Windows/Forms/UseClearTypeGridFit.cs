/*
 * Sets a Graphics to ClearType grid-fit text rendering for a using block; Dispose puts back the
 * text rendering hint saved at construction.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace System.Windows.Forms
{
	public class UseClearTypeGridFit:IDisposable
	{
		private Graphics _g;
		private TextRenderingHint _old;

		public UseClearTypeGridFit( Graphics g )
		{
			_g = g;
			_old = _g.TextRenderingHint;
			_g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
		}


		public void Dispose()
		{
			_g.TextRenderingHint = _old;
		}
	}
}
