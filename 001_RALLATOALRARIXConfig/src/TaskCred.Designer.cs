namespace RALLATO.ALRARIX.Config
{
    partial class TaskCred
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
            this.lInstructions = new System.Windows.Forms.Label();
            this.ExportFolder = new System.Windows.Forms.Label();
            this.lUsername = new System.Windows.Forms.Label();
            this.lPassword = new System.Windows.Forms.Label();
            this.bDone = new System.Windows.Forms.Button();
            this.Username = new System.Windows.Forms.TextBox();
            this.Password = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lInstructions
            // 
            this.lInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lInstructions.Location = new System.Drawing.Point(13, 13);
            this.lInstructions.Name = "lInstructions";
            this.lInstructions.Size = new System.Drawing.Size(444, 33);
            this.lInstructions.TabIndex = 0;
            this.lInstructions.Text = "Provide the credentials that the scheduled task will run under.  It needs to have permissions to access the export folder configured in the RALLATO Export Configuration step:";
            // 
            // ExportFolder
            // 
            this.ExportFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ExportFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ExportFolder.Location = new System.Drawing.Point(12, 45);
            this.ExportFolder.Name = "ExportFolder";
            this.ExportFolder.Size = new System.Drawing.Size(445, 23);
            this.ExportFolder.TabIndex = 1;
            this.ExportFolder.Text = "C:\\TRAXexport";
            this.ExportFolder.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lUsername
            // 
            this.lUsername.AutoSize = true;
            this.lUsername.Location = new System.Drawing.Point(16, 78);
            this.lUsername.Name = "lUsername";
            this.lUsername.Size = new System.Drawing.Size(105, 13);
            this.lUsername.TabIndex = 2;
            this.lUsername.Text = "Domain / Username:";
            this.lUsername.Click += new System.EventHandler(this.lUsername_Click);
            // 
            // lPassword
            // 
            this.lPassword.AutoSize = true;
            this.lPassword.Location = new System.Drawing.Point(17, 103);
            this.lPassword.Name = "lPassword";
            this.lPassword.Size = new System.Drawing.Size(56, 13);
            this.lPassword.TabIndex = 3;
            this.lPassword.Text = "Password:";
            this.lPassword.Click += new System.EventHandler(this.lPassword_Click);
            // 
            // bDone
            // 
            this.bDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDone.Enabled = false;
            this.bDone.Location = new System.Drawing.Point(382, 96);
            this.bDone.Name = "bDone";
            this.bDone.Size = new System.Drawing.Size(75, 23);
            this.bDone.TabIndex = 4;
            this.bDone.Text = "Done";
            this.bDone.UseVisualStyleBackColor = true;
            this.bDone.Click += new System.EventHandler(this.bDone_Click);
            // 
            // Username
            // 
            this.Username.Location = new System.Drawing.Point(123, 74);
            this.Username.Name = "Username";
            this.Username.Size = new System.Drawing.Size(228, 20);
            this.Username.TabIndex = 5;
            this.Username.TextChanged += new System.EventHandler(this.DoneEnabled);
            this.Username.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CheckForEnter);
            // 
            // Password
            // 
            this.Password.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.Password.Location = new System.Drawing.Point(123, 100);
            this.Password.Name = "Password";
            this.Password.PasswordChar = 'l';
            this.Password.Size = new System.Drawing.Size(228, 20);
            this.Password.TabIndex = 6;
            this.Password.TextChanged += new System.EventHandler(this.DoneEnabled);
            this.Password.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CheckForEnter);
            // 
            // TaskCred
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 132);
            this.Controls.Add(this.Password);
            this.Controls.Add(this.Username);
            this.Controls.Add(this.bDone);
            this.Controls.Add(this.lPassword);
            this.Controls.Add(this.lUsername);
            this.Controls.Add(this.ExportFolder);
            this.Controls.Add(this.lInstructions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TaskCred";
            this.Text = "Task Credentials";
            this.Load += new System.EventHandler(this.TaskCred_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lInstructions;
        private System.Windows.Forms.Label lUsername;
        private System.Windows.Forms.Label lPassword;
        private System.Windows.Forms.Button bDone;
        public System.Windows.Forms.TextBox Username;
        public System.Windows.Forms.TextBox Password;
        public System.Windows.Forms.Label ExportFolder;
    }
}
