namespace RALLATO.ALRARIX.Config
{
    partial class APIcred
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
            this.lKey = new System.Windows.Forms.Label();
            this.lSecret = new System.Windows.Forms.Label();
            this.tAPIkey = new System.Windows.Forms.TextBox();
            this.tAPIsecret = new System.Windows.Forms.TextBox();
            this.bSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lKey
            // 
            this.lKey.AutoSize = true;
            this.lKey.Location = new System.Drawing.Point(13, 23);
            this.lKey.Name = "lKey";
            this.lKey.Size = new System.Drawing.Size(48, 13);
            this.lKey.TabIndex = 0;
            this.lKey.Text = "API Key:";
            this.lKey.Click += new System.EventHandler(this.lKey_Click);
            // 
            // lSecret
            // 
            this.lSecret.AutoSize = true;
            this.lSecret.Location = new System.Drawing.Point(12, 54);
            this.lSecret.Name = "lSecret";
            this.lSecret.Size = new System.Drawing.Size(61, 13);
            this.lSecret.TabIndex = 1;
            this.lSecret.Text = "API Secret:";
            this.lSecret.Click += new System.EventHandler(this.lSecret_Click);
            // 
            // tAPIkey
            // 
            this.tAPIkey.Location = new System.Drawing.Point(83, 20);
            this.tAPIkey.Name = "tAPIkey";
            this.tAPIkey.Size = new System.Drawing.Size(259, 20);
            this.tAPIkey.TabIndex = 2;
            // 
            // tAPIsecret
            // 
            this.tAPIsecret.Location = new System.Drawing.Point(84, 54);
            this.tAPIsecret.Name = "tAPIsecret";
            this.tAPIsecret.Size = new System.Drawing.Size(354, 20);
            this.tAPIsecret.TabIndex = 3;
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(363, 92);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(75, 23);
            this.bSave.TabIndex = 4;
            this.bSave.Text = "Save";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // APIcred
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 132);
            this.Controls.Add(this.bSave);
            this.Controls.Add(this.tAPIsecret);
            this.Controls.Add(this.tAPIkey);
            this.Controls.Add(this.lSecret);
            this.Controls.Add(this.lKey);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "APIcred";
            this.Text = "RALLATO/Edge API Credentials";
            this.Load += new System.EventHandler(this.APIcred_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lKey;
        private System.Windows.Forms.Label lSecret;
        private System.Windows.Forms.TextBox tAPIkey;
        private System.Windows.Forms.TextBox tAPIsecret;
        private System.Windows.Forms.Button bSave;
    }
}
