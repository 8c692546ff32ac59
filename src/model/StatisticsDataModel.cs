/*
 * Loads male and female body-measurement samples from JSON resources and derives input ranges from
 * them. Each query narrows one sex's samples to those near the user's earlier answers, sorts a
 * single measurement and turns it into a minimum, maximum and default. InitMaleData and
 * InitFemaleData must run before any query, because the queries read the arrays they fill. Apart
 * from height, stored values are ten times the units that callers pass in and get back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using calrabex.vo;
using UnityEngine;


namespace calrabex.model
{
	[System.Serializable]
	public class StatisticData
	{
		public int hipcircumference;
		public int neckcircumference;
		public int waistcircumference;
		public int weightkg;
		public int age;
		public float heightcm;
		public float bmi;
		public float fatymca;
		public float fatnavy;
		public float waisthip;
		public float waistneck;
	}


	/// <summary>
	/// Wrapper whose array field matches the JSON's top-level key, because JsonUtility can't parse
	/// a bare array.
	/// </summary>
	[System.Serializable]
	public class Statistics
	{
		public StatisticData[] array;
	}


	public class StatisticsDataModel : IStatisticsDataModel
	{
		private const string maleDataPath = "maledata";
		private const string femaleDataPath = "femaledata";

		private StatisticData[] maleData;
		private StatisticData[] femaleData;


		public StatisticsDataModel()
		{
		}


		public void InitMaleData()
		{
			string json = Resources.Load<TextAsset>( maleDataPath ).text;
			Statistics statistics = JsonUtility.FromJson<Statistics>( json );
			maleData = statistics.array;
		}


		public void InitFemaleData()
		{
			string json = Resources.Load<TextAsset>( femaleDataPath ).text;
			Statistics statistics = JsonUtility.FromJson<Statistics>( json );
			femaleData = statistics.array;
		}


		public ThresholdVO GetWeightThresold( string sex, float height )
		{
			// Only "m" selects the male samples; any other value uses the female ones.
			IEnumerable<StatisticData> data = sex == "m" ? maleData : femaleData;
			int[] result = FilterByHeight( data, height )
				.OrderBy( d => d.weightkg )

				.Select( d => d.weightkg )
				.ToArray();

			return CreateThresholds( result );
		}


		public ThresholdVO GetWaistThresold( string sex, float height, float weight )
		{
			IEnumerable<StatisticData> data = sex == "m" ? maleData : femaleData;
			data = FilterByHeight( data, height );

			int[] result = FilterByWeight( data, weight )
				.OrderBy( d => d.waistcircumference )

				.Select( d => d.waistcircumference )
				.ToArray();

			return CreateThresholds( result );
		}


		public ThresholdVO GetNeckThresold( string sex, float height, float weight, float waist )
		{
			IEnumerable<StatisticData> data = sex == "m" ? maleData : femaleData;
			data = FilterByHeight( data, height );
			data = FilterByWeight( data, weight );

			int[] result = FilterByWaist( data, waist )
				.OrderBy( d => d.neckcircumference )

				.Select( d => d.neckcircumference )
				.ToArray();

			return CreateThresholds( result );
		}


		public ThresholdVO GetHipThresold( string sex, float height, float weight, float waist )
		{
			IEnumerable<StatisticData> data = sex == "m" ? maleData : femaleData;
			data = FilterByHeight( data, height );
			data = FilterByWeight( data, weight );

			int[] result = FilterByWaist( data, waist )
				.OrderBy( d => d.hipcircumference )

				.Select( d => d.hipcircumference )
				.ToArray();

			return CreateThresholds( result );
		}


		/// <summary>
		/// Expects a non-empty ascending array and trims about one entry per 95 from each end.
		/// Integer division leaves nothing for RoundToInt to round. With 190 values, min is
		/// data[2], max is data[187] and the default is the rounded mean of data[94] and data[95].
		/// With fewer than 95 values, min and max are the first and last entries. Results are
		/// divided by 10 to return to caller units.
		/// </summary>
		private ThresholdVO CreateThresholds( int[] data )
		{
			int indexOfMinimum = Mathf.RoundToInt( data.Length / 95 );
			int indexOfMaximum = data.Length - Mathf.RoundToInt( data.Length / 95 );

			int min = data[indexOfMinimum];
			int max = min;
			int def = min;
			if(indexOfMinimum < indexOfMaximum)
			{
				max = data[indexOfMaximum - 1];

				int middleIndex = data.Length / 2;

				if(data.Length % 2 != 0)
				{
					def = data[middleIndex];
				}
				else
				{
					var lowerMiddle = data[middleIndex - 1];
					var upperMiddle = data[middleIndex];
					def = Mathf.RoundToInt( ( lowerMiddle + upperMiddle ) / 2f );
				}
			}

			return new ThresholdVO() { Min = min / 10f, Max = max / 10f, Default = def / 10f};
		}


		/// <summary>
		/// Keeps samples strictly within 5 of the height. Where is lazy, so the chained filters
		/// only run when the caller's ToArray does.
		/// </summary>
		private IEnumerable<StatisticData> FilterByHeight( IEnumerable<StatisticData> data, float height )
		{
			return data.Where( d =>
			{
				float min = height - 5, max = height + 5;
				return d.heightcm > min && d.heightcm < max;
			} );
		}


		private IEnumerable<StatisticData> FilterByWeight( IEnumerable<StatisticData> data, float weight )
		{
			// Scales the input to stored units, so the inclusive window of 50 either side is 5 in
			// caller units.
			weight *= 10;

			return data.Where( d =>
			{
				float min = weight - 50, max = weight + 50;
				return d.weightkg >= min && d.weightkg <= max;
			} );
		}


		private IEnumerable<StatisticData> FilterByWaist( IEnumerable<StatisticData> data, float waist )
		{
			// The inclusive window of 100 either side in stored units is 10 in caller units.
			waist *= 10;

			return data.Where( d =>
			{
				float min = waist - 100, max = waist + 100;
				return d.waistcircumference >= min && d.waistcircumference <= max;
			} );
		}
	}
}
