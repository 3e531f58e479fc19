/*
 * Checks file handling, chart tools, fitting from the UI, resizing and table printing through the
 * same window helper, each test on the shared UI thread via Ui.Run. TypeLine fills five points
 * lying close to y = 2x + 1, the common data set here. Several tests reach form members by name,
 * such as saveFile, openFile, manuallyMovedFit and TableprintDocument. The status bar file name
 * gains a trailing asterisk once data change and shows none after a save or an open; the tests use
 * this to see whether the document counts as modified.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace TorvaLio.Tests
{
    public class FileAndChartTests
    {
        /// <summary>
        /// X 1 to 5 and Y 3.1, 4.9, 7.1, 8.9, 11.2. A least-squares line through them has slope
        /// 2.02: Sxy 20.2 over Sxx 10, around the means 3 and 7.04.
        /// </summary>
        static void TypeLine(Window window)
        {
            window.TypeRows(0, "1", "2", "3", "4", "5");
            window.TypeRows(2, "3.1", "4.9", "7.1", "8.9", "11.2");
        }

        [Fact]
        public void NewStartsAnEmptyGraph()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    // A second-order polynomial fit is picked first, so the check after New shows
                    // that New puts the fit type back to linear, along with clearing the grid, the
                    // plotted points and the file name.
                    window.Click("polyTwoToolStripMenuItem");
                    TypeLine(window);
                    window.Click("newToolStripMenuItem");
                    Assert.Null(window.Grid[0, 0].Value);
                    Assert.Equal(0, window.Chart.Series["DataPointSeries"].Points.Count);
                    Assert.True(window.Get<ToolStripMenuItem>("linearFitymxbToolStripMenuItem").Checked);
                    Assert.Equal("untitled.jft", window.Get<ToolStripStatusLabel>("fileNameToolStripStatusLabel").Text);
                }
            });
        }

        [Fact]
        public void SaveAsThenOpenRestoresTheGraph()
        {
            Ui.Run(() =>
            {
                // The file goes to the temp folder under a fixed name, so a rerun overwrites it.
                // The second Window is a fresh form, so whatever it shows must have come from the
                // file.
                string path = Path.Combine(Path.GetTempPath(), "torvalio-test.jft");
                using (var window = new Window())
                {
                    // User-entered dY makes column 3 hold the y errors. The reopened form must
                    // restore this method, show column 3 and read back its values, such as 0.2 in
                    // row 1.
                    window.Click("userEnteredDYToolStripMenuItem");
                    TypeLine(window);
                    window.TypeRows(3, "0.1", "0.2", "0.1", "0.2", "0.1");
                    // The chart title is set on the chart itself, to check that the title is saved
                    // with the data.
                    window.Chart.Titles["Title1"].Text = "Run";
                    window.Call("saveFile", path);
                    Assert.Equal("torvalio-test.jft", window.Get<ToolStripStatusLabel>("fileNameToolStripStatusLabel").Text);
                }
                using (var window = new Window())
                {
                    window.Call("openFile", path);
                    Assert.Equal("Error Method: User dY", window.Get<ToolStripStatusLabel>("errorMethodToolStripStatusLabel").Text);
                    Assert.True(window.Grid.Columns[3].Visible);
                    Assert.Equal("0.2", window.Grid[3, 1].Value);
                    Assert.Equal("Run", window.Chart.Titles["Title1"].Text);
                    Assert.Equal(5, window.Chart.Series["DataPointSeries"].Points.Count);
                    Assert.Equal("torvalio-test.jft", window.Get<ToolStripStatusLabel>("fileNameToolStripStatusLabel").Text);
                }
            });
        }

        [Fact]
        public void ClosingWithChangesStaysOpenWhenTheSaveItAsksForIsCancelled()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    TypeLine(window);
                    // Closing with unsaved data asks "Save changes?", which is answered Yes. The
                    // dialog that follows has no Yes button, so CloseWhile just closes it, and
                    // that cancels the save; StartsWith allows for its caption. The form must then
                    // stay open and still be marked modified.
                    Assert.StartsWith("Save changes?;", Dialogs.CloseWhile(() => window.Form.Close(), button: "Yes"));
                    Assert.True(window.Form.Visible);
                    Assert.Equal("untitled.jft*", window.Get<ToolStripStatusLabel>("fileNameToolStripStatusLabel").Text);
                }
            });
        }

        [Fact]
        public void OpenRefusesAFileThatIsNotATorvaLioFile()
        {
            Ui.Run(() =>
            {
                string path = Path.Combine(Path.GetTempPath(), "not-torvalio.jft");
                // This text is not a saved graph. Opening it must give one Error dialog and leave
                // the current data and the modified mark unchanged.
                File.WriteAllText(path, "<html>no graph</html>");
                using (var window = new Window())
                {
                    TypeLine(window);
                    Assert.Equal("Error;", Dialogs.CloseWhile(() => window.Call("openFile", path)));
                    Assert.Equal("1", window.Grid[0, 0].Value);
                    Assert.Equal("untitled.jft*", window.Get<ToolStripStatusLabel>("fileNameToolStripStatusLabel").Text);
                }
            });
        }

        [Fact]
        public void ShowErrorMatrixShowsAndHidesItWhileAFitIsShown()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    TypeLine(window);
                    // A fit must be shown first. The menu item then toggles the ErrorMatrix
                    // callout, which for this fit is headed with the form y = a + bx.
                    window.Click("toolStripButton_Fit");
                    var errorMatrix = window.Get<CalloutAnnotation>("ErrorMatrix");
                    window.Click("showErrorMatrixToolStripMenuItem");
                    Assert.True(errorMatrix.Visible);
                    Assert.StartsWith("Error Matrix: (y = a + bx)", errorMatrix.Text);
                    window.Click("showErrorMatrixToolStripMenuItem");
                    Assert.False(errorMatrix.Visible);
                }
            });
        }

        [Fact]
        public void CoordinateToolShowsTheClickedPoint()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    TypeLine(window);
                    var area = window.Chart.ChartAreas["ChartArea1"];
                    // Pixel positions of the data point (2.5, 9) on the chart area, used as the
                    // mouse position for a press, a release and a click while the coordinate tool
                    // is on.
                    double x = area.AxisX.ValueToPixelPosition(2.5), y = area.AxisY.ValueToPixelPosition(9);
                    var coordinateTool = window.Get<Border3DAnnotation>("CoordinateTool");
                    window.Click("coordinateToolToolStripMenuItem");
                    window.Mouse("OnMouseDown", x, y);
                    window.Mouse("OnMouseUp", x, y);
                    window.Mouse("OnMouseClick", x, y);
                    Assert.True(coordinateTool.Visible);
                    // Precision 1 compares after rounding to one decimal, since going through
                    // whole pixels loses part of the value. For the same reason the text pattern
                    // accepts the neighbouring tenths: 2.4 or 2.5, and 8.9 or 9.0.
                    Assert.Equal(2.5, coordinateTool.AnchorX, 1);
                    Assert.Equal(9, coordinateTool.AnchorY, 1);
                    Assert.Matches(@"^x = 2\.[45]\d*\ny = (8\.9|9\.0)\d*$", coordinateTool.Text);
                    // A second click turns the tool off and hides its annotation.
                    window.Click("coordinateToolToolStripMenuItem");
                    Assert.False(coordinateTool.Visible);
                }
            });
        }

        [Fact]
        public void SelectedRowsAreTheOnesFitted()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.TypeRows(0, "1", "2", "3", "4", "5");
                    window.TypeRows(2, "3", "5.1", "6.9", "20", "30");
                    // Selecting rows 0 to 2 restricts the fit to them. X 1, 2, 3 with Y 3, 5.1,
                    // 6.9 give slope (2 + 1.9) / 2 = 1.95, while including the outlying 20 and 30
                    // would change it.
                    for (int i = 0; i < 3; i++)
                        window.Grid.Rows[i].Selected = true;
                    Assert.Equal(3, window.Chart.Series["SelectedDataPointSeries"].Points.Count);
                    window.Click("toolStripButton_Fit");
                    Assert.StartsWith("Fitting y = m x + b:\n\n m = 1.95 ± ", window.Results);
                }
            });
        }

        [Fact]
        public void ASelectionOfTwoPointsIsRemovedAndAllPointsAreFitted()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    TypeLine(window);
                    // Two selected rows are too few to fit. An Error dialog appears, the selection
                    // is cleared and the fit uses all five points, giving TypeLine's slope of
                    // 2.02.
                    window.Grid.Rows[0].Selected = window.Grid.Rows[1].Selected = true;
                    Assert.Equal("Error;", Dialogs.CloseWhile(() => window.Click("toolStripButton_Fit")));
                    Assert.Equal(0, window.Chart.Series["SelectedDataPointSeries"].Points.Count);
                    Assert.StartsWith("Fitting y = m x + b:\n\n m = 2.02 ± ", window.Results);
                }
            });
        }

        [Fact]
        public void AResultsBoxTheUserMovedStaysWhereItWasMoved()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    TypeLine(window);
                    window.Click("toolStripButton_Fit");
                    // Refresh draws the chart so that FitResults sits at its shown place before
                    // its position is turned into pixels.
                    window.Chart.Refresh();
                    var fitResults = window.Get<CalloutAnnotation>("FitResults");
                    var area = window.Chart.ChartAreas["ChartArea1"];
                    // Pressing 5 pixels inside the callout's corner and dragging by 40 by 30
                    // pixels moves it, which must set manuallyMovedFit.
                    double x = area.AxisX.ValueToPixelPosition(fitResults.X) + 5, y = area.AxisY.ValueToPixelPosition(fitResults.Y) + 5;
                    window.Mouse("OnMouseDown", x, y);
                    window.Mouse("OnMouseMove", x + 40, y + 30);
                    window.Mouse("OnMouseUp", x + 40, y + 30);
                    double movedX = fitResults.X;
                    Assert.True(window.Get<bool>("manuallyMovedFit"));
                    // Turning the fit off and on again must show the results box at the X it was
                    // moved to, not at a new place.
                    window.Click("toolStripButton_Fit");
                    window.Click("toolStripButton_Fit");
                    Assert.True(fitResults.Visible);
                    Assert.Equal(movedX, fitResults.X);
                }
            });
        }

        [Fact]
        public void EnlargingTheWindowScalesMarkersAndLabels()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    var series = window.Chart.Series["DataPointSeries"];
                    int markerSize = series.MarkerSize;
                    float titleSize = window.Chart.ChartAreas["ChartArea1"].AxisX.TitleFont.Size;
                    // Widens the form by 600 pixels. DoEvents lets the resize be handled before
                    // the marker size and the axis title font are compared with their earlier
                    // values.
                    window.Form.Width += 600;
                    Application.DoEvents();
                    Assert.True(series.MarkerSize > markerSize);
                    Assert.True(window.Chart.ChartAreas["ChartArea1"].AxisX.TitleFont.Size > titleSize);
                }
            });
        }

        [Fact]
        public void TablePrintsOnOnePageWhenShortAndOnMoreWhenLong()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    var document = window.Get<PrintDocument>("TableprintDocument");
                    // Counts pages by printing through a PreviewPrintController, which renders the
                    // pages into memory instead of sending them to a printer.
                    Func<int> pages = () =>
                    {
                        var controller = new PreviewPrintController();
                        document.PrintController = controller;
                        document.Print();
                        return controller.GetPreviewPageInfo().Length;
                    };
                    TypeLine(window);
                    Assert.Equal(1, pages());
                    // Makes 200 rows and fills them from the clipboard with X i and Y 2i, which is
                    // enough rows to need more than one page.
                    window.Get<ToolStripComboBox>("RowCounttoolStripComboBox").SelectedItem = "200";
                    Clipboard.SetText(string.Concat(Enumerable.Range(1, 200).Select(i => i + "\t" + 2 * i + "\r\n")));
                    window.Grid.CurrentCell = window.Grid[0, 0];
                    window.Click("pasteDataGridToolStripMenuItem");
                    Assert.True(pages() > 1);
                }
            });
        }
    }
}
