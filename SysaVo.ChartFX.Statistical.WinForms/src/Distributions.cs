using System;
using MathNet.Numerics.Distributions;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// Selects the function a <see cref="StudyDistribution"/> draws.
	/// </summary>
	public enum DistributionFormula
	{
		Normal,
		T,
		F,
		ChiSquare,
		CumulativeNormal,
		CumulativeT,
		CumulativeF,
		CumulativeChiSquare,
		InverseCumulativeNormal,
		InverseCumulativeT,
		InverseCumulativeF,
		InverseCumulativeChiSquare
	}

	/// <summary>
	/// Densities, cumulative and inverse cumulative functions of the standard normal, Student t,
	/// chi-square and F distributions.
	/// </summary>
	public sealed class Distributions
	{
		private Distributions()
		{
		}

		/// <summary>Density of the standard normal distribution at x.</summary>
		public static double Normal(double x)
		{
			return MathNet.Numerics.Distributions.Normal.PDF(0, 1, x);
		}

		/// <summary>Probability that a standard normal variable is at most x.</summary>
		public static double CumulativeNormal(double x)
		{
			return MathNet.Numerics.Distributions.Normal.CDF(0, 1, x);
		}

		/// <summary>The x below which a standard normal variable falls with probability p.</summary>
		public static double InverseCumulativeNormal(double p)
		{
			return MathNet.Numerics.Distributions.Normal.InvCDF(0, 1, p);
		}

		/// <summary>Density of Student's t distribution with df degrees of freedom at x.</summary>
		public static double T(double x, int df)
		{
			return StudentT.PDF(0, 1, df, x);
		}

		/// <summary>Cumulative Student's t distribution with df degrees of freedom.</summary>
		public static double CumulativeT(double x, int df)
		{
			return StudentT.CDF(0, 1, df, x);
		}

		/// <summary>Inverse of the cumulative Student's t distribution with df degrees of freedom.</summary>
		public static double InverseCumulativeT(double p, int df)
		{
			return StudentT.InvCDF(0, 1, df, p);
		}

		/// <summary>Density of the chi-square distribution with df degrees of freedom at x.</summary>
		public static double ChiSquare(double x, int df)
		{
			return ChiSquared.PDF(df, x);
		}

		/// <summary>Cumulative chi-square distribution with df degrees of freedom.</summary>
		public static double CumulativeChiSquare(double x, int df)
		{
			return ChiSquared.CDF(df, x);
		}

		/// <summary>Inverse of the cumulative chi-square distribution with df degrees of freedom.</summary>
		public static double InverseCumulativeChiSquare(double p, int df)
		{
			return ChiSquared.InvCDF(df, p);
		}

		/// <summary>Density of the F distribution with df1 and df2 degrees of freedom at x.</summary>
		public static double F(double x, int df1, int df2)
		{
			return FisherSnedecor.PDF(df1, df2, x);
		}

		/// <summary>Cumulative F distribution with df1 and df2 degrees of freedom.</summary>
		public static double CumulativeF(double x, int df1, int df2)
		{
			return FisherSnedecor.CDF(df1, df2, x);
		}

		/// <summary>Inverse of the cumulative F distribution with df1 and df2 degrees of freedom.</summary>
		public static double InverseCumulativeF(double p, int df1, int df2)
		{
			return FisherSnedecor.InvCDF(df1, df2, p);
		}
	}
}
