using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Windows.Forms.DataVisualization.Charting;
using MathNet.Numerics.Statistics;

namespace TorvaLio
{
    /// <summary>
    /// Form the main window
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// analyzes the values in the datagridview and plots all x/y points of the datagridview in a chart with appropriate settings
        /// </summary>
        private void drawDataPoints()
        {
            // stuff that needs to be done everytime the points are drawn
            chart1.ChartAreas["ChartArea1"].AxisX.IsLogarithmic = false; // is needed to set this back because of two lines near the end of this function
            // The interval is taken from the range already on the axis, before the new limits
            // below are known; with intervalNumber 10 and an old range of 0..50, it becomes 5.
            chart1.ChartAreas["ChartArea1"].AxisX.Interval = (chart1.ChartAreas["ChartArea1"].AxisX.Maximum - chart1.ChartAreas["ChartArea1"].AxisX.Minimum) / intervalNumber;
            numberValidRows = 0;
            highestCompleteRow = 0;
            invalidDataWarning = false;
            for (int i = 0; i < dataGridView1.RowCount; i++)
            { // to determine the largest x and y values of the X/Y series data the for loop needs to go through all datapoints in the data table
                // A row is used only if both cells parse as double and both values lie strictly
                // between PLOT_MIN and PLOT_MAX. Other rows are skipped without setting the
                // warning.
                if (dataGridView1[xcolumn, i].Value != null && dataGridView1[ycolumn, i].Value != null && double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out xresult) && double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out yresult) && xresult > PLOT_MIN && xresult < PLOT_MAX && yresult > PLOT_MIN && yresult < PLOT_MAX)
                { // convertable to double and within the bounds
                    // Every axis in logarithmic mode needs a value > 0 in this row; with both axes
                    // linear, any row that got this far passes.
                    if ((XAxisOptions.LogChecked && !YAxisOptions.LogChecked && xresult > 0.0) || (YAxisOptions.LogChecked && !XAxisOptions.LogChecked && yresult > 0.0) || (XAxisOptions.LogChecked && xresult > 0.0 && YAxisOptions.LogChecked && yresult > 0.0) || (!XAxisOptions.LogChecked && !YAxisOptions.LogChecked))
                    { // adjusting the minimum and maximum chart area portion based on the minimum and maximum data points - if X or Y axis or both of them are in logarithmic mode then this needs to be taken into account
                        numberValidRows++;
                        // Ends as one past the index of the last accepted row, not as a count of
                        // rows.
                        highestCompleteRow = i + 1;
                        if (XAxisOptions.scalingMethod == "Automatic")
                        {
                            // This only seeds the range. After this loop xmin and xmax hold the
                            // last accepted x value, and the next loop widens them.
                            xmin = xmax = xresult; // starting value, updated in the next loop for every datapoint
                        }
                        if (YAxisOptions.scalingMethod == "Automatic")
                        {
                            ymin = ymax = yresult; // starting value, updated in the next loop for every datapoint
                        }
                    }
                }
            }
            // With fewer than two usable rows nothing is plotted and the axes are left alone.
            // invalidDataWarning is then still false, so the status label is cleared.
            if (numberValidRows >= 2)
            { // only do stuff if there really are 2 or more valid data rows
                for (int i = 0; i < dataGridView1.RowCount; i++)
                { // to determine the largest x and y values of the X/Y series data the for loop needs to go through all datapoints in the data table
                    if (dataGridView1[xcolumn, i].Value != null && dataGridView1[ycolumn, i].Value != null && double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out xresult) && double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out yresult) && xresult > PLOT_MIN && xresult < PLOT_MAX && yresult > PLOT_MIN && yresult < PLOT_MAX)
                    { // convertable to double and within the bounds
                        if ((XAxisOptions.LogChecked && !YAxisOptions.LogChecked && xresult > 0.0) || (YAxisOptions.LogChecked && !XAxisOptions.LogChecked && yresult > 0.0) || (XAxisOptions.LogChecked && xresult > 0.0 && YAxisOptions.LogChecked && yresult > 0.0) || (!XAxisOptions.LogChecked && !YAxisOptions.LogChecked))
                        { // adjusting the minimum and maximum chart area portion based on the minimum and maximum data points - if X or Y axis or both of them are in logarithmic mode then this needs to be taken into account
                            if (XAxisOptions.scalingMethod == "Automatic")
                            {
                                if (xresult < xmin)
                                {
                                    xmin = xresult;
                                }
                                if (xresult > xmax)
                                {
                                    xmax = xresult;
                                }
                            }
                            if (YAxisOptions.scalingMethod == "Automatic")
                            {
                                if (yresult < ymin)
                                {
                                    ymin = yresult;
                                }
                                if (yresult > ymax)
                                {
                                    ymax = yresult;
                                }
                            }
                        }
                    }
                }
                // A near-zero range is forced to ±1e-27. Then xmin and xmax differ, so the
                // equal-values branch below does not run for it.
                if (xmin > -1e-27 && xmin < 1e-27 && xmax > -1e-27 && xmax < 1e-27)
                { // all x values are zero or extremely close to zero
                    xmin = -1e-27;
                    xmax = 1e-27;
                }
                if (ymin > -1e-27 && ymin < 1e-27 && ymax > -1e-27 && ymax < 1e-27)
                { // all y values are zero or extremely close to zero
                    ymin = -1e-27;
                    ymax = 1e-27;
                }
                if (xmin == xmax)
                { // all x values are the same - this causes a division by zero exception when setting up the chart
                    if (xmin == 0.0)
                    { // all values are 0.0
                        xmin = -0.1;
                        xmax = 0.1;
                    }
                    else
                    { // all values are equal but not zero
                        // Widens by 10 % on each side, e.g. all x = 5 gives 4.5..5.5, and all x =
                        // -5 gives -5.5..-4.5.
                        xmin -= 0.1 * System.Math.Abs(xmin);
                        xmax += 0.1 * System.Math.Abs(xmax);
                    }
                }
                if (ymin == ymax)
                { // all y values are the same - this causes a division by zero exception when setting up the chart
                    if (ymin == 0.0)
                    { // all values are 0.0
                        ymin = -0.1;
                        ymax = 0.1;
                    }
                    else
                    { // all values are equal but not zero
                        ymin -= 0.1 * System.Math.Abs(ymin);
                        ymax += 0.1 * System.Math.Abs(ymax);
                    }
                }
                for (int i = 0; i < dataGridView1.RowCount; i++)
                { // add data points to the data series
                    if (dataGridView1[xcolumn, i].Value != null && dataGridView1[ycolumn, i].Value != null && double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out xresult) && double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out yresult) && xresult > PLOT_MIN && xresult < PLOT_MAX && yresult > PLOT_MIN && yresult < PLOT_MAX)
                    { // convertable to double
                        if ((XAxisOptions.LogChecked && !YAxisOptions.LogChecked && xresult > 0.0) || (YAxisOptions.LogChecked && !XAxisOptions.LogChecked && yresult > 0.0) || (XAxisOptions.LogChecked && xresult > 0.0 && YAxisOptions.LogChecked && yresult > 0.0) || (!XAxisOptions.LogChecked && !YAxisOptions.LogChecked))
                        { // only add points if they can be plot on a logarithmic scale if this option is chosen
                            // Points are appended to whatever DataPointSeries already holds.
                            chart1.Series["DataPointSeries"].Points.AddXY(xresult, yresult);
                        }
                        else
                        { // an invalid logarithmic data point - leads to the warning at the end of this function
                            // Only rows that parsed and were in bounds but failed the logarithmic
                            // test get here.
                            invalidDataWarning = true;
                        }
                    }
                }
                // check if there are very small values or values where the maximum and minimum of the range are the exactly the same
                // this avoids the crash that otherwise occurs
                // logarithmic scaling should only be applied to values > 0 - but that is already taken care of
                if (xmin >= chart1.ChartAreas["ChartArea1"].AxisX.Maximum)
                { // a necessary check that avoids the crash - at least for linear plotting -, because maximum of current range and minimum of new value could be the same
                    // Maximum is set first when the new minimum is at or above the old maximum, so
                    // Minimum never passes Maximum between the two assignments, e.g. old 0..10 and
                    // new 20..30.
                    chart1.ChartAreas["ChartArea1"].AxisX.Maximum = xmax;
                    chart1.ChartAreas["ChartArea1"].AxisX.Minimum = xmin;
                }
                else
                {
                    // Minimum is set first here, so a new maximum at or below the old minimum is
                    // not covered by this order.
                    chart1.ChartAreas["ChartArea1"].AxisX.Minimum = xmin;
                    chart1.ChartAreas["ChartArea1"].AxisX.Maximum = xmax;
                }
                if (ymin >= chart1.ChartAreas["ChartArea1"].AxisY.Maximum)
                { // a necessary check that avoids the crash - at least for linear plotting -, because maximum of current range and minimum of new value could be the same
                    chart1.ChartAreas["ChartArea1"].AxisY.Maximum = ymax;
                    chart1.ChartAreas["ChartArea1"].AxisY.Minimum = ymin;
                }
                else
                {
                    chart1.ChartAreas["ChartArea1"].AxisY.Minimum = ymin;
                    chart1.ChartAreas["ChartArea1"].AxisY.Maximum = ymax;
                }
                // the calculateAxesInterval function is only useful for non-logarithmic plotting
                calculateAxesInterval();

                // determine number format
                XAxisOptions.setNumberFormat(xmin, xmax);
                // The number format is chosen from the data range before the one-interval padding
                // below is added.
                YAxisOptions.setNumberFormat(ymin, ymax);
                chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Format = XAxisOptions.NumberFormat;
                chart1.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = YAxisOptions.NumberFormat;

                // if autoscaling the deduce the axes minima and maxima from the data range
                if (XAxisOptions.scalingMethod == "Automatic")
                {
                    if (!XAxisOptions.LogChecked)
                    { // adding and subtracting one axis interval so that there is a tiny blank space between the plot and the axis - a nicer plot!
                        // Pads by the interval now on the axis, e.g. data 0..10 with interval 2
                        // gives an axis of -2..12.
                        xmin -= chart1.ChartAreas["ChartArea1"].AxisX.Interval;
                        xmax += chart1.ChartAreas["ChartArea1"].AxisX.Interval;
                        chart1.ChartAreas["ChartArea1"].AxisX.Minimum = xmin;
                        chart1.ChartAreas["ChartArea1"].AxisX.Maximum = xmax;
                    }
                    else
                    { // for the logarithmic axis - adding/subtracting any extra amounts causes problems - so just round off to this order of magnitudes below and above resp.
                        // 0 is the chart's automatic interval setting, so the linear interval set
                        // above is dropped for the logarithmic X axis.
                        chart1.ChartAreas["ChartArea1"].AxisX.Interval = 0;
                        // Rounds out to whole decades, e.g. 3.2..47 becomes 1..100. Log10 needs
                        // xmin > 0.
                        xmin = System.Math.Pow(10, System.Math.Floor(System.Math.Log10(xmin)));
                        xmax = System.Math.Pow(10, System.Math.Ceiling(System.Math.Log10(xmax)));
                        chart1.ChartAreas["ChartArea1"].AxisX.Minimum = xmin;
                        chart1.ChartAreas["ChartArea1"].AxisX.Maximum = xmax;
                    }
                }
                // make a manual scale if this option is chosen
                if (XAxisOptions.scalingMethod == "Manual")
                {
                    // Under manual scaling the data loops never touch xmin and xmax. Only the
                    // zero-range and equal-values widening above can have changed them.
                    chart1.ChartAreas["ChartArea1"].AxisX.Minimum = xmin;
                    chart1.ChartAreas["ChartArea1"].AxisX.Maximum = xmax;
                }
                // if autoscaling the deduce the axes minima and maxima from the data range
                if (YAxisOptions.scalingMethod == "Automatic")
                {
                    if (!YAxisOptions.LogChecked)
                    { // adding and subtracting one axis interval so that there is a tiny blank space between the plot and the axis - a nicer plot!
                        ymin -= chart1.ChartAreas["ChartArea1"].AxisY.Interval;
                        ymax += chart1.ChartAreas["ChartArea1"].AxisY.Interval;
                        chart1.ChartAreas["ChartArea1"].AxisY.Minimum = ymin;
                        chart1.ChartAreas["ChartArea1"].AxisY.Maximum = ymax;
                    }
                    else
                    { // for the logarithmic axis - adding/subtracting any extra amounts causes problems - so just round off to this order of magnitudes below and above resp.
                        // Same decade rounding as for X, e.g. 0.04..7 becomes 0.01..10.
                        ymin = System.Math.Pow(10, System.Math.Floor(System.Math.Log10(ymin)));
                        ymax = System.Math.Pow(10, System.Math.Ceiling(System.Math.Log10(ymax)));
                        chart1.ChartAreas["ChartArea1"].AxisY.Minimum = ymin;
                        chart1.ChartAreas["ChartArea1"].AxisY.Maximum = ymax;
                    }
                }
                // make a manual scale if this option is chosen
                if (YAxisOptions.scalingMethod == "Manual")
                {
                    chart1.ChartAreas["ChartArea1"].AxisY.Minimum = ymin;
                    chart1.ChartAreas["ChartArea1"].AxisY.Maximum = ymax;
                }
                // set axis to be logarithmic/linear
                setAxisType(XAxisOptions);
                setAxisType(YAxisOptions);
            }
            if (invalidDataWarning)
            { // the warning only applies when trying to plot non-values  > zero on a logarithmic scale
                if (firstInvalidDataWarning)
                { // the warning message only appears on a dialog box in case this is the first time this occurred
                    // The dialog appears only while firstInvalidDataWarning is true. After that,
                    // only the status label reports the problem.
                    MessageBox.Show("Only values > 0 can be plot on a logarithmic scale. Invalid data points will be ignored.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    firstInvalidDataWarning = false;
                }
                // make a permanent warning at the bottom of the main window
                statusToolStripStatusLabel.Text = "Note: Invalid data points are being ignored.";
            }
            else
            { // remove the warning if there are no invalid data because of logarithmic plotting
                // Clears the note whenever a redraw finds no row rejected by the logarithmic test.
                statusToolStripStatusLabel.Text = "";
            }
        }
    }
}
