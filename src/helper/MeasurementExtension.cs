using System.Globalization;
using UnityEngine;

namespace calrabex.helper
{
	/// <summary>
	/// Conversions between metric (cm, kg) and imperial (ft, in, lb) values, and number text in the
	/// current culture.
	/// </summary>
	public static class MeasurementExtension
	{
		private const float CM_IN_INCH = 2.54f;
		private const float INCH_IN_FOOT = 12f;
		private const float KG_IN_LB = 0.45359237f;


		/// <summary>
		/// Whole feet in the length.
		/// </summary>
		public static float LengthToFoot( this float cm )
		{
			return Mathf.Floor( cm / CM_IN_INCH / INCH_IN_FOOT );
		}


		/// <summary>
		/// Inches beyond the whole feet, rounded to 1/precision, e.g. precision 100 keeps two
		/// decimals.
		/// </summary>
		public static float LengthToInch( this float cm, float precision )
		{
			float inch = cm / CM_IN_INCH - cm.LengthToFoot() * INCH_IN_FOOT;
			return Mathf.Round( inch * precision ) / precision;
		}


		public static float LengthToMetricSystem( float foot, float inch )
		{
			return ( foot * INCH_IN_FOOT + inch ) * CM_IN_INCH;
		}


		public static float WeightToImperialSystem( this float kg )
		{
			return kg / KG_IN_LB;
		}


		public static float WeightToMetricSystem( this float lb )
		{
			return lb * KG_IN_LB;
		}


		public static string ToLocaleString( this float value, string format )
		{
			return value.ToString( format, CultureInfo.CurrentCulture );
		}


		/// <summary>
		/// Throws on text that is no number in the current culture.
		/// </summary>
		public static float ToFloat( this string value )
		{
			return float.Parse( value, CultureInfo.CurrentCulture );
		}
	}
}
