/*
 * Drives the main form through a test window helper to check the data grid: formulas typed in the
 * function bar, clipboard paste, copy and cut of cell blocks, the row count chooser, and the fit's
 * refusal of too few points. Each test runs inside Ui.Run, so all form work happens on the one
 * shared STA thread. Every expected error dialog is closed by Dialogs.CloseWhile, whose returned
 * caption string "Error;" shows that exactly one dialog titled Error appeared. Grid column 0 holds
 * X and column 2 holds Y, and the plotted DataPointSeries follows them.
 */
using System;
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
                    // The current cell picks the target column. With it in column 2 the formula
                    // fills Y, and the label then reads c2, so c1 names the X column. Trace: X 1,
                    // 2, 3 give Y 2, 4, 6, stored as strings.
                    window.Grid.CurrentCell = window.Grid[2, 0];
                    functionBox.Text = "=c1*2";
                    // Calls the form's key handler directly with a Return key, in place of
                    // pressing Enter in the box.
                    window.Call("functionToolStripTextBox_KeyDown", null, new KeyEventArgs(Keys.Return));
                    Assert.Equal(new object[] { "2", "4", "6" }, Enumerable.Range(0, 3).Select(i => window.Grid[2, i].Value));
                    Assert.Equal(3, window.Chart.Series["DataPointSeries"].Points.Count);
                    Assert.Equal("c2", window.Get<ToolStripLabel>("functionToolStripLabel").Text);

                    // editing or pasting into an X reapplies c1*2 to its Y
                    window.Type(0, 0, "5");
                    Assert.Equal("10", window.Grid[2, 0].Value);
                    // Pasting 7 into X and 0 into Y at row 1 still leaves Y at 14, because the
                    // formula is reapplied after the paste and overrides the pasted 0.
                    Clipboard.SetText("7\t0");
                    window.Grid.CurrentCell = window.Grid[0, 1];
                    window.Click("pasteDataGridToolStripMenuItem");
                    Assert.Equal("14", window.Grid[2, 1].Value);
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
                    // An invalid formula must raise only the error dialog and leave the grid
                    // untouched, so cell [0,0] stays null.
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
                    Clipboard.SetText("1\t5\r\n2\t7\n3\t9\n"); // rows end in "\r\n" on Windows, in "\n" from Linux programs
                    window.Grid.CurrentCell = window.Grid[0, 0];
                    window.Click("pasteDataGridToolStripMenuItem");
                    Assert.Equal(new object[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => window.Grid[0, i].Value));
                    Assert.Equal(new object[] { "5", "7", "9" }, Enumerable.Range(0, 3).Select(i => window.Grid[2, i].Value));
                    // The trailing newline adds no row: there are three rows and three plotted
                    // points.
                    Assert.Equal(3, window.Chart.Series["DataPointSeries"].Points.Count);
                }
            });
        }

        [Fact]
        public void ABlockCopiedOrCutPastesTheSameValuesAtAnotherRow()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    var grid = window.Grid;
                    window.TypeRows(0, "1", "2");
                    window.TypeRows(2, "2.1", "3.9");
                    // block reads the two-by-two block at rows row and row+1 in the X and Y
                    // columns, in row order. After the copy, block(9) reads 1, 2.1, 2, 3.9.
                    Func<int, object[]> block = row => new[] { grid[0, row].Value, grid[2, row].Value, grid[0, row + 1].Value, grid[2, row + 1].Value };
                    Action<string, int, int> moveBlock = (item, from, to) =>
                    {
                        grid.CurrentCell = grid[0, from];
                        // The current cell plus these three cells select the 2x2 block. The menu
                        // item acts on that selection, and paste writes it from the new current
                        // cell downward.
                        grid[2, from].Selected = grid[0, from + 1].Selected = grid[2, from + 1].Selected = true;
                        window.Click(item);
                        grid.CurrentCell = grid[0, to];
                        window.Click("pasteDataGridToolStripMenuItem");
                    };
                    moveBlock("copyDataGridToolStripMenuItem", 0, 9);
                    Assert.Equal(new object[] { "1", "2.1", "2", "3.9" }, block(9));
                    moveBlock("cutDataGridToolStripMenuItem", 9, 14);
                    // Cut clears its source: rows 9 and 10 are now empty, and the block sits at
                    // rows 14 and 15.
                    Assert.Equal(new object[] { null, null, null, null }, block(9));
                    Assert.Equal(new object[] { "1", "2.1", "2", "3.9" }, block(14));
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
                    // Setting SelectedItem alone is enough to resize the grid. Row headers count
                    // from 1, so row 99 shows 100.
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
                    // Two points, X 1, 2 and Y 1, 2, are too few for a fit. The click brings one
                    // Error dialog, leaves the fit button unchecked and keeps the FitResults
                    // callout hidden.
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
