namespace RALLATO.ALRARIX.Config
{
    partial class Mapping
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mapping));
            this.StoreShowroomMap = new System.Windows.Forms.DataGridView();
            this.EdgeStoreID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TRAXshowroomID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappedEmployees = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EmployeeMapJSON = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MapEmployees = new System.Windows.Forms.DataGridViewButtonColumn();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.doneSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mapEmployeesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.StoreShowroomMap)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // StoreShowroomMap
            // 
            this.StoreShowroomMap.AllowUserToOrderColumns = true;
            this.StoreShowroomMap.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.StoreShowroomMap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.StoreShowroomMap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EdgeStoreID,
            this.TRAXshowroomID,
            this.MappedEmployees,
            this.EmployeeMapJSON,
            this.MapEmployees});
            this.StoreShowroomMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StoreShowroomMap.Location = new System.Drawing.Point(0, 24);
            this.StoreShowroomMap.Name = "StoreShowroomMap";
            this.StoreShowroomMap.Size = new System.Drawing.Size(364, 309);
            this.StoreShowroomMap.TabIndex = 0;
            this.StoreShowroomMap.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ButtonClick);
            this.StoreShowroomMap.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.ConvertValues);
            this.StoreShowroomMap.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.RowEnter);
            this.StoreShowroomMap.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.RowLeave);
            // 
            // EdgeStoreID
            // 
            this.EdgeStoreID.FillWeight = 120.0752F;
            this.EdgeStoreID.HeaderText = "Edge StoreID";
            this.EdgeStoreID.MaxInputLength = 5;
            this.EdgeStoreID.MinimumWidth = 75;
            this.EdgeStoreID.Name = "EdgeStoreID";
            // 
            // TRAXshowroomID
            // 
            this.TRAXshowroomID.FillWeight = 77.69086F;
            this.TRAXshowroomID.HeaderText = "RALLATO ShowroomID";
            this.TRAXshowroomID.MaxInputLength = 5;
            this.TRAXshowroomID.MinimumWidth = 75;
            this.TRAXshowroomID.Name = "TRAXshowroomID";
            // 
            // MappedEmployees
            // 
            this.MappedEmployees.FillWeight = 38.78212F;
            this.MappedEmployees.HeaderText = "Mapped Employees";
            this.MappedEmployees.MaxInputLength = 5;
            this.MappedEmployees.MinimumWidth = 75;
            this.MappedEmployees.Name = "MappedEmployees";
            this.MappedEmployees.ReadOnly = true;
            // 
            // EmployeeMapJSON
            // 
            this.EmployeeMapJSON.HeaderText = "EmployeeMapJSON";
            this.EmployeeMapJSON.Name = "EmployeeMapJSON";
            this.EmployeeMapJSON.ReadOnly = true;
            this.EmployeeMapJSON.Visible = false;
            // 
            // MapEmployees
            // 
            this.MapEmployees.HeaderText = "Employees";
            this.MapEmployees.Name = "MapEmployees";
            this.MapEmployees.Text = "Map";
            this.MapEmployees.UseColumnTextForButtonValue = true;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.doneSaveToolStripMenuItem,
            this.mapEmployeesToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(364, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // doneSaveToolStripMenuItem
            // 
            this.doneSaveToolStripMenuItem.Name = "doneSaveToolStripMenuItem";
            this.doneSaveToolStripMenuItem.Size = new System.Drawing.Size(87, 20);
            this.doneSaveToolStripMenuItem.Text = "Done && &Save";
            this.doneSaveToolStripMenuItem.Click += new System.EventHandler(this.doneSaveToolStripMenuItem_Click);
            // 
            // mapEmployeesToolStripMenuItem
            // 
            this.mapEmployeesToolStripMenuItem.Enabled = false;
            this.mapEmployeesToolStripMenuItem.Name = "mapEmployeesToolStripMenuItem";
            this.mapEmployeesToolStripMenuItem.Size = new System.Drawing.Size(103, 20);
            this.mapEmployeesToolStripMenuItem.Text = "Map &Employees";
            this.mapEmployeesToolStripMenuItem.Click += new System.EventHandler(this.mapEmployeesToolStripMenuItem_Click);
            // 
            // Mapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 333);
            this.Controls.Add(this.StoreShowroomMap);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Mapping";
            this.Text = "Mapping";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VerifyClose);
            ((System.ComponentModel.ISupportInitialize)(this.StoreShowroomMap)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView StoreShowroomMap;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem doneSaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mapEmployeesToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn EdgeStoreID;
        private System.Windows.Forms.DataGridViewTextBoxColumn TRAXshowroomID;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappedEmployees;
        private System.Windows.Forms.DataGridViewTextBoxColumn EmployeeMapJSON;
        private System.Windows.Forms.DataGridViewButtonColumn MapEmployees;
    }
}
