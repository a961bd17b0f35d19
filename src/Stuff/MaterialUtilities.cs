/*
 * Sets or scales the _MainColor of an object's renderer material. Darker multiplies every channel,
 * alpha included, so a value of 0.5 halves each one.
 */
using UnityEngine;

namespace Stuff
{
	public class MaterialUtilities
	{
		public MaterialUtilities()
		{
		}

		public static void Darker(GameObject obj, float value)
		{
			Color mainColor = obj.renderer.material.GetColor("_MainColor");
			mainColor *= value;
			obj.renderer.material.SetColor("_MainColor", mainColor);
		}

		public static void MainColor(GameObject obj, Color color)
		{
			obj.renderer.material.SetColor("_MainColor", color);
		}
	}
}
