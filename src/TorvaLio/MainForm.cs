/*
 * Drives a curve-fitting window: a grid holds X, d(X), Y and d(Y) columns, and a chart shows data
 * points, a selected-point series, a fit line and three annotations. On load the grid is set up
 * first, then the chart, and each sets shared defaults such as column indices, the file name and
 * the first-warning flags. FindMinMaxData scans the grid into the x/y min and max data fields.
 * resetAll puts menus, axis options, labels and the grid back to a blank 30-row state by clicking
 * the menu items, then replots. RePlotData clears the graph through clearGraph and then calls
 * drawDataPoints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using LINEFIT;
using POLYFIT;
using INVERSEFIT;

using TinyExe;

namespace TorvaLio
{
    public partial class MainForm : Form
    {
        Pen chartPen = new Pen(Color.Red);
        /// <summary>
        /// Fit and error-matrix callouts are added to the chart in Chart1_Initialize and stay
        /// hidden until shown; clearGraph hides both again.
        /// </summary>
        CalloutAnnotation FitResults = new CalloutAnnotation();
        CalloutAnnotation ErrorMatrix = new CalloutAnnotation();
        Border3DAnnotation CoordinateTool = new Border3DAnnotation();
        /// <summary>
        /// setAxisType tells these two option forms apart by reference, so it must be given these
        /// exact instances.
        /// </summary>
        AxisOptionsForm XAxisOptions = new AxisOptionsForm("X");
        AxisOptionsForm YAxisOptions = new AxisOptionsForm("Y");
        LabelsForm GraphLabelForm = new LabelsForm();
        AboutBox AboutTorvaLio = new AboutBox();

        FitType SelectedFitType;
        ErrorMethod SelectedErrorMethod;
        Point mousedown = Point.Empty; // for coordinate tool
        /// <summary>
        /// Shared out-targets for double.TryParse; FindMinMaxData overwrites both on every row it
        /// parses.
        /// </summary>
        double xresult = 0;
        double yresult = 0;
        /// <summary>
        /// Number of divisions on each linear axis; calculateAxesInterval divides the axis span by
        /// it, e.g. 0 to 1 with 10 gives 0.1.
        /// </summary>
        double intervalNumber;
        double result;
        /// <summary>
        /// Grid column positions: X=0, d(X)=1, Y=2, d(Y)=3, assigned in dataGridView1_Initialize
        /// and used for all cell lookups.
        /// </summary>
        int xcolumn = 0;
        int ycolumn;
        int dxcolumn;
        int dycolumn;
        int defaultRowHeight;
        int numberValidRows = 0;
        int highestCompleteRow = 0;
        string rootFileName; // root name for the Label for this file
        double[] x; // data pt x-coordinate
        double[] y; // data pt y-coordinate
        double[] dx; // data pt x-error estimate
        double[] dy; // data pt y-error estimate
        double xtmp;
        double ytmp;
        double x_increment;
        double xmin;
        double xmax;
        double ymin;
        double ymax;
        double xquad;   // residual plot, x value at top of quad
        double yquad;   // residual plot, y value at top of quad
        /// <summary>
        /// Set only by FindMinMaxData, and only when at least one row holds a valid X and Y;
        /// otherwise they keep their previous values.
        /// </summary>
        double xminData;   // xmin and xmax for all data points
        double xmaxData;
        double yminData;
        double ymaxData;
        double x1;  // for the linear no y-intercept fit line rubber banding
        double x2;
        bool foundx1 = false;
        /// <summary>
        /// Exclusive bounds: FindMinMaxData skips any X or Y at or beyond ±1E28.
        /// </summary>
        const double PLOT_MAX = 1E28;
        const double PLOT_MIN = -PLOT_MAX;
        float widthCorrectionFraction;  // fractional decrease in pt marker size when chart area tooshort to change the pt marker but form does not change
        /// <summary>
        /// Baselines recorded once at the end of Chart1_Initialize from the chart as laid out at
        /// load.
        /// </summary>
        int initialPtMarkerSize;
        int initialChartClientWidth;
        float initialAxisLabelSize; // initial size of the x- and y-axis labels
        int gridRow;
        int highestRow;
        /// <summary>
        /// resetAll sets this to -1, the "no point selected" case.
        /// </summary>
        int clickedPoint;  // (>=0, point clicked in dataGridView1); (-1, no point selected in ataGridView1); (-2 , no point clicked inside grid)
        StringFormat tableStrFormat;
        StringFormat tableHeaderStrFormat;
        RectangleF tableLayoutRectangle;
        SolidBrush tableHeaderBrush;
        LineFit lineFit; // class that handles the linear fit calculations
        PolyFit polyFit;
        InverseFit inverseFit;  // class that handles the inverse fit calculations
        bool clickedChartAnnotation;
        bool manuallyMovedFit = false;
        bool manuallyMovedErrorMatrix = false;
        bool fileModified;
        bool previousSelection = false;
        /// <summary>
        /// The first* flags start true and are set back to true by both Chart1_Initialize and
        /// resetAll.
        /// </summary>
        bool exponentialFitWarning = false, firstExponentialFitWarning;
        bool powerlawFitWarning = false, firstPowerlawFitWarning;
        bool invalidDataWarning = false, firstInvalidDataWarning = false;
        bool outOfRangeWarning = false, firstOutOfRangeWarning = false;
        bool pasteFormatWarning = false;
        DataGridViewTextBoxEditingControl editControl;
        float initialAxisGridFontSize; // initial size of the x- and y-axis labels
        /// <summary>
        /// dataGridView1_Initialize starts in the dataGrid mode.
        /// </summary>
        enum EditButtons { dataGrid, popUp, formulaCell };
        EditButtons editButtons;
        Dictionary<int, string> fcns = new Dictionary<int, string>(30);
        Dictionary<int, Expression> exps = new Dictionary<int, Expression>(30);
        Graphics errorBarGraphics;

        /// <summary>
        /// Only builds the designer controls; the grid and chart setup waits for the Load event.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Both dataGridView1_Initialize and resetAll set this to -1 and clear currentFunction.
        /// </summary>
        int fcnColIndex;
        /// <summary>
        /// Kept equal to functionToolStripTextBox.Text; both are cleared together in one
        /// assignment.
        /// </summary>
        string currentFunction;

        //*****************************************************
        // Initialization methods *****************************
        //*****************************************************
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Grid setup, then chart setup; each runs once here, and later resets go through
            // resetAll instead.
            dataGridView1_Initialize();

            Chart1_Initialize();
        }

        private void dataGridView1_Initialize()
        {
            // Gives the grid pane a fifth of the form width, e.g. a 1000-pixel form puts the
            // splitter at 200.
            this.splitContainer1.SplitterDistance = (int)(this.Width * 0.20);
            this.editButtons = EditButtons.dataGrid;

            this.dataGridView1.RowCount = 30;
            xcolumn = 0;
            dxcolumn = 1;
            ycolumn = 2;
            dycolumn = 3;
            // The +1 leaves one row's share of the grid height for the column header, e.g. 620
            // pixels over 31 gives 20 per row.
            defaultRowHeight = dataGridView1.Height / (dataGridView1.RowCount + 1);
            // The header never gets shorter than 20 pixels, matching the 20-pixel minimum given to
            // each row below.
            if (defaultRowHeight < 20)
            {
                dataGridView1.ColumnHeadersHeight = 20;
            }
            else
            {
                dataGridView1.ColumnHeadersHeight = defaultRowHeight;
            }

            for (int rowIdx = 0; rowIdx < dataGridView1.RowCount; rowIdx++)
            {
                dataGridView1.Rows[rowIdx].Height = defaultRowHeight;
                dataGridView1.Rows[rowIdx].MinimumHeight = 20;
            }

            // set column headers and turn off sorting
            for (int rowIdx = 1; rowIdx <= dataGridView1.RowCount; rowIdx++)
            {
                // Row headers are numbered from 1, so grid row index 0 shows "1".
                dataGridView1.Rows[rowIdx - 1].HeaderCell.Value = rowIdx.ToString();
            }


            // With sorting off, clicking a column header cannot reorder the rows away from their
            // numbered headers.
            for (int columnIdx = 0; columnIdx < dataGridView1.ColumnCount; columnIdx++)
            {
                dataGridView1.Columns[columnIdx].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            dataGridView1.Columns[xcolumn].HeaderText = "X";
            dataGridView1.Columns[dxcolumn].HeaderText = "d(X)";
            dataGridView1.Columns[ycolumn].HeaderText = "Y";
            dataGridView1.Columns[dycolumn].HeaderText = "d(Y)";



            fcnColIndex = -1;
            functionToolStripTextBox.Text = currentFunction = string.Empty;
            functionToolStripLabel.Text = "f(x)";

            // rootFileName must be set before setFileModifiedFalse, because that method copies it
            // into the status label.
            rootFileName = "untitled.jft";
            setFileModifiedFalse();
        }

        // amongst the data found in x[] and y[], find the max and min values
        // possible there may not be any data
        private void FindMinMaxData()
        {
            // init. xminData, xmaxData, yminData, ymaxData
            for (int rowIdx = 0; rowIdx < dataGridView1.RowCount; rowIdx++)
            {
                // First pass: seeds all four min and max fields from the first row whose X and Y
                // are both non-null, parse as doubles and lie inside ±PLOT_MAX. The seeding keeps
                // stale values from an earlier call out of the comparisons. If no row qualifies,
                // the fields are left unchanged.
                if (dataGridView1[xcolumn, rowIdx].Value != null && dataGridView1[ycolumn, rowIdx].Value != null &&
                    double.TryParse(dataGridView1[xcolumn, rowIdx].Value.ToString(), out xresult) &&
                    double.TryParse(dataGridView1[ycolumn, rowIdx].Value.ToString(), out yresult) &&
                    xresult > PLOT_MIN && xresult < PLOT_MAX && yresult > PLOT_MIN && yresult < PLOT_MAX)
                {
                    xminData = xmaxData = xresult;
                    yminData = ymaxData = yresult;
                    break;
                }
            }

            // assuming xminData, xmaxData, yminData, ymaxData are set OR being careful it gets set
            // find min/max x,y amongst all the data
            for (int rowIdx = 0; rowIdx < dataGridView1.RowCount; rowIdx++)
            {
                // Second pass uses the same filter and widens the range. E.g. rows (2,5), (-1,7)
                // and ("abc",3) seed 2 and 5, then end with x -1..2 and y 5..7, and the unparsable
                // row is skipped. Revisiting the seed row changes nothing.
                if (dataGridView1[xcolumn, rowIdx].Value != null && dataGridView1[ycolumn, rowIdx].Value != null &&
                    double.TryParse(dataGridView1[xcolumn, rowIdx].Value.ToString(), out xresult) &&
                    double.TryParse(dataGridView1[ycolumn, rowIdx].Value.ToString(), out yresult) &&
                    xresult > PLOT_MIN && xresult < PLOT_MAX && yresult > PLOT_MIN && yresult < PLOT_MAX)
                {
                    if (xresult < xminData)
                    {
                        xminData = xresult;
                    }
                    if (xresult > xmaxData)
                    {
                        xmaxData = xresult;
                    }
                    if (yresult < yminData)
                    {
                        yminData = yresult;
                    }
                    if (yresult > ymaxData)
                    {
                        ymaxData = yresult;
                    }

                }
            }
        }
        /// <summary>
        /// Sets initial properties for the graph and chart annotation
        /// </summary>
        private void Chart1_Initialize()
        {
            // Defaults on load: linear fit with standard error, matching the menu items that
            // resetAll clicks.
            SelectedFitType = FitType.Linear;
            SelectedErrorMethod = ErrorMethod.StandardError;
            firstExponentialFitWarning = true;
            firstPowerlawFitWarning = true;
            firstInvalidDataWarning = true;
            firstOutOfRangeWarning = true;
            this.statusToolStripStatusLabel.Text = "";
            // Must be set before calculateAxesInterval, which divides each linear axis span by it.
            intervalNumber = 10;
            calculateAxesInterval();

            xmin = ymin = 0;
            xmax = ymax = 1;

            // Tying the callout to the chart's axes places it in axis coordinates;
            // manuallyMovedFit starts false since the user has not dragged it yet.
            FitResults.Visible = false;
            FitResults.IsMultiline = true;
            FitResults.Alignment = ContentAlignment.TopLeft;
            FitResults.AllowMoving = true;
            FitResults.AllowResizing = false;
            FitResults.AllowSelecting = true;
            FitResults.Font = new Font("Microsoft Sans Serif", 10.0f);
            FitResults.BackColor = Color.AliceBlue;
            FitResults.CalloutStyle = CalloutStyle.Borderline;
            FitResults.AxisX = this.chart1.ChartAreas["ChartArea1"].AxisX;
            FitResults.AxisY = this.chart1.ChartAreas["ChartArea1"].AxisY;
            this.chart1.Annotations.Add(FitResults);
            manuallyMovedFit = false;

            // Set up the same way as FitResults except for its colour, with its own manual-move
            // flag.
            ErrorMatrix.Visible = false;
            ErrorMatrix.IsMultiline = true;
            ErrorMatrix.Alignment = ContentAlignment.TopLeft;
            ErrorMatrix.AllowMoving = true;
            ErrorMatrix.AllowResizing = false;
            ErrorMatrix.AllowSelecting = true;
            ErrorMatrix.Font = new Font("Microsoft Sans Serif", 10.0f);
            ErrorMatrix.BackColor = Color.SkyBlue;
            ErrorMatrix.CalloutStyle = CalloutStyle.Borderline;
            ErrorMatrix.AxisX = this.chart1.ChartAreas["ChartArea1"].AxisX;
            ErrorMatrix.AxisY = this.chart1.ChartAreas["ChartArea1"].AxisY;
            this.chart1.Annotations.Add(ErrorMatrix);
            manuallyMovedErrorMatrix = false;

            // The coordinate readout cannot be moved, resized or selected by the user, but its
            // anchor can move, and its size is not kept relative to the chart.
            CoordinateTool.Visible = false;
            CoordinateTool.IsMultiline = true;
            CoordinateTool.Alignment = ContentAlignment.TopCenter;
            CoordinateTool.AllowMoving = false;
            CoordinateTool.AllowResizing = false;
            CoordinateTool.AllowSelecting = false;
            CoordinateTool.Font = new Font("Microsoft Sans Serif", 11.0f);
            CoordinateTool.BackColor = Color.LightYellow;
            CoordinateTool.AxisX = this.chart1.ChartAreas["ChartArea1"].AxisX;
            CoordinateTool.AxisY = this.chart1.ChartAreas["ChartArea1"].AxisY;
            CoordinateTool.AllowAnchorMoving = true;
            CoordinateTool.IsSizeAlwaysRelative = false;
            CoordinateTool.AnchorAlignment = ContentAlignment.TopLeft;
            this.chart1.Annotations.Add(CoordinateTool);

            // Graph printing
            // Set margins to 0.5 inch
            this.chart1.Printing.PrintDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(50, 50, 50, 50);
            // Set paper orientation to landscape  
            this.chart1.Printing.PrintDocument.DefaultPageSettings.Landscape = true;

            // Table printing
            TableprintDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(50, 50, 50, 50);
            // The table printout uses the same margins and landscape orientation as the graph
            // printout.
            TableprintDocument.DefaultPageSettings.Landscape = true;

            // Hooks the chart's print document so chart1_QueryPrintPage and chart1_EndPrint run
            // during graph printing.
            this.chart1.Printing.PrintDocument.QueryPageSettings += new QueryPageSettingsEventHandler(this.chart1_QueryPrintPage);
            this.chart1.Printing.PrintDocument.EndPrint += new PrintEventHandler(this.chart1_EndPrint);

            // Must run after the chart exists at its load size, since these values serve as the
            // starting sizes.
            this.initialChartClientWidth = this.chart1.ClientSize.Width;

            this.initialPtMarkerSize = this.chart1.Series["DataPointSeries"].MarkerSize;
            this.initialAxisGridFontSize = chart1.ChartAreas["ChartArea1"].AxisX.LabelStyle.Font.Size;
            this.initialAxisLabelSize = this.chart1.ChartAreas["ChartArea1"].AxisX.TitleFont.Size; ;
        }



        //*****************************************************
        // Menu and toolstrip methods *************************
        //*****************************************************
        /// <summary>
        /// Called from menu system to start a new graph with new data
        /// </summary>
        private void resetAll()
        {
            // PerformClick runs each menu item's own Click handler, so fit type and error method
            // are reset the same way a user selection would reset them.
            this.linearFitymxbToolStripMenuItem.PerformClick();
            this.standardErrorToolStripMenuItem.PerformClick();
            // The button toggles when clicked, so it is clicked only while checked; clicking an
            // unchecked one would turn error bars on.
            if (this.showErrorBarsToolStripButton.Checked)
            {
                this.showErrorBarsToolStripButton.PerformClick();
            }
            this.showErrorBarsToolStripButton.Enabled = false;
            this.showErrorMatrixToolStripMenuItem.Checked = false;
            firstExponentialFitWarning = true;
            firstPowerlawFitWarning = true;
            firstInvalidDataWarning = true;
            firstOutOfRangeWarning = true;
            this.statusToolStripStatusLabel.Text = "";

            // Axis options are reset first, then pushed to the chart axes and to the status label,
            // which both read LogChecked.
            XAxisOptions.resetAxisOptionsAll();
            YAxisOptions.resetAxisOptionsAll();
            setAxisType(XAxisOptions);
            setAxisType(YAxisOptions);
            this.manuallyMovedFit = this.manuallyMovedErrorMatrix = false;

            setToolAxisStatus();
            showErrorBarsToolStripButton.Checked = false;
            // Same toggle rule as the error-bar button: clicked only when on, so the tool ends up
            // off.
            if (coordinateToolToolStripMenuItem.Checked)
            {
                coordinateToolToolStripMenuItem.PerformClick(); // turn coordinate tool off
            }


            rootFileName = "untitled.jft";
            setFileModifiedFalse();

            xmin = ymin = 0;
            xmax = ymax = 1;

            GraphLabelForm.XText = "X";
            GraphLabelForm.YText = "Y";
            GraphLabelForm.TitleText = "Graph Title";
            dataGridView1.Columns[xcolumn].HeaderText = "X";
            dataGridView1.Columns[dxcolumn].HeaderText = "d(X)";
            chart1.ChartAreas["ChartArea1"].AxisX.Title = "X";
            dataGridView1.Columns[ycolumn].HeaderText = "Y";
            dataGridView1.Columns[dycolumn].HeaderText = "d(Y)";
            chart1.ChartAreas["ChartArea1"].AxisY.Title = "Y";
            chart1.Titles["Title1"].Text = "Graph Title";
            // The error columns are hidden, leaving only X and Y visible in a fresh grid.
            dataGridView1.Columns[dxcolumn].Visible = false;
            dataGridView1.Columns[dycolumn].Visible = false;
            // Uses the chart axes' current Minimum and Maximum, giving intervalNumber divisions on
            // a linear axis and 0 on a log axis.
            calculateAxesInterval();
            dataGridView1.RowCount = 30;
            RowCounttoolStripComboBox.SelectedIndex = 0;
            // Empties every cell so that the replot below and later FindMinMaxData calls find no
            // data.
            for (int rowIdx = 0; rowIdx < dataGridView1.RowCount; rowIdx++)
            {
                for (int colIdx = 0; colIdx < dataGridView1.ColumnCount; colIdx++)
                {
                    dataGridView1.Rows[rowIdx].Cells[colIdx].Value = null;
                }
            }
            this.manuallyMovedFit = false;
            this.manuallyMovedErrorMatrix = false;

            // true, true clears the fit, the fit buttons and any point selection before redrawing
            // the now-empty grid.
            RePlotData(true, true);

            // Repeated after the replot so the reset ends marked unmodified, whatever the steps
            // above changed.
            setFileModifiedFalse();
            previousSelection = false;

            clickedPoint = -1;

            functionToolStripTextBox.Text = currentFunction = string.Empty;
            functionToolStripLabel.Text = "f(x)";
            fcnColIndex = -1;
        }


        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            resetAll();
        }

        /// <summary>
        /// pops-up fit button(s) if a non-linear plot data was just plotted
        /// </summary>
        private void PopUpFitButton()
        {
            // The toolbar button and both menu items are unchecked together so all three fit
            // controls show the same state.
            this.toolStripButton_Fit.CheckState = CheckState.Unchecked;
            this.fitToolStripMenuItem.CheckState = CheckState.Unchecked;
            this.fitToolStripMenuItem1.CheckState = CheckState.Unchecked;
        }


        /// <summary>
        /// Method used to label the File tab with an asterisk to indicate a file has been modified since last save
        /// </summary>
        private void setFileModifiedTrue()
        {
            // E.g. "untitled.jft" becomes "untitled.jft*" in the status bar; setFileModifiedFalse
            // removes the asterisk again.
            fileModified = true;
            fileNameToolStripStatusLabel.Text = rootFileName + "*";

        }

        /// <summary>
        /// Used to remove the asterisk from the File tab to indicate a file has been modified and saved
        /// </summary>
        private void setFileModifiedFalse()
        {
            fileModified = false;
            fileNameToolStripStatusLabel.Text = rootFileName;
        }

        private void setToolAxisStatus()
        {
            // Maps the two log flags to one of four labels; "&&" shows a single "&" because a lone
            // "&" marks a mnemonic in tool strip text.
            if (!XAxisOptions.LogChecked && !YAxisOptions.LogChecked)
                graphTypeToolStripStatusLabel.Text = "Graph Type: Linear X && Linear Y";
            else if (!XAxisOptions.LogChecked && YAxisOptions.LogChecked)
                graphTypeToolStripStatusLabel.Text = "Graph Type: Linear X && Log Y";
            else if (XAxisOptions.LogChecked && !YAxisOptions.LogChecked)
                graphTypeToolStripStatusLabel.Text = "Graph Type: Log X && Linear Y";
            else
                graphTypeToolStripStatusLabel.Text = "Graph Type: Log X && Log Y";
        }

        /// <summary>
        /// called from XAxisOptionsForm after return to supply parent form initialized axis settings
        /// </summary>
        private void setAxisType(AxisOptionsForm axisOptions)
        {
            // Only XAxisOptions or YAxisOptions have an effect; any other form falls through both
            // branches. A log axis also turns on its minor grid, and a linear axis turns it off.
            if (axisOptions == XAxisOptions)
            {
                // X Axis type
                if (XAxisOptions.LogChecked)
                {
                    this.chart1.ChartAreas["ChartArea1"].AxisX.IsLogarithmic = true;
                    this.chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = true;
                }
                else
                {
                    this.chart1.ChartAreas["ChartArea1"].AxisX.IsLogarithmic = false;
                    this.chart1.ChartAreas["ChartArea1"].AxisX.MinorGrid.Enabled = false;
                }
            }
            else if (axisOptions == YAxisOptions)
            {
                // Y Axis type
                if (YAxisOptions.LogChecked)
                {
                    this.chart1.ChartAreas["ChartArea1"].AxisY.IsLogarithmic = true;
                    this.chart1.ChartAreas["ChartArea1"].AxisY.MinorGrid.Enabled = true;
                }
                else
                {
                    this.chart1.ChartAreas["ChartArea1"].AxisY.IsLogarithmic = false;
                    this.chart1.ChartAreas["ChartArea1"].AxisY.MinorGrid.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Set the interval for the axes: if linear, sets it so intervalNumber # of interval in the graph, if log sets it to 0
        /// </summary>
        private void calculateAxesInterval()
        {
            // Linear axis: span divided by intervalNumber, e.g. Minimum 0, Maximum 50 and 10
            // divisions give 5. Log axis: 0, which makes the chart choose the interval itself.
            if (!XAxisOptions.LogChecked)
                chart1.ChartAreas["ChartArea1"].AxisX.Interval = (chart1.ChartAreas["ChartArea1"].AxisX.Maximum - chart1.ChartAreas["ChartArea1"].AxisX.Minimum) / intervalNumber;
            if (XAxisOptions.LogChecked)
                chart1.ChartAreas["ChartArea1"].AxisX.Interval = 0;

            if (!YAxisOptions.LogChecked)
                chart1.ChartAreas["ChartArea1"].AxisY.Interval = (chart1.ChartAreas["ChartArea1"].AxisY.Maximum - chart1.ChartAreas["ChartArea1"].AxisY.Minimum) / intervalNumber;
            if (YAxisOptions.LogChecked)
                chart1.ChartAreas["ChartArea1"].AxisY.Interval = 0;
        }

        /// <summary>
        /// Replots the currently displayed data ... used when an error occurs to get the graph back in a consistent state
        /// </summary>
        private void RePlotData(bool turnOffFit, bool erasePointSelection)
        {
            // clearGraph takes its flags by ref but does not change them, so both values pass
            // through unchanged.
            clearGraph(ref turnOffFit, ref erasePointSelection);
            drawDataPoints();
        }

        /// <summary>
        /// removes data and possibly the fit from the graph and possibly turn off the fit buttons
        /// </summary>
        private void clearGraph(ref bool clearFit, ref bool clearPointSelection)
        {
            // Data points, fit line and both callouts are cleared on every call; the flags decide
            // only whether the selected-point series is also cleared and whether the fit controls
            // are unchecked.
            chart1.Series["DataPointSeries"].Points.Clear();
            if (clearPointSelection == true)
            {
                chart1.Series["SelectedDataPointSeries"].Points.Clear();
            }
            chart1.Series["FitLineSeries"].Points.Clear();
            this.FitResults.Visible = false;
            this.ErrorMatrix.Visible = false;
            if (clearFit == true)
            {
                this.PopUpFitButton();
            }
        }

    }
}
