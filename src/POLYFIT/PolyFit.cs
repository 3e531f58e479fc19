using FITTINGSTATS;

namespace POLYFIT
{
	public abstract class PolyFit
	{
		protected int size;
		protected int PolyOrder;
		protected double chi2 = 0.0; //chi squared of a fit
		protected double chi2_prob = 0.0; //degree of fit as a percent (probability)
		protected double r, r_prob; //correlation coefficient (and percent)
		protected double rmse; //rmse for the fit
		protected double[] x; //x values from the data
		protected double[] y; //y values from the data
		protected bool fit_error;
		protected double[,] results; //[i,0] = variable or value, [i,1] = error
									 //[0,0] is a, and [0, 1] is da
		protected double[,] errorMatrix;
		protected FittingStats fittingStats;


		public abstract void fitline();
		//find and return the results of a linear fit

		public bool FIT_ERROR
		{
			get { return fit_error; }
		}

		public double[,] ERRORMATRIX
		{
			get
			{
				return errorMatrix;
			}
		}

		public double A //return the constant
		{
			get
			{
				return results[0, 0];
			}
		}

		public double DA //return the constant error
		{
			get
			{
				return results[0, 1];
			}
		}

		public double B //return the bx term
		{
			get
			{
				return results[1, 0];
			}
		}

		public double DB //return the bx term error
		{
			get
			{
				return results[1, 1];
			}
		}

		public double C //return the cx^2 term
		{
			get
			{
				return results[2, 0];
			}
		}

		public double DC //return the cx^2 term error
		{
			get
			{
				return results[2, 1];
			}
		}

		public double D //return the dx^3 term
		{
			get
			{
				return results[3, 0];
			}
		}

		public double DD //return the dx^3 term error
		{
			get
			{
				return results[3, 1];
			}
		}

		public double E //return the ex^4 term
		{
			get
			{
				return results[4, 0];
			}
		}

		public double DE //return the ex^4 term error
		{
			get
			{
				return results[4, 1];
			}
		}

		public double F //return the fx^5 term
		{
			get
			{
				return results[5, 0];
			}
		}

		public double DF //return the fx^5 term error
		{
			get
			{
				return results[5, 1];
			}
		}

		public int POLYORDER
		{
			get
			{
				return PolyOrder;
			}
		}

		public double CHI2 //return the chi2 (with dy error bars)
		{
			get
			{
				return chi2;
			}
		}

		public double R //return the correlation coefficent
		{
			get
			{
				return r;
			}
		}

		public double R_PROB //return the correlation coefficent probability
		{
			get
			{
				return r_prob;
			}
		}

		public double CHI2_PROB //return the chi2 probability (with dy error bars)
		{
			get
			{
				return chi2_prob;
			}
		}

		public double RMSE //return the calculated rmse of the fit
		{
			get
			{
				return rmse;
			}
		}


		public PolyFit(int size, int PolyOrder, double[] xtemp, double[] ytemp)
		{
			this.size = size;
			this.PolyOrder = PolyOrder;
			x = new double[size];
			y = new double[size];
			results = new double[6, 2];
			errorMatrix = new double[6, 6];
			r = r_prob = chi2 = chi2_prob = rmse = 0.0;

			for (int i = 0; i < size; i++)
			{
				x[i] = xtemp[i];
				y[i] = ytemp[i];
			}

			for (int i = 0; i < 6; i++)
				for (int i2 = 0; i2 < 2; i2++)
					results[i, i2] = 0.0;

			for (int i = 0; i < 6; i++)
				for (int i2 = 0; i2 < 6; i2++)
					errorMatrix[i, i2] = 0.0;

			fit_error = false;
			fittingStats = new FittingStats();
		}
	}
}
