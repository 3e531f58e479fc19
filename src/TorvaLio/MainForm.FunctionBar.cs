/*
 * Evaluates formulas typed into the toolbar function box and writes the results into the data
 * grid. On Return, the key handler trims trailing dots, records the target column in fcnColIndex
 * and the label, and passes the text to ApplyFunction. Only text starting with '=' is evaluated:
 * formulas naming c1–c4 are filled in per row with that row's x, y or error cell values, chosen by
 * SelectedErrorMethod, then parsed and evaluated with Expression; formulas without them are
 * evaluated once into the current cell. A successful run replots, marks the file modified and
 * clears the manual-move flags, while fcns and exps are scratch dictionaries rebuilt on each
 * row-dependent run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using TinyExe;

namespace TorvaLio
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// With applyToAll true every grid row gets its own substituted formula; with false only
		/// the current row is used, and in this file's key handler false is passed only for text
		/// without placeholders. Text without a leading '=' is ignored entirely.
		/// </summary>
		private void ApplyFunction(bool applyToAll, string str)
		{
			// remove any whitespace
			str = Regex.Replace(str, @"\s+", "");
			// check to see if string starts with '='
			if (Regex.IsMatch(str, @"\A={1}"))
			{
				// set function plot
				str = Regex.Replace(str, @"\A={1}", "");
				// Substitution overwrites str, so storeExpr keeps the placeholder form and each
				// row starts again from it.
				string storeExpr = str;
				double d;
				bool textBoxChanged;

				// Placeholders number the columns of the active error method: StandardError c1=x,
				// c2=y; UserYError c1=x, c2=y, c3=dy; UserXandYError c1=x, c2=dx, c3=y, c4=dy.
				if (Regex.IsMatch(str, "[cC][1234]"))
				{
					// row dependent
					if (applyToAll)
					{
						// fcns maps a row index to that row's fully substituted formula text; each
						// row is added at most once, so keys never clash.
						fcns.Clear();
						// do this for each datagridview row
						for (int i = 0; i < dataGridView1.RowCount; i++)
						{
							textBoxChanged = false;
							// 1st col, if enabled (3,4)
							if (Regex.IsMatch(str, "[cC]1"))
							{
								// A placeholder is replaced only when its cell is non-null and
								// parses as a double; otherwise it stays in the text and the row
								// is dropped below.
								if (dataGridView1[xcolumn, i].Value != null && double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out d))
								{
									// Every occurrence is replaced, and the parentheses keep the
									// cell value as one operand: "c1*2" with x = -3 becomes
									// "(-3)*2".
									str = Regex.Replace(str, "[cC]1", "(" + dataGridView1[xcolumn, i].Value.ToString() + ")");
									textBoxChanged = true;
								}
							}

							if (Regex.IsMatch(str, "[cC]2"))
							{
								// Which column c2 reads depends on the error method; under any
								// other method c2 is left in place.
								if (this.SelectedErrorMethod == ErrorMethod.StandardError || this.SelectedErrorMethod == ErrorMethod.UserYError)
								{
									if (dataGridView1[ycolumn, i].Value != null && double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out d))
									{
										str = Regex.Replace(str, "[cC]2", "(" + dataGridView1[ycolumn, i].Value.ToString() + ")");
										textBoxChanged = true;
									}
								}
								else if (this.SelectedErrorMethod == ErrorMethod.UserXandYError)
								{
									if (dataGridView1[dxcolumn, i].Value != null && double.TryParse(dataGridView1[dxcolumn, i].Value.ToString(), out d))
									{
										str = Regex.Replace(str, "[cC]2", "(" + dataGridView1[dxcolumn, i].Value.ToString() + ")");
										textBoxChanged = true;
									}
								}
							}

							// c3 exists only for UserYError (dy) and UserXandYError (y); under
							// StandardError it never resolves.
							if (Regex.IsMatch(str, "[cC]3"))
							{
								if (this.SelectedErrorMethod == ErrorMethod.UserYError)
								{
									if (dataGridView1[dycolumn, i].Value != null && double.TryParse(dataGridView1[dycolumn, i].Value.ToString(), out d))
									{
										str = Regex.Replace(str, "[cC]3", "(" + dataGridView1[dycolumn, i].Value.ToString() + ")");
										textBoxChanged = true;
									}
								}
								else if (this.SelectedErrorMethod == ErrorMethod.UserXandYError)
								{
									if (dataGridView1[ycolumn, i].Value != null && double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out d))
									{
										str = Regex.Replace(str, "[cC]3", "(" + dataGridView1[ycolumn, i].Value.ToString() + ")");
										textBoxChanged = true;
									}
								}
							}

							// c4 resolves only under UserXandYError, where it reads the dy column.
							if (Regex.IsMatch(str, "[cC]4"))
							{
								if (this.SelectedErrorMethod == ErrorMethod.UserXandYError)
								{
									if (dataGridView1[dycolumn, i].Value != null && double.TryParse(dataGridView1[dycolumn, i].Value.ToString(), out d))
									{
										str = Regex.Replace(str, "[cC]4", "(" + dataGridView1[dycolumn, i].Value.ToString() + ")");
										textBoxChanged = true;
									}
								}
							}

							if (textBoxChanged)
							{
								// A row is kept only if at least one placeholder was replaced and
								// none remain; for example "c1+c3" under StandardError always
								// keeps c3, so every row's target cell is cleared instead.
								if (!Regex.IsMatch(str, "[cC][1234]"))
								{
									// populate the dataGridView
									fcns.Add(i, str);
								}
								else
								{
									dataGridView1[fcnColIndex, i].Value = null;
								}
							}
							else
							{
								dataGridView1[fcnColIndex, i].Value = null;
							}
							// return to original string for next row iteration
							str = storeExpr;
						}

						// exps is rebuilt from fcns, keyed by the same row indices.
						exps.Clear();
						// set cursor to hourglass
						this.Cursor = Cursors.WaitCursor;
						// After the loop str equals storeExpr, so this parses the placeholder form
						// once; a reported parse error stops the run before any row is written,
						// after the cursor is restored.
						Expression exp = new Expression(str);
						if (exp.Errors.Count > 0)
						{
							this.Cursor = Cursors.Default;
							MessageBox.Show("Parse Error in your formula. \n" + exp.Errors[0].Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						foreach (KeyValuePair<int, string> kvp in fcns)
						{
							exps.Add(kvp.Key, new Expression(kvp.Value));
						}
						// Each row is checked, evaluated and written in turn; the first failure
						// restores the cursor and returns, leaving rows already written with their
						// new values and skipping the replot.
						foreach (KeyValuePair<int, Expression> kvp in exps)
						{
							if (kvp.Value.Errors.Count > 0)
							{
								this.Cursor = Cursors.Default;
								MessageBox.Show("Parse Error in your formula. \n" + kvp.Value.Errors[0].Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
							object result = kvp.Value.Eval();
							if (result == null)
							{
								this.Cursor = Cursors.Default;
								MessageBox.Show(kvp.Value.Errors[0].Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
							if (kvp.Value.Errors.Count > 0)
							{
								this.Cursor = Cursors.Default;
								MessageBox.Show("Invalid function and/or variables. \n" + kvp.Value.Errors[0].Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
							else
							{
								// The value goes into the current cell's column; the key handler
								// sets fcnColIndex to that same column before calling, so it
								// matches the cells cleared above.
								dataGridView1[dataGridView1.CurrentCell.ColumnIndex, kvp.Key].Value = result.ToString();
							}
						}
						dataGridView1.Select();
						this.Cursor = Cursors.Default;
					}
					else
					{
						// Same substitution as the loop above, but for the current row only and
						// without filling fcns.
						textBoxChanged = false;

						// 1st col, if enabled (3,4)
						if (Regex.IsMatch(str, "[cC]1"))
						{
							if (dataGridView1[xcolumn, dataGridView1.CurrentCell.RowIndex].Value != null && double.TryParse(dataGridView1[xcolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString(), out d))
							{
								str = Regex.Replace(str, "[cC]1", "(" + dataGridView1[xcolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString() + ")");
								textBoxChanged = true;
							}
						}

						if (Regex.IsMatch(str, "[cC]2"))
						{
							if (this.SelectedErrorMethod == ErrorMethod.StandardError || this.SelectedErrorMethod == ErrorMethod.UserYError)
							{
								if (dataGridView1[ycolumn, dataGridView1.CurrentCell.RowIndex].Value != null && double.TryParse(dataGridView1[ycolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString(), out d))
								{
									str = Regex.Replace(str, "[cC]2", "(" + dataGridView1[ycolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString() + ")");
									textBoxChanged = true;
								}
							}
							else if (this.SelectedErrorMethod == ErrorMethod.UserXandYError)
							{
								if (dataGridView1[dxcolumn, dataGridView1.CurrentCell.RowIndex].Value != null && double.TryParse(dataGridView1[dxcolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString(), out d))
								{
									str = Regex.Replace(str, "[cC]2", "(" + dataGridView1[dxcolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString() + ")");
									textBoxChanged = true;
								}
							}
						}

						if (Regex.IsMatch(str, "[cC]3"))
						{
							if (this.SelectedErrorMethod == ErrorMethod.UserYError)
							{
								if (dataGridView1[dycolumn, dataGridView1.CurrentCell.RowIndex].Value != null && double.TryParse(dataGridView1[dycolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString(), out d))
								{
									str = Regex.Replace(str, "[cC]3", "(" + dataGridView1[dycolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString() + ")");
									textBoxChanged = true;
								}
							}
							else if (this.SelectedErrorMethod == ErrorMethod.UserXandYError)
							{
								if (dataGridView1[ycolumn, dataGridView1.CurrentCell.RowIndex].Value != null && double.TryParse(dataGridView1[ycolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString(), out d))
								{
									str = Regex.Replace(str, "[cC]3", "(" + dataGridView1[ycolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString() + ")");
									textBoxChanged = true;
								}
							}
						}

						if (Regex.IsMatch(str, "[cC]4"))
						{
							if (this.SelectedErrorMethod == ErrorMethod.UserXandYError)
							{
								if (dataGridView1[dycolumn, dataGridView1.CurrentCell.RowIndex].Value != null && double.TryParse(dataGridView1[dycolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString(), out d))
								{
									str = Regex.Replace(str, "[cC]4", "(" + dataGridView1[dycolumn, dataGridView1.CurrentCell.RowIndex].Value.ToString() + ")");
									textBoxChanged = true;
								}
							}
						}

						// Leftover placeholders cancel evaluation; otherwise the target cell is
						// cleared first, so a failed evaluation leaves it empty.
						if (textBoxChanged)
						{
							if (Regex.IsMatch(str, "[cC][1234]"))
							{
								textBoxChanged = false;
							}
							else
							{
								dataGridView1[fcnColIndex, dataGridView1.CurrentCell.RowIndex].Value = null;
							}
						}
						else
						{
							// Nothing was substituted, so the target cell is cleared and no
							// evaluation happens.
							dataGridView1[fcnColIndex, dataGridView1.CurrentCell.RowIndex].Value = null;
						}

						if (textBoxChanged)
						{
							Expression exp = new Expression(str);
							if (exp.Errors.Count > 0)
							{
								MessageBox.Show("Parse Error in your formula. \n" + exp.Errors[0].Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
							object result = exp.Eval();
							if (exp.Errors.Count > 0)
							{
								MessageBox.Show("Invalid function and/or variables." + exp.Errors[0].Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
							// A null result returns without a message and without replotting.
							if (result == null)
							{
								return;
							}
							dataGridView1[fcnColIndex, dataGridView1.CurrentCell.RowIndex].Value = result.ToString();
							dataGridView1.Select();
						}
					}
					// Reached after either row-dependent path, even when nothing was evaluated;
					// every error return above skips it.
					this.RePlotData(true, true);

					setFileModifiedTrue();
					// Both manual-move flags are cleared together after the grid data has changed.
					manuallyMovedFit = manuallyMovedErrorMatrix = false;
				}
				// row independent
				else
				{
					// A plain value typed over the function column detaches that column from the
					// stored function and resets the label.
					if (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex)
					{
						fcnColIndex = -1;
						functionToolStripLabel.Text = "f(x)";
					}

					// Parse errors and evaluation errors are reported separately; either one
					// returns before the grid is touched.
					Expression exp = new Expression(str);
					if (exp.Errors.Count > 0)
					{
						MessageBox.Show("Parse Error in your formula. \n" + exp.Errors[0].Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					object result = exp.Eval();
					if (exp.Errors.Count > 0)
					{
						MessageBox.Show("Invalid function and/or variables." + exp.Errors[0].Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					if (result == null)
					{
						return;
					}
					else
					{
						// Only this path clears the box; the row-dependent path leaves the formula
						// visible.
						functionToolStripTextBox.Text = string.Empty;
						dataGridView1[dataGridView1.CurrentCell.ColumnIndex, dataGridView1.CurrentCell.RowIndex].Value = result.ToString();
						dataGridView1.Select();
					}
					this.RePlotData(true, true);

					setFileModifiedTrue();
					manuallyMovedFit = manuallyMovedErrorMatrix = false;
				}
			}
		}

		/// <summary>
		/// The n by which the function bar names a grid column (cn): its place among the visible columns
		/// </summary>
		private int FunctionVariableNumber(int columnIndex)
		{
			// Counts visible columns at or before the index; with column 0 hidden and columns 1
			// and 2 visible, index 2 gives 2.
			return dataGridView1.Columns.Cast<DataGridViewColumn>().Count(column => column.Visible && column.Index <= columnIndex);
		}

		/// <summary>
		/// Catch Return key in functionToolStripTextBox and supply parser with string
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void functionToolStripTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Only Return triggers evaluation; other keys edit the box normally.
			if (e.KeyCode == Keys.Return)
			{
				// Stops the Return key from being processed further by the text box.
				e.SuppressKeyPress = true; // key bounce
				// Trailing dots are removed: the lazy match, anchored at the end, still spans the
				// whole trailing run, so "=c1*2.." becomes "=c1*2".
				if (Regex.IsMatch(this.functionToolStripTextBox.Text, @"\.+?\z"))
				{
					this.functionToolStripTextBox.Text = Regex.Replace(this.functionToolStripTextBox.Text, @"\.+?\z", "");
				}
				// An empty box detaches any function column, resets the label and clears
				// currentFunction.
				if (this.functionToolStripTextBox.Text == string.Empty)
				{
					fcnColIndex = -1;
					functionToolStripLabel.Text = "f(x)";
					currentFunction = this.functionToolStripTextBox.Text;
					dataGridView1.Select();
					return;
				}
				// Text naming c1–c4 targets the current column; fcnColIndex and the label are set
				// even when the text lacks '=' and ApplyFunction then ignores it.
				if (Regex.IsMatch(this.functionToolStripTextBox.Text, "[cC][1234]"))
				{
					// store column index of column to change
					fcnColIndex = dataGridView1.CurrentCell.ColumnIndex;
					// The label takes the placeholder name of the target column under the active
					// error method, e.g. c4 for the dy column under UserXandYError; a column
					// matching none keeps its old label.
					if (this.SelectedErrorMethod == ErrorMethod.StandardError)
					{
						if (fcnColIndex == xcolumn)
						{
							functionToolStripLabel.Text = (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex) ? "c1" : "f(x)";
						}
						if (fcnColIndex == ycolumn)
						{
							functionToolStripLabel.Text = (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex) ? "c2" : "f(x)";
						}
					}
					else if (this.SelectedErrorMethod == ErrorMethod.UserYError)
					{
						if (fcnColIndex == xcolumn)
						{
							functionToolStripLabel.Text = (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex) ? "c1" : "f(x)";
						}
						if (fcnColIndex == ycolumn)
						{
							functionToolStripLabel.Text = (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex) ? "c2" : "f(x)";
						}
						if (fcnColIndex == dycolumn)
						{
							functionToolStripLabel.Text = (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex) ? "c3" : "f(x)";
						}
					}
					else if (this.SelectedErrorMethod == ErrorMethod.UserXandYError)
					{
						if (fcnColIndex == xcolumn)
						{
							functionToolStripLabel.Text = (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex) ? "c1" : "f(x)";
						}
						if (fcnColIndex == dxcolumn)
						{
							functionToolStripLabel.Text = (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex) ? "c2" : "f(x)";
						}
						if (fcnColIndex == ycolumn)
						{
							functionToolStripLabel.Text = (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex) ? "c3" : "f(x)";
						}
						if (fcnColIndex == dycolumn)
						{
							functionToolStripLabel.Text = (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex) ? "c4" : "f(x)";
						}
					}

					// currentFunction keeps the raw box text, before whitespace and '=' are
					// stripped.
					currentFunction = this.functionToolStripTextBox.Text;

					// apply to all? "true" row-dependent only
					ApplyFunction(true, this.functionToolStripTextBox.Text);
				}
				else
				{
					// calculate this instance (a normal function fitting function)
					ApplyFunction(false, this.functionToolStripTextBox.Text);
				}
			}
		}

		/// <summary>
		/// Ends the application's message loop, closing all forms.
		/// </summary>
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Managed components are disposed only on an explicit Dispose, not from the finalizer
		/// path, before the base Form cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
