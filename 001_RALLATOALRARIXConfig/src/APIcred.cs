/*
 * Loads the stored API key and secret from a Detector into the text boxes when the form opens, and
 * saves the edited pair back through that same Detector when Save is clicked.
 */
using System;
using System.Windows.Forms;
using RALLATO.ALRARIX.Detect;

namespace RALLATO.ALRARIX.Config
{
    public partial class APIcred : Form
    {
        Detector d = new Detector(true);
        public APIcred()
        {
            InitializeComponent();
        }

        private void lKey_Click(object sender, EventArgs e)
        {
            this.tAPIkey.Focus();
        }

        private void lSecret_Click(object sender, EventArgs e)
        {
            this.tAPIsecret.Focus();
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            d.SetAPIcreds(tAPIkey.Text, tAPIsecret.Text);
            // When the form is shown with ShowDialog, setting DialogResult closes it and reports
            // OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void APIcred_Load(object sender, EventArgs e)
        {
            this.tAPIkey.Text = d.APIkey;
            this.tAPIsecret.Text = d.APIsecret;
        }
    }
}
