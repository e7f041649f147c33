// Stand-in for the RAIN AI plug-in (RAIN.Core): only the members these scripts call. No AI runs in it.
using System.Collections.Generic;
using UnityEngine;

namespace RAIN.Core
{
	public class AIRig : MonoBehaviour
	{
		public AI AI = new();
		public void AIAwake() { }
		public void AIStart() { }
	}

	public class AI
	{
		public GameObject Body;
		public Senses Senses = new();
		public WorkingMemory WorkingMemory = new();
	}

	public class Senses { public List<Sensor> Sensors = new(); }

	public class Sensor { public Transform MountPoint; }

	public class WorkingMemory
	{
		readonly Dictionary<string, object> items = new();
		public void SetItem<T>(string name, T value) => items[name] = value;
		public T GetItem<T>(string name) => items.TryGetValue(name, out var value) ? (T)value : default;
	}
}
