/*
 * Checks the fitting classes directly, without the form. Each fit is built from the number of
 * points (6 here), a degree for polynomials, and the x and y arrays with dy, or with dx and dy.
 * fitline then sets results such as M and B or the coefficients A to D, their errors, CHI2, R and
 * FIT_ERROR. Most data come from exact formulas at x = 1 to 6, so each fit must give back the
 * formula's coefficients. The calls still run in Ui.Run, because a failing fit shows an Error
 * dialog that Dialogs.CloseWhile has to close on the UI thread.
 */
using System;
using DXDYLINEFIT;
using DYINVERSEFIT;
using DYINVERSEFIT_WITH_B;
using DYLINEFIT;
using DYLINEFIT_ZERO_B;
using DYPOLYFIT;
using STDFIT;
using STDFIT_ZERO_B;
using STDINVERSEFIT;
using STDINVERSEFIT_WITH_B;
using STDPOLYFIT;
using Xunit;

namespace TorvaLio.Tests
{
    public class FittingTests
    {
        static readonly double[] x = { 1, 2, 3, 4, 5, 6 };
        /// <summary>
        /// Equal unit errors, so the dy-weighted fits treat every point alike.
        /// </summary>
        static readonly double[] ones = { 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Evaluates f at each of the six x values, giving exact data for a known formula.
        /// </summary>
        static double[] Values(Func<double, double> f)
        {
            return Array.ConvertAll(x, v => f(v));
        }

        [Fact]
        public void EachFitFamilyRecoversExactData()
        {
            Ui.Run(() =>
            {
                double[] line = Values(v => 2 * v + 1);
                var stdLine = new StdFit(6, x, line); stdLine.fitline();
                var dyLine = new DyLineFit(6, x, line, ones); dyLine.fitline();
                // A degree 1 polynomial fit names its coefficients differently: A is the constant
                // term and B the slope, so 2x + 1 gives B = 2 and A = 1.
                var stdPolyLine = new StdPolyFit(6, 1, x, line); stdPolyLine.fitline();
                Assert.Equal(2, stdLine.M, 9); Assert.Equal(1, stdLine.B, 9);
                Assert.Equal(2, dyLine.M, 9); Assert.Equal(1, dyLine.B, 9);
                Assert.Equal(2, stdPolyLine.B, 9); Assert.Equal(1, stdPolyLine.A, 9);

                double[] origin = Values(v => 3 * v);
                // Data on y = 3x pass through the origin, so the zero_b fits, checked here for M
                // only, must give M = 3.
                var stdOrigin = new StdFit_zero_b(6, x, origin); stdOrigin.fitline();
                var dyOrigin = new DyLineFit_zero_b(6, x, origin, ones); dyOrigin.fitline();
                Assert.Equal(3, stdOrigin.M, 9);
                Assert.Equal(3, dyOrigin.M, 9);

                double[] cubic = Values(v => 1 - 2 * v + 0.5 * v * v + 0.25 * v * v * v);
                // A cubic has four coefficients, and six points are enough. Both fits must give 1,
                // -2, 0.5 and 0.25 for A to D, to six decimals, without setting FIT_ERROR.
                var stdPoly = new StdPolyFit(6, 3, x, cubic); stdPoly.fitline();
                var dyPoly = new DyPolyFit(6, 3, x, cubic, ones); dyPoly.fitline();
                // Both polynomial fits are POLYFIT.PolyFit, so one loop checks them.
                foreach (var poly in new POLYFIT.PolyFit[] { stdPoly, dyPoly })
                {
                    Assert.False(poly.FIT_ERROR);
                    Assert.Equal(1, poly.A, 6); Assert.Equal(-2, poly.B, 6); Assert.Equal(0.5, poly.C, 6); Assert.Equal(0.25, poly.D, 6);
                }

                double[] inverse = Values(v => 4 / v);
                // Data on 4 / x must give A = 4. With an added constant, 4 / x + 2, the with_b
                // fits must also give B = 2.
                var stdInverse = new StdInverseFit(6, x, inverse); stdInverse.fitline();
                var dyInverse = new DyInverseFit(6, x, inverse, ones); dyInverse.fitline();
                Assert.Equal(4, stdInverse.A, 9);
                Assert.Equal(4, dyInverse.A, 9);

                double[] inverseB = Values(v => 4 / v + 2);
                var stdInverseB = new StdInverseFit_with_b(6, x, inverseB); stdInverseB.fitline();
                var dyInverseB = new DyInverseFit_with_b(6, x, inverseB, ones); dyInverseB.fitline();
                Assert.Equal(4, stdInverseB.A, 9); Assert.Equal(2, stdInverseB.B, 9);
                Assert.Equal(4, dyInverseB.A, 9); Assert.Equal(2, dyInverseB.B, 9);
            });
        }

        [Fact]
        public void DyWeightingDiscountsAPointWithALargeError()
        {
            Ui.Run(() =>
            {
                // The sixth point lies far off the line y = x of the others. Unweighted, the slope
                // is 3: Sxy 52.5 over Sxx 17.5, around the means 3.5 and 35/6. With a dy of 100
                // against 0.1, the weighted fit must give slope 1 to two decimals.
                double[] y = { 1, 2, 3, 4, 5, 20 };
                double[] dy = { 0.1, 0.1, 0.1, 0.1, 0.1, 100 };
                var std = new StdFit(6, x, y); std.fitline();
                var weighted = new DyLineFit(6, x, y, dy); weighted.fitline();
                Assert.Equal(1, weighted.M, 2);
                Assert.True(std.M > 2);
            });
        }

        [Fact]
        public void DxDyLineFitMatchesDyLineFitWithoutDxAndFollowsTheSmallTotalErrors()
        {
            Ui.Run(() =>
            {
                double[] y = { 1.1, 1.9, 3.2, 3.9, 8, 9 };
                double[] dy = { 0.2, 0.1, 0.3, 0.2, 0.2, 0.2 };
                double[] zeros = new double[6];
                var dyFit = new DyLineFit(6, x, y, dy); dyFit.fitline();
                // With every dx zero, the dx-dy fit must equal DyLineFit in slope, intercept,
                // their errors and chi-squared, to nine decimals.
                var dxdyNoDx = new DxDyLineFit(6, x, zeros, y, dy); dxdyNoDx.fitline();
                Assert.Equal(dyFit.M, dxdyNoDx.M, 9);
                Assert.Equal(dyFit.B, dxdyNoDx.B, 9);
                Assert.Equal(dyFit.dM, dxdyNoDx.dM, 9);
                Assert.Equal(dyFit.dB, dxdyNoDx.dB, 9);
                Assert.Equal(dyFit.CHI2, dxdyNoDx.CHI2, 9);

                // the last two points lie off the line of the first four, and carry large x errors
                double[] dx = { 0, 0, 0, 0, 3, 3 };
                // Giving the two off-line points an x error of 3 must pull the slope towards 1,
                // near the slope of the first four points. It must close more than half of
                // DyLineFit's distance from 1 and lower chi-squared.
                var dxdy = new DxDyLineFit(6, x, dx, y, dy); dxdy.fitline();
                Assert.False(dxdy.FIT_ERROR);
                Assert.True(Math.Abs(dxdy.M - 1) < Math.Abs(dyFit.M - 1) / 2);
                Assert.True(dxdy.CHI2 < dyFit.CHI2);

                // a point with no y error but an x error still fits
                double[] line = Values(v => 2 * v + 1);
                // Point 0 has dy 0 but dx 0.5, and it must not make the fit fail, unlike a dy of 0
                // with dx also 0 in the test below.
                var noDy = new DxDyLineFit(6, x, new double[] { 0.5, 0, 0, 0, 0, 0 }, line, new double[] { 0, 0.1, 0.1, 0.1, 0.1, 0.1 }); noDy.fitline();
                Assert.Equal(2, noDy.M, 9); Assert.Equal(1, noDy.B, 9);
            });
        }

        [Fact]
        public void RProbabilityOfAFallingLineIsThatOfTheRisingOne()
        {
            Ui.Run(() =>
            {
                double[] y = { 1.2, 1.9, 3.3, 3.8, 5.2, 5.9 };
                var rising = new StdFit(6, x, y); rising.fitline();
                var falling = new StdFit(6, x, Array.ConvertAll(y, v => -v)); falling.fitline();
                Assert.Equal(-rising.R, falling.R, 9);
                Assert.Equal(rising.R_PROB, falling.R_PROB, 9);
                Assert.InRange(falling.R_PROB, 0, 1);
            });
        }

        [Fact]
        public void ImpossibleFitsSetFitError()
        {
            Ui.Run(() =>
            {
                double[] y = Values(v => v);
                // withZero has a zero dy at the third point. Each dy-based fit must reject it, and
                // so must the dx-dy fit when every dx is zero.
                double[] withZero = { 1, 1, 0, 1, 1, 1 };
                double[] zeros = new double[6];
                // The last two entries ask for more coefficients than there are points: a cubic
                // from 3 points and a degree 5 polynomial from 3.
                var fits = new Func<bool>[]
                {
                    () => { var f = new DyLineFit(6, x, y, withZero); f.fitline(); return f.FIT_ERROR; },
                    () => { var f = new DyLineFit_zero_b(6, x, y, withZero); f.fitline(); return f.FIT_ERROR; },
                    () => { var f = new DyPolyFit(6, 2, x, y, withZero); f.fitline(); return f.FIT_ERROR; },
                    () => { var f = new DyInverseFit(6, x, y, withZero); f.fitline(); return f.FIT_ERROR; },
                    () => { var f = new DyInverseFit_with_b(6, x, y, withZero); f.fitline(); return f.FIT_ERROR; },
                    () => { var f = new DxDyLineFit(6, x, zeros, y, withZero); f.fitline(); return f.FIT_ERROR; },
                    () => { var f = new StdPolyFit(3, 3, x, y); f.fitline(); return f.FIT_ERROR; },
                    () => { var f = new DyPolyFit(3, 5, x, y, ones); f.fitline(); return f.FIT_ERROR; },
                };
                // Each impossible fit must show exactly one Error dialog and set FIT_ERROR.
                // fitError is assigned inside the action, so it is read only after CloseWhile has
                // returned.
                foreach (var fit in fits)
                {
                    bool fitError = false;
                    Assert.Equal("Error;", Dialogs.CloseWhile(() => fitError = fit()));
                    Assert.True(fitError);
                }
            });
        }
    }
}
