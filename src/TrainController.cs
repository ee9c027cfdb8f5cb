/*
 * Drives a three-part train along the child transforms of one waypoint root, each part moving
 * toward its own waypoint index in counter. The front part turns smoothly toward its target, and
 * the two trailing parts face child points of the part ahead. Speed eases toward
 * Constants.accelInput and is kept in a static field.
 */
using UnityEngine;
using System.Collections.Generic;
public class TrainController : MonoBehaviour {
	
	public Transform[] waypoints;
	
	public Transform currentWayPoint;
	public Transform[] TrainParts;
	
	public List<Transform> waypointsArray;
	public int wayPointCounter;
	
	public int[] counter= new int[3];
	Quaternion rot;
	
	bool isDeadZoneActivated;
	public GameObject[] Fire;

public static 	float trainVelocity;
	
	// Use this for initialization
	void Start () {
		// All parts start toward the second list entry rather than the first.
		counter[0] = 1;
		counter[1] = 1;
		counter[2] = 1;
		
		wayPointCounter = 0;
		trainVelocity = 0;
		
		isDeadZoneActivated = false;
		
		FillList();
	}
	
	
	void FixedUpdate () {
		
		// Movement stops once the front part passes the last waypoint or the game is over.
		if(counter[0] == waypointsArray.Count || waypointsArray[counter[0]] == null || Constants.isGameOver)
			return;
		
		rot = Quaternion.LookRotation(waypointsArray[counter[0]].position - TrainParts[0].position);
		TrainParts[0].rotation = Quaternion.Slerp(TrainParts[0].rotation,rot, Time.deltaTime*7f);
		
		TrainParts[1].LookAt(TrainParts[0].GetChild(3));
		TrainParts[2].LookAt(TrainParts[1].GetChild(1));
		
		
			// Speed eases toward the input: from 0 toward 10 with a 0.02 step, it moves 1% of the
			// gap, reaching 0.1.
			trainVelocity = Mathf.Lerp( trainVelocity ,Constants.accelInput, Time.deltaTime * 0.5f);
		
		TrainParts[0].position = Vector3.MoveTowards(TrainParts[0].position, waypointsArray[counter[0]].position, trainVelocity * Time.deltaTime);
		
		TrainParts[1].position = Vector3.MoveTowards(TrainParts[1].position, waypointsArray[counter[1]].position, trainVelocity * Time.deltaTime);
		
		TrainParts[2].position = Vector3.MoveTowards(TrainParts[2].position, waypointsArray[counter[2]].position, trainVelocity * Time.deltaTime);
		
		
		
		
		// Each part advances to its next waypoint once it is within 0.5 units, independently of
		// the others.
		if(Vector3.Distance(TrainParts[0].position,waypointsArray[counter[0]].position)<0.5f)
			counter[0]++;
		
		if(Vector3.Distance(TrainParts[1].position,waypointsArray[counter[1]].position)<0.5f)
			counter[1]++;
		
		if(Vector3.Distance(TrainParts[2].position,waypointsArray[counter[2]].position)<0.5f)
			counter[2]++;
	}	
	
	public void FillList(){
		
		waypointsArray = new List<Transform>();
		// Index 0 is skipped because GetComponentsInChildren also returns the root's own
		// Transform; children whose names contain "original" are left out.
		for(int i=1;i < waypoints[wayPointCounter].GetComponentsInChildren<Transform>().Length;i++){
			if(!waypoints[wayPointCounter].GetComponentsInChildren<Transform>()[i].name.Contains("original")){
				waypointsArray.Add(waypoints[wayPointCounter].GetComponentsInChildren<Transform>()[i]);
			}
		}
	}
	
	// Sent by Timer to the Player when time is up.
	void GameOver(){
		Constants.isGameOver = true;
	}
	
	public void ActivateFire(){
		Fire[0].SetActive(true);
		Fire[1].SetActive(true);
	}
}
