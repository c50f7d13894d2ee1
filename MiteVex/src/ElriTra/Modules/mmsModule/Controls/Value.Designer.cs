namespace ElriTra.Modules.mmsModule.Controls
{
	partial class Value
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblValue;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent( )
		{
			this.lblTitle = new System.Windows.Forms.Label( );
			this.lblValue = new System.Windows.Forms.Label( );
			this.SuspendLayout( );
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font( "Trebuchet MS", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 186 ) ) );
			this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblTitle.Location = new System.Drawing.Point( 0, 1 );
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size( 112, 16 );
			this.lblTitle.TabIndex = 29;
			this.lblTitle.Text = "Heave";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblValue
			// 
			this.lblValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblValue.Font = new System.Drawing.Font( "Trebuchet MS", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 186 ) ) );
			this.lblValue.Location = new System.Drawing.Point( 0, 17 );
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size( 112, 29 );
			this.lblValue.TabIndex = 28;
			this.lblValue.Text = "N/A";
			this.lblValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Value
			// 
			this.Controls.Add( this.lblTitle );
			this.Controls.Add( this.lblValue );
			this.Name = "Value";
			this.Size = new System.Drawing.Size( 112, 46 );
			this.ResumeLayout( false );
		}
	}
}
