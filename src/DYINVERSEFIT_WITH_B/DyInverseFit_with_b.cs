/*
 * Fits y = a/x + b by least squares weighted with 1/dy², treating 1/x as the regressor, and stores
 * a, b, their errors, the unweighted rmse, and the reduced chi squared with its probability in the
 * inherited InverseFit fields. fitline stops with fit_error set when any error bar is zero.
 */
using System;
using INVERSEFIT;
using FITTINGSTATS;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Windows.Forms;

namespace DYINVERSEFIT_WITH_B
{
    public class DyInverseFit_with_b : InverseFit
    {
        double[] dy;
        //y_error

        public DyInverseFit_with_b(int size, double[] xtemp, double[] ytemp, double[] dytemp) : base(size, xtemp, ytemp)
        {
            dy = new double[size];

            for (int i = 0; i < size; i++)
                dy[i] = dytemp[i];
        }

        public override void fitline()
        {
            fit_error = false;
            double x_y = 0.0;
            double y_sum = 0.0;
            double weight_sum = 0.0;
            double x_sum = 0.0;
            double x2_sum = 0.0;
            double delta;

            for (int i = 0; i < size; i++)
            {
                if (dy[i] == 0.0)
                {
                    MessageBox.Show("This fit is not possible. You cannot have zero error bars", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    fit_error = true;
                    return;
                }
            }

            for (int i = 0; i < size; i++)
            {
                // dy is squared in place, so every later sum and the chi squared loop divide by
                // the variance, and the field keeps the squared values after the call.
                dy[i] = Math.Pow(dy[i], 2.0);
                x_y = x_y + y[i] / (x[i] * dy[i]);
                weight_sum = weight_sum + 1 / dy[i];
                y_sum = y_sum + y[i] / dy[i];
                x_sum = x_sum + 1 / (x[i] * dy[i]);
                x2_sum = x2_sum + 1 / (Math.Pow(x[i], 2) * dy[i]);
            }

            // delta is the determinant of the weighted normal equations; a, b and both errors
            // share it, and it is zero when every 1/x is equal.
            delta = x2_sum * weight_sum - Math.Pow(x_sum, 2);
            a = (x_y * weight_sum - y_sum * x_sum) / delta;
            da = Math.Sqrt(weight_sum / delta);
            b = (y_sum - a * x_sum) / (weight_sum);
            db = Math.Sqrt(x2_sum / delta);

            double err_sum = 0.0;

            for (int i = 0; i < size; i++)
            {
                err_sum = err_sum + Math.Pow(y[i] - (a / (x[i]) + b), 2);
            }
            rmse = Math.Sqrt(err_sum / size);

            chi2 = 0.0;
            //find chi2 and its probability off of a chi2 distribution
            for (int i = 0; i < size; i++)
                chi2 = chi2 + Math.Pow((y[i] - a / x[i] - b), 2) / dy[i];

            // Two parameters are fitted, leaving size - 2 degrees of freedom.
            chi2 = chi2 / (size - 2); //size - 2 degrees of freedom
            chi2_prob = fittingStats.chi2_probability(chi2, (size - 2));
        }
    }
}
