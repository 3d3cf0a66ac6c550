namespace CKSync2
{
    partial class EinstellungenForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbCKalender = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbNutzername = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbPasswort = new System.Windows.Forms.TextBox();
            this.gbProxy = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbProxyURL = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbProxyPort = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbProxyNutzername = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbProxyPasswort = new System.Windows.Forms.TextBox();
            this.gbOutlook = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbKalender = new System.Windows.Forms.ComboBox();
            this.btnSpeichern = new System.Windows.Forms.Button();
            this.gbCKalender.SuspendLayout();
            this.gbProxy.SuspendLayout();
            this.gbOutlook.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbCKalender
            // 
            this.gbCKalender.Controls.Add(this.label1);
            this.gbCKalender.Controls.Add(this.tbNutzername);
            this.gbCKalender.Controls.Add(this.label2);
            this.gbCKalender.Controls.Add(this.tbPasswort);
            this.gbCKalender.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.gbCKalender.ForeColor = System.Drawing.Color.MidnightBlue;
            this.gbCKalender.Location = new System.Drawing.Point(12, 12);
            this.gbCKalender.Name = "gbCKalender";
            this.gbCKalender.Size = new System.Drawing.Size(360, 85);
            this.gbCKalender.TabIndex = 0;
            this.gbCKalender.TabStop = false;
            this.gbCKalender.Text = "CKalender-Login:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label1.Location = new System.Drawing.Point(15, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Nutzername:";
            // 
            // tbNutzername
            // 
            this.tbNutzername.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tbNutzername.Location = new System.Drawing.Point(120, 22);
            this.tbNutzername.Name = "tbNutzername";
            this.tbNutzername.Size = new System.Drawing.Size(225, 23);
            this.tbNutzername.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label2.Location = new System.Drawing.Point(15, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Passwort:";
            // 
            // tbPasswort
            // 
            this.tbPasswort.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tbPasswort.Location = new System.Drawing.Point(120, 51);
            this.tbPasswort.Name = "tbPasswort";
            this.tbPasswort.Size = new System.Drawing.Size(225, 23);
            this.tbPasswort.TabIndex = 3;
            this.tbPasswort.UseSystemPasswordChar = true;
            // 
            // gbProxy
            // 
            this.gbProxy.Controls.Add(this.label3);
            this.gbProxy.Controls.Add(this.tbProxyURL);
            this.gbProxy.Controls.Add(this.label4);
            this.gbProxy.Controls.Add(this.tbProxyPort);
            this.gbProxy.Controls.Add(this.label5);
            this.gbProxy.Controls.Add(this.tbProxyNutzername);
            this.gbProxy.Controls.Add(this.label6);
            this.gbProxy.Controls.Add(this.tbProxyPasswort);
            this.gbProxy.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.gbProxy.ForeColor = System.Drawing.Color.MidnightBlue;
            this.gbProxy.Location = new System.Drawing.Point(12, 103);
            this.gbProxy.Name = "gbProxy";
            this.gbProxy.Size = new System.Drawing.Size(360, 143);
            this.gbProxy.TabIndex = 1;
            this.gbProxy.TabStop = false;
            this.gbProxy.Text = "Proxy (optional):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label3.Location = new System.Drawing.Point(15, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 15);
            this.label3.TabIndex = 0;
            this.label3.Text = "URL:";
            // 
            // tbProxyURL
            // 
            this.tbProxyURL.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tbProxyURL.Location = new System.Drawing.Point(120, 22);
            this.tbProxyURL.Name = "tbProxyURL";
            this.tbProxyURL.Size = new System.Drawing.Size(225, 23);
            this.tbProxyURL.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label4.Location = new System.Drawing.Point(15, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 15);
            this.label4.TabIndex = 2;
            this.label4.Text = "Port:";
            // 
            // tbProxyPort
            // 
            this.tbProxyPort.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tbProxyPort.Location = new System.Drawing.Point(120, 51);
            this.tbProxyPort.Name = "tbProxyPort";
            this.tbProxyPort.Size = new System.Drawing.Size(80, 23);
            this.tbProxyPort.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label5.Location = new System.Drawing.Point(15, 83);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(75, 15);
            this.label5.TabIndex = 4;
            this.label5.Text = "Nutzername:";
            // 
            // tbProxyNutzername
            // 
            this.tbProxyNutzername.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tbProxyNutzername.Location = new System.Drawing.Point(120, 80);
            this.tbProxyNutzername.Name = "tbProxyNutzername";
            this.tbProxyNutzername.Size = new System.Drawing.Size(225, 23);
            this.tbProxyNutzername.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label6.Location = new System.Drawing.Point(15, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(54, 15);
            this.label6.TabIndex = 6;
            this.label6.Text = "Passwort:";
            // 
            // tbProxyPasswort
            // 
            this.tbProxyPasswort.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.tbProxyPasswort.Location = new System.Drawing.Point(120, 109);
            this.tbProxyPasswort.Name = "tbProxyPasswort";
            this.tbProxyPasswort.Size = new System.Drawing.Size(225, 23);
            this.tbProxyPasswort.TabIndex = 7;
            this.tbProxyPasswort.UseSystemPasswordChar = true;
            // 
            // gbOutlook
            // 
            this.gbOutlook.Controls.Add(this.label7);
            this.gbOutlook.Controls.Add(this.cbKalender);
            this.gbOutlook.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.gbOutlook.ForeColor = System.Drawing.Color.MidnightBlue;
            this.gbOutlook.Location = new System.Drawing.Point(12, 252);
            this.gbOutlook.Name = "gbOutlook";
            this.gbOutlook.Size = new System.Drawing.Size(360, 56);
            this.gbOutlook.TabIndex = 2;
            this.gbOutlook.TabStop = false;
            this.gbOutlook.Text = "Outlook:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label7.Location = new System.Drawing.Point(15, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 15);
            this.label7.TabIndex = 0;
            this.label7.Text = "Kalender:";
            // 
            // cbKalender
            // 
            this.cbKalender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKalender.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.cbKalender.FormattingEnabled = true;
            this.cbKalender.Location = new System.Drawing.Point(120, 22);
            this.cbKalender.Name = "cbKalender";
            this.cbKalender.Size = new System.Drawing.Size(225, 23);
            this.cbKalender.TabIndex = 1;
            this.cbKalender.SelectedIndexChanged += new System.EventHandler(this.cbKalender_SelectedIndexChanged);
            // 
            // btnSpeichern
            // 
            this.btnSpeichern.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.btnSpeichern.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnSpeichern.Location = new System.Drawing.Point(272, 318);
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.Size = new System.Drawing.Size(100, 29);
            this.btnSpeichern.TabIndex = 3;
            this.btnSpeichern.Text = "Speichern";
            this.btnSpeichern.UseVisualStyleBackColor = true;
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // EinstellungenForm
            // 
            this.AcceptButton = this.btnSpeichern;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 359);
            this.Controls.Add(this.gbCKalender);
            this.Controls.Add(this.gbProxy);
            this.Controls.Add(this.gbOutlook);
            this.Controls.Add(this.btnSpeichern);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EinstellungenForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Einstellungen";
            this.gbCKalender.ResumeLayout(false);
            this.gbCKalender.PerformLayout();
            this.gbProxy.ResumeLayout(false);
            this.gbProxy.PerformLayout();
            this.gbOutlook.ResumeLayout(false);
            this.gbOutlook.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbCKalender;
        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.TextBox tbNutzername;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.TextBox tbPasswort;
        private System.Windows.Forms.GroupBox gbProxy;
        private System.Windows.Forms.Label label3;
        internal System.Windows.Forms.TextBox tbProxyURL;
        private System.Windows.Forms.Label label4;
        internal System.Windows.Forms.TextBox tbProxyPort;
        private System.Windows.Forms.Label label5;
        internal System.Windows.Forms.TextBox tbProxyNutzername;
        private System.Windows.Forms.Label label6;
        internal System.Windows.Forms.TextBox tbProxyPasswort;
        private System.Windows.Forms.GroupBox gbOutlook;
        private System.Windows.Forms.Label label7;
        internal System.Windows.Forms.ComboBox cbKalender;
        internal System.Windows.Forms.Button btnSpeichern;
    }
}
