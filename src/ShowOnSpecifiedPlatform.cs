/*
 * Keeps its object active only when type is ANDROID; any other type deactivates it as soon as it
 * is enabled.
 */
using UnityEngine;

public class ShowOnSpecifiedPlatform : MonoBehaviour
{
    public enum PlatformType { ANDROID, IOS, WIN}
    public PlatformType type;

	void OnEnable () {
	    if(type != PlatformType.ANDROID)
        {
            gameObject.SetActive(false);
        }

        if(type != PlatformType.WIN)
        {

        }

        if(type != PlatformType.IOS)
        {

        }
	}
}
