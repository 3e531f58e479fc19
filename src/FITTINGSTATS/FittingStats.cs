using System;

namespace FITTINGSTATS
{
	public class FittingStats //used to get probabilities and statistics of a fit
	{
		public FittingStats() { }


		//r probability
		public double r_probability(double N, double r) //function gives r probability given N and r as parameters
		{
			// Doubling the tail from |r| to 1 gives the two-sided probability.
			return ((simpsons_rule(Math.Abs(r), 1, N) * 2) * Gamma((N - 1) / 2) / (Math.Sqrt(Math.PI) * (Gamma((N - 2) / 2)))) * 100; //change to percent at the end (times 100)
		}

		private double simpsons_rule(double a, double b, double N) //binumber is the number of partitions
		{
			double distance;
			double binumber = 100000;
			distance = (b - a) / binumber; //(b-a)/binumber
			int i = 1;
			double total_sum = r_integrand(a, N); //add left endpoint

			// The right endpoint b is never added; for N == 3 the integrand is infinite at r = 1.
			for (; i < binumber; i++) //go to n+1 equals infinity...go to some large number
			{
				if ((i % 2) == 0)
					total_sum = total_sum + 2 * r_integrand(a + distance * i, N);
				else
					total_sum = total_sum + 4 * r_integrand(a + distance * i, N);
			}
			total_sum = total_sum * (b - a) / (3 * binumber);

			return total_sum;
		}

		private double r_integrand(double r, double N) //function to get the integrand from the T distribution with variable as r
		{
			double integrand;

			if (N == 3) //the N-2 is 1, so the power goes to -1/2 and can be simplified to below:
				integrand = 1 / Math.Sqrt(1 - Math.Pow(r, 2));
			else
				integrand = Math.Pow(1 - Math.Pow(r, 2), (N - 4) / 2);

			return integrand;
		}



		private double Gamma(double n)
		{
			//approximate a Gamma function using the following equation: Sqrt(2*Pi) exp(-n) n^(n-.5) * (1 + 1/(12n))
			return Math.Sqrt(2 * Math.PI) * Math.Exp(-n) * Math.Pow(n, (n - .5)) * (1 + 0.0833 / n);
		}


		//chi2 probability
		private double chi2_integrand(double x, double d) //function to get the integrand from a chi2 distribution
		{
			return Math.Pow(x, (d - 1)) * Math.Exp(-(.5 * x * x));
		}

		private double left_end_point(double chi_o, double d) //function for the left end of a chi2 distribution integral
		{
			double chi_dx = .005; //good value
			double dx;
			double sum = 0.0;
			double chi = chi_dx;
			int infinite_safety_1 = 0, infinite_safety_2 = 500000;

			//only performs the sum when chi = 1/chi_o
			while (chi < Math.Pow(chi_o, -1)) //chi is the x on the distribution, its x^2 = chi2
			{
				// The cap of 500000 steps of .005 reaches chi = 2500, so a chi_o below 0.0004 is
				// cut short.
				infinite_safety_1++;
				if (infinite_safety_1 > infinite_safety_2)
					break;

				// Substitutes x = 1/chi, so dx = dchi/chi^2; summing chi from near 0 up to 1/chi_o
				// integrates x from chi_o to infinity. Starting at chi_dx avoids dividing by zero.
				dx = chi2_integrand(Math.Pow(chi, -1.0), d) * Math.Pow(chi, -2) * chi_dx;
				sum = sum + dx;
				chi = chi + chi_dx;
			}


			return sum;
		}

		public double chi2_probability(double chi2_o, double d) //function to find the chi squared probability (not significance) for a given chi2 distribution
		{
			// Passing sqrt(chi2_o*d) treats chi2_o as chi2 per degree of freedom and converts it
			// to chi.
			return ((2.0 / (Math.Pow(2, (d / 2)) * Gamma(d / 2))) * left_end_point(Math.Sqrt(chi2_o * d), d)) * 100; //last part is to change into a percent
		}
	}
}
