/*
 * Checks the main form's start state, that typed cells are evaluated and plotted, and the fit
 * results text for each fit type and error method. The fit tests pick an error method and a fit
 * type by clicking menu items, then type X into column 0 and Y into column 2. They fill the error
 * columns 1 and 3 only when those are visible, press the fit button and read the results
 * annotation. One test redoes the power-law fit with STDFIT.StdFit on log10 data to check how the
 * error of a is carried over.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TorvaLio.Tests
{
    public class WindowTests
    {
        [Fact]
        public void WindowOpensWithLinearFitAndStandardError()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    Assert.Equal("TorvaLio", window.Form.Text);
                    Assert.True(window.Get<ToolStripMenuItem>("linearFitymxbToolStripMenuItem").Checked);
                    Assert.True(window.Get<ToolStripMenuItem>("standardErrorToolStripMenuItem").Checked);
                    // The grid starts with 30 empty rows.
                    Assert.Equal(30, window.Grid.RowCount);
                    Assert.Equal("untitled.jft", window.Get<ToolStripStatusLabel>("fileNameToolStripStatusLabel").Text);
                }
            });
        }

        [Fact]
        public void TypedDataIsPlotted()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.TypeRows(0, "1", "2", "3");
                    // A cell holding "2+3" is evaluated and replaced by its result, "5", as the
                    // next line asserts.
                    window.TypeRows(2, "2+3", "7", "9");
                    Assert.Equal("5", window.Grid[2, 0].Value);
                    var points = window.Chart.Series["DataPointSeries"].Points;
                    Assert.Equal(new[] { 1.0, 2, 3 }, points.Select(p => p.XValue));
                    Assert.Equal(new[] { 5.0, 7, 9 }, points.Select(p => p.YValues[0]));
                    Assert.Equal("untitled.jft*", window.Get<ToolStripStatusLabel>("fileNameToolStripStatusLabel").Text);
                }
            });
        }

        [Fact]
        public void LinearFitWithStandardErrorShowsMAndB()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.TypeRows(0, "1", "2", "3", "4");
                    // Worked check: x mean 2.5, y mean 6.0, Sxx = 5, Sxy = 9.8, so m = 1.96 and b
                    // = 6 - 1.96*2.5 = 1.1. Residuals ±0.04 and ±0.12 give s² = 0.032/2 = 0.016,
                    // dm = sqrt(0.016/5) = 0.05657 and db = sqrt(0.016*(1/4 + 6.25/5)) = 0.1549.
                    window.TypeRows(2, "3.1", "4.9", "7.1", "8.9");
                    window.Click("toolStripButton_Fit");
                    Assert.StartsWith("Fitting y = m x + b:\n\n m = 1.96 ± 0.05657\n b = 1.1 ± 0.1549\n", window.Results);
                    Assert.True(window.Chart.Series["FitLineSeries"].Points.Count > 0);
                }
            });
        }

        [Fact]
        public void PowerLawErrorOfAIsPropagatedFromTheLog10Intercept()
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    window.Click("powerLawyAXbToolStripMenuItem");
                    window.TypeRows(0, "1", "2", "3", "4", "5");
                    window.TypeRows(2, "2.1", "3.9", "6.2", "7.8", "10");
                    window.Click("toolStripButton_Fit");
                    double[] x = { 1, 2, 3, 4, 5 }, y = { 2.1, 3.9, 6.2, 7.8, 10 };
                    // The reference fit is a straight line through (log10 x, log10 y); fitline
                    // must run before B, dB, M and dM are read.
                    var log10Fit = new STDFIT.StdFit(5, x.Select(Math.Log10).ToArray(), y.Select(Math.Log10).ToArray());
                    log10Fit.fitline();
                    // The log10 intercept B gives a = 10^B, and since d(10^B)/dB = ln(10)*10^B,
                    // the error of a is a*ln(10)*dB.
                    double a = Math.Pow(10, log10Fit.B);
                    Assert.Contains(string.Format(" a = {0:g4} ± {1:g4}\n b = {2:g4} ± {3:g4}\n", a, a * Math.Log(10) * log10Fit.dB, log10Fit.M, log10Fit.dM), window.Results);
                    // Pins the number itself, so the check does not rest only on StdFit agreeing
                    // with the form.
                    Assert.Contains(" a = 2.068 ± 0.05938\n", window.Results);
                }
            });
        }

        [Theory]
        [InlineData("linearFitZeroYInterceptymxToolStripMenuItem", "standardErrorToolStripMenuItem", "Fitting y = m x:")]
        [InlineData("exponentialFityaEbxToolStripMenuItem", "standardErrorToolStripMenuItem", "Fitting y = a e^(bx):")]
        [InlineData("powerLawyAXbToolStripMenuItem", "standardErrorToolStripMenuItem", "Fitting y = a x^b:")]
        [InlineData("polyTwoToolStripMenuItem", "standardErrorToolStripMenuItem", "Fitting y = a + bx + cx^2:")]
        [InlineData("polyThreeToolStripMenuItem", "userEnteredDYToolStripMenuItem", "Fitting y = a + bx + cx^2 + dx^3:")]
        [InlineData("polyFourToolStripMenuItem", "standardErrorToolStripMenuItem", "Fitting y = a + bx + cx^2 + dx^3 + ex^4:")]
        [InlineData("polyFiveToolStripMenuItem", "userEnteredDYToolStripMenuItem", "Fitting y = a + bx + cx^2 + dx^3 + ex^4 + fx^5:")]
        [InlineData("inverseFitToolStripMenuItem", "userEnteredDYToolStripMenuItem", "Fitting y = a/x:")]
        [InlineData("inverseFittAxBToolStripMenuItem", "standardErrorToolStripMenuItem", "Fitting y = a/x + b:")]
        [InlineData("linearFitymxbToolStripMenuItem", "userEnteredDYToolStripMenuItem", "Fitting y = m x + b:")]
        [InlineData("linearFitymxbToolStripMenuItem", "userEnteredDXDYToolStripMenuItem", "Fitting y = m x + b:")]
        [InlineData("exponentialFityaEbxToolStripMenuItem", "userEnteredDXDYToolStripMenuItem", "Fitting y = a e^(bx):")]
        [InlineData("powerLawyAXbToolStripMenuItem", "userEnteredDXDYToolStripMenuItem", "Fitting y = a x^b:")]
        public void EachFitTypeAndErrorMethodReachesItsResults(string fitType, string errorMethod, string heading)
        {
            Ui.Run(() =>
            {
                using (var window = new Window())
                {
                    // The error method is set before the fit type, and both are set before typing,
                    // because they decide which error columns are visible.
                    window.Click(errorMethod);
                    window.Click(fitType);
                    // Seven points with positive x leave one degree of freedom for the
                    // six-coefficient quintic and keep the log and 1/x fits defined.
                    window.TypeRows(0, "1", "2", "3", "4", "5", "6", "7");
                    // Column 1 holds dX and is filled only when the chosen error method shows it,
                    // as with dY in column 3.
                    if (window.Grid.Columns[1].Visible)
                        window.TypeRows(1, "0.1", "0.1", "0.1", "0.1", "0.1", "0.1", "0.1");
                    window.TypeRows(2, "2.1", "3.9", "6.2", "7.8", "10.1", "12.2", "13.8");
                    if (window.Grid.Columns[3].Visible)
                        window.TypeRows(3, "0.2", "0.3", "0.2", "0.2", "0.3", "0.2", "0.2");
                    window.Click("toolStripButton_Fit");
                    // Each heading is followed by a blank line before the fitted values.
                    Assert.StartsWith(heading + "\n\n", window.Results);
                    Assert.DoesNotContain("NaN", window.Results);
                    // "chi" appears in the results exactly when errors are user-entered rather
                    // than the standard error.
                    Assert.Equal(errorMethod != "standardErrorToolStripMenuItem", window.Results.Contains("chi"));
                }
            });
        }
    }
}
