/*
 * A Label subclass whose constructor adds nothing to the base label.
 */
using System.Windows.Forms;

namespace System.Windows.Forms
{
	public class LabelEx:Label
	{
		public LabelEx()
		{
		}
	}
}
