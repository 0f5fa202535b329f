/*
 * Standardises x to z, then returns the density directly or the cumulative value through a
 * polynomial approximation of the error function.
 */
using System;

/// <summary>
/// 正态分布(同Excel的NORMDIST)
/// </summary>
public class NormalDistribution
{
	/// <summary>
	/// cumulative为true时是累积分布,false时是概率密度
	/// </summary>
	public static double NORMDIST(double x, double mean, double standardDev, bool cumulative)
	{
		// Example: x=1, mean=0, sd=1 gives z=1, so the cumulative case returns
		// 0.5*(1+erf(0.7071)), about 0.8413.
		double z = (x - mean) / standardDev;
		if(cumulative)
		{
			return 0.5 * (1 + fErf(z / Math.Sqrt(2)));
		}
		return Math.Exp(-z * z / 2) / (standardDev * Math.Sqrt(2 * Math.PI));
	}

	//误差函数(Abramowitz-Stegun 7.1.26, 误差小于1.5e-7)
	private static double fErf(double x)
	{
		double t = 1 / (1 + 0.3275911 * Math.Abs(x));
		double y = 1 - ((((1.061405429 * t - 1.453152027) * t + 1.421413741) * t - 0.284496736) * t + 0.254829592) * t * Math.Exp(-x * x);
		return x >= 0 ? y : -y;
	}
}
