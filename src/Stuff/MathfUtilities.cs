/*
 * Numeric helpers: a weighted random index picker, clamps, easing curves, Perlin-based 3D noise
 * vectors and truncation toward zero.
 */
using System;
using UnityEngine;

namespace Stuff
{
	public class MathfUtilities
	{
		public MathfUtilities(){
		}

		/// <summary>
		/// Picks an index with probability proportional to its weight.
		/// </summary>
		public class RandomFromFrequencyDistribution
		{
			private float[] distribution;
			
			public RandomFromFrequencyDistribution(params float[] args)
			{
				distribution = args;
				
				float sum = 0;
				foreach (float arg in args) sum += arg;
				// Normalizes the weights in place, so an array passed in by the caller is changed
				// too. Weights 1 and 3 become 0.25 and 0.75.
				for (int i = 0; i < args.Length; i++) args[i] /= sum;
			}
			
			public int value
			{
				get
				{
					int j = 0, maxJ = distribution.Length;
					float v = UnityEngine.Random.value, s = 0;			
					for(; j < maxJ; j++)
					{
						// Walks the cumulative sums: with 0.25 and 0.75, a roll of 0.1 gives 0 and
						// a roll of 0.6 gives 1. A roll left past the total by rounding falls
						// through to 0.
						if(v < distribution[j] + s) return j;
						s += distribution[j];
					}
					
					return 0;
				}
			}
		}
		
		public static void IntegerClamp0INF(ref int value){
			value = (value < 0) ? 0 : value;
		}
		
		public static int IntegerClamp0INF(int value){
			return (value < 0) ? 0 : value;
		}

		public static Vector3 PerlinNoise3d(Vector3 v)
		{ 
			// Each axis samples 2D Perlin noise using its own coordinate and the average of the
			// other two, so each component is roughly in 0..1.
			return    	Vector3.right * 	Mathf.PerlinNoise(v.x, 0.5f * (v.z + v.y))
					+	Vector3.up * 		Mathf.PerlinNoise(v.y, 0.5f * (v.z + v.x))
					+ 	Vector3.forward *	Mathf.PerlinNoise(v.z, 0.5f * (v.x + v.y));
		}
		
		public static Vector3 PerlinNoise3d_ReducedYZ(Vector3 v, float y, float z)
		{ 
			// Same as PerlinNoise3d, but the y and z components are scaled by the given factors.
			return    	Vector3.right * 	Mathf.PerlinNoise(v.x, 0.5f * (v.z + v.y))
					+	y * Vector3.up * 		Mathf.PerlinNoise(v.y, 0.5f * (v.z + v.x))
					+ 	z * Vector3.forward *	Mathf.PerlinNoise(v.z, 0.5f * (v.x + v.y));
		}

		/// <summary>
		/// Clamps to a valid index from 0 to arrayLength - 1. With arrayLength 0, every value
		/// returns 0.
		/// </summary>
		public static int ArrayClamp(int value, int arrayLength)
		{
			if(value >= arrayLength) value = arrayLength - 1;
			if(value < 0) return 0;
			return value;
		}

		/// <summary>
		/// Square root of the clamped value, which rises fast then flattens: 0.25 gives 0.5.
		/// </summary>
		public static float SmoothEnd01(float value)
		{
			return Mathf.Pow(Mathf.Clamp01(value), 0.5f);
		}

		public static float SmoothEnd01(float value, float pow)
		{
			return Mathf.Pow(Mathf.Clamp01(value), pow);
		}

		/// <summary>
		/// Half a sine wave over 0..1: 0 at both ends and 1 at 0.5.
		/// </summary>
		public static float Hill(float value)
        {
	        return Mathf.Sin(Mathf.PI * Mathf.Clamp01(value));
        }

        /// <summary>
        /// Same 0-1-0 shape as Hill but with zero slope at the ends; 0.25 gives 0.5.
        /// </summary>
        public static float SmoothHill(float value)
        {
	        return ((1f - Mathf.Cos(2f * Mathf.PI * Mathf.Clamp01(value))) / 2f);
        }

		/// <summary>
		/// The cast truncates toward zero, so -1.7 gives -1.
		/// </summary>
		public static int IntegerPart(float value)
		{
			return (int)value;
		}

		public static Vector3 IntegerPart(Vector3 value)
		{
			return new Vector3(IntegerPart(value.x), IntegerPart(value.y), IntegerPart(value.z));
		}
	}
}
