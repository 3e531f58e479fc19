using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TorvaLio.Tests
{
    public class DataTests
    {
        [Fact]
        public void FunctionBarFillsAColumnFromAFormula()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    var functionBox = window.Get<ToolStripTextBox>("functionToolStripTextBox");
                    Assert.Equal(250, functionBox.Width); // laid out at its designed width, so it can be typed into
                    window.TypeRows(0, "1", "2", "3");
                    window.Grid.CurrentCell = window.Grid[2, 0];
                    functionBox.Text = "=c1*2";
                    window.Call("functionToolStripTextBox_KeyDown", null, new KeyEventArgs(Keys.Return));
                    Assert.Equal(new object[] { "2", "4", "6" }, Enumerable.Range(0, 3).Select(i => window.Grid[2, i].Value));
                    Assert.Equal(3, window.Chart.Series["DataPointSeries"].Points.Count);
                    Assert.Equal("c2", window.Get<ToolStripLabel>("functionToolStripLabel").Text);
                }
            });
        }

        [Fact]
        public void FunctionBarReportsAParseError()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.Get<ToolStripTextBox>("functionToolStripTextBox").Text = "=3+*2";
                    Assert.Equal("Error;", Dialogs.CloseWhile(() => window.Call("functionToolStripTextBox_KeyDown", null, new KeyEventArgs(Keys.Return))));
                    Assert.Null(window.Grid[0, 0].Value);
                }
            });
        }

        [Fact]
        public void PasteFillsRowsFromTabSeparatedText()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    Clipboard.SetText("1\t5\r\n2\t7\r\n3\t9\r\n");
                    window.Grid.CurrentCell = window.Grid[0, 0];
                    window.Click("pasteDataGridToolStripMenuItem");
                    Assert.Equal(new object[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => window.Grid[0, i].Value));
                    Assert.Equal(new object[] { "5", "7", "9" }, Enumerable.Range(0, 3).Select(i => window.Grid[2, i].Value));
                    Assert.Equal(3, window.Chart.Series["DataPointSeries"].Points.Count);
                }
            });
        }

        [Fact]
        public void RowCountChangesTheNumberOfRows()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.Get<ToolStripComboBox>("RowCounttoolStripComboBox").SelectedItem = "100";
                    Assert.Equal(100, window.Grid.RowCount);
                    Assert.Equal("100", window.Grid.Rows[99].HeaderCell.Value);
                }
            });
        }

        [Fact]
        public void FitRefusesFewerThanThreePoints()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.TypeRows(0, "1", "2");
                    window.TypeRows(2, "1", "2");
                    Assert.Equal("Error;", Dialogs.CloseWhile(() => window.Click("toolStripButton_Fit")));
                    Assert.False(window.Get<ToolStripButton>("toolStripButton_Fit").Checked);
                    Assert.False(window.Get<System.Windows.Forms.DataVisualization.Charting.CalloutAnnotation>("FitResults").Visible);
                }
            });
        }
    }
}
