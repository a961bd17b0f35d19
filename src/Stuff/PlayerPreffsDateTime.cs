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
        /// With ovverdriveValue, the read value (or the default) is written back, so the default
        /// becomes permanent.
        /// </summary>
        public static DateTime GetDateTime(string key, DateTime defaultValue, bool ovverdriveValue = false)
        {
            DateTime lT = DateTime.FromBinary(Convert.ToInt64(UnityEngine.PlayerPrefs.GetString(key, defaultValue.ToBinary().ToString())));
            if (ovverdriveValue) SetDateTime(key, lT);
            return lT;
        }
	}
}
