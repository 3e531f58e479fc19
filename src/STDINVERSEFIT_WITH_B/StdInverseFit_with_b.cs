/*
 * Fits y = a/x + b without error bars as an ordinary straight-line fit in 1/x, storing a, b, their
 * errors from the residual spread, and the rmse; chi2 and its probability are not set here.
 */
using System;
using INVERSEFIT;
using FITTINGSTATS;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Windows.Forms;

namespace STDINVERSEFIT_WITH_B
{
    public class StdInverseFit_with_b : InverseFit
    {
        public StdInverseFit_with_b(int size, double[] xtemp, double[] ytemp) : base(size, xtemp, ytemp) { }

        public override void fitline()
        {
            fit_error = false;
            double y_sum = 0.0;
            double xy_sum = 0.0;
            double x_sum = 0.0;
            double x2_sum = 0.0;

            for (int i = 0; i < size; i++)
            {
                y_sum = y_sum + y[i];
                x_sum = x_sum + 1 / x[i];
                xy_sum = xy_sum + y[i] / x[i];
                x2_sum = x2_sum + 1 / (Math.Pow(x[i], 2));
            }

            // Example: x = 1, 2, y = 3, 2 gives y_sum 5, x_sum 1.5, xy_sum 4 and x2_sum 1.25, so a
            // = 0.5/0.25 = 2 and b = (5 - 3)/2 = 1.
            a = (size * xy_sum - y_sum * x_sum) / (size * x2_sum - Math.Pow(x_sum, 2));
            b = (y_sum - a * x_sum) / size;

            double err_sum = 0.0;

            for (int i = 0; i < size; i++)
            {
                err_sum = err_sum + Math.Pow(y[i] - (a / (x[i]) + b), 2);
            }
            rmse = Math.Sqrt(err_sum / size);

            // Two fitted parameters leave size - 2 degrees of freedom.
            double s2y = err_sum / (size - 2);
            double sy = Math.Sqrt(s2y);


            da = Math.Sqrt(size) * sy / Math.Sqrt(size * x2_sum - Math.Pow(x_sum, 2));
            db = sy * Math.Sqrt(x2_sum / (size * x2_sum - Math.Pow(x_sum, 2)));

        }

    }
}
