/*
 * Dialog that collects the account name and password a scheduled task will run under. After an OK
 * result, the caller reads the public Username and Password boxes. Done stays disabled until both
 * boxes hold non-blank text, and Enter in either box acts as Done.
 */
using System;
using System.Windows.Forms;

namespace RALLATO.ALRARIX.Config
{
    public partial class TaskCred : Form
    {
        public TaskCred()
        {
            InitializeComponent();
        }
        private void lUsername_Click(object sender, EventArgs e)
        {
            Username.Focus();
        }
        private void lPassword_Click(object sender, EventArgs e)
        {
            Password.Focus();
        }
        private void DoneEnabled(object sender, EventArgs e)
        {
            // Wired to TextChanged on both boxes, so it re-checks after every change. Text made
            // only of whitespace counts as empty.
            bDone.Enabled = (!String.IsNullOrWhiteSpace(Username.Text) && !String.IsNullOrWhiteSpace(Password.Text));
        }
        private void bDone_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Wired to KeyUp on both text boxes, so Enter in either one finishes the dialog once Done
        /// is enabled.
        /// </summary>
        private void CheckForEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && bDone.Enabled)
            {
                bDone_Click(sender, e);
            }
        }
        private void TaskCred_Load(object sender, EventArgs e)
        {
            this.Username.Text = String.Format("{0}\\{1}",
                Environment.UserDomainName, Environment.UserName);
        }
    }
}
