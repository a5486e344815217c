/*
 * Once a winner is set, attaches the camera to that player's transform in transArray, turns it
 * smoothly toward that transform, moves it forward while farther than dist, and spins the winner's
 * transform about its vertical axis.
 */
using UnityEngine;

[System.Serializable]
public class Cam_Rotate : MonoBehaviour
{

	public Transform target;
	public float damping = 6.0f;
	public float dist;
	
	public Transform[] transArray;
	
	public void Start()
	{
		target =null;
	}
	
	public void LateUpdate()
	{
		if(Game_Control.winner != 0)	
		{	
			target = transArray[Game_Control.winner];
			transform.parent = transArray[Game_Control.winner];
		}		
		
		if (Game_Control.winner != 0 && target != null)	{
			Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
		
			// Forward travel at 50 units per second goes on each frame until the distance is at
			// most dist.
			float dis = Vector3.Distance(transform.position, transArray[Game_Control.winner].position);
		
			if(dis >dist)
				transform.Translate(0,0,50*Time.deltaTime);
		
			transArray[Game_Control.winner].Rotate(0,20*Time.deltaTime,0);
		}
	}
	
}
