namespace System.Windows.Forms
{
	/// <summary>
	/// Renderer of the main menu strip.
	/// </summary>
	public class Office2007Renderer : ToolStripProfessionalRenderer
	{
	}
}
