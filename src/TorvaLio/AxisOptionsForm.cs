/*
 * Shows one axis's scale settings: a log-scale flag, automatic or manual range, and the manual
 * bounds as text. MinText and MaxText fill or read the boxes as text, and Min and Max parse them.
 * okButton_Click checks the manual bounds before the dialog can close with OK. setNumberFormat
 * works apart from the controls: it chooses a label format from a range and keeps it in
 * NumberFormat.
 */
using System;
using System.Windows.Forms;

namespace TorvaLio
{
    /// <summary>
    /// Dialog for one axis: linear or log scale, automatic or manual range
    /// </summary>
    public partial class AxisOptionsForm : Form
    {
        string formLabel;

        public AxisOptionsForm(string axisName)
        {
            InitializeComponent();
            FormLabel = axisName;
        }

        public string FormLabel
        {
            get { return formLabel; }
            set
            {
                formLabel = value;
                this.Text = value + "-Axis Options";
            }
        }

        public bool LogChecked
        {
            get { return logCheckBox.Checked; }
        }

        public string scalingMethod
        {
            // Any state other than manual, including neither button checked, reads as Automatic.
            get { return manualRadioButton.Checked ? "Manual" : "Automatic"; }
        }

        public string MinText
        {
            get { return minTextBox.Text; }
            set { minTextBox.Text = value; }
        }

        public string MaxText
        {
            get { return maxTextBox.Text; }
            set { maxTextBox.Text = value; }
        }

        public double Min
        {
            // Throws FormatException on empty or non-numeric text; the OK check guarantees a
            // number only when manual scaling was chosen.
            get { return double.Parse(minTextBox.Text); }
        }

        public double Max
        {
            get { return double.Parse(maxTextBox.Text); }
        }

        public string NumberFormat { get; private set; } = "G4";

        /// <summary>
        /// back to a linear axis with automatic scaling
        /// </summary>
        public void resetAxisOptionsAll()
        {
            logCheckBox.Checked = false;
            automaticRadioButton.Checked = true;
            minTextBox.Text = maxTextBox.Text = "";
        }

        /// <summary>
        /// axis label format for the range: plain for ordinary ranges, scientific for very large or very small ones
        /// </summary>
        public void setNumberFormat(double min, double max)
        {
            double largest = Math.Max(Math.Abs(min), Math.Abs(max));
            // For min -2e5 and max 10, largest is 2e5, so labels become 0.00E+00; for 0.5 to 20
            // they stay G4. A range of 0 to 0 gives largest 0, which is under 1e-3, so it is also
            // scientific.
            NumberFormat = (largest >= 1e5 || largest < 1e-3) ? "0.00E+00" : "G4";
        }

        private void manualRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            minTextBox.Enabled = maxTextBox.Enabled = manualRadioButton.Checked;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            double min, max;
            // Automatic scaling skips the check, and equal bounds fail because min must be
            // strictly less than max.
            if (manualRadioButton.Checked && !(double.TryParse(minTextBox.Text, out min) && double.TryParse(maxTextBox.Text, out max) && min < max))
            {
                MessageBox.Show("The minimum and maximum must be numbers, with the minimum less than the maximum.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Leaving DialogResult unset keeps the modal dialog open for correction.
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
