/*
 * Connects the main form's chart and its data grid. The chart side scales fonts and markers with
 * the chart's width, draws error bars after each paint, runs the axis label and axis option
 * dialogs, and swaps the axes. The grid side handles cut, copy, paste and delete, and mirrors row
 * selection onto the chart. Grid edits end the same way: if a function column is set (fcnColIndex
 * != -1), the function is either dropped or re-applied to the affected rows; then the moved-box
 * flags are reset, RePlotData(true, true) redraws, and setFileModifiedTrue marks the document
 * changed. The axis limits xmin/xmax/ymin/ymax are shared by error-bar clipping and manual axis
 * scaling. editButtons and editControl decide where the edit commands act.
 */
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using POLYFIT;
using LINEFIT;
using INVERSEFIT;

namespace TorvaLio
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// This function scales the chart in response to the enlargement/reduction of the chart. 
		/// </summary>
		private void scaleGraph()
		{
			// CORRECTION FACTOR IF THE CHART IS BEING SCALED
			widthCorrectionFraction = (float)chart1.ClientSize.Width / initialChartClientWidth;
			// The scale factor has a floor of 0.8 but no ceiling. If the chart shrinks from 800 to
			// 400 pixels, the factor 0.5 is raised to 0.8; if it grows to 1200 pixels, the factor
			// is 1.5.
			widthCorrectionFraction = (widthCorrectionFraction < 0.8f) ? 0.8f : widthCorrectionFraction;
			// CORRECT THE POINT MARKER SIZE; AXIS LABEL, WITH CHANGE IN WIDTH OF THE WINDOW
			chart1.Series["DataPointSeries"].MarkerSize = initialPtMarkerSize;
			// The size is always computed from the initial size, not the current one, so repeated
			// resizes do not compound. The int cast truncates: an initial size of 8 at factor 0.8
			// gives 6.4, which becomes 6.
			chart1.Series["DataPointSeries"].MarkerSize = (int)(initialPtMarkerSize * widthCorrectionFraction);
			chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", initialAxisGridFontSize, FontStyle.Regular);
			chart1.ChartAreas["ChartArea1"].AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", initialAxisGridFontSize, FontStyle.Regular);
			// Like the marker, each font size is scaled from its initial size. For example, an
			// initial size of 10 at factor 1.5 gives a 15-point label.
			chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", initialAxisGridFontSize * widthCorrectionFraction, FontStyle.Regular);
			chart1.ChartAreas["ChartArea1"].AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", initialAxisGridFontSize * widthCorrectionFraction, FontStyle.Regular);
			chart1.ChartAreas["ChartArea1"].AxisX.TitleFont = new Font("Microsoft Sans Serif", initialAxisLabelSize, FontStyle.Regular);
			chart1.ChartAreas["ChartArea1"].AxisY.TitleFont = new Font("Microsoft Sans Serif", initialAxisLabelSize, FontStyle.Regular);
			chart1.Titles["Title1"].Font = new Font("Microsoft Sans Serif", initialAxisLabelSize, FontStyle.Regular);
			chart1.ChartAreas["ChartArea1"].AxisX.TitleFont = new Font("Microsoft Sans Serif", initialAxisLabelSize * widthCorrectionFraction, FontStyle.Regular);
			chart1.ChartAreas["ChartArea1"].AxisY.TitleFont = new Font("Microsoft Sans Serif", initialAxisLabelSize * widthCorrectionFraction, FontStyle.Regular);
			chart1.Titles["Title1"].Font = new Font("Microsoft Sans Serif", initialAxisLabelSize * widthCorrectionFraction, FontStyle.Regular);
		}

		/// <summary>
		/// This function redraws the fit curve, when the chart changes its Client Size (e.g. with maximization/restoration of the program).
		/// </summary>
		private void chart1_ClientSizeChanged(object sender, EventArgs e)
		{
			// Until the initial width has been stored, the ratio in scaleGraph would divide by
			// zero, so scaling is skipped.
			if (initialChartClientWidth > 0)
			{
				scaleGraph();
			}
			// Chart pixel positions change with the client size, so a fit line that is on screen
			// has to be redrawn. This happens only when some fit object exists and its results box
			// is showing.
			if ((lineFit != null || polyFit != null || inverseFit != null) && FitResults.Visible)
			{
				drawFitLine();
			}
		}

		/// <summary>
		/// Keeps a results box or error matrix where the user moved it
		/// </summary>
		private void chart1_AnnotationPositionChanged(object sender, EventArgs e)
		{
			// These flags record that the user has dragged a box. Every edit that replots the data
			// sets both flags back to false.
			if (sender == FitResults)
			{
				manuallyMovedFit = true;
			}
			else if (sender == ErrorMatrix)
			{
				manuallyMovedErrorMatrix = true;
			}
		}

		private void showErrorMatrixToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The error matrix can be shown only together with the fit results, so an unchecked
			// item or a hidden results box keeps it hidden.
			ErrorMatrix.Visible = showErrorMatrixToolStripMenuItem.Checked && FitResults.Visible;
		}

		/// <summary>
		/// Error bars are drawn in PostPaint so they sit on top of the finished chart. They need
		/// more than two plotted points and the toolbar button checked, and each bar is clipped to
		/// the current axis limits. For example, with y = 5, dy = 2 and ymax = 6, the bar runs from
		/// the pixel for 3 up to the pixel for 6.
		/// </summary>
		private void chart1_PostPaint(object sender, ChartPaintEventArgs e)
		{
			if (chart1.Series["DataPointSeries"].Points.Count > 2 && showErrorBarsToolStripButton.Checked)
			{
				errorBarGraphics = e.ChartGraphics.Graphics; // this is reused in ChartShow()

				// DRAW Y-ERROR BARS
				if (SelectedErrorMethod == ErrorMethod.UserYError)
				{
					double xtemp, ytemp, dytemp, ymaxtemp, yatemp;
					for (int i = 0; i < dataGridView1.RowCount; i++)
					{
						// A row is skipped if any of its needed cells is empty or does not parse
						// as a number, so partly filled rows draw no bar.
						if (dataGridView1[xcolumn, i].Value != null &&
							dataGridView1[ycolumn, i].Value != null &&
							dataGridView1[dycolumn, i].Value != null &&
							Double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out xtemp) &&
							Double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out ytemp) &&
							Double.TryParse(dataGridView1[dycolumn, i].Value.ToString(), out dytemp))
						{
							// The lower end is clamped to ymin so the bar cannot extend below the
							// plot area. ValueToPixelPosition turns axis values into pixel
							// positions within the chart area.
							yatemp = ytemp - dytemp < ymin ?
								chart1.ChartAreas["ChartArea1"].AxisY.ValueToPixelPosition(ymin) :
								chart1.ChartAreas["ChartArea1"].AxisY.ValueToPixelPosition(ytemp - dytemp);

							ymaxtemp = ytemp + dytemp > ymax ?
								chart1.ChartAreas["ChartArea1"].AxisY.ValueToPixelPosition(ymax) :
								chart1.ChartAreas["ChartArea1"].AxisY.ValueToPixelPosition(ytemp + dytemp);

							// The vertical bar is drawn at the point's x pixel, from the clipped
							// lower end to the clipped upper end.
							errorBarGraphics.DrawLine(chartPen,
								(float)(chart1.ChartAreas["ChartArea1"].AxisX.ValueToPixelPosition(xtemp)), (float)(yatemp),
								(float)(chart1.ChartAreas["ChartArea1"].AxisX.ValueToPixelPosition(xtemp)), (float)(ymaxtemp));
						}
					}
				}

				// DRAW X- AND Y-ERROR BARS
				if (SelectedErrorMethod == ErrorMethod.UserXandYError)
				{
					// With both x and y errors, each usable row gets a horizontal bar through the
					// point, then a vertical one. Rows missing dx, dy, x or y are skipped.
					double xtemp, dxtemp, ytemp, dytemp, yatemp, ymaxtemp, xatemp, xmaxtemp;
					for (int i = 0; i < dataGridView1.RowCount; i++)
					{
						if (dataGridView1[xcolumn, i].Value != null &&
							dataGridView1[dxcolumn, i].Value != null &&
							dataGridView1[ycolumn, i].Value != null &&
							dataGridView1[dycolumn, i].Value != null &&
							Double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out xtemp) &&
							Double.TryParse(dataGridView1[dxcolumn, i].Value.ToString(), out dxtemp) &&
							Double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out ytemp) &&
							Double.TryParse(dataGridView1[dycolumn, i].Value.ToString(), out dytemp))
						{
							// The horizontal extent is clamped to xmin and xmax. For x = 1, dx = 3
							// and xmin = 0, the left end is drawn at the pixel for 0, not for -2.
							xatemp = xtemp - dxtemp < xmin ?
								chart1.ChartAreas["ChartArea1"].AxisX.ValueToPixelPosition(xmin) :
								chart1.ChartAreas["ChartArea1"].AxisX.ValueToPixelPosition(xtemp - dxtemp);

							xmaxtemp = xtemp + dxtemp > xmax ?
								chart1.ChartAreas["ChartArea1"].AxisX.ValueToPixelPosition(xmax) :
								chart1.ChartAreas["ChartArea1"].AxisX.ValueToPixelPosition(xtemp + dxtemp);
	
							errorBarGraphics.DrawLine(chartPen,
								(float)xatemp, (float)(chart1.ChartAreas["ChartArea1"].AxisY.ValueToPixelPosition(ytemp)),
								(float)xmaxtemp, (float)(chart1.ChartAreas["ChartArea1"].AxisY.ValueToPixelPosition(ytemp)));

							yatemp = ytemp - dytemp < ymin ?
								chart1.ChartAreas["ChartArea1"].AxisY.ValueToPixelPosition(ymin) :
								chart1.ChartAreas["ChartArea1"].AxisY.ValueToPixelPosition(ytemp - dytemp);

							ymaxtemp = ytemp + dytemp > ymax ?
								chart1.ChartAreas["ChartArea1"].AxisY.ValueToPixelPosition(ymax) :
								chart1.ChartAreas["ChartArea1"].AxisY.ValueToPixelPosition(ytemp + dytemp);

							errorBarGraphics.DrawLine(chartPen,
								(float)(chart1.ChartAreas["ChartArea1"].AxisX.ValueToPixelPosition(xtemp)), (float)(yatemp),
								(float)(chart1.ChartAreas["ChartArea1"].AxisX.ValueToPixelPosition(xtemp)), (float)(ymaxtemp));
						}
					}
				}
			}
		}

		private void showErrorBarsToolStripButton_Click(object sender, EventArgs e)
		{
			// Refresh repaints the chart, and the repaint runs PostPaint, which draws the bars or
			// leaves them out depending on the button's new checked state.
			chart1.Refresh();
			setFileModifiedTrue();
		}

		private void graphLabelsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The dialog opens with the current axis titles and chart title so the user edits the
			// existing text.
			GraphLabelForm.XText = chart1.ChartAreas["ChartArea1"].AxisX.Title;
			GraphLabelForm.YText = chart1.ChartAreas["ChartArea1"].AxisY.Title;
			GraphLabelForm.TitleText = chart1.Titles["Title1"].Text;

			if (GraphLabelForm.ShowDialog() == DialogResult.OK)
			{
				// On OK, the grid headers follow the axis titles, and each error column is named
				// after its axis. For example, an x title "t" gives the dx header "d(t)".
				dataGridView1.Columns[xcolumn].HeaderText = GraphLabelForm.XText;
				dataGridView1.Columns[dxcolumn].HeaderText = "d(" + GraphLabelForm.XText + ")";
				chart1.ChartAreas["ChartArea1"].AxisX.Title = GraphLabelForm.XText;
				dataGridView1.Columns[ycolumn].HeaderText = GraphLabelForm.YText;
				dataGridView1.Columns[dycolumn].HeaderText = "d(" + GraphLabelForm.YText + ")";
				chart1.ChartAreas["ChartArea1"].AxisY.Title = GraphLabelForm.YText;
				chart1.Titles["Title1"].Text = GraphLabelForm.TitleText;
				setFileModifiedTrue();
			}
		}

		private void AxisOptionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AxisOptionsForm AxisOptions;
			// Each axis can be reached from two menu items, and both share one options form. Any
			// other sender returns without doing anything.
			if (sender.Equals(xAxisOptionsToolStripMenuItem) ||
				sender.Equals(xAxisOptionsToolStripMenuItem1))
			{
				AxisOptions = XAxisOptions;
			}
			else if (sender.Equals(yAxisOptionsToolStripMenuItem) ||
				sender.Equals(yAxisOptionsToolStripMenuItem1))
			{
				AxisOptions = YAxisOptions;
			}
			else return;



			// In manual scaling the dialog is filled with the current limits. Otherwise its limit
			// boxes start empty.
			if (AxisOptions.scalingMethod == "Manual")
			{
				if (AxisOptions == XAxisOptions)
				{
					AxisOptions.MinText = xmin.ToString();
					AxisOptions.MaxText = xmax.ToString();
				}
				else
				{
					AxisOptions.MinText = ymin.ToString();
					AxisOptions.MaxText = ymax.ToString();
				}
			}
			else
			{
				AxisOptions.MinText = "";
				AxisOptions.MaxText = "";
			}

			if (AxisOptions.ShowDialog() == DialogResult.OK)
			{
				// The axis status is updated before the new limits are read. The limits are copied
				// into xmin/xmax or ymin/ymax only for manual scaling.
				setToolAxisStatus();

				if (AxisOptions.scalingMethod == "Manual")
				{
					if (AxisOptions == XAxisOptions)
					{
						xmin = AxisOptions.Min;
						xmax = AxisOptions.Max;
					}
					else
					{
						ymin = AxisOptions.Min;
						ymax = AxisOptions.Max;
					}
				}

				// With fitting on, the data is replotted and then the fit is rerun on the new
				// axes. The second argument of RePlotData is true when no points are selected, so
				// the fit uses every point; otherwise it uses only the selected points.
				if (toolStripButton_Fit.CheckState == CheckState.Checked)
				{
					// If no points are selected, fitting assumes that all points are to be fit
					if (chart1.Series["SelectedDataPointSeries"].Points.Count == 0)
						RePlotData(false, true);

					// if some points in chart 1 are selected
					else if (chart1.Series["SelectedDataPointSeries"].Points.Count > 0)
						RePlotData(false, false);

					toolStripButton_Fit_Click(this, e);
				}
				else RePlotData(true, true);

				setFileModifiedTrue();
			}
		}

		private void swapAxesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// This program is independent of the generic data table width
			if (fcnColIndex != -1)
			{
				// Swapping the axes unlinks any function column and clears the function text.
				fcnColIndex = -1;
				functionToolStripLabel.Text = "f(x)";
				functionToolStripTextBox.Text = currentFunction = string.Empty;
			}

			if (SelectedErrorMethod == ErrorMethod.StandardError ||
				SelectedErrorMethod == ErrorMethod.UserXandYError ||
				SelectedErrorMethod == ErrorMethod.UserYError)
			{
				// The x and y cell values are exchanged through a temporary column, which is
				// removed again after the titles are swapped. The grid is changed only for these
				// three error methods; the axis forms are swapped in every case.
				dataGridView1.Columns.Add("temp", dataGridView1.Columns[xcolumn].HeaderText);
				for (int i = 0; i < dataGridView1.RowCount; i++)
				{
					dataGridView1["temp", i].Value = dataGridView1[xcolumn, i].Value;
					dataGridView1[xcolumn, i].Value = dataGridView1[ycolumn, i].Value;
					dataGridView1[ycolumn, i].Value = dataGridView1["temp", i].Value;
				}
				// The error values are exchanged only when both error columns are in use. With y
				// errors only, the dy values stay where they are and only the dy header is renamed
				// after the new y column.
				if (SelectedErrorMethod == ErrorMethod.UserXandYError)
				{
					for (int i = 0; i < dataGridView1.RowCount; i++)
					{
						dataGridView1["temp", i].Value = dataGridView1[dxcolumn, i].Value;
						dataGridView1[dxcolumn, i].Value = dataGridView1[dycolumn, i].Value;
						dataGridView1[dycolumn, i].Value = dataGridView1["temp", i].Value;
					}
				}

				string tempString;
				// CHANGE THE TITLES
				tempString = chart1.ChartAreas["ChartArea1"].AxisX.Title;
				chart1.ChartAreas["ChartArea1"].AxisX.Title = chart1.ChartAreas["ChartArea1"].AxisY.Title;
				chart1.ChartAreas["ChartArea1"].AxisY.Title = tempString;
				dataGridView1.Columns[xcolumn].HeaderText = chart1.ChartAreas["ChartArea1"].AxisX.Title;
				dataGridView1.Columns[ycolumn].HeaderText = chart1.ChartAreas["ChartArea1"].AxisY.Title;
				dataGridView1.Columns.Remove("temp");
				if (SelectedErrorMethod == ErrorMethod.UserYError)
				{
					dataGridView1.Columns[dycolumn].HeaderText = "d(" + dataGridView1.Columns[ycolumn].HeaderText + ")";
				}
				if (SelectedErrorMethod == ErrorMethod.UserXandYError)
				{
					dataGridView1.Columns[dxcolumn].HeaderText = "d(" + dataGridView1.Columns[xcolumn].HeaderText + ")";
					dataGridView1.Columns[dycolumn].HeaderText = "d(" + dataGridView1.Columns[ycolumn].HeaderText + ")";
				}
			}

			// SWAP X & Y AXES
			AxisOptionsForm tempAxisOptionsForm = XAxisOptions;
			// The whole option forms are exchanged, so each axis takes its scaling settings with
			// it. The labels are then reset so the form now on x reads "X".
			XAxisOptions = YAxisOptions;
			YAxisOptions = tempAxisOptionsForm;
			XAxisOptions.FormLabel = "X";
			YAxisOptions.FormLabel = "Y";
			setAxisType(XAxisOptions); // NEED THIS STEP BECAUSE THE AXIS TYPE IS CONTAINED IN THE FORMLABEL
			setAxisType(YAxisOptions);
			manuallyMovedFit = manuallyMovedErrorMatrix = false;
			setToolAxisStatus();
			// Manual limits are reloaded from the swapped forms. An axis on automatic scaling
			// keeps its old variables until RePlotData sets them.
			if (XAxisOptions.scalingMethod == "Manual")
			{
				xmin = XAxisOptions.Min;
				xmax = XAxisOptions.Max;
			}
			if (YAxisOptions.scalingMethod == "Manual")
			{
				ymin = YAxisOptions.Min;
				ymax = YAxisOptions.Max;
			}

			RePlotData(true, true);  // Now that you've parsed x, get corresponding y, then sorted graph points
			setFileModifiedTrue();
			manuallyMovedFit = manuallyMovedErrorMatrix = false;
		}

		private void functionToolStripTextBox_Enter(object sender, EventArgs e)
		{
			// While the formula box has focus, the grid menu's Ctrl+X/C/V shortcuts are removed so
			// the text box handles these keys itself. Leaving the box restores them.
			functionToolStripTextBox.ShortcutsEnabled = true;
			cutDataGridToolStripMenuItem.ShortcutKeys = Keys.None;
			copyDataGridToolStripMenuItem.ShortcutKeys = Keys.None;
			pasteDataGridToolStripMenuItem.ShortcutKeys = Keys.None;
		}

		private void functionToolStripTextBox_Leave(object sender, EventArgs e)
		{
			functionToolStripTextBox.ShortcutsEnabled = false;
			cutDataGridToolStripMenuItem.ShortcutKeys = Keys.X | Keys.Control;
			copyDataGridToolStripMenuItem.ShortcutKeys = Keys.C | Keys.Control;
			pasteDataGridToolStripMenuItem.ShortcutKeys = Keys.V | Keys.Control;
		}

		private void dataGridView1_Enter(object sender, EventArgs e)
		{
			// While the grid has focus, the grid menu owns the clipboard shortcuts and the formula
			// box's own shortcuts are off. The Leave handler reverses this.
			functionToolStripTextBox.ShortcutsEnabled = false;
			cutDataGridToolStripMenuItem.ShortcutKeys = Keys.X | Keys.Control;
			copyDataGridToolStripMenuItem.ShortcutKeys = Keys.C | Keys.Control;
			pasteDataGridToolStripMenuItem.ShortcutKeys = Keys.V | Keys.Control;
		}

		private void dataGridView1_Leave(object sender, EventArgs e)
		{
			functionToolStripTextBox.ShortcutsEnabled = true;
			cutDataGridToolStripMenuItem.ShortcutKeys = Keys.None;
			copyDataGridToolStripMenuItem.ShortcutKeys = Keys.None;
			pasteDataGridToolStripMenuItem.ShortcutKeys = Keys.None;
		}

		private void functionToolStripTextBox_MouseDown(object sender, MouseEventArgs e)
		{
			// The last control clicked decides where the toolbar cut, copy and paste buttons act.
			// Until either control is clicked, the buttons do nothing.
			editButtons = EditButtons.formulaCell;
		}

		private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
		{
			editButtons = EditButtons.dataGrid;
		}

		private void cutToolStripButton_Click(object sender, EventArgs e)
		{
			if (editButtons == EditButtons.formulaCell)
			{
				functionToolStripTextBox.Cut();
				functionToolStripTextBox.SelectedText = "";
			}
			else if (editButtons == EditButtons.dataGrid)
			{
				cutDataGridToolStripMenuItem.PerformClick();
			}
		}

		private void copyToolStripButton_Click(object sender, EventArgs e)
		{
			if (editButtons == EditButtons.formulaCell)
			{
				functionToolStripTextBox.Copy();
			}
			else if (editButtons == EditButtons.dataGrid)
			{
				copyDataGridToolStripMenuItem.PerformClick();
			}
		}

		private void pasteToolStripButton_Click(object sender, EventArgs e)
		{
			if (editButtons == EditButtons.formulaCell)
			{
				// The selection is emptied first, so the pasted text replaces it.
				functionToolStripTextBox.SelectedText = "";
				functionToolStripTextBox.Paste();
			}
			else if (editButtons == EditButtons.dataGrid)
			{
				pasteDataGridToolStripMenuItem.PerformClick();
			}
		}

		private void copyDataGridToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only allow copying if a cell is selected
			if (dataGridView1.SelectedCells.Count > 0)
			{
				// In edit mode, an empty text selection clears the clipboard rather than copying
				// whole cells.
				if(dataGridView1.CurrentCell.IsInEditMode)
				{
					if (string.IsNullOrEmpty(editControl.SelectedText))
					{
						Clipboard.Clear();
					} 
					else
					{
						CopyToClipboard();
					}
				} 
				else
				{
					CopyToClipboard();
				}
			}
		}

		private void cutDataGridToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only allow cutting if a cell is selected
			if (dataGridView1.SelectedCells.Count > 0)
			{
				if (dataGridView1.CurrentCell.IsInEditMode)
				{
					// In edit mode with nothing selected, cut clears the clipboard and returns
					// before any replot. Otherwise the selected text, or the selected cells, are
					// copied and then removed.
					if (string.IsNullOrEmpty(editControl.SelectedText))
					{
						Clipboard.Clear();
						return;
					} else
					{
						CopyToClipboard();
						editControl.SelectedText = "";
					}
				}
				else
				{
					CopyToClipboard();
					// Clear selected cells
					foreach (DataGridViewCell dgvc in dataGridView1.SelectedCells)
					{
						dgvc.Value = null;
					}
				}

				// This program is independent of the generic data table width
				if (fcnColIndex != -1)
				{
					// If the cut touches the function column itself, the function is dropped
					// entirely.
					if (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex)
					{
						functionToolStripTextBox.Text = currentFunction = string.Empty;
						functionToolStripLabel.Text = "f(x)";
						fcnColIndex = -1;
					}
					else
					{
						foreach (DataGridViewCell dgvc in dataGridView1.SelectedCells)
						{
							dgvc.Value = null;
							// The pattern finds references in the function to the cleared cell's
							// column. If FunctionVariableNumber returns 2, the pattern [cC][2]
							// matches "c2" or "C2". On a match, that row's function cell is
							// emptied and the function is applied again.
							string varName = @"[cC][" + FunctionVariableNumber(dgvc.ColumnIndex) + "]";
							if (Regex.IsMatch(currentFunction, varName))
							{
								dataGridView1[fcnColIndex, dgvc.RowIndex].Value = null;
								ApplyFunction(false, currentFunction);
							}
						}
					}
				}

				// Now that you've parsed x, get corresponding y, then sorted graph points
				manuallyMovedFit = manuallyMovedErrorMatrix = false;
				RePlotData(true, true);
				setFileModifiedTrue();
			}
		}
		private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Oemplus)
			{
				MessageBox.Show("=");
			}
			// Delete and Backspace follow the same steps as cut, except that nothing goes to the
			// clipboard.
			if (e.KeyCode == Keys.Delete | e.KeyCode == Keys.Back)
			{
				// Only allow deleting if a cell is selected
				if (dataGridView1.SelectedCells.Count > 0)
				{
					if (dataGridView1.CurrentCell.IsInEditMode)
					{
						// During editing with no selected text, the handler returns so the editing
						// box handles the key itself, and no replot runs.
						if (string.IsNullOrEmpty(editControl.SelectedText))
						{
							return;
						}
						else
						{
							editControl.SelectedText = "";
						}
					}
					else
					{
						// Clear selected cells
						foreach (DataGridViewCell dgvc in dataGridView1.SelectedCells)
						{
							dgvc.Value = null;
						}
					}

					// This program is independent of the generic data table width
					if (fcnColIndex != -1)
					{
						if (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex)
						{
							functionToolStripTextBox.Text = currentFunction = string.Empty;
							functionToolStripLabel.Text = "f(x)";
							fcnColIndex = -1;
						}
						else
						{
							foreach (DataGridViewCell dgvc in dataGridView1.SelectedCells)
							{
								dgvc.Value = null;
								string varName = "[cC][" + FunctionVariableNumber(dgvc.ColumnIndex) + "]";
								if (Regex.IsMatch(currentFunction, varName))
								{
									dataGridView1[fcnColIndex, dgvc.RowIndex].Value = null;
									ApplyFunction(false, currentFunction);
								}
							}
						}
					}

					// Now that you've parsed x, get corresponding y, then sorted graph points
					manuallyMovedFit = manuallyMovedErrorMatrix = false;
					RePlotData(true, true);
					setFileModifiedTrue();
				}
			}
		}

		private void CopyToClipboard()
		{
			// Check if editing cell, if so handle if selection is a single cell or multiple cells are selected
			if (dataGridView1.CurrentCell.IsInEditMode)
			{
				// In edit mode, only the text selected inside the cell is copied. The callers
				// reach this line only when that text is not empty.
				Clipboard.SetText(editControl.SelectedText);
			}
			else
			{
				// the selected cells of the visible columns, a line a row (Mono's GetClipboardContent adds the hidden columns)
				Clipboard.SetText(string.Join("\r\n", dataGridView1.SelectedCells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible)
					.GroupBy(c => c.RowIndex).OrderBy(row => row.Key).Select(row => string.Join("\t", row.OrderBy(c => c.ColumnIndex).Select(c => c.Value)))));
			}
		}

		// Store a reference to the DataGridView editing control
		private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// Only text-box editors are kept. editControl is the object the copy, cut, delete and
			// paste handlers use whenever a cell is in edit mode.
			if (e.Control is DataGridViewTextBoxEditingControl)
			{
				editControl = (DataGridViewTextBoxEditingControl)e.Control;
				// The grid's context menu is attached to the editing box, so a right-click while
				// editing offers the same commands.
				editControl.ContextMenuStrip = DataGridView1_contextMenuStrip;
			}
		}

		private void pasteDataGridToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only allow pasting if a cell is selected
			if (dataGridView1.SelectedCells.Count <= 0)
				return;

			int firstRow;
			int lastRow;
			int firstCol = dataGridView1.CurrentCell.ColumnIndex, lastCol = firstCol; // the pasted columns

			// Check if cell is in edit mode, if so handle it differently than a cell that isn't in edit mode
			if (dataGridView1.CurrentCell.IsInEditMode)
			{
				if (string.IsNullOrEmpty(Clipboard.GetText()))
					return;

				// Tabs and CR/LF pairs are removed so the text fits into one cell. For example,
				// "1.5\t2\r\n" is pasted as "1.52".
				editControl.Paste(Regex.Replace(Clipboard.GetText(), @"\r\n|\t", ""));

				firstRow = lastRow = dataGridView1.CurrentCell.RowIndex;
			}
			else
			{
				// Get the upper left selected cell
				if (string.IsNullOrEmpty(Clipboard.GetText()))
					return;

				// The search starts at the last row and column so that any selected cell can lower
				// it. The minimum row and minimum column form the paste's top-left corner.
				int firstRowTemp = dataGridView1.RowCount - 1, firstColTemp = dataGridView1.ColumnCount - 1;
				foreach (DataGridViewCell dgvc in dataGridView1.SelectedCells)
				{
					if (dgvc.RowIndex < firstRowTemp)
						firstRowTemp = dgvc.RowIndex;
					if (dgvc.ColumnIndex < firstColTemp)
						firstColTemp = dgvc.ColumnIndex;
				}
				firstRow = firstRowTemp;
				firstCol = lastCol = firstColTemp;

				// If the text is pasted, add it into the current textbox
				if (Clipboard.ContainsText())
				{
					// Split lines based on carriage return and linefeed pair
					string[] rowCollection =
						Regex.Split(
							Clipboard.GetText().TrimEnd("\r\n".ToCharArray()),
							"\r?\n"
						);
					if (rowCollection == null || rowCollection.Length == 0)
						return;

					// Paste data iteratively
					double isDoub;
					foreach (string singleRow in rowCollection)
					{
						// Rows past the end of the grid are dropped, and no rows are added for
						// them.
						if (firstRowTemp >= dataGridView1.Rows.Count)
							break;
						try
						{
							string[] splitStr = Regex.Split(singleRow, "\t");
							for (int j = 0, column = firstColTemp; j < splitStr.Length; j++, column++)
							{
								// Hidden columns are skipped. If the dx column is hidden, pasting
								// "1\t2" starting at x puts 1 in x and 2 in the next visible
								// column.
								while (column < dataGridView1.Columns.Count && !dataGridView1.Columns[column].Visible)
									column++; // hidden error columns take no pasted values
								if (column >= dataGridView1.Columns.Count)
									break;
								lastCol = Math.Max(lastCol, column);
								// Every character other than digits, '.', 'e', 'E', '+', '-' and a
								// backslash is removed before parsing. For example, "1,234 V"
								// becomes "1234". Text that still does not parse leaves the cell
								// empty.
								splitStr[j] = Regex.Replace(splitStr[j], @"[^.0-9eE\\+\\-]", string.Empty);

								if (Double.TryParse(splitStr[j], out isDoub)) // If it's a double
								{
									dataGridView1[column, firstRowTemp].Value = splitStr[j];
								}
								else
								{
									dataGridView1[column, firstRowTemp].Value = null;
								}
							}
						}
						catch (Exception ex)
						{
							// An exception in one line is shown in a message box, and pasting
							// continues with the next line.
							MessageBox.Show(ex.ToString());
						}
						firstRowTemp++;
					}
				}
				// firstRowTemp has been advanced past every pasted line, so lastRow is one more
				// than the last row written.
				lastRow = firstRowTemp;
			}

			// This program is independent of the generic data table width
			if (fcnColIndex != -1)
			{
				if (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex)
				{
					fcnColIndex = -1;
					functionToolStripLabel.Text = "f(x)";
					functionToolStripTextBox.Text = currentFunction = string.Empty;
				}
				else
				{
					// The function is recomputed in every pasted row whose function refers to a
					// pasted column. The column numbers form a character range: numbers 1 and 3
					// give [cC][1-3], which matches c1, c2 and c3. The current cell is moved to
					// the row's function cell before each call.
					for (int i = firstRow; i <= lastRow; i++)
					{
						if (i >= dataGridView1.Rows.Count)
							break;
						dataGridView1.CurrentCell = dataGridView1[fcnColIndex, i];
						string varName = @"[cC][" + FunctionVariableNumber(firstCol) + "-" + FunctionVariableNumber(lastCol) + "]";
						if (Regex.IsMatch(currentFunction, varName))
						{
							ApplyFunction(false, currentFunction);
						}
					}
				}
			}

			// Warn about paste format
			outOfRangeWarning = false;
			pasteFormatWarning = false;
			String pasteFormatWarningMessage = string.Empty;
			double pastedValue;
			// The rows are checked against PLOT_MIN and PLOT_MAX. A value at or past either bound,
			// or one too large for a double, raises the range warning. An unparsable value raises
			// the format warning, and the message of the last one found is shown.
			for (int i = firstRow; i < lastRow; i++)
			{
				for (int j = 0; j < dataGridView1.ColumnCount; j++)
				{
					if (dataGridView1[j, i].Value != null)
					{
						try
						{
							pastedValue = Double.Parse(dataGridView1[j, i].Value.ToString());
							if (pastedValue <= PLOT_MIN || pastedValue >= PLOT_MAX)
							{
								outOfRangeWarning = true;
							}
						}
						catch (FormatException fe)
						{
							pasteFormatWarningMessage = fe.Message;
							pasteFormatWarning = true;
						}
						catch (OverflowException)
						{
							outOfRangeWarning = true;
						}
					}
				}
			}
			// The range warning appears only while firstOutOfRangeWarning is true. It then clears
			// that flag, so later pastes do not repeat the message.
			if (outOfRangeWarning && firstOutOfRangeWarning)
			{
				MessageBox.Show("Valid data must be in the range " +
					PLOT_MIN + " to " + PLOT_MAX + ". Data outside this range will be ignored.",
					"Out of Bounds", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				firstOutOfRangeWarning = false;
			}
			if (pasteFormatWarning)
			{
				MessageBox.Show(pasteFormatWarningMessage, "PASTE Warning", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}

			// Now that you've parsed x, get corresponding y, then sorted graph points
			manuallyMovedFit = manuallyMovedErrorMatrix = false;
			RePlotData(true, true);
			setFileModifiedTrue();
		}
		private void RowCounttoolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			int rowCount;
			if (int.TryParse(RowCounttoolStripComboBox.Text, out rowCount))
			{
				// Text that is not a number is ignored, and so is any count below
				// highestCompleteRow, so the grid is never set shorter than that row.
				if (rowCount < highestCompleteRow)
				{
					return;
				}
				else if (rowCount <= 1000)
				{
					dataGridView1.RowCount = rowCount;
					// Row headers are numbered from one, so the row at index 0 is labelled "1".
					for (int i = 1; i <= dataGridView1.RowCount; i++)
					{
						dataGridView1.Rows[i - 1].HeaderCell.Value = i.ToString();
					}
					RePlotData(true, true);
				}
				else
				{
					// Counts above 1000 are refused, and the box is set back to the grid's current
					// row count.
					MessageBox.Show("The maximum row count is 1,000. How many rows can you possibly need?", "Error",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					RowCounttoolStripComboBox.Text = dataGridView1.RowCount.ToString();
				}
			}
		}

		private void RowCounttoolStripComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Pressing Enter in the row-count box does not reach the control as a key press.
				e.SuppressKeyPress = true;
			}
		}

		private void chart1_MouseDown(object sender, MouseEventArgs e)
		{
			if (chart1.Series["DataPointSeries"].Points.Count == 0) return;  // no points to deal with
			// The row selected by the previous point click is deselected, and the current cell is
			// selected again.
			if (clickedPoint != -1)
			{
				dataGridView1.Rows[clickedPoint].Selected = false;
				dataGridView1.CurrentCell.Selected = true;
			}
			if (chart1.HitTest(e.X, e.Y).ChartElementType == ChartElementType.DataPoint)
			{
				// Deselect previous rows to prepare for new row selection
				for (int i = 0; i < dataGridView1.RowCount; ++i)
				{
					dataGridView1.Rows[i].Selected = false;
				}
				// The first row whose parsed x and y exactly equal the clicked point's values is
				// selected and stored in clickedPoint. If several rows hold the same pair, the
				// first one wins.
				for (int i = 0; i < dataGridView1.RowCount; ++i)
				{
					if (dataGridView1[xcolumn, i].Value != null &&
						dataGridView1[ycolumn, i].Value != null &&
						Double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out xresult) && // try parsing value if not null
						Double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out yresult) &&
						xresult == chart1.Series[chart1.HitTest(e.X, e.Y).Series.Name].Points[chart1.HitTest(e.X, e.Y).PointIndex].XValue &&
						yresult == chart1.Series[chart1.HitTest(e.X, e.Y).Series.Name].Points[chart1.HitTest(e.X, e.Y).PointIndex].YValues[0])
					{
						clickedPoint = i;
						dataGridView1.Rows[clickedPoint].Selected = true;
						return;
					}
				}
				// A click on a data point returns here even when no row matches, leaving mousedown
				// unchanged.
				return;
			}
			else
			{
				clickedPoint = -1;
				// Clicks on an annotation do not record mousedown, so dragging a box does not
				// count as a coordinate click.
				clickedChartAnnotation = chart1.HitTest(e.X, e.Y).ChartElementType == ChartElementType.Annotation;
			}
			// Mouse coordinates with reference to the upper left hand corner (0,0) of the chart
			if (!clickedChartAnnotation) mousedown = e.Location;
		}

		/// <summary>
		/// With the coordinate tool on, a click on the chart's empty area shows the x and y of that point
		/// </summary>
		private void chart1_MouseClick(object sender, MouseEventArgs e)
		{
			// A coordinate is shown only when the mouse is released at the exact pixel where it
			// was pressed, so a drag is not counted. The value is formatted with four significant
			// digits, so x = 3.14159 is shown as "3.142".
			if (coordinateToolToolStripMenuItem.Checked && e.Location == mousedown)
			{
				CoordinateTool.AnchorX = chart1.ChartAreas["ChartArea1"].AxisX.PixelPositionToValue(mousedown.X);
				CoordinateTool.AnchorY = chart1.ChartAreas["ChartArea1"].AxisY.PixelPositionToValue(mousedown.Y);
				CoordinateTool.Text = String.Format("x = {0:g4}\ny = {1:g4}", CoordinateTool.AnchorX, CoordinateTool.AnchorY);
				CoordinateTool.Visible = true;
			}
		}

		private void coordinateToolToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Toggling the menu item hides the label either way. The next matching click shows it
			// again if the item is checked.
			CoordinateTool.Visible = false;
		}

		/// <summary>
		/// The plotted points of the rows selected in the grid are the ones the next fit uses
		/// </summary>
		private void dataGridView1_SelectionChanged(object sender, EventArgs e)
		{
			// The selected series is rebuilt from scratch on every selection change. A selected
			// row adds a point only when a plotted point has exactly its x and y, and the inner
			// loop stops at the first match, so each row adds at most one point.
			chart1.Series["SelectedDataPointSeries"].Points.Clear();
			foreach (DataGridViewRow row in dataGridView1.SelectedRows)
			{
				if (row.Cells[xcolumn].Value != null && row.Cells[ycolumn].Value != null &&
					Double.TryParse(row.Cells[xcolumn].Value.ToString(), out xresult) &&
					Double.TryParse(row.Cells[ycolumn].Value.ToString(), out yresult))
				{
					foreach (DataPoint point in chart1.Series["DataPointSeries"].Points)
					{
						if (point.XValue == xresult && point.YValues[0] == yresult)
						{
							chart1.Series["SelectedDataPointSeries"].Points.AddXY(xresult, yresult);
							break;
						}
					}
				}
			}
		}
	}
}
