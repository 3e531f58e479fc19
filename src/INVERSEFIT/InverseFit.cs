using FITTINGSTATS;

namespace INVERSEFIT
{
    public abstract class InverseFit
    {
        protected int size;
        protected double a, da;
        protected double b, db;

        protected double chi2 = 0.0; //chi squared of a fit
        protected double chi2_prob = 0.0; //degree of fit as a percent (probability)

        protected double rmse; //rmse for the fit
        protected double[] x; //x values from the data
        protected double[] y; //y values from the data

        protected FittingStats fittingStats;

        protected bool fit_error; //did the fit have an error?
    
        public abstract void fitline();
        //find and return the results of a straight line fit

        public bool FIT_ERROR
        {
            get { return fit_error; }
        }

        public double A
        {
            get
            {
                return a;
            }
        }

        public double dA //return the slope error
        {
            get
            {
                return da;
            }
        }

        public double B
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

        public double RMSE //return the calculated rmse of the fit
        {
            get
            {
                return rmse;
            }
        }

        public InverseFit(int size, double[] xtemp, double[] ytemp)
        {
            this.size = size;
            x = new double[size];
            y = new double[size];

            for (int i = 0; i < size; i++)
            {
                x[i] = xtemp[i];
                y[i] = ytemp[i];
            }

            a = da = b = db = chi2 = chi2_prob = rmse = 0.0;
            fit_error = false;
            fittingStats = new FittingStats();
        }
    }
}
