using UnityEngine;
using RAIN.Core;

public class SetMounts : MonoBehaviour {
	
	// Set the mount points in code so I don't have to do it in the Unity editor each time
	void Start () {
		AIRig manager = GetComponentInChildren<AIRig>();
		manager.AI.Body = gameObject;
		
		// Every sensor is mounted on this object's transform.
		for (int i = 0; i < manager.AI.Senses.Sensors.Count; i++){
			manager.AI.Senses.Sensors[i].MountPoint = gameObject.transform;
		}
		// Runs after Body and mounts are assigned.
		manager.AIAwake();
		manager.AIStart();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
