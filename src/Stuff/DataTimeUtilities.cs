/*
 * TimeSpanTo returns the time left from now until the given moment; past moments give a negative
 * span.
 */
using UnityEngine;
using System;

namespace Stuff
{
	public class DataTimeUtilities 
	{
		public DataTimeUtilities()
		{
		}

		public static TimeSpan TimeSpanTo(DateTime time)
		{
			return time - DateTime.Now;
		}
	}
}
