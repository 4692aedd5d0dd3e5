namespace RALLATO.ALRARIX.Config
{
    partial class Main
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.sExportDirSelected = new System.Windows.Forms.Label();
            this.lEdgeDetect = new System.Windows.Forms.Label();
            this.sEdgeDetect = new System.Windows.Forms.Label();
            this.lExportDirSelected = new System.Windows.Forms.Label();
            this.sExportConfig = new System.Windows.Forms.Label();
            this.lExportConfig = new System.Windows.Forms.Label();
            this.sTaskUpload = new System.Windows.Forms.Label();
            this.lTaskUpload = new System.Windows.Forms.Label();
            this.sAPIcreds = new System.Windows.Forms.Label();
            this.lAPIcreds = new System.Windows.Forms.Label();
            this.bRunConfig = new System.Windows.Forms.Button();
            this.bTaskUpload = new System.Windows.Forms.Button();
            this.bAPIcreds = new System.Windows.Forms.Button();
            this.tDoneWithConfig = new System.Windows.Forms.Timer(this.components);
            this.lAPIcredsChecked = new System.Windows.Forms.Label();
            this.sAPIcredsChecked = new System.Windows.Forms.Label();
            this.lMapping = new System.Windows.Forms.Label();
            this.sMapping = new System.Windows.Forms.Label();
            this.bDoMapping = new System.Windows.Forms.Button();
            this.openEdgeSettingsFile = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupScheduledTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theEdgeExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fixChangeConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manuallyLocateConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rallatoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aPICredentialsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.storeEmployeeMappingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manuallyExecuteScheduledTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendTroubleshootingDataToRALLATOSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pSearchRunning = new System.Windows.Forms.PictureBox();
            this.bSearchDrives = new System.Windows.Forms.Button();
            this.gSearchResults = new System.Windows.Forms.GroupBox();
            this.bSelectFile = new System.Windows.Forms.Button();
            this.lSelectFile = new System.Windows.Forms.Label();
            this.lSearchResults = new System.Windows.Forms.ListBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lFiles = new System.Windows.Forms.ToolStripStatusLabel();
            this.statFiles = new System.Windows.Forms.ToolStripStatusLabel();
            this.lDirs = new System.Windows.Forms.ToolStripStatusLabel();
            this.statDirs = new System.Windows.Forms.ToolStripStatusLabel();
            this.lAccess = new System.Windows.Forms.ToolStripStatusLabel();
            this.statAccess = new System.Windows.Forms.ToolStripStatusLabel();
            this.lFound = new System.Windows.Forms.ToolStripStatusLabel();
            this.statFound = new System.Windows.Forms.ToolStripStatusLabel();
            this.lInvalid = new System.Windows.Forms.ToolStripStatusLabel();
            this.statInvalid = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSearchRunning)).BeginInit();
            this.gSearchResults.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // sExportDirSelected
            // 
            this.sExportDirSelected.AutoSize = true;
            this.sExportDirSelected.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.sExportDirSelected.ForeColor = System.Drawing.Color.Red;
            this.sExportDirSelected.Location = new System.Drawing.Point(22, 142);
            this.sExportDirSelected.Name = "sExportDirSelected";
            this.sExportDirSelected.Size = new System.Drawing.Size(44, 36);
            this.sExportDirSelected.TabIndex = 0;
            this.sExportDirSelected.Text = "ý";
            // 
            // lEdgeDetect
            // 
            this.lEdgeDetect.AutoSize = true;
            this.lEdgeDetect.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lEdgeDetect.Location = new System.Drawing.Point(73, 42);
            this.lEdgeDetect.Name = "lEdgeDetect";
            this.lEdgeDetect.Size = new System.Drawing.Size(165, 23);
            this.lEdgeDetect.TabIndex = 1;
            this.lEdgeDetect.Text = "Detected The Edge™";
            // 
            // sEdgeDetect
            // 
            this.sEdgeDetect.AutoSize = true;
            this.sEdgeDetect.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.sEdgeDetect.ForeColor = System.Drawing.Color.Green;
            this.sEdgeDetect.Location = new System.Drawing.Point(22, 37);
            this.sEdgeDetect.Name = "sEdgeDetect";
            this.sEdgeDetect.Size = new System.Drawing.Size(44, 36);
            this.sEdgeDetect.TabIndex = 2;
            this.sEdgeDetect.Text = "þ";
            // 
            // lExportDirSelected
            // 
            this.lExportDirSelected.AutoSize = true;
            this.lExportDirSelected.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lExportDirSelected.Location = new System.Drawing.Point(72, 147);
            this.lExportDirSelected.Name = "lExportDirSelected";
            this.lExportDirSelected.Size = new System.Drawing.Size(209, 23);
            this.lExportDirSelected.TabIndex = 4;
            this.lExportDirSelected.Text = "Export Directory Detected";
            // 
            // sExportConfig
            // 
            this.sExportConfig.AutoSize = true;
            this.sExportConfig.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.sExportConfig.ForeColor = System.Drawing.Color.Red;
            this.sExportConfig.Location = new System.Drawing.Point(22, 84);
            this.sExportConfig.Name = "sExportConfig";
            this.sExportConfig.Size = new System.Drawing.Size(44, 36);
            this.sExportConfig.TabIndex = 7;
            this.sExportConfig.Text = "ý";
            // 
            // lExportConfig
            // 
            this.lExportConfig.AutoSize = true;
            this.lExportConfig.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lExportConfig.Location = new System.Drawing.Point(72, 90);
            this.lExportConfig.Name = "lExportConfig";
            this.lExportConfig.Size = new System.Drawing.Size(214, 23);
            this.lExportConfig.TabIndex = 8;
            this.lExportConfig.Text = "RALLATO Export Configuration";
            // 
            // sTaskUpload
            // 
            this.sTaskUpload.AutoSize = true;
            this.sTaskUpload.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.sTaskUpload.ForeColor = System.Drawing.Color.Red;
            this.sTaskUpload.Location = new System.Drawing.Point(22, 375);
            this.sTaskUpload.Name = "sTaskUpload";
            this.sTaskUpload.Size = new System.Drawing.Size(44, 36);
            this.sTaskUpload.TabIndex = 9;
            this.sTaskUpload.Text = "ý";
            // 
            // lTaskUpload
            // 
            this.lTaskUpload.AutoSize = true;
            this.lTaskUpload.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lTaskUpload.Location = new System.Drawing.Point(72, 380);
            this.lTaskUpload.Name = "lTaskUpload";
            this.lTaskUpload.Size = new System.Drawing.Size(278, 23);
            this.lTaskUpload.TabIndex = 10;
            this.lTaskUpload.Text = "RALLATO Upload Scheduled Task Setup";
            // 
            // sAPIcreds
            // 
            this.sAPIcreds.AutoSize = true;
            this.sAPIcreds.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.sAPIcreds.ForeColor = System.Drawing.Color.Red;
            this.sAPIcreds.Location = new System.Drawing.Point(22, 193);
            this.sAPIcreds.Name = "sAPIcreds";
            this.sAPIcreds.Size = new System.Drawing.Size(44, 36);
            this.sAPIcreds.TabIndex = 11;
            this.sAPIcreds.Text = "ý";
            // 
            // lAPIcreds
            // 
            this.lAPIcreds.AutoSize = true;
            this.lAPIcreds.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lAPIcreds.Location = new System.Drawing.Point(73, 198);
            this.lAPIcreds.Name = "lAPIcreds";
            this.lAPIcreds.Size = new System.Drawing.Size(289, 23);
            this.lAPIcreds.TabIndex = 12;
            this.lAPIcreds.Text = "RALLATO/Edge API Credentials Provided";
            // 
            // bRunConfig
            // 
            this.bRunConfig.Enabled = false;
            this.bRunConfig.Location = new System.Drawing.Point(77, 111);
            this.bRunConfig.Name = "bRunConfig";
            this.bRunConfig.Size = new System.Drawing.Size(174, 23);
            this.bRunConfig.TabIndex = 14;
            this.bRunConfig.Text = "Fix/Change Configuration";
            this.bRunConfig.UseVisualStyleBackColor = true;
            this.bRunConfig.Click += new System.EventHandler(this.bRunConfig_Click);
            // 
            // bTaskUpload
            // 
            this.bTaskUpload.Enabled = false;
            this.bTaskUpload.Location = new System.Drawing.Point(77, 405);
            this.bTaskUpload.Name = "bTaskUpload";
            this.bTaskUpload.Size = new System.Drawing.Size(268, 23);
            this.bTaskUpload.TabIndex = 16;
            this.bTaskUpload.Text = "Setup RALLATO Upload Scheduled Task";
            this.bTaskUpload.UseVisualStyleBackColor = true;
            this.bTaskUpload.Click += new System.EventHandler(this.bTaskUpload_Click);
            // 
            // bAPIcreds
            // 
            this.bAPIcreds.Location = new System.Drawing.Point(77, 220);
            this.bAPIcreds.Name = "bAPIcreds";
            this.bAPIcreds.Size = new System.Drawing.Size(285, 23);
            this.bAPIcreds.TabIndex = 17;
            this.bAPIcreds.Text = "Provide/Update RALLATO/Edge API Credentials";
            this.bAPIcreds.UseVisualStyleBackColor = true;
            this.bAPIcreds.Click += new System.EventHandler(this.bAPIcreds_Click);
            // 
            // tDoneWithConfig
            // 
            this.tDoneWithConfig.Interval = 500;
            this.tDoneWithConfig.Tick += new System.EventHandler(this.CheckIfConfigClosed);
            // 
            // lAPIcredsChecked
            // 
            this.lAPIcredsChecked.AutoSize = true;
            this.lAPIcredsChecked.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lAPIcredsChecked.Location = new System.Drawing.Point(72, 265);
            this.lAPIcredsChecked.Name = "lAPIcredsChecked";
            this.lAPIcredsChecked.Size = new System.Drawing.Size(301, 23);
            this.lAPIcredsChecked.TabIndex = 19;
            this.lAPIcredsChecked.Text = "RALLATO/Edge API Credentials Confirmed";
            // 
            // sAPIcredsChecked
            // 
            this.sAPIcredsChecked.AutoSize = true;
            this.sAPIcredsChecked.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.sAPIcredsChecked.ForeColor = System.Drawing.Color.Red;
            this.sAPIcredsChecked.Location = new System.Drawing.Point(22, 260);
            this.sAPIcredsChecked.Name = "sAPIcredsChecked";
            this.sAPIcredsChecked.Size = new System.Drawing.Size(44, 36);
            this.sAPIcredsChecked.TabIndex = 18;
            this.sAPIcredsChecked.Text = "ý";
            // 
            // lMapping
            // 
            this.lMapping.AutoSize = true;
            this.lMapping.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lMapping.Location = new System.Drawing.Point(72, 313);
            this.lMapping.Name = "lMapping";
            this.lMapping.Size = new System.Drawing.Size(293, 23);
            this.lMapping.TabIndex = 22;
            this.lMapping.Text = "RALLATO/Edge Employee/Store Mapping";
            // 
            // sMapping
            // 
            this.sMapping.AutoSize = true;
            this.sMapping.Font = new System.Drawing.Font("Wingdings", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.sMapping.ForeColor = System.Drawing.Color.Red;
            this.sMapping.Location = new System.Drawing.Point(22, 308);
            this.sMapping.Name = "sMapping";
            this.sMapping.Size = new System.Drawing.Size(44, 36);
            this.sMapping.TabIndex = 21;
            this.sMapping.Text = "ý";
            // 
            // bDoMapping
            // 
            this.bDoMapping.Enabled = false;
            this.bDoMapping.Location = new System.Drawing.Point(78, 339);
            this.bDoMapping.Name = "bDoMapping";
            this.bDoMapping.Size = new System.Drawing.Size(284, 23);
            this.bDoMapping.TabIndex = 25;
            this.bDoMapping.Text = "Setup Employee/Store Mapping";
            this.bDoMapping.UseVisualStyleBackColor = true;
            this.bDoMapping.Click += new System.EventHandler(this.bDoMapping_Click);
            // 
            // openEdgeSettingsFile
            // 
            this.openEdgeSettingsFile.DefaultExt = "xml";
            this.openEdgeSettingsFile.Filter = "Edge XML Configuration File|settings.xml|All XML Files (*.xml)|*.xml|All files (*.*)|*.*";
            this.openEdgeSettingsFile.Title = "Select The Edge RALLATO Export Settings File";
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationToolStripMenuItem,
            this.theEdgeExportToolStripMenuItem,
            this.rallatoToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(687, 24);
            this.menuStrip.TabIndex = 28;
            this.menuStrip.Text = "menuStrip1";
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.setupScheduledTaskToolStripMenuItem});
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(93, 20);
            this.configurationToolStripMenuItem.Text = "&Configuration";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.refreshToolStripMenuItem.Text = "&Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // setupScheduledTaskToolStripMenuItem
            // 
            this.setupScheduledTaskToolStripMenuItem.Enabled = false;
            this.setupScheduledTaskToolStripMenuItem.Name = "setupScheduledTaskToolStripMenuItem";
            this.setupScheduledTaskToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.setupScheduledTaskToolStripMenuItem.Text = "Setup &Scheduled Task...";
            this.setupScheduledTaskToolStripMenuItem.Click += new System.EventHandler(this.bTaskUpload_Click);
            // 
            // theEdgeExportToolStripMenuItem
            // 
            this.theEdgeExportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fixChangeConfigurationToolStripMenuItem,
            this.manuallyLocateConfigurationToolStripMenuItem});
            this.theEdgeExportToolStripMenuItem.Name = "theEdgeExportToolStripMenuItem";
            this.theEdgeExportToolStripMenuItem.Size = new System.Drawing.Size(104, 20);
            this.theEdgeExportToolStripMenuItem.Text = "The Edge &Export";
            // 
            // fixChangeConfigurationToolStripMenuItem
            // 
            this.fixChangeConfigurationToolStripMenuItem.Enabled = false;
            this.fixChangeConfigurationToolStripMenuItem.Name = "fixChangeConfigurationToolStripMenuItem";
            this.fixChangeConfigurationToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this.fixChangeConfigurationToolStripMenuItem.Text = "Fix/&Change Configuration...";
            this.fixChangeConfigurationToolStripMenuItem.Click += new System.EventHandler(this.bRunConfig_Click);
            // 
            // manuallyLocateConfigurationToolStripMenuItem
            // 
            this.manuallyLocateConfigurationToolStripMenuItem.Name = "manuallyLocateConfigurationToolStripMenuItem";
            this.manuallyLocateConfigurationToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this.manuallyLocateConfigurationToolStripMenuItem.Text = "&Manually Locate Configuration...";
            this.manuallyLocateConfigurationToolStripMenuItem.Click += new System.EventHandler(this.manualConfig_Click);
            // 
            // rallatoToolStripMenuItem
            // 
            this.rallatoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aPICredentialsToolStripMenuItem,
            this.storeEmployeeMappingToolStripMenuItem,
            this.manuallyExecuteScheduledTaskToolStripMenuItem});
            this.rallatoToolStripMenuItem.Name = "rallatoToolStripMenuItem";
            this.rallatoToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.rallatoToolStripMenuItem.Text = "&RALLATO";
            // 
            // aPICredentialsToolStripMenuItem
            // 
            this.aPICredentialsToolStripMenuItem.Name = "aPICredentialsToolStripMenuItem";
            this.aPICredentialsToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.aPICredentialsToolStripMenuItem.Text = "&API Credentials...";
            this.aPICredentialsToolStripMenuItem.Click += new System.EventHandler(this.bAPIcreds_Click);
            // 
            // storeEmployeeMappingToolStripMenuItem
            // 
            this.storeEmployeeMappingToolStripMenuItem.Enabled = false;
            this.storeEmployeeMappingToolStripMenuItem.Name = "storeEmployeeMappingToolStripMenuItem";
            this.storeEmployeeMappingToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.storeEmployeeMappingToolStripMenuItem.Text = "Store / Employee &Mapping...";
            this.storeEmployeeMappingToolStripMenuItem.Click += new System.EventHandler(this.bDoMapping_Click);
            // 
            // manuallyExecuteScheduledTaskToolStripMenuItem
            // 
            this.manuallyExecuteScheduledTaskToolStripMenuItem.Enabled = false;
            this.manuallyExecuteScheduledTaskToolStripMenuItem.Name = "manuallyExecuteScheduledTaskToolStripMenuItem";
            this.manuallyExecuteScheduledTaskToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.manuallyExecuteScheduledTaskToolStripMenuItem.Text = "&Manually Execute Scheduled Task";
            this.manuallyExecuteScheduledTaskToolStripMenuItem.Click += new System.EventHandler(this.manuallyExecuteScheduledTaskToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sendTroubleshootingDataToRALLATOSupportToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // sendTroubleshootingDataToRALLATOSupportToolStripMenuItem
            // 
            this.sendTroubleshootingDataToRALLATOSupportToolStripMenuItem.Name = "sendTroubleshootingDataToRALLATOSupportToolStripMenuItem";
            this.sendTroubleshootingDataToRALLATOSupportToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.sendTroubleshootingDataToRALLATOSupportToolStripMenuItem.Size = new System.Drawing.Size(327, 22);
            this.sendTroubleshootingDataToRALLATOSupportToolStripMenuItem.Text = "Send &Troubleshooting Data to RALLATO Support";
            this.sendTroubleshootingDataToRALLATOSupportToolStripMenuItem.Click += new System.EventHandler(this.bSendToRALLATO_Click);
            // 
            // pSearchRunning
            // 
            this.pSearchRunning.Image = global::RALLATO.Edge.Config.Properties.Resources.spinner_bluey;
            this.pSearchRunning.Location = new System.Drawing.Point(23, 88);
            this.pSearchRunning.Name = "pSearchRunning";
            this.pSearchRunning.Size = new System.Drawing.Size(35, 36);
            this.pSearchRunning.TabIndex = 29;
            this.pSearchRunning.TabStop = false;
            this.pSearchRunning.Visible = false;
            // 
            // bSearchDrives
            // 
            this.bSearchDrives.Location = new System.Drawing.Point(257, 111);
            this.bSearchDrives.Name = "bSearchDrives";
            this.bSearchDrives.Size = new System.Drawing.Size(116, 23);
            this.bSearchDrives.TabIndex = 30;
            this.bSearchDrives.Text = "Search Drives";
            this.bSearchDrives.UseVisualStyleBackColor = true;
            this.bSearchDrives.Click += new System.EventHandler(this.bSearchDrives_Click);
            // 
            // gSearchResults
            // 
            this.gSearchResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gSearchResults.Controls.Add(this.bSelectFile);
            this.gSearchResults.Controls.Add(this.lSelectFile);
            this.gSearchResults.Controls.Add(this.lSearchResults);
            this.gSearchResults.Location = new System.Drawing.Point(408, 42);
            this.gSearchResults.Name = "gSearchResults";
            this.gSearchResults.Size = new System.Drawing.Size(267, 386);
            this.gSearchResults.TabIndex = 31;
            this.gSearchResults.TabStop = false;
            this.gSearchResults.Text = "Search Results";
            // 
            // bSelectFile
            // 
            this.bSelectFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSelectFile.Enabled = false;
            this.bSelectFile.Location = new System.Drawing.Point(178, 355);
            this.bSelectFile.Name = "bSelectFile";
            this.bSelectFile.Size = new System.Drawing.Size(75, 23);
            this.bSelectFile.TabIndex = 2;
            this.bSelectFile.Text = "&Select";
            this.bSelectFile.UseVisualStyleBackColor = true;
            this.bSelectFile.Click += new System.EventHandler(this.bSelectFile_Click);
            // 
            // lSelectFile
            // 
            this.lSelectFile.AutoSize = true;
            this.lSelectFile.Location = new System.Drawing.Point(15, 17);
            this.lSelectFile.Name = "lSelectFile";
            this.lSelectFile.Size = new System.Drawing.Size(198, 13);
            this.lSelectFile.TabIndex = 1;
            this.lSelectFile.Text = "Select the correct settings.xml file below:";
            // 
            // lSearchResults
            // 
            this.lSearchResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lSearchResults.FormattingEnabled = true;
            this.lSearchResults.Location = new System.Drawing.Point(15, 33);
            this.lSearchResults.Name = "lSearchResults";
            this.lSearchResults.Size = new System.Drawing.Size(238, 316);
            this.lSearchResults.TabIndex = 0;
            this.lSearchResults.SelectedIndexChanged += new System.EventHandler(this.AllowFileSelection);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lFiles,
            this.statFiles,
            this.lDirs,
            this.statDirs,
            this.lAccess,
            this.statAccess,
            this.lFound,
            this.statFound,
            this.lInvalid,
            this.statInvalid});
            this.statusStrip.Location = new System.Drawing.Point(0, 439);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(687, 22);
            this.statusStrip.TabIndex = 32;
            this.statusStrip.Text = "statusStrip";
            // 
            // lFiles
            // 
            this.lFiles.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lFiles.Name = "lFiles";
            this.lFiles.Size = new System.Drawing.Size(34, 17);
            this.lFiles.Text = "Files:";
            this.lFiles.Visible = false;
            // 
            // statFiles
            // 
            this.statFiles.Name = "statFiles";
            this.statFiles.Size = new System.Drawing.Size(13, 17);
            this.statFiles.Text = "0";
            this.statFiles.Visible = false;
            // 
            // lDirs
            // 
            this.lDirs.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lDirs.Name = "lDirs";
            this.lDirs.Size = new System.Drawing.Size(72, 17);
            this.lDirs.Text = "Directories:";
            this.lDirs.Visible = false;
            // 
            // statDirs
            // 
            this.statDirs.Name = "statDirs";
            this.statDirs.Size = new System.Drawing.Size(13, 17);
            this.statDirs.Text = "0";
            this.statDirs.Visible = false;
            // 
            // lAccess
            // 
            this.lAccess.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lAccess.Name = "lAccess";
            this.lAccess.Size = new System.Drawing.Size(90, 17);
            this.lAccess.Text = "Access Denied:";
            this.lAccess.Visible = false;
            // 
            // statAccess
            // 
            this.statAccess.Name = "statAccess";
            this.statAccess.Size = new System.Drawing.Size(13, 17);
            this.statAccess.Text = "0";
            this.statAccess.Visible = false;
            // 
            // lFound
            // 
            this.lFound.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lFound.Name = "lFound";
            this.lFound.Size = new System.Drawing.Size(44, 17);
            this.lFound.Text = "Found:";
            this.lFound.Visible = false;
            // 
            // statFound
            // 
            this.statFound.Name = "statFound";
            this.statFound.Size = new System.Drawing.Size(13, 17);
            this.statFound.Text = "0";
            this.statFound.Visible = false;
            // 
            // lInvalid
            // 
            this.lInvalid.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lInvalid.Name = "lInvalid";
            this.lInvalid.Size = new System.Drawing.Size(47, 17);
            this.lInvalid.Text = "Invalid:";
            this.lInvalid.Visible = false;
            // 
            // statInvalid
            // 
            this.statInvalid.Name = "statInvalid";
            this.statInvalid.Size = new System.Drawing.Size(13, 17);
            this.statInvalid.Text = "0";
            this.statInvalid.Visible = false;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(687, 461);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.gSearchResults);
            this.Controls.Add(this.bSearchDrives);
            this.Controls.Add(this.pSearchRunning);
            this.Controls.Add(this.bDoMapping);
            this.Controls.Add(this.lMapping);
            this.Controls.Add(this.sMapping);
            this.Controls.Add(this.lAPIcredsChecked);
            this.Controls.Add(this.sAPIcredsChecked);
            this.Controls.Add(this.bAPIcreds);
            this.Controls.Add(this.bTaskUpload);
            this.Controls.Add(this.bRunConfig);
            this.Controls.Add(this.lAPIcreds);
            this.Controls.Add(this.sAPIcreds);
            this.Controls.Add(this.lTaskUpload);
            this.Controls.Add(this.sTaskUpload);
            this.Controls.Add(this.lExportConfig);
            this.Controls.Add(this.sExportConfig);
            this.Controls.Add(this.lExportDirSelected);
            this.Controls.Add(this.sEdgeDetect);
            this.Controls.Add(this.lEdgeDetect);
            this.Controls.Add(this.sExportDirSelected);
            this.Controls.Add(this.menuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.Name = "Main";
            this.Text = "RALLATO/Edge Integration Setup v2.0";
            this.Load += new System.EventHandler(this.Main_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSearchRunning)).EndInit();
            this.gSearchResults.ResumeLayout(false);
            this.gSearchResults.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label sExportDirSelected;
        private System.Windows.Forms.Label lEdgeDetect;
        private System.Windows.Forms.Label sEdgeDetect;
        private System.Windows.Forms.Label lExportDirSelected;
        private System.Windows.Forms.Label sExportConfig;
        private System.Windows.Forms.Label lExportConfig;
        private System.Windows.Forms.Label sTaskUpload;
        private System.Windows.Forms.Label lTaskUpload;
        private System.Windows.Forms.Label sAPIcreds;
        private System.Windows.Forms.Label lAPIcreds;
        private System.Windows.Forms.Button bRunConfig;
        private System.Windows.Forms.Button bTaskUpload;
        private System.Windows.Forms.Button bAPIcreds;
        private System.Windows.Forms.Timer tDoneWithConfig;
        private System.Windows.Forms.Label lAPIcredsChecked;
        private System.Windows.Forms.Label sAPIcredsChecked;
        private System.Windows.Forms.Label lMapping;
        private System.Windows.Forms.Label sMapping;
        private System.Windows.Forms.Button bDoMapping;
        private System.Windows.Forms.OpenFileDialog openEdgeSettingsFile;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem theEdgeExportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fixChangeConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manuallyLocateConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rallatoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendTroubleshootingDataToRALLATOSupportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aPICredentialsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem storeEmployeeMappingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupScheduledTaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manuallyExecuteScheduledTaskToolStripMenuItem;
        private System.Windows.Forms.PictureBox pSearchRunning;
        private System.Windows.Forms.Button bSearchDrives;
        private System.Windows.Forms.GroupBox gSearchResults;
        private System.Windows.Forms.Button bSelectFile;
        private System.Windows.Forms.Label lSelectFile;
        private System.Windows.Forms.ListBox lSearchResults;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel lFiles;
        private System.Windows.Forms.ToolStripStatusLabel statFiles;
        private System.Windows.Forms.ToolStripStatusLabel lDirs;
        private System.Windows.Forms.ToolStripStatusLabel statDirs;
        private System.Windows.Forms.ToolStripStatusLabel lAccess;
        private System.Windows.Forms.ToolStripStatusLabel statAccess;
        private System.Windows.Forms.ToolStripStatusLabel lFound;
        private System.Windows.Forms.ToolStripStatusLabel statFound;
        private System.Windows.Forms.ToolStripStatusLabel lInvalid;
        private System.Windows.Forms.ToolStripStatusLabel statInvalid;
    }
}
