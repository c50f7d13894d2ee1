/*
 * Shows a title above a bordered value, both as labels; Title and Text read and write those
 * labels' text directly.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ElriTra.Modules.mmsModule.Controls
{
	public partial class Value : Control
	{
		public Value( )
		{ InitializeComponent( ); }

        [Category( "Properties" )]
        [Description( "" )]
        public string Title
        {
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }

        /// <summary>
        /// Text here is the value label's text, not the text of the control itself.
        /// </summary>
        [Category( "Properties" )]
        [Description( "" )]
        public string Text
        {
            get { return this.lblValue.Text; }
            set { this.lblValue.Text = value; }

        }
	}
}
