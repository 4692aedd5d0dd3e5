namespace RALLATO.ALRARIX.Config
{
    partial class MappingEmployee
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingEmployee));
            this.EmployeeMap = new System.Windows.Forms.DataGridView();
            this.EdgeAssociateID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TRAXemployeeID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.doneSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.EmployeeMap)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // EmployeeMap
            // 
            this.EmployeeMap.AllowUserToOrderColumns = true;
            this.EmployeeMap.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.EmployeeMap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.EmployeeMap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EdgeAssociateID,
            this.TRAXemployeeID});
            this.EmployeeMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmployeeMap.Location = new System.Drawing.Point(0, 24);
            this.EmployeeMap.Name = "EmployeeMap";
            this.EmployeeMap.Size = new System.Drawing.Size(284, 237);
            this.EmployeeMap.TabIndex = 0;
            this.EmployeeMap.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.ParseCellType);
            this.EmployeeMap.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.RowLeave);
            // 
            // EdgeAssociateID
            // 
            this.EdgeAssociateID.HeaderText = "Edge Associate ID";
            this.EdgeAssociateID.Name = "EdgeAssociateID";
            // 
            // TRAXemployeeID
            // 
            this.TRAXemployeeID.HeaderText = "RALLATO EmployeeID";
            this.TRAXemployeeID.Name = "TRAXemployeeID";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.doneSaveToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(284, 24);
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
            // MappingEmployee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.EmployeeMap);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MappingEmployee";
            this.Text = "Employee Mapping";
            ((System.ComponentModel.ISupportInitialize)(this.EmployeeMap)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView EmployeeMap;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.DataGridViewTextBoxColumn EdgeAssociateID;
        private System.Windows.Forms.DataGridViewTextBoxColumn TRAXemployeeID;
        private System.Windows.Forms.ToolStripMenuItem doneSaveToolStripMenuItem;
    }
}
