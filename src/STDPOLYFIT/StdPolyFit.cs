using System;
using POLYFIT;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Windows.Forms;


namespace STDPOLYFIT
{
	public class StdPolyFit : PolyFit
	{
		//polynomial with no error bars

		protected double sum;
		protected int n;

		public StdPolyFit(int size, int PolyOrder, double[] xtemp, double[] ytemp) : base(size, PolyOrder, xtemp, ytemp) { }

		public override void fitline()
		{
			fit_error = false;

			n = PolyOrder + 1;
			if (n > size) //not enough data to perform the fit
			{
				MessageBox.Show("Not enough data for a polynomial fit of order" + PolyOrder.ToString() + ".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				fit_error = true;
				return;
			}

			try
			{
				//solve the matrices to find the results
				DenseMatrix A = new DenseMatrix(n);
				DenseVector B = new DenseVector(n);

                //first find A, the matrix of summations of x and x^2 terms
                //find B, the term of summations of x and y terms

                sum = 0.0;
				//Construct A
				for (int A_row = 0; A_row < n; A_row++)
				{
					for (int A_col = 0; A_col < n; A_col++)
					{
						for (int i = 0; i < size; i++)
						{
							if (x[i] != 0.0)
								sum = sum + Math.Pow(x[i], A_row + A_col);
							else if (A_row + A_col == 0)
								sum = sum + 1.0;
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
							sum = sum + y[j] * Math.Pow(x[j], B_row);
                        else if (B_row == 0)
                            sum = sum + y[j];
                        else
                            sum = sum + 0.0;
					}
					B[B_row] = sum;
					sum = 0.0;
				}

                Vector<double> result = A.Solve(B); //vector result for matrix A times vector x = vector B

                //set the results vector
                for (int r = 0; r < 6; r++)
                    results[r, 0] = 0.0;
                
                for (int r = 0; r < n; r++)
                    results[r, 0] = result[r];
					

				//calculate rmse, chi^2, and r
				double err_sum = 0.0;

				for (int i = 0; i < size; i++)
				{
					err_sum = err_sum + Math.Pow(y[i] - results[0, 0] - results[1, 0] * x[i] - results[2, 0] * (Math.Pow(x[i], 2.0)) - results[3, 0] * (Math.Pow(x[i], 3.0)) - results[4, 0] * (Math.Pow(x[i], 4.0)) - results[5, 0] * (Math.Pow(x[i], 5.0)), 2.0);
				}
				rmse = Math.Sqrt((err_sum) / size);
				double sigma = (err_sum) / (size - n); //chi squared without error bars


				//find errors of results (determinants)
				sum = 0.0;
				//Construct A
				for (int A_row = 0; A_row < n; A_row++)
				{
					for (int A_col = 0; A_col < n; A_col++)
					{
						for (int i = 0; i < size; i++)
						{
                            if (x[i] != 0.0)
								sum = sum + (Math.Pow(x[i], (A_row + A_col))) / (sigma);
							else if (A_row + A_col == 0)
								sum = sum + 1.0 / (sigma);
							else
								sum = sum + 0.0;
						}
						A[A_row, A_col] = sum;
						sum = 0.0;
					}
				}

				Matrix<double> AInv = A.Inverse();

				                                   //set the error results vector
				for (int r = 0; r < n; r++)
					results[r, 1] = Math.Sqrt(AInv[r, r]);

				//replace the old error matrix with AInv
				for (int r = 0; r < n; r++)
				{
					for (int r2 = 0; r2 < n; r2++)
					{
						errorMatrix[r, r2] = AInv[r, r2];
					}
				}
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
