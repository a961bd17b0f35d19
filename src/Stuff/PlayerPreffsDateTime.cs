using System;

namespace Stuff
{
	public class PlayerPreffsDateTime
	{
		public PlayerPreffsDateTime()
		{
		}

        /// <summary>
        /// Stored as ToBinary text, so local or UTC kind is preserved.
        /// </summary>
        public static void SetDateTime(string key, DateTime date)
		{
            UnityEngine.PlayerPrefs.SetString(key, date.ToBinary().ToString());
		}

        /// <summary>
        /// With overrideValue, the read value (or the default) is written back, so the default
        /// becomes permanent.
        /// </summary>
        public static DateTime GetDateTime(string key, DateTime defaultValue, bool overrideValue = false)
        {
            DateTime storedDate = DateTime.FromBinary(Convert.ToInt64(UnityEngine.PlayerPrefs.GetString(key, defaultValue.ToBinary().ToString())));
            if (overrideValue) SetDateTime(key, storedDate);
            return storedDate;
        }
	}
}
