using FITTINGSTATS;

namespace LINEFIT
{
	public abstract class LineFit
	{
		protected int size;
		protected double b, m;          //intercept and slope
		protected double db, dm;        //errors in intercept and slope
		protected double chi2 = 0.0; //chi squared of a fit
		protected double chi2_prob = 0.0; //degree of fit as a percent (probability)
		protected double r = 0.0, r_prob = 0.0; //correlation coefficient (and percent)
		protected double rmse = 0.0; //rmse for the fit
		protected double[] x; //x values from the data
		protected double[] y; //y values from the data
		protected FittingStats fittingStats; //used to find probabilities
		protected bool fit_error;


		public abstract void fitline();
		//find and return the results (a, b, and r) of a straight line fit

		public bool FIT_ERROR
		{
			get { return fit_error; }
		}

		public double B //return the intercept
		{
			get
			{
				return b;
			}
		}

		public double dB //return the intercept error
		{
			get
			{
				return db;
			}
		}

		public double M //return the slope
		{
			get
			{
				return m;
			}
		}

		public double dM //return the slope error
		{
			get
			{
				return dm;
			}
		}

		public double CHI2 //return the chi2 (with dy error bars)
		{
			get
			{
				return chi2;
			}
		}

		public double CHI2_PROB //return the chi2 probability (with dy error bars)
		{
			get
			{
				return chi2_prob;
			}
		}

		public double R //return the correlation coefficient
		{
			get
			{
				return r;
			}
		}

		public double R_PROB //return the correlation coefficient probability
		{
			get
			{
				return r_prob;
			}
		}

		public double RMSE //return the calculated rmse of the fit
		{
			get
			{
				return rmse;
			}
		}

		public LineFit(int size, double[] xtemp, double[] ytemp)
		{
			this.size = size;
			x = new double[size];
			y = new double[size];

			for (int i = 0; i < size; i++)
			{
				x[i] = xtemp[i];
				y[i] = ytemp[i];
			}

			b = m = r = r_prob = db = dm = chi2 = chi2_prob = 0.0;
			fit_error = false;
			fittingStats = new FittingStats();
		}
	}
}
