using System;
using POLYFIT;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Windows.Forms;

namespace DYPOLYFIT
{
	public class DyPolyFit : PolyFit
	{
		protected double sum;
		protected int n;
		double[] dy;

		public DyPolyFit(int size, int PolyOrder, double[] xtemp, double[] ytemp, double[] dytemp) : base(size, PolyOrder, xtemp, ytemp)
		{
			dy = new double[size];

			for (int i = 0; i < size; i++)
				dy[i] = dytemp[i];
		}

		public override void fitline()
		{
			fit_error = false;

			for (int i = 0; i < size; i++)
			{
				if (dy[i] == 0.0)
				{
					MessageBox.Show("This fit is not possible. You cannot have zero error bars", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					fit_error = true;
					return;
				}
			}
			n = PolyOrder + 1;
			if (n > size) //not enough data to perform the fit
			{
				MessageBox.Show("Not enough data for a polynimial fit of order" + PolyOrder.ToString() + ".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fit_error = true;
				return;
			}

			try
			{
				//solve the matrices to find the results
				//first find A, the matrix of summations of x and x^2 terms
				//find B, the term of summations of x and y terms
				DenseMatrix A = new DenseMatrix(n);
				DenseVector B = new DenseVector(n);

				sum = 0.0;
				//Construct A
				for (int A_row = 0; A_row < n; A_row++)
				{
					for (int A_col = 0; A_col < n; A_col++)
					{
						for (int i = 0; i < size; i++)
						{
							if (x[i] != 0.0)
								sum = sum + (Math.Pow(x[i], (A_row + A_col))) / (Math.Pow(dy[i], 2.0));
							else if (A_row + A_col == 0)
								sum = sum + 1.0 / (Math.Pow(dy[i], 2.0));
							else
								sum = sum + 0.0;
						}
						A[A_row, A_col] = sum;
						sum = 0.0;
					}
				}

				//Construct B
				sum = 0.0;
				for (int B_row = 0; B_row < n; B_row++)
				{
					for (int j = 0; j < size; j++)
					{
						if (x[j] != 0.0)
							sum = sum + y[j] * Math.Pow(x[j], B_row) / (Math.Pow(dy[j], 2.0));
						else if (B_row == 0)
							sum = sum + y[j] / (Math.Pow(dy[j], 2.0));
						else
							sum = sum + 0.0;
					}

					B[B_row] = sum;
					sum = 0.0;
				}

				//set the results
				Vector<double> result = A.Solve(B);
				for (int r = 0; r < 6; r++)
					results[r, 0] = 0;

				for (int r = 0; r < n; r++)
					results[r, 0] = result[r];

				//find errors of results (determinants)
				Matrix<double> AInv = A.Inverse();

				//set the error results
				for (int r = 0; r < n; r++)
					results[r, 1] = Math.Sqrt(AInv[r, r]);

				//set the error matrix
				for (int r = 0; r < n; r++)
				{
					for (int r2 = 0; r2 < n; r2++)
					{
						errorMatrix[r, r2] = AInv[r, r2];
					}
				}

				//calculate rmse
				double err_sum = 0.0;
				for (int i = 0; i < size; i++)
				{
					err_sum = err_sum + Math.Pow(y[i] - results[0, 0] - results[1, 0] * x[i] - results[2, 0] * Math.Pow(x[i], 2.0) - results[3, 0] * Math.Pow(x[i], 3.0) -
						results[4, 0] * Math.Pow(x[i], 4.0) - results[5, 0] * Math.Pow(x[i], 5.0), 2);
				}
				rmse = Math.Sqrt(err_sum / size);

				//calculate chi2
				double uneven_chi2 = 0.0; //for probabilities we need an even chi squared, where the number of chi_2 terms is the same as the number of bins
				for (int i = 0; i < size; i++)
				{
					uneven_chi2 += Math.Pow((y[i] - results[0, 0] - results[1, 0] * x[i] - results[2, 0] * Math.Pow(x[i], 2.0) - results[3, 0] * Math.Pow(x[i], 3.0) -
						results[4, 0] * Math.Pow(x[i], 4.0) - results[5, 0] * Math.Pow(x[i], 5.0)) / dy[i], 2);
				}

				//find chi2 with same number of bins
				chi2 = uneven_chi2 / (size - n);

				//find the probability using a chi2 distribution
				chi2_prob = fittingStats.chi2_probability(chi2, size - n);
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "Matrix Exception Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fit_error = true;
				return;

			}

			//calculate r if line is linear
			if (PolyOrder == 1)
			{
				double x_sum = 0.0;
				double y_sum = 0.0;
				double x2_sum = 0.0;
				double xy_sum = 0.0;
				double y2_sum = 0.0;

				for (int i = 0; i < size; i++)
				{
					xy_sum = xy_sum + x[i] * y[i];
					x_sum = x_sum + x[i];
					y_sum = y_sum + y[i];
					x2_sum = x2_sum + x[i] * x[i];
					y2_sum = y2_sum + y[i] * y[i];
				}

				r = ((size * xy_sum - x_sum * y_sum) / ((Math.Sqrt(size * x2_sum - x_sum * x_sum)) * (Math.Sqrt(size * y2_sum - y_sum * y_sum))));
				r_prob = fittingStats.r_probability(size, r);
			}
		}
	}
}
