/*
 * Gives each type T one lazily found shared instance. The first Instance read searches the scene
 * and caches the result, logging an error if none exists.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T instance;
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T) FindObjectOfType(typeof(T));
if (instance == null)
{
	Debug.LogError("An instance of " + typeof(T) +
	" is needed in the scene, but there is none.");
}
			}
			
			return instance;
		}
	}
}
