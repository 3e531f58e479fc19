/*
 * Fits y = a/x to the data by least squares weighted with 1/dy², storing a, its error da, the
 * unweighted rmse, and the reduced chi squared with its probability in the fields inherited from
 * InverseFit. The constructor copies dy, and fitline must run before the inherited properties hold
 * results.
 */
using System;
using INVERSEFIT;
using FITTINGSTATS;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Windows.Forms;

namespace DYINVERSEFIT
{
    public class DyInverseFit : InverseFit
    {
        double[] dy;
        //y_error

        public DyInverseFit(int size, double[] xtemp, double[] ytemp, double[] dytemp) : base(size, xtemp, ytemp)
        {
            dy = new double[size];

            for (int i = 0; i < size; i++)
                dy[i] = dytemp[i];
        }

        public override void fitline()
        {
            fit_error = false;

            double delta = 0.0;
            double xy_sum = 0.0;
            double x2_sum = 0.0;

            for (int i = 0; i < size; i++)
            {
                // Any zero error bar would make its weight infinite, so the fit stops with
                // fit_error set and leaves the earlier results untouched.
                if (dy[i] == 0.0)
                {
                    MessageBox.Show("This fit is not possible. You cannot have zero error bars", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    fit_error = true;
                    return;
                }
            }

            for (int i = 0; i < size; i++)
            {
                xy_sum = xy_sum + y[i] / (x[i] * Math.Pow(dy[i], 2));
                x2_sum = x2_sum + 1 / Math.Pow(x[i] * dy[i], 2);
            }

            // Example: x = 1, 2, y = 2, 1, dy = 1 gives xy_sum 2.5 and x2_sum 1.25, so a = 2 and
            // da = 1/√1.25 ≈ 0.894.
            a = xy_sum / x2_sum;
            da = 1 / Math.Sqrt(x2_sum);

            double err_sum = 0.0;

            for (int i = 0; i < size; i++)
            {
                err_sum = err_sum + Math.Pow(y[i] - (a / (x[i])), 2);
            }
            rmse = Math.Sqrt(err_sum / size);

            chi2 = 0.0;
            //find chi2 and its probability off of a chi2 distribution
            for (int i = 0; i < size; i++)
                chi2 = chi2 + Math.Pow(((y[i] - a / x[i]) / dy[i]), 2);

            // Only a is fitted, leaving size - 1 degrees of freedom.
            chi2 = (chi2 / (size - 1));
            chi2_prob = fittingStats.chi2_probability(chi2, (size - 1));
        }
    }
}
