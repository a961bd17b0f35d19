using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a new engine: no objects, empty PlayerPrefs, and the game's and plug-ins' statics
/// as they were before the first test (delegates cleared, collections that started empty emptied).
/// </summary>
public static class Fresh
{
	static List<(FieldInfo field, object value, bool wasEmpty)> snapshot;

	public static void Reset()
	{
		// The scene's remote config points at this machine (a closed port) unless a test gives its own.
		Environment.SetEnvironmentVariable("CONFIG_URL", "http://127.0.0.1:9/getdata");
		if (snapshot == null)
		{
			snapshot = new List<(FieldInfo, object, bool)>();
			foreach (var type in typeof(Car).Assembly.GetTypes().Concat(typeof(IAP).Assembly.GetTypes())
				.Where(t => t.Namespace != "UnityEngine" && !t.ContainsGenericParameters))
				foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsLiteral || f.IsInitOnly) continue;
					var v = f.GetValue(null);
					snapshot.Add((f, v, v is ICollection c && c.Count == 0));
				}
		}
		Engine.Reset();
		foreach (var (f, v, wasEmpty) in snapshot)
		{
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) { f.SetValue(null, null); continue; }
			if (wasEmpty && f.GetValue(null) is IList list) list.Clear();
			if (wasEmpty && f.GetValue(null) is IDictionary dict) dict.Clear();
			f.SetValue(null, v);
		}
	}
}
