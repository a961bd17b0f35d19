/*
 * Limits an event to roughly once a day by storing a date under a name-based PlayerPrefs key.
 * Until the first Consume, a fixed past default date makes it available.
 */
using UnityEngine;
using System;

public class SingleEventPerDay
{
	private string name;
	
	private DateTime lastTime
	{
		get
		{
			DateTime defDate = new DateTime(1981, 12, 24, 1, 2, 3);
			string lastTimeString = PlayerPrefs.GetString("ltSEPD" + name, defDate.ToBinary().ToString());
			return DateTime.FromBinary(Convert.ToInt64(lastTimeString));
		}
	}
	
	public bool Available{ get{ return (DateTime.Now - lastTime).TotalHours > 23 ? true : false; } }
	
	public SingleEventPerDay(string name)
	{
		this.name = name;
	}
	
	public void Consume()
	{
		// Stores midnight of today, not the current moment. Consuming at 10:00 therefore makes
		// Available true again after 23:00 the same day.
		PlayerPrefs.SetString("ltSEPD" + name, DateTime.Today.ToBinary().ToString());
	}
}
