/*
 * Resets the chosen local transform parts to their defaults. SetParentAndResetTransform reparents
 * the object and then zeroes its local position and rotation, resetting scale only when asked, so
 * it sits exactly at the parent's pivot.
 */
using UnityEngine;

namespace Stuff
{
	public class TransformUtilities
	{
		public TransformUtilities() {}

		public static void ResetTransform(GameObject obj, bool position, bool rotation = false, bool scale = false)
		{
			if(position) obj.transform.localPosition = Vector3.zero;
			if(rotation) obj.transform.localRotation = Quaternion.identity;
			if(scale) obj.transform.localScale = Vector3.one;
		}
		
		public static void SetParentAndResetTransform(GameObject obj, GameObject parent, bool scale = false)
		{
			obj.transform.parent = parent.transform;
			ResetTransform(obj, true, true, scale);
		}
	}
}
