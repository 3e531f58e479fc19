using System.Windows.Forms;

namespace TorvaLio
{
    /// <summary>
    /// The program's name, version and what it does
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            versionLabel.Text = "Version " + typeof(AboutBox).Assembly.GetName().Version;
        }
    }
}
