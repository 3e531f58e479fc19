using System;
using LINEFIT;
using FITTINGSTATS;

namespace STDFIT_ZERO_B
{
	public class StdFit_zero_b : LineFit
	{
		//receive the fit variables and fit the data with standard fit
		//variables are x, y, and size

		//linear fit with error bar values (through origin) and no error bar values applied
		//y = mx, return m and r

		public StdFit_zero_b(int size, double[] xtemp, double[] ytemp) : base(size, xtemp, ytemp) { }

		public override void fitline() //no dy so we do our slope fit same as with the standard line fit
		{
			fit_error = false;

			double yx_sum = 0.0;
			double x2_sum = 0.0;
			double y2_sum = 0.0;
			double x_sum = 0.0;
			double sigma;

			for (int i = 0; i < size; i++)
			{
				x_sum = x_sum + x[i];
				yx_sum = yx_sum + x[i] * y[i];
				x2_sum = x2_sum + x[i] * x[i];
				y2_sum = y2_sum + y[i] * y[i];
			}
			m = yx_sum / x2_sum;

			double err_sum = 0.0;

			for (int i = 0; i < size; i++)
			{
				err_sum = err_sum + Math.Pow(y[i] - (m * x[i]), 2);
			}
			rmse = Math.Sqrt(err_sum / size);

			sigma = err_sum / (size - 1); //square of error
			dm = Math.Sqrt(sigma / x2_sum);
			r = Math.Sqrt(m * (yx_sum / y2_sum));
			r_prob = fittingStats.r_probability(size, r);
		}
	}
}
