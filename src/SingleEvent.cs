/*
 * Records a one-time event by storing an id under a name in PlayerPrefs. While only the first
 * session counts, reading firstTime consumes the event and returns false.
 */
using UnityEngine;

public class SingleEvent
{
	private string name;
	private string id;
	
	public bool firstTime
	{
		get
		{
			if(GameSettings.NUMBER_OF_SESSIONS > 1) return PlayerPrefs.GetString(name) != id;
			else
			{
				Consume();
				return false;
			}
		}
	}
	
	public SingleEvent(string name, string id)
	{
		this.name = name;
		this.id = id;
	}
	
	public void Consume()
	{
		PlayerPrefs.SetString(name, id);
	}
}
