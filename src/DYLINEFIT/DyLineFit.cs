/*
 * Fits the straight line y = b + m x by least squares weighted with 1/dy², storing slope,
 * intercept, their errors, the weighted correlation coefficient r, the unweighted rmse and the
 * reduced chi squared in the inherited LineFit fields, with probabilities from fittingStats.
 */
using System;
using System.Windows.Forms;
using LINEFIT;
using FITTINGSTATS;

namespace DYLINEFIT
{
	public class DyLineFit : LineFit
	{
		double[] dy; //y_error

		public DyLineFit(int size, double[] xtemp, double[] ytemp, double[] dytemp) : base(size, xtemp, ytemp)
		{
			dy = new double[size];

			for (int i = 0; i < size; i++)
				dy[i] = dytemp[i];	
		}

		public override void fitline()
		{
			double delta = 0.0;
			double x_sum = 0.0;
			double x2_sum = 0.0;
			double xy_sum = 0.0;
			double y2_sum = 0.0;
			double y_sum = 0.0;
			double slope_sum = 0.0;
			double weight_sum = 0.0;

			// Squaring happens before the zero check; a zero error bar still squares to zero and
			// is caught below.
			for (int i = 0; i < size; i++)
				dy[i] = Math.Pow(dy[i], 2.0); //square dy for later calculations

			fit_error = false;

			for (int i = 0; i < size; i++)
			{
				if (dy[i] == 0)
				{
					MessageBox.Show("This fit is not possible. You cannot have zero error bars", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					fit_error = true;
					return;
				}
			}


			for (int i = 0; i < size; i++)
			{
				weight_sum = weight_sum + 1 / dy[i];
				x_sum = x_sum + x[i] / dy[i];
				xy_sum = xy_sum + x[i] * y[i] / (dy[i]);
				y_sum = y_sum + y[i] / (dy[i]);
				x2_sum = x2_sum + x[i] * x[i] / (dy[i]);
				y2_sum = y2_sum + y[i] * y[i] / (dy[i]);
			}

			//delta is the denominator for slope, y intercept, and their calculated errors
			delta = weight_sum * x2_sum - x_sum * x_sum;
			// Example: x = 0, 1, 2, y = 1, 3, 5, dy = 1 gives weight_sum 3, x_sum 3, x2_sum 5,
			// xy_sum 13, y_sum 9 and delta 6, so b = 1 and m = 2.
			b = (x2_sum * y_sum - x_sum * xy_sum) / delta;
			m = (weight_sum * xy_sum - y_sum * x_sum) / delta;
			r = ((weight_sum * xy_sum - x_sum * y_sum) / ((Math.Sqrt(weight_sum * x2_sum - x_sum * x_sum)) * (Math.Sqrt(weight_sum * y2_sum - y_sum * y_sum))));
			r_prob = fittingStats.r_probability(size, r);
			db = (Math.Sqrt(x2_sum / delta));
			dm = (Math.Sqrt(weight_sum / delta));

			//calculate rmse
			double err_sum = 0.0;
			for (int i = 0; i < size; i++)
			{
				err_sum = err_sum + Math.Pow(y[i] - (b + m * x[i]), 2);
			}

			rmse = Math.Sqrt(err_sum / size);

			chi2 = 0.0;
			//find chi2 and its probability off of a chi2 distribution
			for (int i = 0; i < size; i++)
				chi2 = chi2 + Math.Pow(y[i] - b - m * x[i], 2) / dy[i];
			// Slope and intercept use two degrees of freedom, hence size - 2.
			chi2 = (chi2 / (size - 2));
			chi2_prob = fittingStats.chi2_probability(chi2, (size - 2));
		}
	}
}
