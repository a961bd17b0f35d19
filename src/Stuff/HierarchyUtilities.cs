/*
 * Static helpers that find components by hierarchy position: the nearest ancestor that has one,
 * the first child of the parent that has one, or every direct child that has one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Stuff {
	public class HierarchyUtilities {
		public HierarchyUtilities() {
		}

		/// <summary>
		/// Starts at the parent, not at obj itself, and walks upward. It returns null once it
		/// passes the root without finding a match.
		/// </summary>
		public static Component Get_From_Parents<T>(GameObject obj) {
			Transform parent_transform = obj.transform;
			while (true) {
				if (parent_transform.parent) {
					parent_transform = parent_transform.parent;
				} else {
					return null;
				}
				
				if (parent_transform.GetComponent(typeof(T))) {
					return parent_transform.GetComponent(typeof(T));
				}
			}
		}

		/// <summary>
		/// Scans the parent's children in order, and obj is one of them, so obj's own component can
		/// be returned. obj must have a parent.
		/// </summary>
		public static Component Get_From_Brotherhood<T>(GameObject obj) {
			Transform parent_transform = obj.transform.parent;
			int childCount = parent_transform.childCount;
			for (int i = 0; i < childCount; i++) {
				GameObject neighbour = parent_transform.GetChild(i).gameObject;
				if (neighbour.GetComponent(typeof(T))) {
					return neighbour.GetComponent(typeof(T));
				}
			}

			return null;
		}

		/// <summary>
		/// Checks direct children only, not deeper descendants. Each child adds at most one
		/// component, the first of type T it has.
		/// </summary>
		public static List<T> GetListOfComponentsInChildren<T>(MonoBehaviour obj) where T : Component
		{
			int childCount = obj.transform.childCount;
			List<T> components = new List<T>();

			for (int i = 0; i < childCount; i++)
			{
				if(obj.transform.GetChild(i).GetComponent<T>())
				{
					components.Add(obj.transform.GetChild(i).GetComponent<T>());
				}
			}

			return components;
		}

		/// <summary>
		/// Same search as the MonoBehaviour overload, but starting from a GameObject.
		/// </summary>
		public static List<T> GetListOfComponentsInChildren<T>(GameObject obj) where T : Component
		{
			int childCount = obj.transform.childCount;
			List<T> components = new List<T>();

			for (int i = 0; i < childCount; i++)
			{
				if(obj.transform.GetChild(i).GetComponent<T>())
				{
					components.Add(obj.transform.GetChild(i).GetComponent<T>());
				}
			}
			
			return components;
		}
	}
}
