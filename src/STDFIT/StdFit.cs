using System;
using LINEFIT;
using FITTINGSTATS;

namespace STDFIT
{
	public class StdFit : LineFit
	{
		//receive the fit variables and fit the data with standard fit
		//variables are x, y, and size
		//a, b, and r are the output

		//linear fit with error bar values and no error bar values applied

		public StdFit(int size, double[] xtemp, double[] ytemp) : base(size, xtemp, ytemp) { }

		public override void fitline()
		{
			double x_sum = 0.0;
			double x2_sum = 0.0;
			double xy_sum = 0.0;
			double y2_sum = 0.0;
			double y_sum = 0.0;
			double delta = 0.0;
			double sigma;

			fit_error = false;

			for (int i = 0; i < size; i++)
			{
				xy_sum = xy_sum + x[i] * y[i];
				x_sum = x_sum + x[i];
				y_sum = y_sum + y[i];
				x2_sum = x2_sum + x[i] * x[i];
				y2_sum = y2_sum + y[i] * y[i];
			}

			delta = size * x2_sum - x_sum * x_sum;
			b = (x2_sum * y_sum - x_sum * xy_sum) / delta;
			m = (size * xy_sum - x_sum * y_sum) / delta;
			r = ((size * xy_sum - x_sum * y_sum) / ((Math.Sqrt(size * x2_sum - x_sum * x_sum)) * (Math.Sqrt(size * y2_sum - y_sum * y_sum))));
			r_prob = fittingStats.r_probability(size, r);

			double err_sum = 0.0;

			for (int i = 0; i < size; i++)
			{
				err_sum = err_sum + Math.Pow(y[i] - (b + m * x[i]), 2);
			}
			rmse = Math.Sqrt(err_sum / size);

			sigma = err_sum / (size - 2); //square of error
			dm = (Math.Sqrt(size * sigma / delta));
			db = Math.Sqrt(x2_sum * sigma / delta);
		}
	}
}
