using System;
using System.Windows.Forms;
using LINEFIT;
using FITTINGSTATS;

namespace DYLINEFIT_ZERO_B
{
	public class DyLineFit_zero_b : LineFit
	{
		//y = mx, return m and r, because we square dy in the later parts, we must square it now
		double[] dy; //y_error

		public DyLineFit_zero_b(int size, double[] xtemp, double[] ytemp, double[] dytemp) : base(size, xtemp, ytemp)
		{
			dy = new double[size];

			for (int i = 0; i < size; i++)
				dy[i] = dytemp[i];
		}

		public override void fitline()
		{
			fit_error = false;

			double x2_sum, yx_sum, y2_sum, x_sum;

			for (int i = 0; i < size; i++)
				dy[i] = Math.Pow(dy[i], 2.0); //square dy for later calculations

			x_sum = 0.0;
			yx_sum = 0.0;
			x2_sum = 0.0;
			y2_sum = 0.0;
			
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
				yx_sum = yx_sum + x[i] * y[i] / (dy[i]);
				x2_sum = x2_sum + x[i] * x[i] / (dy[i]);
				y2_sum = y2_sum + y[i] * y[i] / (dy[i]);
			}

			m = yx_sum / x2_sum;
			dm = Math.Sqrt(1 / x2_sum);
			r = Math.Sqrt(m * (yx_sum / y2_sum));
			r_prob = fittingStats.r_probability(size, r);

			//calculate rmsqe
			double err_sum = 0.0;

			for (int i = 0; i < size; i++)
			{
				err_sum = err_sum + Math.Pow((y[i] - m * x[i]), 2);
			}
			rmse = Math.Sqrt(err_sum / size);

			chi2 = 0.0;
			//find chi2 and its probability off of a chi2 distribution
			for (int i = 0; i < size; i++)
				chi2 = chi2 + Math.Pow((y[i] - m * x[i]), 2) / dy[i];

			chi2 = (chi2 / (size - 1));
			chi2_prob = fittingStats.chi2_probability(chi2, (size - 1));
		}
	}
}
