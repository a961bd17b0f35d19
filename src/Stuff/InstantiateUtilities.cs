/*
 * CopyObjectAsMeshRenderer creates a sibling GameObject with a "copy" suffix on its name. It has
 * the same local transform as the source and renders its mesh and material, but other components
 * and children are not copied.
 */
using UnityEngine;

namespace Stuff
{
	public class InstantiateUtilities
	{
		public InstantiateUtilities()
		{
		}

		public static GameObject CopyObjectAsMeshRenderer(GameObject obj)
		{
			GameObject copy = new GameObject(obj.name + "copy");
			// The parent is set before the local values, so those values are read in the same
			// parent space as the source's.
			copy.transform.parent = obj.transform.parent;
			copy.transform.localPosition = obj.transform.localPosition;
			copy.transform.localRotation = obj.transform.localRotation;
			copy.transform.localScale = obj.transform.localScale;
			copy.AddComponent<MeshFilter>();
			copy.GetComponent<MeshFilter>().mesh = obj.GetComponent<MeshFilter>().mesh;
			copy.AddComponent<MeshRenderer>();
			copy.GetComponent<MeshRenderer>().renderer.material = obj.GetComponent<MeshRenderer>().renderer.material;

			return copy;
		}
	}
}
