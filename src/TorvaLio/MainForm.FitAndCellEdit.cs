/*
 * Runs curve fitting on the chart's plotted points and tidies up edits made in the data grid. When
 * the fit button is checked, the click handler takes x, y and optional dx/dy values from the chart
 * selection (if it has 3 or more points) or from the whole data series. It drops points that a
 * logarithm cannot take, linearizes exponential and power-law data, builds a fit object for the
 * chosen fit type and error method, runs it and draws the line. Both handlers share form-level
 * state: the x, y, dx and dy arrays, the lineFit, polyFit and inverseFit objects, the one-time
 * warning flags and the function-column settings. The cell-edit handler turns a two-operand
 * arithmetic entry into its value, re-applies a column function when needed, range-checks the
 * value and replots.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace TorvaLio
{
    public partial class MainForm : Form
    {
        //Allows the user to apply a fit
        private void toolStripButton_Fit_Click(object sender, EventArgs e)
        {
            // A checked button means "fit now", so the whole gather, transform and fit pipeline
            // runs. An unchecked button only replots without a fit. Any other CheckState skips
            // both branches and goes straight to marking the file modified.
            if (toolStripButton_Fit.CheckState == CheckState.Checked)
            {
                // If a grid cell is still being typed into, its text is not yet the cell's Value.
                // Committing the edit first means the error-bar lookups below read the user's
                // latest numbers.
                if (dataGridView1.IsCurrentCellInEditMode)
                {
                    dataGridView1.EndEdit();
                }

                // Keeps both fit menu items showing the same checked state as the toolbar button.
                fitToolStripMenuItem.CheckState = CheckState.Checked;
                fitToolStripMenuItem1.CheckState = CheckState.Checked;

                //Initial warning values
                exponentialFitWarning = false;
                // Both warning flags start false on every click. They become true only if this run
                // actually skips a point, so a warning from an earlier fit never carries over.
                powerlawFitWarning = false;

                //Note that at least 3 points are required for fitting (otherwise the program will crash due to divide by zero)
                if (chart1.Series["DataPointSeries"].Points.Count >= 3)
                {
                    //Hold the size of the valid data points being used for the fit type selected
                    int sizeOfValid=0;

                    //Check to see if a series of points on the graph have been selected
                    if (chart1.Series["SelectedDataPointSeries"].Points.Count >= 3)
                    {
                        //Initialize fixed length arrays to the size of the selected datapoints (SelectedDataPointSeries)
                        x = new double[chart1.Series["SelectedDataPointSeries"].Points.Count];
                        // The arrays get one slot per selected point, but only the first
                        // sizeOfValid slots hold fit data. That is why every fit constructor below
                        // is also given sizeOfValid. For example, 6 selected points with 2 skipped
                        // leaves 4 filled slots in arrays of length 6.
                        y = new double[chart1.Series["SelectedDataPointSeries"].Points.Count];
                        // dy is created only for the user-error methods, and dx only for the
                        // x-and-y method. With StandardError these arrays are neither sized nor
                        // filled here.
                        if (SelectedErrorMethod == ErrorMethod.UserYError)
                        {
                            dy = new double[chart1.Series["SelectedDataPointSeries"].Points.Count];
                        }
                        //Allow custom x and y errors if the user selects it
                        else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                        {
                            dx = new double[chart1.Series["SelectedDataPointSeries"].Points.Count];
                            dy = new double[chart1.Series["SelectedDataPointSeries"].Points.Count];
                        }

                        //Look at the selected datapoints (SelectedDataPointSeries) for fitting
                        foreach (DataPoint point in chart1.Series["SelectedDataPointSeries"].Points)
                        {
                            //Append to x and y arrays datapoint values based on the fit. Note that datapoints must be >0 to perfrom an 
                            //exponential or powerlaw fit. In these cases the valid data counter (sizeOfValid) is only incremented when 
                            //valid data is entered. Otherwise, the fitting objects will break (divide by zero) or a negative number 
                            //will be inpressed on the ln.
                            bool isValidPoint = true;

                            //We don't care about errors for this switch. Note that we looked for errors inside case UserYError in 
                            //this method.
                            switch (SelectedFitType)
                            {
                                // These fit types accept any real x and y, so the point is always
                                // written at slot sizeOfValid. With StandardError the slot is kept
                                // at once by advancing the counter. With a user error method the
                                // counter waits until a grid row supplies the error, so the slot
                                // is kept only then.
                                case FitType.Linear:
                                case FitType.LinearZeroB:
                                case FitType.Poly2:
                                case FitType.Poly3:
                                case FitType.Poly4:
                                case FitType.Poly5:
                                case FitType.Inverse:
                                case FitType.Inverse_B:
                                    x[sizeOfValid] = point.XValue;
                                    y[sizeOfValid] = point.YValues[0];

                                    if (SelectedErrorMethod == ErrorMethod.StandardError)
                                    {
                                        sizeOfValid++;
                                    }  
                                    break;

                                // ln(y) is taken later, so y must be strictly positive. A point
                                // with y = 0 or y = -2 is left out and raises the warning flag.
                                // isValidPoint = false also stops the error lookup below from
                                // using it.
                                case FitType.Exponential:
                                    if (point.YValues[0] > 0)
                                    {
                                        x[sizeOfValid] = point.XValue;
                                        y[sizeOfValid] = point.YValues[0];
                                        if (SelectedErrorMethod == ErrorMethod.StandardError)
                                        {
                                            sizeOfValid++;
                                        }    
                                    }
                                    else
                                    {
                                        exponentialFitWarning = true;
                                        isValidPoint = false;
                                    }
                                    break;
                                // log10 is applied later to both axes, so a power-law point must
                                // have x > 0 and y > 0. For example, (0, 5) and (3, -1) are both
                                // skipped.
                                case FitType.Powerlaw:
                                    if (point.XValue > 0 && point.YValues[0] > 0)
                                    {
                                        x[sizeOfValid] = point.XValue;
                                        y[sizeOfValid] = point.YValues[0];

                                        if (SelectedErrorMethod == ErrorMethod.StandardError)
                                        {
                                            sizeOfValid++;
                                        }
                                    }
                                    else
                                    {
                                        powerlawFitWarning = true;
                                        isValidPoint = false;
                                    }
                                    break;
                                // Any other fit type writes nothing and never advances
                                // sizeOfValid.
                                default:
                                    break;
                            }

                            //Look for error bars in y (these are provided by the user)
                            if (isValidPoint && SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                //Loop through data table looking for matches. Once a match is made, place the error that
                                //corresponds to x and y points in array dy.
                                double xval;
                                double yval;
                                double errorVal;
                                // Scans the grid rows in order and takes the first row whose
                                // parsed x and y exactly equal this chart point's values. Rows
                                // with an empty or non-numeric x, y or dy cell are passed over.
                                // Two rows with the same x and y both take the first row's error.
                                for (int i = 0; i < dataGridView1.RowCount; ++i)
                                {
                                    if (dataGridView1[xcolumn, i].Value != null 
                                        && dataGridView1[ycolumn, i].Value != null 
                                        && dataGridView1[dycolumn, i].Value != null
                                        && double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out xval)
                                        && double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out yval)
                                        && double.TryParse(dataGridView1[dycolumn, i].Value.ToString(), out errorVal)
                                        && xval == point.XValue && yval == point.YValues[0])
                                    {
                                        // The error goes in at the same index as the x and y just
                                        // written, so x[i], y[i] and dy[i] stay aligned. If no row
                                        // matches, sizeOfValid stays put and the next point
                                        // overwrites this slot, leaving the point out of the fit.
                                        dy[sizeOfValid] = errorVal;
                                        sizeOfValid++;
                                        break;
                                    }
                                    
                                }
                            }

                            // Same row search as above, but the row must also have a parseable dx
                            // cell. A match fills dx and dy at the shared index before the counter
                            // moves on.
                            if (isValidPoint && SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                double xval;
                                double yval;
                                double errorValX;
                                double errorValY;
                                for (int i = 0; i < dataGridView1.RowCount; ++i)
                                {
                                    if (dataGridView1[xcolumn, i].Value != null 
                                        && dataGridView1[dxcolumn, i].Value != null 
                                        && dataGridView1[ycolumn, i].Value != null 
                                        && dataGridView1[dycolumn, i].Value != null
                                        && double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out xval)
                                        && double.TryParse(dataGridView1[dxcolumn, i].Value.ToString(), out errorValX)
                                        && double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out yval)
                                        && double.TryParse(dataGridView1[dycolumn, i].Value.ToString(), out errorValY)
                                        && xval == point.XValue && yval == point.YValues[0])
                                    {
                                        // dx and dy are written together with one counter step, so
                                        // all four arrays stay aligned at index sizeOfValid.
                                        dx[sizeOfValid] = errorValX;
                                        dy[sizeOfValid] = errorValY;
                                        sizeOfValid++;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A selection of 1 or 2 points is too small to fit. It is reported and
                        // cleared, and the code falls through to fit the full series. With no
                        // selection at all, the full series is used without any message.
                        if (chart1.Series["SelectedDataPointSeries"].Points.Count > 0 
                            && chart1.Series["SelectedDataPointSeries"].Points.Count < 3)
                        {
                            MessageBox.Show("Your selection size is too small. You must have at least 3 data points to perform a fit. Your selection will be removed.",
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            chart1.Series["SelectedDataPointSeries"].Points.Clear();
                        }
                        //Initialize fixed length arrays to size of DataPointSeries
                        x = new double[chart1.Series["DataPointSeries"].Points.Count];
                        y = new double[chart1.Series["DataPointSeries"].Points.Count];
                        if (SelectedErrorMethod == ErrorMethod.UserYError)
                        {
                            dy = new double[chart1.Series["DataPointSeries"].Points.Count];
                        }
                        //Allow custom x and y errors if the user selects it
                        else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                        {
                            dx = new double[chart1.Series["DataPointSeries"].Points.Count];
                            dy = new double[chart1.Series["DataPointSeries"].Points.Count];
                        }

                        //Look at all datapoints (DataPointSeries) for fitting
                        foreach (DataPoint point in chart1.Series["DataPointSeries"].Points)
                        {
                            //Append to x and y arrays datapoint values based on the fit
                            //Note that if an exponential or power law, x and y are only incremented if valid data is entered
                            bool isValidPoint = true;

                            // Same per-fit-type filtering as the selection branch: every point is
                            // kept for the linear, polynomial and inverse types, y > 0 is required
                            // for exponential, and x > 0 and y > 0 for power law.
                            switch (SelectedFitType)
                            {
                                case FitType.Linear:
                                case FitType.LinearZeroB:
                                case FitType.Poly2:
                                case FitType.Poly3:
                                case FitType.Poly4:
                                case FitType.Poly5:
                                case FitType.Inverse:
                                case FitType.Inverse_B:
                                    x[sizeOfValid] = point.XValue;
                                    y[sizeOfValid] = point.YValues[0];

                                    if (SelectedErrorMethod == ErrorMethod.StandardError)
                                    {
                                        sizeOfValid++;
                                    }
                                    break;

                                // Exponential points need y > 0 because ln(y) is taken later. Any
                                // other point is skipped and flagged.
                                case FitType.Exponential:
                                    if (point.YValues[0] > 0)
                                    {
                                        x[sizeOfValid] = point.XValue;
                                        y[sizeOfValid] = point.YValues[0];

                                        if (SelectedErrorMethod == ErrorMethod.StandardError)
                                        {
                                            sizeOfValid++;
                                        }
                                    }
                                    else
                                    {
                                        exponentialFitWarning = true;
                                        isValidPoint = false;
                                    }
                                    break;
                                // Power-law points need both coordinates positive for log10. Any
                                // other point is skipped and flagged.
                                case FitType.Powerlaw:
                                    if (point.XValue > 0 && point.YValues[0] > 0)
                                    {
                                        x[sizeOfValid] = point.XValue;
                                        y[sizeOfValid] = point.YValues[0];

                                        if (SelectedErrorMethod == ErrorMethod.StandardError)
                                        {
                                            sizeOfValid++;
                                        }
                                    }
                                    else
                                    {
                                        powerlawFitWarning = true;
                                        isValidPoint = false;
                                    }
                                    break;
                                default:
                                    break;
                            }

                            //Look for error bars in y (these are provided by the user)
                            if (isValidPoint && SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                //Loop through data table looking for matches. Once a match is made, place the error that
                                //corresponds to x and y points in array dy.
                                double xval;
                                double yval;
                                double errorVal;
                                // First matching grid row by exact x and y equality supplies dy.
                                // Unmatched points leave the counter unchanged and their slot is
                                // reused by the next point.
                                for (int i = 0; i < dataGridView1.RowCount; ++i)
                                {
                                    if (dataGridView1[xcolumn, i].Value != null 
                                        && dataGridView1[ycolumn, i].Value != null 
                                        && dataGridView1[dycolumn, i].Value != null
                                        && double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out xval)
                                        && double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out yval)
                                        && double.TryParse(dataGridView1[dycolumn, i].Value.ToString(), out errorVal)
                                        && xval == point.XValue && yval == point.YValues[0])
                                    {
                                        dy[sizeOfValid] = errorVal;
                                        sizeOfValid++;
                                        break;
                                    }
                                }
                            }

                            if (isValidPoint && SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                double xval;
                                double yval;
                                double errorValX;
                                double errorValY;
                                // Looks up both dx and dy for the point in the first row whose x
                                // and y match exactly, keeping all four arrays aligned at the same
                                // index.
                                for (int i = 0; i < dataGridView1.RowCount; ++i)
                                {
                                    if (dataGridView1[xcolumn, i].Value != null 
                                        && dataGridView1[dxcolumn, i].Value != null 
                                        && dataGridView1[ycolumn, i].Value != null 
                                        && dataGridView1[dycolumn, i].Value != null
                                        && double.TryParse(dataGridView1[xcolumn, i].Value.ToString(), out xval)
                                        && double.TryParse(dataGridView1[dxcolumn, i].Value.ToString(), out errorValX)
                                        && double.TryParse(dataGridView1[ycolumn, i].Value.ToString(), out yval)
                                        && double.TryParse(dataGridView1[dycolumn, i].Value.ToString(), out errorValY)
                                        && xval == point.XValue && yval == point.YValues[0])
                                    {
                                        dx[sizeOfValid] = errorValX;
                                        dy[sizeOfValid] = errorValY;
                                        sizeOfValid++;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    //for an Exponential or Power law fit, it is possible that the user has input datapoints with ordinates <= 0.
                    //In such cases, the datapoint with an ordinate <= 0 is intentionally omited from the fit.
                    //We need to check to ensure at least 3 valid data exist, otherwise the fit will break.
                    if (sizeOfValid < 3)
                    {
                        // A later check than the one on the raw point count: after skipping and
                        // row matching, fewer than 3 usable points remain. For example, in an
                        // exponential fit of 5 points where 3 have y <= 0, sizeOfValid is 2, so
                        // the method reports the problem and returns. The return also skips the
                        // file-modified call at the end.
                        MessageBox.Show("You must have at least 3 valid data points to perform a fit.", "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        PopUpFitButton();
                        return; //exit method from current position
                    }

                    //At least 3 valid points were found. Check to see if some points were ignored. If so, warn the user.
                    if (exponentialFitWarning || powerlawFitWarning)
                    {
                        // The dialog is shown only while firstExponentialFitWarning is true and is
                        // then turned off for later clicks. The status-bar note is still set on
                        // every run that skips points.
                        if (exponentialFitWarning)
                        {
                            if (firstExponentialFitWarning)
                            {
                                //Display an exp. warning if firstExponentialFitWarning is true. Set to 
                                //false to prevent future messages
                                MessageBox.Show("Since you are performing an exponential fit, all data points with a y-value <= 0 will be ignored.",
                                    "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                firstExponentialFitWarning = false;
                            }
                            // The status text tells the user on each affected fit that points were
                            // left out, even after the one-time dialog has already been shown.
                            statusToolStripStatusLabel.Text = "Note: Invalid y-values are being ignored in this fit.";
                        }
                        if (powerlawFitWarning)
                        {
                            // One-time dialog for power-law skips, handled the same way as the
                            // exponential one. The status-bar note is updated every time.
                            if (firstPowerlawFitWarning)
                            {
                                //Display a power law warning if firstPowerlawFitWarning is true. Set to 
                                //false to prevent future messages
                                MessageBox.Show("Since you are performing a power law fit, all data points with an x-value or y-value <= 0 will be ignored.",
                                    "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                firstPowerlawFitWarning = false;
                            }
                            statusToolStripStatusLabel.Text = "Note: Invalid x-values && y-values are being ignored in this fit.";
                        }
                    }

                    // Do necessary transformations if fitting exponential or powerlaw
                    if (SelectedFitType == FitType.Exponential)
                    {
                        // With StandardError there is no dy to adjust, so only y is replaced by
                        // ln(y), turning y = A·e^(Bx) into a straight line in x.
                        if (SelectedErrorMethod == ErrorMethod.StandardError)
                        {
                            for (int i = 0; i < sizeOfValid; ++i)
                            {
                                y[i] = Math.Log(y[i]); //Change y-data to ln(y)
                            }
                        }
                        else
                        {
                            //note that the fitting is based on transforming y and dy
                            //then plotting functions based on untransformed data
                            //
                            //For an exponenital fit, y data must be logarithmically transformed: ln(y)
                            //The errors are also transformed. That is, dy -> dy/y
                            for (int i = 0; i < sizeOfValid; ++i)
                            {
                                // dy must be divided by the untransformed y, so this line has to
                                // run before y is replaced by its log. For example, y = 20 and dy
                                // = 2 give dy = 0.1 and y = ln 20 ≈ 3.00.
                                dy[i] = dy[i] / y[i];
                                y[i] = Math.Log(y[i]); //Change y-data to ln(y)
                            }
                        }
                    }

                    if (SelectedFitType == FitType.Powerlaw)
                    {
                        // Power-law data are linearized by taking log10 of both axes for every
                        // kept point, whatever the error method. Only the error arrays the chosen
                        // method filled are adjusted.
                        for (int i = 0; i < sizeOfValid; ++i)
                        {
                            //note that the fitting is based on transforming x,y and dx,dy
                            //then plotting functions based on untransformed data
                            //
                            //For an power law fit, x and y data must be logarithmically transformed: log10(x,y)
                            //The errors are also transformed.
                            if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                                dx[i] = 0.43429448 / x[i] * dx[i];

                            // From here on x[i] holds log10 of the original value, so the fit
                            // works in log-log space.
                            x[i] = Math.Log10(x[i]); //Change x-data to log10(x) 

                            // dy is scaled using the original y before y is logged. For example, y
                            // = 100 and dy = 5 give dy ≈ 0.0217, and y then becomes 2.
                            if (SelectedErrorMethod == ErrorMethod.UserYError
                                || SelectedErrorMethod == ErrorMethod.UserXandYError)
                                dy[i] = 0.43429448 / y[i] * dy[i];

                            // y now holds log10(y), which completes the log-log transform for this
                            // point.
                            y[i] = Math.Log10(y[i]); //Change y-data to log10(y)
                        }
                    }

                    // Fitting type, allocate fit object accordingly
                    switch (SelectedFitType)
                    {
                        // Each case builds one fit object into the shared field that the second
                        // switch will run. Every constructor gets sizeOfValid, so the unused tail
                        // of a longer array is ignored. LinearZeroB uses a line fitter.
                        case FitType.LinearZeroB:
                            if (SelectedErrorMethod == ErrorMethod.StandardError)
                            {
                                lineFit = new STDFIT_ZERO_B.StdFit_zero_b(sizeOfValid, x, y);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                lineFit = new DYLINEFIT_ZERO_B.DyLineFit_zero_b(sizeOfValid, x, y, dy);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                MessageBox.Show("Have not implemented");
                            }
                            break;
                        // A straight line uses a polynomial fitter of degree 1 for StandardError
                        // and UserYError. With x and y errors it uses the line fitter instead,
                        // which is why the run switch below splits Linear on the error method.
                        case FitType.Linear:
                            if (SelectedErrorMethod == ErrorMethod.StandardError)
                            {
                                polyFit = new STDPOLYFIT.StdPolyFit(sizeOfValid, 1, x, y);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                polyFit = new DYPOLYFIT.DyPolyFit(sizeOfValid, 1, x, y, dy);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                lineFit = new DXDYLINEFIT.DxDyLineFit(sizeOfValid, x, dx, y, dy);
                            }
                            break;
                        // After the log transforms, exponential and power-law data are fitted as
                        // straight lines, so both share the same line fitters.
                        case FitType.Exponential:
                        case FitType.Powerlaw:
                            if (SelectedErrorMethod == ErrorMethod.StandardError)
                            {
                                lineFit = new STDFIT.StdFit(sizeOfValid, x, y);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                lineFit = new DYLINEFIT.DyLineFit(sizeOfValid, x, y, dy);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                lineFit = new DXDYLINEFIT.DxDyLineFit(sizeOfValid, x, dx, y, dy);
                            }
                            break;
                        // Poly2 through Poly5 differ only in the degree passed to the polynomial
                        // fitter, 2 to 5 in the cases below.
                        case FitType.Poly2:
                            if (SelectedErrorMethod == ErrorMethod.StandardError)
                            {
                                polyFit = new STDPOLYFIT.StdPolyFit(sizeOfValid, 2, x, y);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                polyFit = new DYPOLYFIT.DyPolyFit(sizeOfValid, 2, x, y, dy);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                MessageBox.Show("Have not implemented");
                            }
                            break;
                        case FitType.Poly3:
                            if (SelectedErrorMethod == ErrorMethod.StandardError)
                            {
                                polyFit = new STDPOLYFIT.StdPolyFit(sizeOfValid, 3, x, y);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                polyFit = new DYPOLYFIT.DyPolyFit(sizeOfValid, 3, x, y, dy);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                MessageBox.Show("Have not implemented");
                            }
                            break;
                        case FitType.Poly4:
                            if (SelectedErrorMethod == ErrorMethod.StandardError)
                            {
                                polyFit = new STDPOLYFIT.StdPolyFit(sizeOfValid, 4, x, y);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                polyFit = new DYPOLYFIT.DyPolyFit(sizeOfValid, 4, x, y, dy);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                MessageBox.Show("Have not implemented");
                            }
                            break;
                        case FitType.Poly5:
                            if (SelectedErrorMethod == ErrorMethod.StandardError)
                            {
                                polyFit = new STDPOLYFIT.StdPolyFit(sizeOfValid, 5, x, y);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                polyFit = new DYPOLYFIT.DyPolyFit(sizeOfValid, 5, x, y, dy);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                MessageBox.Show("Have not implemented");
                            }
                            break;
                        // Inverse and Inverse_B both fill inverseFit, using the plain and with-b
                        // fitter classes respectively.
                        case FitType.Inverse:
                            if (SelectedErrorMethod == ErrorMethod.StandardError)
                            {
                                inverseFit = new STDINVERSEFIT.StdInverseFit(sizeOfValid, x, y);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                inverseFit = new DYINVERSEFIT.DyInverseFit(sizeOfValid, x, y, dy);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                MessageBox.Show("Have not implemented");
                            }
                            break;
                        case FitType.Inverse_B:
                            if (SelectedErrorMethod == ErrorMethod.StandardError)
                            {
                                inverseFit = new STDINVERSEFIT_WITH_B.StdInverseFit_with_b(sizeOfValid, x, y);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserYError)
                            {
                                inverseFit = new DYINVERSEFIT_WITH_B.DyInverseFit_with_b(sizeOfValid, x, y, dy);
                            }
                            else if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                            {
                                MessageBox.Show("Have not implemented");
                            }
                            break;
                    }

                    //perform the fit
                    try
                    {
                        // Runs fitline on the object that the switch above filled for this fit
                        // type. Its FIT_ERROR flag then decides between drawing the fit with
                        // drawFitLine and calling PopUpFitButton.
                        switch (SelectedFitType)
                        {
                            case FitType.Linear:
                                //line fit object
                                if (SelectedErrorMethod == ErrorMethod.UserXandYError)
                                {
                                    // For Linear with x and y errors the object is in lineFit. For
                                    // the other Linear error methods it is in polyFit, so the
                                    // field checked must match the branch taken above.
                                    if (lineFit != null)
                                    {
                                        lineFit.fitline();

                                        //Only plot the fit if no error states are present
                                        if(!lineFit.FIT_ERROR)
                                        {
                                            drawFitLine();
                                        }
                                        else
                                        {
                                            PopUpFitButton();
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("Linear fit object not instiantiated. Cannot fit data.", "Error",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else/*polynomial fit object*/
                                {
                                    if (polyFit != null)
                                    {
                                        polyFit.fitline();

                                        //Only plot the fit if no error states are present
                                        if(!polyFit.FIT_ERROR)
                                        {
                                            drawFitLine();
                                        }
                                        else
                                        {
                                            PopUpFitButton();
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("Polynomial fit object not instiantiated. Cannot fit data.", "Error",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                break;
                            // LinearZeroB, Exponential and Powerlaw all store their object in
                            // lineFit, so they share one run path.
                            case FitType.LinearZeroB:
                            case FitType.Exponential:
                            case FitType.Powerlaw:
                                //line fit object
                                if (lineFit != null)
                                {
                                    lineFit.fitline();

                                    //Only plot the fit if no error states are present
                                    if(!lineFit.FIT_ERROR)
                                    {
                                        drawFitLine();
                                    }
                                    else
                                    {
                                        PopUpFitButton();
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Linear fit object not instiantiated. Cannot fit data.", "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                break;
                            // All polynomial degrees share the polyFit field and one run path.
                            case FitType.Poly2:
                            case FitType.Poly3:
                            case FitType.Poly4:
                            case FitType.Poly5:
                                //polynomial fit object
                                if (polyFit != null)
                                {
                                    polyFit.fitline();

                                    //Only plot the fit if no error states are present
                                    if(!polyFit.FIT_ERROR)
                                    {
                                        drawFitLine();
                                    }
                                    else
                                    {
                                        PopUpFitButton();
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Polynomial fit object not instiantiated. Cannot fit data.", "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                break;
                            // Both inverse variants store their object in inverseFit.
                            case FitType.Inverse:
                            case FitType.Inverse_B:
                                //inverse fit object
                                if (inverseFit != null)
                                {
                                    inverseFit.fitline();

                                    //Only plot the fit if no error states are present
                                    if(!inverseFit.FIT_ERROR)
                                    {
                                        drawFitLine();
                                    }
                                    else
                                    {
                                        PopUpFitButton();
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Inverse fit object not instiantiated. Cannot fit data.", "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                break;
                        }
                    }
                    catch (IOException ex)
                    {
                        // Only an IOException whose message mentions the numerics library gets a
                        // dialog, telling the user where that library file is expected.
                        if(ex.Message.Contains("MathNet.Numerics"))
                        {
                            MessageBox.Show("The file 'MathNet.Numerics.dll' is missing. This dll file is distributed with the 'TorvaLio.zip' download and must be in the same directory as the 'TorvaLio.exe' executable.", "Error",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    // The whole series has fewer than 3 points, so no fit is attempted. Returning
                    // here also skips marking the file modified.
                    MessageBox.Show("You must have at least 3 data points to perform a fit.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    PopUpFitButton();
                    return; // exit method from current position
                }
            }
            else if (toolStripButton_Fit.CheckState == CheckState.Unchecked)
            {
                //If the user clicks 'fit' to uncheck the state, simply replot everything based on the existing limits
                RePlotData(true, false);
            }

            setFileModifiedTrue();
        }

        //Clicking on the fit menu item performs the same actions as clicking the fit button
        private void fitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Routes the menu click through the toolbar button's own Click, so one handler with
            // one check-state test serves both controls.
            toolStripButton_Fit.PerformClick();
        }

        //Any time a value in the datagridview is changed, the graph will update.
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            //Used to find operators in data values
            string str;
            // pattern and m hold the arithmetic-expression regex and its match. param1 and param2
            // receive the two parsed operands.
            string pattern;
            System.Text.RegularExpressions.Match m;
            double param1, param2;

            // A null cell skips the expression step but still reaches the function and replot
            // steps below.
            if (dataGridView1[e.ColumnIndex, e.RowIndex].Value != null)
            {
                //Allow functions to collapse (e.g. 2+2=4).
                str = dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();

                //Replace trailing dots
                if (System.Text.RegularExpressions.Regex.IsMatch(str, @"\.+?\z"))
                {
                    // Strips the run of trailing dots from the cell itself, so "3.." becomes "3".
                    // The local str keeps its original text, and the expression step below works
                    // on that.
                    dataGridView1[e.ColumnIndex, e.RowIndex].Value = System.Text.RegularExpressions.Regex.Replace(str, @"\.+?\z", "");
                }

                //Get rid of whitespace first
                str = System.Text.RegularExpressions.Regex.Replace(str, @"\s+", "");

                //Create a match for the first part of the string before the operator
                //Note; must allow for many general cases such as 15.1+12.1e+11
                pattern = @"(?xi)\A 
                                   ([+-]? (?:(?:\d+\.?\d*) | (?:\.\d+)) (?:e[+-]?\d+)?)                     
                                   ([-+*/])
                                   ([+-]? (?:(?:\d+\.?\d*) | (?:\.\d+)) (?:e[+-]?\d+)?) 
                                   \z";
                // With (?xi), x lets the pattern be laid out over several lines and i lets "E"
                // stand for "e". The whole string must be exactly number, one of + - * /, number,
                // and each number may carry a sign and an exponent. For example, "15.1+12.1e+11"
                // gives groups "15.1", "+" and "12.1e+11", and "-2--3" gives "-2", "-" and "-3".
                m = System.Text.RegularExpressions.Regex.Match(str, pattern);

                // A failed Match has an empty Value, so only a full expression goes on to be
                // evaluated. Plain numbers and any other text are left as entered.
                if (m.Value != String.Empty)
                {
                    //Ensure we can stitch the doubles back together
                    if (double.TryParse(m.Groups[1].Value, out param1) && double.TryParse(m.Groups[3].Value, out param2))
                    {
                        // The result replaces the cell text. For example, "1.5e2*2" is stored as
                        // "300", and "-2--3" is stored as "1" because -2 - (-3) = 1.
                        switch (m.Groups[2].Value)
                        {
                            case "+":
                                dataGridView1[e.ColumnIndex, e.RowIndex].Value = (param1 + param2).ToString();
                                break;
                            case "-":
                                dataGridView1[e.ColumnIndex, e.RowIndex].Value = (param1 - param2).ToString();
                                break;
                            case "*":
                                dataGridView1[e.ColumnIndex, e.RowIndex].Value = (param1 * param2).ToString();
                                break;
                            case "/":
                                dataGridView1[e.ColumnIndex, e.RowIndex].Value = (param1 / param2).ToString();
                                break;
                        }
                    }
                }
            }

            //Handle functions
            if (fcnColIndex != -1)
            {
                // This uses the grid's current cell rather than the event's column. Typing in the
                // column that holds the function output detaches the function: it is cleared,
                // fcnColIndex goes back to -1 and the label is reset.
                if (dataGridView1.CurrentCell.ColumnIndex == fcnColIndex)
                {
                    //Reset the functionToolStripTextBox.Text if the user manually inputs some data in the
                    //column where the f(x) exists
                    currentFunction = functionToolStripTextBox.Text = string.Empty;
                    fcnColIndex = -1;
                    functionToolStripLabel.Text = "f(x)";
                }
                else
                {
                    //Re-apply the function if it refers to the edited column
                    string varName = "[cC][" + FunctionVariableNumber(dataGridView1.CurrentCell.ColumnIndex) + "]";
                    // varName is a regex matching "c" or "C" followed by the character class built
                    // from FunctionVariableNumber's value for the edited column. When the stored
                    // function text matches, ApplyFunction reruns it so the function column picks
                    // up the new value.
                    if (System.Text.RegularExpressions.Regex.IsMatch(currentFunction, varName))
                    {
                        ApplyFunction(false, currentFunction);
                    }
                }
            }

            //Do not proceed to plot data if any data exceeds the PLOT_MAX or PLOT_MIN
            outOfRangeWarning = false;

            // The range check looks at the final cell value, after any expression collapse above
            // has rewritten it.
            if (dataGridView1[e.ColumnIndex, e.RowIndex].Value != null)
            {
                try
                {
                    //strip \r\n and \t to allow true parsing
                    result = double.Parse(System.Text.RegularExpressions.Regex.Replace(
                        dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString(), @"\r\n|\t", ""));

                    // result is a form field. A value at or beyond either limit counts as out of
                    // range, since both bounds are excluded.
                    if (result <= PLOT_MIN || result >= PLOT_MAX)
                    {
                        outOfRangeWarning = true;
                    }
                }
                catch (FormatException ex)
                {
                    // Text that is not a number after removing CR-LF pairs and tabs produces a
                    // warning dialog showing the parser's message. outOfRangeWarning stays false
                    // in that case.
                    MessageBox.Show(ex.Message, "EDIT Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (OverflowException)
                {
                    // A number too large in magnitude for a double is treated the same as an
                    // out-of-range value.
                    outOfRangeWarning = true;
                }
            }

            // The range dialog appears only the first time. After that firstOutOfRangeWarning
            // stays false and later out-of-range edits replot silently.
            if (outOfRangeWarning && firstOutOfRangeWarning)
            {
                MessageBox.Show("Valid data must be in the range " + PLOT_MIN + " to " + PLOT_MAX + ". " +
                    "Data outside this range will be ignored.", "Out of Bounds", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                firstOutOfRangeWarning = false;
            }

            // Replots after every edit, whether or not the value parsed or was in range. The
            // message shown above says out-of-range data are ignored.
            RePlotData(true, true);
            // Marks the document as changed, then clears the manual-position flags so the fit and
            // error-matrix boxes are placed automatically again.
            setFileModifiedTrue();

            //Allow the program to automatically re-center the fit and error matrix
            manuallyMovedFit = manuallyMovedErrorMatrix = false;
        }
    }
}
