namespace CKSync2
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.btnStart = new System.Windows.Forms.Button();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.einstellungenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.konfigurationSpeichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.konfigurationLadenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wichtigeNutzungsFunktionshinweiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCKtoOL = new System.Windows.Forms.CheckBox();
            this.cbOLtoCK = new System.Windows.Forms.CheckBox();
            this.pictureBoxCKalender = new System.Windows.Forms.PictureBox();
            this.pictureBoxOutlook = new System.Windows.Forms.PictureBox();
            this.groupBoxSynchronisationsEinschraenkungen = new System.Windows.Forms.GroupBox();
            this.dtpUntil = new System.Windows.Forms.DateTimePicker();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.cbDeletionsToo = new System.Windows.Forms.CheckBox();
            this.cbCyclicEventsToo = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ckOverwriteConflictsInDirection = new System.Windows.Forms.ComboBox();
            this.rbKeepConflictsUndone = new System.Windows.Forms.RadioButton();
            this.rbOverwriteConflictsInDirection = new System.Windows.Forms.RadioButton();
            this.rbKonflikteManuellBestaetigen = new System.Windows.Forms.RadioButton();
            this.rbAlleEinzelnBestaetigen = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.tabControlGruppen = new System.Windows.Forms.TabControl();
            this.tabPageCKtoOL = new System.Windows.Forms.TabPage();
            this.lbCKReadableGroups = new System.Windows.Forms.ListBox();
            this.tabPageOLtoCK = new System.Windows.Forms.TabPage();
            this.lbOLCategories = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDeleteAllOutlookEvents = new System.Windows.Forms.Button();
            this.lblFortschrittText = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnCKtoOL = new System.Windows.Forms.Button();
            this.btnOLtoCK = new System.Windows.Forms.Button();
            this.btnUebergehen = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rtbCK = new System.Windows.Forms.RichTextBox();
            this.rtbOL = new System.Windows.Forms.RichTextBox();
            this.gbEinstellungenOLtoCK = new System.Windows.Forms.GroupBox();
            this.cbOLtoCKUseWriteSettingsForAll = new System.Windows.Forms.CheckBox();
            this.gbAnzeigeOLtoCK = new System.Windows.Forms.GroupBox();
            this.rbDisplayPublicOLtoCK = new System.Windows.Forms.RadioButton();
            this.rbDisplayInternalOLtoCK = new System.Windows.Forms.RadioButton();
            this.gbStatusOLtoCK = new System.Windows.Forms.GroupBox();
            this.rbFixOLtoCK = new System.Windows.Forms.RadioButton();
            this.rbPlanningOLtoCK = new System.Windows.Forms.RadioButton();
            this.gbGruppenzuordnungenOLtoCK = new System.Windows.Forms.GroupBox();
            this.lbWriteableGroupsWriteOLtoCK = new System.Windows.Forms.ListBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCKalender)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOutlook)).BeginInit();
            this.groupBoxSynchronisationsEinschraenkungen.SuspendLayout();
            this.tabControlGruppen.SuspendLayout();
            this.tabPageCKtoOL.SuspendLayout();
            this.tabPageOLtoCK.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbEinstellungenOLtoCK.SuspendLayout();
            this.gbAnzeigeOLtoCK.SuspendLayout();
            this.gbStatusOLtoCK.SuspendLayout();
            this.gbGruppenzuordnungenOLtoCK.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.Enabled = false;
            this.btnStart.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.btnStart.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnStart.Location = new System.Drawing.Point(333, 314);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(79, 29);
            this.btnStart.TabIndex = 12;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.startButton_Click);
            // 
            // textBoxLog
            // 
            this.textBoxLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLog.BackColor = System.Drawing.Color.Gainsboro;
            this.textBoxLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxLog.Location = new System.Drawing.Point(0, 0);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.Size = new System.Drawing.Size(836, 104);
            this.textBoxLog.TabIndex = 1;
            this.textBoxLog.TabStop = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Gainsboro;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.einstellungenToolStripMenuItem,
            this.autoSyncToolStripMenuItem,
            this.hilfeToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(836, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // einstellungenToolStripMenuItem
            // 
            this.einstellungenToolStripMenuItem.ForeColor = System.Drawing.Color.MidnightBlue;
            this.einstellungenToolStripMenuItem.Name = "einstellungenToolStripMenuItem";
            this.einstellungenToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
            this.einstellungenToolStripMenuItem.Text = "Einstellungen";
            this.einstellungenToolStripMenuItem.Click += new System.EventHandler(this.menueEinstellungenClick);
            // 
            // autoSyncToolStripMenuItem
            // 
            this.autoSyncToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.konfigurationSpeichernToolStripMenuItem,
            this.konfigurationLadenToolStripMenuItem});
            this.autoSyncToolStripMenuItem.ForeColor = System.Drawing.Color.MidnightBlue;
            this.autoSyncToolStripMenuItem.Name = "autoSyncToolStripMenuItem";
            this.autoSyncToolStripMenuItem.Size = new System.Drawing.Size(70, 20);
            this.autoSyncToolStripMenuItem.Text = "AutoSync";
            // 
            // konfigurationSpeichernToolStripMenuItem
            // 
            this.konfigurationSpeichernToolStripMenuItem.Name = "konfigurationSpeichernToolStripMenuItem";
            this.konfigurationSpeichernToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.konfigurationSpeichernToolStripMenuItem.Text = "Konfiguration speichern";
            this.konfigurationSpeichernToolStripMenuItem.Click += new System.EventHandler(this.konfigurationSpeichernToolStripMenuItem_Click);
            // 
            // konfigurationLadenToolStripMenuItem
            // 
            this.konfigurationLadenToolStripMenuItem.Name = "konfigurationLadenToolStripMenuItem";
            this.konfigurationLadenToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.konfigurationLadenToolStripMenuItem.Text = "Konfiguration laden";
            this.konfigurationLadenToolStripMenuItem.Click += new System.EventHandler(this.konfigurationLadenToolStripMenuItem_Click);
            // 
            // hilfeToolStripMenuItem
            // 
            this.hilfeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wichtigeNutzungsFunktionshinweiseToolStripMenuItem,
            this.infoToolStripMenuItem});
            this.hilfeToolStripMenuItem.ForeColor = System.Drawing.Color.MidnightBlue;
            this.hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
            this.hilfeToolStripMenuItem.Size = new System.Drawing.Size(24, 20);
            this.hilfeToolStripMenuItem.Text = "?";
            // 
            // wichtigeNutzungsFunktionshinweiseToolStripMenuItem
            // 
            this.wichtigeNutzungsFunktionshinweiseToolStripMenuItem.ForeColor = System.Drawing.Color.MidnightBlue;
            this.wichtigeNutzungsFunktionshinweiseToolStripMenuItem.Name = "wichtigeNutzungsFunktionshinweiseToolStripMenuItem";
            this.wichtigeNutzungsFunktionshinweiseToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
            this.wichtigeNutzungsFunktionshinweiseToolStripMenuItem.Text = "Wichtige Nutzungs-/Funktionshinweise";
            this.wichtigeNutzungsFunktionshinweiseToolStripMenuItem.Click += new System.EventHandler(this.clickNutzungsFunktionshinweise);
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.ForeColor = System.Drawing.Color.MidnightBlue;
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
            this.infoToolStripMenuItem.Text = "Info";
            this.infoToolStripMenuItem.Click += new System.EventHandler(this.clickInfo);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label1.Location = new System.Drawing.Point(21, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "Synchronisations-Richtung:";
            // 
            // cbCKtoOL
            // 
            this.cbCKtoOL.Image = global::CKSync2.Properties.Resources.PfeilRechtsBlau;
            this.cbCKtoOL.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbCKtoOL.Location = new System.Drawing.Point(374, 40);
            this.cbCKtoOL.Name = "cbCKtoOL";
            this.cbCKtoOL.Size = new System.Drawing.Size(79, 30);
            this.cbCKtoOL.TabIndex = 0;
            this.cbCKtoOL.UseVisualStyleBackColor = true;
            this.cbCKtoOL.Click += new System.EventHandler(this.cbCKtoOL_Click);
            // 
            // cbOLtoCK
            // 
            this.cbOLtoCK.Image = global::CKSync2.Properties.Resources.PfeilLinksBlau;
            this.cbOLtoCK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbOLtoCK.Location = new System.Drawing.Point(374, 73);
            this.cbOLtoCK.Name = "cbOLtoCK";
            this.cbOLtoCK.Size = new System.Drawing.Size(79, 30);
            this.cbOLtoCK.TabIndex = 1;
            this.cbOLtoCK.UseVisualStyleBackColor = true;
            this.cbOLtoCK.Click += new System.EventHandler(this.cbOLtoCK_Click);
            // 
            // pictureBoxCKalender
            // 
            this.pictureBoxCKalender.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxCKalender.Image = global::CKSync2.Properties.Resources.CKalender;
            this.pictureBoxCKalender.Location = new System.Drawing.Point(214, 44);
            this.pictureBoxCKalender.Name = "pictureBoxCKalender";
            this.pictureBoxCKalender.Size = new System.Drawing.Size(135, 50);
            this.pictureBoxCKalender.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCKalender.TabIndex = 8;
            this.pictureBoxCKalender.TabStop = false;
            // 
            // pictureBoxOutlook
            // 
            this.pictureBoxOutlook.Image = global::CKSync2.Properties.Resources.Outlook;
            this.pictureBoxOutlook.Location = new System.Drawing.Point(470, 45);
            this.pictureBoxOutlook.Name = "pictureBoxOutlook";
            this.pictureBoxOutlook.Size = new System.Drawing.Size(48, 44);
            this.pictureBoxOutlook.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxOutlook.TabIndex = 9;
            this.pictureBoxOutlook.TabStop = false;
            // 
            // groupBoxSynchronisationsEinschraenkungen
            // 
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.dtpUntil);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.dtpFrom);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.cbDeletionsToo);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.cbCyclicEventsToo);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.label6);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.ckOverwriteConflictsInDirection);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.rbKeepConflictsUndone);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.rbOverwriteConflictsInDirection);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.rbKonflikteManuellBestaetigen);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.rbAlleEinzelnBestaetigen);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.label5);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.tabControlGruppen);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.label4);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.label3);
            this.groupBoxSynchronisationsEinschraenkungen.Controls.Add(this.label2);
            this.groupBoxSynchronisationsEinschraenkungen.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.groupBoxSynchronisationsEinschraenkungen.ForeColor = System.Drawing.Color.MidnightBlue;
            this.groupBoxSynchronisationsEinschraenkungen.Location = new System.Drawing.Point(12, 106);
            this.groupBoxSynchronisationsEinschraenkungen.Name = "groupBoxSynchronisationsEinschraenkungen";
            this.groupBoxSynchronisationsEinschraenkungen.Size = new System.Drawing.Size(812, 196);
            this.groupBoxSynchronisationsEinschraenkungen.TabIndex = 10;
            this.groupBoxSynchronisationsEinschraenkungen.TabStop = false;
            this.groupBoxSynchronisationsEinschraenkungen.Text = "Synchronisations-Einschränkungen:";
            // 
            // dtpUntil
            // 
            this.dtpUntil.Checked = false;
            this.dtpUntil.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpUntil.Location = new System.Drawing.Point(148, 77);
            this.dtpUntil.Name = "dtpUntil";
            this.dtpUntil.ShowCheckBox = true;
            this.dtpUntil.Size = new System.Drawing.Size(122, 23);
            this.dtpUntil.TabIndex = 3;
            // 
            // dtpFrom
            // 
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFrom.Location = new System.Drawing.Point(148, 47);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.ShowCheckBox = true;
            this.dtpFrom.Size = new System.Drawing.Size(122, 23);
            this.dtpFrom.TabIndex = 2;
            // 
            // cbDeletionsToo
            // 
            this.cbDeletionsToo.AutoSize = true;
            this.cbDeletionsToo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.cbDeletionsToo.Location = new System.Drawing.Point(121, 138);
            this.cbDeletionsToo.Name = "cbDeletionsToo";
            this.cbDeletionsToo.Size = new System.Drawing.Size(158, 49);
            this.cbDeletionsToo.TabIndex = 5;
            this.cbDeletionsToo.Text = "Auch Terminlöschungen \r\n(immer mit aktiver\r\nBestätigung)";
            this.cbDeletionsToo.UseVisualStyleBackColor = true;
            // 
            // cbCyclicEventsToo
            // 
            this.cbCyclicEventsToo.AutoSize = true;
            this.cbCyclicEventsToo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.cbCyclicEventsToo.Location = new System.Drawing.Point(121, 113);
            this.cbCyclicEventsToo.Name = "cbCyclicEventsToo";
            this.cbCyclicEventsToo.Size = new System.Drawing.Size(149, 19);
            this.cbCyclicEventsToo.TabIndex = 4;
            this.cbCyclicEventsToo.Text = "Auch zyklische Termine";
            this.cbCyclicEventsToo.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label6.Location = new System.Drawing.Point(527, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 15);
            this.label6.TabIndex = 12;
            this.label6.Text = "Auto / Bestätigung:";
            // 
            // ckOverwriteConflictsInDirection
            // 
            this.ckOverwriteConflictsInDirection.Enabled = false;
            this.ckOverwriteConflictsInDirection.FormattingEnabled = true;
            this.ckOverwriteConflictsInDirection.Items.AddRange(new object[] {
            "CKalender überschreibt Outlook",
            "Outlook überschreibt CKalender"});
            this.ckOverwriteConflictsInDirection.Location = new System.Drawing.Point(546, 113);
            this.ckOverwriteConflictsInDirection.Name = "ckOverwriteConflictsInDirection";
            this.ckOverwriteConflictsInDirection.Size = new System.Drawing.Size(214, 23);
            this.ckOverwriteConflictsInDirection.TabIndex = 10;
            this.ckOverwriteConflictsInDirection.SelectedIndexChanged += new System.EventHandler(this.ckOverwriteConflictsInDirection_SelectedIndexChanged);
            // 
            // rbKeepConflictsUndone
            // 
            this.rbKeepConflictsUndone.AutoSize = true;
            this.rbKeepConflictsUndone.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rbKeepConflictsUndone.Location = new System.Drawing.Point(527, 141);
            this.rbKeepConflictsUndone.Name = "rbKeepConflictsUndone";
            this.rbKeepConflictsUndone.Size = new System.Drawing.Size(177, 19);
            this.rbKeepConflictsUndone.TabIndex = 11;
            this.rbKeepConflictsUndone.TabStop = true;
            this.rbKeepConflictsUndone.Text = "Konflikte unbearbeitet lassen";
            this.rbKeepConflictsUndone.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rbKeepConflictsUndone.UseVisualStyleBackColor = true;
            this.rbKeepConflictsUndone.CheckedChanged += new System.EventHandler(this.rbKeepConflictsUndone_CheckedChanged);
            // 
            // rbOverwriteConflictsInDirection
            // 
            this.rbOverwriteConflictsInDirection.AutoSize = true;
            this.rbOverwriteConflictsInDirection.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rbOverwriteConflictsInDirection.Location = new System.Drawing.Point(527, 96);
            this.rbOverwriteConflictsInDirection.Name = "rbOverwriteConflictsInDirection";
            this.rbOverwriteConflictsInDirection.Size = new System.Drawing.Size(219, 19);
            this.rbOverwriteConflictsInDirection.TabIndex = 9;
            this.rbOverwriteConflictsInDirection.TabStop = true;
            this.rbOverwriteConflictsInDirection.Text = "Konflikte automatisch überschreiben";
            this.rbOverwriteConflictsInDirection.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rbOverwriteConflictsInDirection.UseVisualStyleBackColor = true;
            this.rbOverwriteConflictsInDirection.CheckedChanged += new System.EventHandler(this.rbOverwriteConflictsInDirection_CheckedChanged);
            // 
            // rbKonflikteManuellBestaetigen
            // 
            this.rbKonflikteManuellBestaetigen.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rbKonflikteManuellBestaetigen.Location = new System.Drawing.Point(527, 75);
            this.rbKonflikteManuellBestaetigen.Name = "rbKonflikteManuellBestaetigen";
            this.rbKonflikteManuellBestaetigen.Size = new System.Drawing.Size(200, 19);
            this.rbKonflikteManuellBestaetigen.TabIndex = 8;
            this.rbKonflikteManuellBestaetigen.TabStop = true;
            this.rbKonflikteManuellBestaetigen.Text = "Nur Konflikte manuell bestätigen";
            this.rbKonflikteManuellBestaetigen.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rbKonflikteManuellBestaetigen.UseVisualStyleBackColor = true;
            this.rbKonflikteManuellBestaetigen.CheckedChanged += new System.EventHandler(this.rbKonflikteManuellBestaetigen_CheckedChanged);
            // 
            // rbAlleEinzelnBestaetigen
            // 
            this.rbAlleEinzelnBestaetigen.AutoSize = true;
            this.rbAlleEinzelnBestaetigen.Checked = true;
            this.rbAlleEinzelnBestaetigen.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.rbAlleEinzelnBestaetigen.Location = new System.Drawing.Point(527, 54);
            this.rbAlleEinzelnBestaetigen.Name = "rbAlleEinzelnBestaetigen";
            this.rbAlleEinzelnBestaetigen.Size = new System.Drawing.Size(189, 19);
            this.rbAlleEinzelnBestaetigen.TabIndex = 7;
            this.rbAlleEinzelnBestaetigen.TabStop = true;
            this.rbAlleEinzelnBestaetigen.Text = "Alle Einträge einzeln bestätigen";
            this.rbAlleEinzelnBestaetigen.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rbAlleEinzelnBestaetigen.UseVisualStyleBackColor = true;
            this.rbAlleEinzelnBestaetigen.CheckedChanged += new System.EventHandler(this.rbAlleEinzelnBestaetigen_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label5.Location = new System.Drawing.Point(297, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(195, 15);
            this.label5.TabIndex = 6;
            this.label5.Text = "Folgende Gruppen berücksichtigen:";
            // 
            // tabControlGruppen
            // 
            this.tabControlGruppen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlGruppen.Controls.Add(this.tabPageCKtoOL);
            this.tabControlGruppen.Controls.Add(this.tabPageOLtoCK);
            this.tabControlGruppen.Location = new System.Drawing.Point(302, 48);
            this.tabControlGruppen.Name = "tabControlGruppen";
            this.tabControlGruppen.SelectedIndex = 0;
            this.tabControlGruppen.Size = new System.Drawing.Size(200, 120);
            this.tabControlGruppen.TabIndex = 6;
            this.tabControlGruppen.Click += new System.EventHandler(this.tabControlGruppen_Click);
            // 
            // tabPageCKtoOL
            // 
            this.tabPageCKtoOL.Controls.Add(this.lbCKReadableGroups);
            this.tabPageCKtoOL.Location = new System.Drawing.Point(4, 24);
            this.tabPageCKtoOL.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageCKtoOL.Name = "tabPageCKtoOL";
            this.tabPageCKtoOL.Size = new System.Drawing.Size(192, 92);
            this.tabPageCKtoOL.TabIndex = 0;
            this.tabPageCKtoOL.Text = "CK -> OL:";
            this.tabPageCKtoOL.UseVisualStyleBackColor = true;
            // 
            // lbCKReadableGroups
            // 
            this.lbCKReadableGroups.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbCKReadableGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCKReadableGroups.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lbCKReadableGroups.FormattingEnabled = true;
            this.lbCKReadableGroups.ItemHeight = 15;
            this.lbCKReadableGroups.Location = new System.Drawing.Point(0, 0);
            this.lbCKReadableGroups.Margin = new System.Windows.Forms.Padding(0);
            this.lbCKReadableGroups.Name = "lbCKReadableGroups";
            this.lbCKReadableGroups.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbCKReadableGroups.Size = new System.Drawing.Size(192, 92);
            this.lbCKReadableGroups.TabIndex = 0;
            // 
            // tabPageOLtoCK
            // 
            this.tabPageOLtoCK.Controls.Add(this.lbOLCategories);
            this.tabPageOLtoCK.Location = new System.Drawing.Point(4, 24);
            this.tabPageOLtoCK.Name = "tabPageOLtoCK";
            this.tabPageOLtoCK.Size = new System.Drawing.Size(192, 92);
            this.tabPageOLtoCK.TabIndex = 1;
            this.tabPageOLtoCK.Text = "CK <- OL:";
            this.tabPageOLtoCK.UseVisualStyleBackColor = true;
            // 
            // lbOLCategories
            // 
            this.lbOLCategories.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbOLCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbOLCategories.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.lbOLCategories.FormattingEnabled = true;
            this.lbOLCategories.ItemHeight = 15;
            this.lbOLCategories.Location = new System.Drawing.Point(0, 0);
            this.lbOLCategories.Margin = new System.Windows.Forms.Padding(0);
            this.lbOLCategories.Name = "lbOLCategories";
            this.lbOLCategories.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbOLCategories.Size = new System.Drawing.Size(192, 92);
            this.lbOLCategories.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label4.Location = new System.Drawing.Point(108, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 15);
            this.label4.TabIndex = 4;
            this.label4.Text = "Termine im Zeitraum:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(116, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 15);
            this.label3.TabIndex = 3;
            this.label3.Text = "Bis:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(111, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Von:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnDeleteAllOutlookEvents
            // 
            this.btnDeleteAllOutlookEvents.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnDeleteAllOutlookEvents.ForeColor = System.Drawing.Color.Red;
            this.btnDeleteAllOutlookEvents.Location = new System.Drawing.Point(633, 44);
            this.btnDeleteAllOutlookEvents.Name = "btnDeleteAllOutlookEvents";
            this.btnDeleteAllOutlookEvents.Size = new System.Drawing.Size(185, 53);
            this.btnDeleteAllOutlookEvents.TabIndex = 13;
            this.btnDeleteAllOutlookEvents.Text = "Alle Outlook-Termine in ausgw. OL-Kalenderblatt löschen";
            this.btnDeleteAllOutlookEvents.UseVisualStyleBackColor = true;
            this.btnDeleteAllOutlookEvents.Visible = false;
            this.btnDeleteAllOutlookEvents.Click += new System.EventHandler(this.btnDeleteAllOutlookEvents_Click);
            // 
            // lblFortschrittText
            // 
            this.lblFortschrittText.BackColor = System.Drawing.Color.Transparent;
            this.lblFortschrittText.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblFortschrittText.Location = new System.Drawing.Point(780, 111);
            this.lblFortschrittText.Name = "lblFortschrittText";
            this.lblFortschrittText.Size = new System.Drawing.Size(53, 18);
            this.lblFortschrittText.TabIndex = 13;
            this.lblFortschrittText.Text = "0 / 0";
            this.lblFortschrittText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 110);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(770, 21);
            this.progressBar.TabIndex = 14;
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.btnStop.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnStop.Location = new System.Drawing.Point(420, 314);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(79, 29);
            this.btnStop.TabIndex = 13;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnCKtoOL
            // 
            this.btnCKtoOL.Enabled = false;
            this.btnCKtoOL.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.btnCKtoOL.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCKtoOL.Image = global::CKSync2.Properties.Resources.PfeilRechtsBlau;
            this.btnCKtoOL.Location = new System.Drawing.Point(367, 357);
            this.btnCKtoOL.Name = "btnCKtoOL";
            this.btnCKtoOL.Size = new System.Drawing.Size(97, 29);
            this.btnCKtoOL.TabIndex = 14;
            this.btnCKtoOL.UseVisualStyleBackColor = true;
            this.btnCKtoOL.Click += new System.EventHandler(this.btnCKtoOL_Click);
            // 
            // btnOLtoCK
            // 
            this.btnOLtoCK.Enabled = false;
            this.btnOLtoCK.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.btnOLtoCK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnOLtoCK.Image = global::CKSync2.Properties.Resources.PfeilLinksBlau;
            this.btnOLtoCK.Location = new System.Drawing.Point(367, 386);
            this.btnOLtoCK.Name = "btnOLtoCK";
            this.btnOLtoCK.Size = new System.Drawing.Size(97, 29);
            this.btnOLtoCK.TabIndex = 15;
            this.btnOLtoCK.UseVisualStyleBackColor = true;
            this.btnOLtoCK.Click += new System.EventHandler(this.btnOLtoCK_Click);
            // 
            // btnUebergehen
            // 
            this.btnUebergehen.Enabled = false;
            this.btnUebergehen.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.btnUebergehen.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnUebergehen.Location = new System.Drawing.Point(367, 415);
            this.btnUebergehen.Name = "btnUebergehen";
            this.btnUebergehen.Size = new System.Drawing.Size(97, 29);
            this.btnUebergehen.TabIndex = 16;
            this.btnUebergehen.Text = "Übergehen";
            this.btnUebergehen.UseVisualStyleBackColor = true;
            this.btnUebergehen.Click += new System.EventHandler(this.btnUebergehen_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Enabled = false;
            this.btnAbbrechen.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.btnAbbrechen.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnAbbrechen.Location = new System.Drawing.Point(367, 444);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(97, 29);
            this.btnAbbrechen.TabIndex = 17;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Controls.Add(this.lblFortschrittText);
            this.panel1.Controls.Add(this.progressBar);
            this.panel1.Controls.Add(this.textBoxLog);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 658);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(836, 139);
            this.panel1.TabIndex = 22;
            // 
            // rtbCK
            // 
            this.rtbCK.Location = new System.Drawing.Point(12, 349);
            this.rtbCK.Name = "rtbCK";
            this.rtbCK.ReadOnly = true;
            this.rtbCK.Size = new System.Drawing.Size(349, 129);
            this.rtbCK.TabIndex = 23;
            this.rtbCK.TabStop = false;
            this.rtbCK.Text = "";
            // 
            // rtbOL
            // 
            this.rtbOL.BackColor = System.Drawing.SystemColors.Control;
            this.rtbOL.Location = new System.Drawing.Point(470, 349);
            this.rtbOL.Name = "rtbOL";
            this.rtbOL.ReadOnly = true;
            this.rtbOL.Size = new System.Drawing.Size(354, 129);
            this.rtbOL.TabIndex = 24;
            this.rtbOL.TabStop = false;
            this.rtbOL.Text = "";
            // 
            // gbEinstellungenOLtoCK
            // 
            this.gbEinstellungenOLtoCK.Controls.Add(this.cbOLtoCKUseWriteSettingsForAll);
            this.gbEinstellungenOLtoCK.Controls.Add(this.gbAnzeigeOLtoCK);
            this.gbEinstellungenOLtoCK.Controls.Add(this.gbStatusOLtoCK);
            this.gbEinstellungenOLtoCK.Controls.Add(this.gbGruppenzuordnungenOLtoCK);
            this.gbEinstellungenOLtoCK.Enabled = false;
            this.gbEinstellungenOLtoCK.Location = new System.Drawing.Point(12, 499);
            this.gbEinstellungenOLtoCK.Name = "gbEinstellungenOLtoCK";
            this.gbEinstellungenOLtoCK.Size = new System.Drawing.Size(812, 146);
            this.gbEinstellungenOLtoCK.TabIndex = 28;
            this.gbEinstellungenOLtoCK.TabStop = false;
            this.gbEinstellungenOLtoCK.Text = "Detail-Einstellungen für Schreibrichtung Outlook -> CKalender";
            // 
            // cbOLtoCKUseWriteSettingsForAll
            // 
            this.cbOLtoCKUseWriteSettingsForAll.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cbOLtoCKUseWriteSettingsForAll.Location = new System.Drawing.Point(625, 28);
            this.cbOLtoCKUseWriteSettingsForAll.Name = "cbOLtoCKUseWriteSettingsForAll";
            this.cbOLtoCKUseWriteSettingsForAll.Size = new System.Drawing.Size(181, 99);
            this.cbOLtoCKUseWriteSettingsForAll.TabIndex = 31;
            this.cbOLtoCKUseWriteSettingsForAll.Text = "Diese Einstellungen auf \r\nalle Termineinträge von \r\nOutlook nach CKalender \r\nanwe" +
    "nden - unabhängig \r\nihrer bisherigen Einstel-\r\nlungen";
            this.cbOLtoCKUseWriteSettingsForAll.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbOLtoCKUseWriteSettingsForAll.UseVisualStyleBackColor = true;
            // 
            // gbAnzeigeOLtoCK
            // 
            this.gbAnzeigeOLtoCK.Controls.Add(this.rbDisplayPublicOLtoCK);
            this.gbAnzeigeOLtoCK.Controls.Add(this.rbDisplayInternalOLtoCK);
            this.gbAnzeigeOLtoCK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.gbAnzeigeOLtoCK.Location = new System.Drawing.Point(464, 28);
            this.gbAnzeigeOLtoCK.Name = "gbAnzeigeOLtoCK";
            this.gbAnzeigeOLtoCK.Size = new System.Drawing.Size(151, 100);
            this.gbAnzeigeOLtoCK.TabIndex = 30;
            this.gbAnzeigeOLtoCK.TabStop = false;
            this.gbAnzeigeOLtoCK.Text = "Anzeige:";
            // 
            // rbDisplayPublicOLtoCK
            // 
            this.rbDisplayPublicOLtoCK.AutoSize = true;
            this.rbDisplayPublicOLtoCK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.rbDisplayPublicOLtoCK.Location = new System.Drawing.Point(10, 47);
            this.rbDisplayPublicOLtoCK.Name = "rbDisplayPublicOLtoCK";
            this.rbDisplayPublicOLtoCK.Size = new System.Drawing.Size(76, 19);
            this.rbDisplayPublicOLtoCK.TabIndex = 22;
            this.rbDisplayPublicOLtoCK.Text = "öffentlich";
            this.rbDisplayPublicOLtoCK.UseVisualStyleBackColor = true;
            // 
            // rbDisplayInternalOLtoCK
            // 
            this.rbDisplayInternalOLtoCK.AutoSize = true;
            this.rbDisplayInternalOLtoCK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.rbDisplayInternalOLtoCK.Location = new System.Drawing.Point(10, 23);
            this.rbDisplayInternalOLtoCK.Name = "rbDisplayInternalOLtoCK";
            this.rbDisplayInternalOLtoCK.Size = new System.Drawing.Size(56, 19);
            this.rbDisplayInternalOLtoCK.TabIndex = 21;
            this.rbDisplayInternalOLtoCK.Text = "intern";
            this.rbDisplayInternalOLtoCK.UseVisualStyleBackColor = true;
            // 
            // gbStatusOLtoCK
            // 
            this.gbStatusOLtoCK.Controls.Add(this.rbFixOLtoCK);
            this.gbStatusOLtoCK.Controls.Add(this.rbPlanningOLtoCK);
            this.gbStatusOLtoCK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.gbStatusOLtoCK.Location = new System.Drawing.Point(290, 28);
            this.gbStatusOLtoCK.Name = "gbStatusOLtoCK";
            this.gbStatusOLtoCK.Size = new System.Drawing.Size(151, 101);
            this.gbStatusOLtoCK.TabIndex = 29;
            this.gbStatusOLtoCK.TabStop = false;
            this.gbStatusOLtoCK.Text = "Status:";
            // 
            // rbFixOLtoCK
            // 
            this.rbFixOLtoCK.AutoSize = true;
            this.rbFixOLtoCK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.rbFixOLtoCK.Location = new System.Drawing.Point(16, 47);
            this.rbFixOLtoCK.Name = "rbFixOLtoCK";
            this.rbFixOLtoCK.Size = new System.Drawing.Size(40, 19);
            this.rbFixOLtoCK.TabIndex = 20;
            this.rbFixOLtoCK.Text = "Fix";
            this.rbFixOLtoCK.UseVisualStyleBackColor = true;
            // 
            // rbPlanningOLtoCK
            // 
            this.rbPlanningOLtoCK.AutoSize = true;
            this.rbPlanningOLtoCK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.rbPlanningOLtoCK.Location = new System.Drawing.Point(16, 22);
            this.rbPlanningOLtoCK.Name = "rbPlanningOLtoCK";
            this.rbPlanningOLtoCK.Size = new System.Drawing.Size(69, 19);
            this.rbPlanningOLtoCK.TabIndex = 19;
            this.rbPlanningOLtoCK.Text = "Planung";
            this.rbPlanningOLtoCK.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.rbPlanningOLtoCK.UseVisualStyleBackColor = true;
            // 
            // gbGruppenzuordnungenOLtoCK
            // 
            this.gbGruppenzuordnungenOLtoCK.Controls.Add(this.lbWriteableGroupsWriteOLtoCK);
            this.gbGruppenzuordnungenOLtoCK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.gbGruppenzuordnungenOLtoCK.Location = new System.Drawing.Point(12, 28);
            this.gbGruppenzuordnungenOLtoCK.Name = "gbGruppenzuordnungenOLtoCK";
            this.gbGruppenzuordnungenOLtoCK.Size = new System.Drawing.Size(257, 101);
            this.gbGruppenzuordnungenOLtoCK.TabIndex = 28;
            this.gbGruppenzuordnungenOLtoCK.TabStop = false;
            this.gbGruppenzuordnungenOLtoCK.Text = "Gruppen-Zuordnungen:";
            // 
            // lbWriteableGroupsWriteOLtoCK
            // 
            this.lbWriteableGroupsWriteOLtoCK.FormattingEnabled = true;
            this.lbWriteableGroupsWriteOLtoCK.ItemHeight = 15;
            this.lbWriteableGroupsWriteOLtoCK.Location = new System.Drawing.Point(0, 20);
            this.lbWriteableGroupsWriteOLtoCK.Name = "lbWriteableGroupsWriteOLtoCK";
            this.lbWriteableGroupsWriteOLtoCK.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbWriteableGroupsWriteOLtoCK.Size = new System.Drawing.Size(257, 79);
            this.lbWriteableGroupsWriteOLtoCK.TabIndex = 18;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.NavajoWhite;
            this.ClientSize = new System.Drawing.Size(836, 797);
            this.Controls.Add(this.gbEinstellungenOLtoCK);
            this.Controls.Add(this.btnDeleteAllOutlookEvents);
            this.Controls.Add(this.rtbOL);
            this.Controls.Add(this.rtbCK);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.btnUebergehen);
            this.Controls.Add(this.btnOLtoCK);
            this.Controls.Add(this.btnCKtoOL);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.groupBoxSynchronisationsEinschraenkungen);
            this.Controls.Add(this.pictureBoxOutlook);
            this.Controls.Add(this.pictureBoxCKalender);
            this.Controls.Add(this.cbOLtoCK);
            this.Controls.Add(this.cbCKtoOL);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.menuStrip1);
            this.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "CKSync2";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCKalender)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOutlook)).EndInit();
            this.groupBoxSynchronisationsEinschraenkungen.ResumeLayout(false);
            this.groupBoxSynchronisationsEinschraenkungen.PerformLayout();
            this.tabControlGruppen.ResumeLayout(false);
            this.tabPageCKtoOL.ResumeLayout(false);
            this.tabPageOLtoCK.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbEinstellungenOLtoCK.ResumeLayout(false);
            this.gbAnzeigeOLtoCK.ResumeLayout(false);
            this.gbAnzeigeOLtoCK.PerformLayout();
            this.gbStatusOLtoCK.ResumeLayout(false);
            this.gbStatusOLtoCK.PerformLayout();
            this.gbGruppenzuordnungenOLtoCK.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.TextBox textBoxLog;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem einstellungenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hilfeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wichtigeNutzungsFunktionshinweiseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbCKtoOL;
        private System.Windows.Forms.CheckBox cbOLtoCK;
        private System.Windows.Forms.PictureBox pictureBoxCKalender;
        private System.Windows.Forms.PictureBox pictureBoxOutlook;
        private System.Windows.Forms.GroupBox groupBoxSynchronisationsEinschraenkungen;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabControl tabControlGruppen;
        private System.Windows.Forms.TabPage tabPageCKtoOL;
        private System.Windows.Forms.TabPage tabPageOLtoCK;
        private System.Windows.Forms.ComboBox ckOverwriteConflictsInDirection;
        private System.Windows.Forms.RadioButton rbKeepConflictsUndone;
        private System.Windows.Forms.RadioButton rbOverwriteConflictsInDirection;
        private System.Windows.Forms.RadioButton rbKonflikteManuellBestaetigen;
        private System.Windows.Forms.RadioButton rbAlleEinzelnBestaetigen;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox cbDeletionsToo;
        private System.Windows.Forms.CheckBox cbCyclicEventsToo;
        private System.Windows.Forms.Label lblFortschrittText;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnCKtoOL;
        private System.Windows.Forms.Button btnOLtoCK;
        private System.Windows.Forms.Button btnUebergehen;
        private System.Windows.Forms.Button btnAbbrechen;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListBox lbCKReadableGroups;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.DateTimePicker dtpUntil;
        private System.Windows.Forms.RichTextBox rtbCK;
        private System.Windows.Forms.RichTextBox rtbOL;
        private System.Windows.Forms.Button btnDeleteAllOutlookEvents;
        private System.Windows.Forms.ListBox lbOLCategories;
        private System.Windows.Forms.GroupBox gbEinstellungenOLtoCK;
        private System.Windows.Forms.GroupBox gbAnzeigeOLtoCK;
        private System.Windows.Forms.RadioButton rbDisplayPublicOLtoCK;
        private System.Windows.Forms.RadioButton rbDisplayInternalOLtoCK;
        private System.Windows.Forms.GroupBox gbStatusOLtoCK;
        private System.Windows.Forms.RadioButton rbFixOLtoCK;
        private System.Windows.Forms.RadioButton rbPlanningOLtoCK;
        private System.Windows.Forms.GroupBox gbGruppenzuordnungenOLtoCK;
        private System.Windows.Forms.ListBox lbWriteableGroupsWriteOLtoCK;
        private System.Windows.Forms.CheckBox cbOLtoCKUseWriteSettingsForAll;
        private System.Windows.Forms.ToolStripMenuItem autoSyncToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem konfigurationLadenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem konfigurationSpeichernToolStripMenuItem;
    }
}
