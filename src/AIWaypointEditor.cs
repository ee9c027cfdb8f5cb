/*
 * Holds settings for waypoint creation: material, batch mode flag, folder and name prefix.
 */
using UnityEngine;

public class AIWaypointEditor : MonoBehaviour {
	public Material waypointMaterial;
	public bool batchCreating;
	public string folderName = "Waypoints";
	public string preName = "Waypoint";
}
