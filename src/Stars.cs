/*
 * Shows the first count stars and hides the rest. A count of 0 hides all of them, and a count
 * above the array length shows all of them.
 */
using UnityEngine;

public class Stars : MonoBehaviour
{
	public GameObject[] stars;

	public void Setup (int count)
	{
		int i = 0;
		foreach (GameObject star in stars)
		{
			if (i++ < count)
			{
				star.SetActive(true);
			}
			else
			{
				star.SetActive(false);
			}
		}
	}
}
