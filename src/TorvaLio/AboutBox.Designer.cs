namespace TorvaLio
{
    partial class AboutBox
    {
        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.nameLabel.Text = "TorvaLio";
            this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14f, System.Drawing.FontStyle.Bold);
            this.nameLabel.SetBounds(15, 15, 330, 30);
            this.versionLabel.SetBounds(15, 50, 330, 20);
            this.descriptionLabel.Text = "Plots x/y data with error bars and fits lines, exponentials, power laws, polynomials and inverses to it.";
            this.descriptionLabel.SetBounds(15, 75, 330, 40);
            this.okButton.Text = "OK";
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.SetBounds(270, 125, 75, 26);
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(360, 165);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.nameLabel, this.versionLabel, this.descriptionLabel, this.okButton });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About TorvaLio";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Button okButton;
    }
}
