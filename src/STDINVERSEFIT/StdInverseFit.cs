/*
 * Fits y = a/x without error bars by ordinary least squares, a = Σ(y/x) / Σ(1/x²), and estimates
 * da from the residual variance.
 */
using System;
using INVERSEFIT;
using FITTINGSTATS;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Windows.Forms;

namespace STDINVERSEFIT
{
	public class StdInverseFit : InverseFit
	{
		public StdInverseFit(int size, double[] xtemp, double[] ytemp) : base(size, xtemp, ytemp) { }

		public override void fitline()
		{
			fit_error = false;

			double xy_sum = 0.0;
			double x2_sum = 0.0;

			for (int i = 0; i < size; i++)
			{
				xy_sum = xy_sum + y[i] / (x[i]);
				x2_sum = x2_sum + 1 / (Math.Pow(x[i], 2));
			}
			a = xy_sum / x2_sum;

			double err_sum = 0.0;

			for (int i = 0; i < size; i++)
			{
				err_sum = err_sum + Math.Pow(y[i] - (a / (x[i])), 2);
			}
			rmse = Math.Sqrt(err_sum / size);

			// The residual variance uses size - 1 degrees of freedom since only a is fitted; chi2
			// stays at zero.
			double sigma = err_sum / (size - 1); //square of error
			da = Math.Sqrt(sigma / x2_sum);
		}
	}
}
