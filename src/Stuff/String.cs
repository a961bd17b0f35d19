/*
 * ParseValueAndCurrency splits a price string: currency keeps everything except digits and dots,
 * and val parses the rest, so "$4.99" gives "$" and 4.99. An unparsable number leaves val at 0.
 */
using System;
using System.Text.RegularExpressions;
using Stuff;
using UnityEngine;

namespace Stuff
{
	public class String
	{
		public String()
		{
		}

        public static void ParseValueAndCurrency(string s, out string currency, out double val)
        {
            currency = Regex.Replace(s, "[0-9.]", string.Empty);
            Double.TryParse(Regex.Replace(s, "[^0-9.]", string.Empty), out val);
        }
	}
}
