/*
 * CollectAllFields returns the values of public instance fields declared directly on the static
 * type S whose type is exactly T. Inherited fields and subtypes of T are skipped, and a null owner
 * yields an empty list.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

namespace Stuff
{
	public class ReflectionUtilities
	{
		public ReflectionUtilities(){ }

		public static List<T> CollectAllFields<T, S>(S owner)
		{
			List<T> fields = new List<T>();

			if(owner == null) return fields;

			Type componentType = typeof(T);

			FieldInfo[] ownerFields = typeof(S).GetFields(BindingFlags.Public
	          | BindingFlags.Instance | BindingFlags.DeclaredOnly);

			foreach (FieldInfo fieldInfo in ownerFields)
			{
				if(fieldInfo.FieldType == componentType)
				{
					fields.Add((T)fieldInfo.GetValue(owner));
				}
			}

			return fields; 
		}
	}
}
