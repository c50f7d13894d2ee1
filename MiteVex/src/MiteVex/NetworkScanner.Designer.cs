namespace MiteVex
{
    partial class NetworkScanner
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgwSensors = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDetect = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.colIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMAC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHardwareId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIMUPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCfgSoftwarePort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgwSensors)).BeginInit();
            this.SuspendLayout();
            // 
            // dgwSensors
            // 
            this.dgwSensors.AllowUserToAddRows = false;
            this.dgwSensors.AllowUserToDeleteRows = false;
            this.dgwSensors.AllowUserToResizeRows = false;
            this.dgwSensors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgwSensors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIP,
            this.colMAC,
            this.colSerialNumber,
            this.colHardwareId,
            this.colIMUPort,
            this.colCfgSoftwarePort});
            this.dgwSensors.Location = new System.Drawing.Point(12, 12);
            this.dgwSensors.MultiSelect = false;
            this.dgwSensors.Name = "dgwSensors";
            this.dgwSensors.ReadOnly = true;
            this.dgwSensors.RowHeadersVisible = false;
            this.dgwSensors.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgwSensors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgwSensors.ShowEditingIcon = false;
            this.dgwSensors.Size = new System.Drawing.Size(657, 274);
            this.dgwSensors.TabIndex = 0;
            this.dgwSensors.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwSensors_CellDoubleClick);
            this.dgwSensors.SelectionChanged += new System.EventHandler(this.dgwSensors_SelectionChanged);
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(492, 320);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(86, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Use selected";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(584, 320);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnDetect
            // 
            this.btnDetect.Location = new System.Drawing.Point(12, 320);
            this.btnDetect.Name = "btnDetect";
            this.btnDetect.Size = new System.Drawing.Size(86, 23);
            this.btnDetect.TabIndex = 1;
            this.btnDetect.Text = "Detect";
            this.btnDetect.UseVisualStyleBackColor = true;
            this.btnDetect.Click += new System.EventHandler(this.btnDetect_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 290);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(292, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "*Detection supported starting with IMU firmware version 3.24";
            // 
            // colIP
            // 
            this.colIP.HeaderText = "IP Address";
            this.colIP.Name = "colIP";
            this.colIP.ReadOnly = true;
            // 
            // colMAC
            // 
            this.colMAC.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colMAC.HeaderText = "MAC";
            this.colMAC.Name = "colMAC";
            this.colMAC.ReadOnly = true;
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.HeaderText = "Serial number";
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.ReadOnly = true;
            // 
            // colHardwareId
            // 
            this.colHardwareId.HeaderText = "IMU Hardware";
            this.colHardwareId.Name = "colHardwareId";
            this.colHardwareId.ReadOnly = true;
            // 
            // colIMUPort
            // 
            this.colIMUPort.HeaderText = "IMU port";
            this.colIMUPort.Name = "colIMUPort";
            this.colIMUPort.ReadOnly = true;
            // 
            // colCfgSoftwarePort
            // 
            this.colCfgSoftwarePort.HeaderText = "Local port";
            this.colCfgSoftwarePort.Name = "colCfgSoftwarePort";
            this.colCfgSoftwarePort.ReadOnly = true;
            // 
            // NetworkScanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(681, 353);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnDetect);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgwSensors);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "NetworkScanner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Detected sensors";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NetworkScanner_FormClosing);
            this.Load += new System.EventHandler(this.NetworkScanner_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgwSensors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgwSensors;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDetect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIP;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMAC;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHardwareId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIMUPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCfgSoftwarePort;
    }
}
