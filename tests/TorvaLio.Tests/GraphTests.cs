/*
 * Drives the main form through its graph menus and checks the chart axes, titles, series, grid
 * headers and status labels that result. Most tests open a Window inside Ui.Run and type data into
 * grid columns 0 and 2, plus column 3 where error bars are needed. They then click menu items by
 * their private field names. A click that opens a dialog goes through Dialogs.CloseWhile, whose
 * callback fills the dialog's private controls and presses OK. One test builds AxisOptionsForm on
 * its own to check its validation without the main form.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TorvaLio.Tests
{
    public class GraphTests
    {
        [Fact]
        public void AxisOptionsSetALogScaleAndAManualRange()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.TypeRows(0, "-1", "2", "30", "400");
                    window.TypeRows(2, "1", "2", "3", "4");
                    Dialogs.CloseWhile(() => window.Click("xAxisOptionsToolStripMenuItem"), dialog =>
                    {
                        Window.Field<CheckBox>(dialog, "logCheckBox").Checked = true;
                        Window.Field<RadioButton>(dialog, "manualRadioButton").Checked = true;
                        Window.Field<TextBox>(dialog, "minTextBox").Text = "1";
                        Window.Field<TextBox>(dialog, "maxTextBox").Text = "1000";
                        Window.Field<Button>(dialog, "okButton").PerformClick();
                    });
                    var axisX = window.Chart.ChartAreas["ChartArea1"].AxisX;
                    Assert.True(axisX.IsLogarithmic);
                    Assert.Equal(1, axisX.Minimum);
                    Assert.Equal(1000, axisX.Maximum);
                    Assert.Equal(3, window.Chart.Series["DataPointSeries"].Points.Count);
                    // A ToolStrip label shows "&&" as a single "&", so the label reads "Log X &
                    // Linear Y".
                    Assert.Equal("Graph Type: Log X && Linear Y", window.Get<ToolStripStatusLabel>("graphTypeToolStripStatusLabel").Text);
                    Assert.Equal("Note: Invalid data points are being ignored.", window.Get<ToolStripStatusLabel>("statusToolStripStatusLabel").Text);
                }
            });
        }

        [Fact]
        public void AxisOptionsRefuseAManualRangeWithMinimumAboveMaximum()
        {
            Ui.Run(() =>
            {
                // The options form is built directly for axis "X" and shown, so its OK-button
                // check runs without the main form behind it.
                using (var options = new AxisOptionsForm("X"))
                {
                    options.Show();
                    Application.DoEvents();
                    Window.Field<RadioButton>(options, "manualRadioButton").Checked = true;
                    options.MinText = "5";
                    options.MaxText = "1";
                    // A minimum of 5 above a maximum of 1 must be rejected; the dialog raised by
                    // the OK click is closed, and its result is expected to read "Error;".
                    Assert.Equal("Error;", Dialogs.CloseWhile(() => Window.Field<Button>(options, "okButton").PerformClick()));
                    // The refusal must leave DialogResult short of OK, so a caller would not apply
                    // the range.
                    Assert.NotEqual(DialogResult.OK, options.DialogResult);
                }
            });
        }

        [Fact]
        public void GraphLabelsReachTheAxesAndTheGridHeaders()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    Dialogs.CloseWhile(() => window.Click("graphLabelsToolStripMenuItem"), dialog =>
                    {
                        var labels = (LabelsForm)dialog;
                        labels.XText = "Time";
                        labels.YText = "Distance";
                        labels.TitleText = "Run";
                        Window.Field<Button>(dialog, "okButton").PerformClick();
                    });
                    Assert.Equal("Time", window.Chart.ChartAreas["ChartArea1"].AxisX.Title);
                    Assert.Equal("Distance", window.Chart.ChartAreas["ChartArea1"].AxisY.Title);
                    Assert.Equal("Run", window.Chart.Titles["Title1"].Text);
                    // The axis labels also rename the grid: columns 0 and 2 take the X and Y
                    // labels, and columns 1 and 3 show them inside "d(...)".
                    Assert.Equal(new[] { "Time", "d(Time)", "Distance", "d(Distance)" }, window.Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                }
            });
        }

        [Fact]
        public void SwapAxesSwapsTheColumnsAndTheTitles()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.TypeRows(0, "1", "2", "3");
                    window.TypeRows(2, "4", "5", "6");
                    window.Click("swapAxesToolStripMenuItem");
                    // Grid[column, row] indexing: column 0 now holds what was typed into column 2,
                    // still as strings.
                    Assert.Equal(new object[] { "4", "5", "6" }, Enumerable.Range(0, 3).Select(i => window.Grid[0, i].Value));
                    Assert.Equal(new object[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => window.Grid[2, i].Value));
                    // The X axis title becomes "Y", so titles move with the columns.
                    Assert.Equal("Y", window.Chart.ChartAreas["ChartArea1"].AxisX.Title);
                    // The first plotted X is 4, the first value that was typed as Y.
                    Assert.Equal(4, window.Chart.Series["DataPointSeries"].Points[0].XValue);
                }
            });
        }

        [Fact]
        public void ErrorBarsAreDrawnWhenShown()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                using (var image = new Bitmap(600, 400))
                {
                    // User-entered dY is chosen first so that column 3 takes the 0.5 errors typed
                    // below.
                    window.Click("userEnteredDYToolStripMenuItem");
                    window.TypeRows(0, "1", "2", "3");
                    window.TypeRows(2, "4", "5", "6");
                    window.TypeRows(3, "0.5", "0.5", "0.5");
                    // The chart is sized to the bitmap so DrawToBitmap renders it in full at 600
                    // by 400.
                    window.Chart.Size = image.Size;
                    window.Click("showErrorBarsToolStripButton");
                    window.Chart.DrawToBitmap(image, new Rectangle(Point.Empty, image.Size));
                    // Counts pure red pixels over all 240000 pixels, comparing ARGB values because
                    // Color equality also compares names.
                    int red = Enumerable.Range(0, image.Width).Sum(x => Enumerable.Range(0, image.Height).Count(y => image.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()));
                    // More than 30 red pixels is taken as the error bars having been drawn.
                    Assert.True(red > 30);
                }
            });
        }
    }
}
