/*
 * Holds the x-axis label, the y-axis label and the graph title in three text boxes; each property
 * reads or writes its box's text directly, with no checks.
 */
using System.Windows.Forms;

namespace TorvaLio
{
    /// <summary>
    /// Dialog for the axis labels and the graph title
    /// </summary>
    public partial class LabelsForm : Form
    {
        public LabelsForm()
        {
            InitializeComponent();
        }

        public string XText
        {
            get { return xTextBox.Text; }
            set { xTextBox.Text = value; }
        }

        public string YText
        {
            get { return yTextBox.Text; }
            set { yTextBox.Text = value; }
        }

        public string TitleText
        {
            get { return titleTextBox.Text; }
            set { titleTextBox.Text = value; }
        }
    }
}
