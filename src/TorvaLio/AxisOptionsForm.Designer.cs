namespace TorvaLio
{
    partial class AxisOptionsForm
    {
        private void InitializeComponent()
        {
            this.logCheckBox = new System.Windows.Forms.CheckBox();
            this.automaticRadioButton = new System.Windows.Forms.RadioButton();
            this.manualRadioButton = new System.Windows.Forms.RadioButton();
            this.minLabel = new System.Windows.Forms.Label();
            this.minTextBox = new System.Windows.Forms.TextBox();
            this.maxLabel = new System.Windows.Forms.Label();
            this.maxTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.logCheckBox.Text = "Logarithmic scale";
            this.logCheckBox.SetBounds(15, 15, 200, 24);
            this.automaticRadioButton.Text = "Automatic scaling";
            this.automaticRadioButton.Checked = true;
            this.automaticRadioButton.SetBounds(15, 45, 200, 24);
            this.manualRadioButton.Text = "Manual scaling";
            this.manualRadioButton.SetBounds(15, 70, 200, 24);
            this.manualRadioButton.CheckedChanged += new System.EventHandler(this.manualRadioButton_CheckedChanged);
            this.minLabel.Text = "Minimum";
            this.minLabel.SetBounds(35, 102, 70, 20);
            this.minTextBox.Enabled = false;
            this.minTextBox.SetBounds(110, 100, 120, 22);
            this.maxLabel.Text = "Maximum";
            this.maxLabel.SetBounds(35, 132, 70, 20);
            this.maxTextBox.Enabled = false;
            this.maxTextBox.SetBounds(110, 130, 120, 22);
            this.okButton.Text = "OK";
            this.okButton.SetBounds(155, 170, 75, 26);
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(250, 210);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.logCheckBox, this.automaticRadioButton, this.manualRadioButton, this.minLabel, this.minTextBox, this.maxLabel, this.maxTextBox, this.okButton });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox logCheckBox;
        private System.Windows.Forms.RadioButton automaticRadioButton;
        private System.Windows.Forms.RadioButton manualRadioButton;
        private System.Windows.Forms.Label minLabel;
        private System.Windows.Forms.TextBox minTextBox;
        private System.Windows.Forms.Label maxLabel;
        private System.Windows.Forms.TextBox maxTextBox;
        private System.Windows.Forms.Button okButton;
    }
}
