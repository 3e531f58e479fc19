namespace TorvaLio
{
    partial class LabelsForm
    {
        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.titleTextBox = new System.Windows.Forms.TextBox();
            this.xLabel = new System.Windows.Forms.Label();
            this.xTextBox = new System.Windows.Forms.TextBox();
            this.yLabel = new System.Windows.Forms.Label();
            this.yTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.titleLabel.Text = "Graph title";
            this.titleLabel.SetBounds(15, 17, 80, 20);
            this.titleTextBox.SetBounds(100, 15, 220, 22);
            this.xLabel.Text = "X-axis label";
            this.xLabel.SetBounds(15, 47, 80, 20);
            this.xTextBox.SetBounds(100, 45, 220, 22);
            this.yLabel.Text = "Y-axis label";
            this.yLabel.SetBounds(15, 77, 80, 20);
            this.yTextBox.SetBounds(100, 75, 220, 22);
            this.okButton.Text = "OK";
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.SetBounds(164, 115, 75, 26);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.SetBounds(245, 115, 75, 26);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(340, 155);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.titleLabel, this.titleTextBox, this.xLabel, this.xTextBox, this.yLabel, this.yTextBox, this.okButton, this.cancelButton });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Graph Labels";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.TextBox titleTextBox;
        private System.Windows.Forms.Label xLabel;
        private System.Windows.Forms.TextBox xTextBox;
        private System.Windows.Forms.Label yLabel;
        private System.Windows.Forms.TextBox yTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
