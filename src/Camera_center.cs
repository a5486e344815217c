/*
 * With no target, eases the local yaw toward angles[turn] at a fixed pitch of 350 degrees; with a
 * target, looks straight at it.
 */
using UnityEngine;

 [System.Serializable]
public class Camera_center : MonoBehaviour
{
	public int[] angles;
	public Transform target;
	


	public void Update()
	{
		if(target == null)
		{
			float currentlocalAngles = transform.localEulerAngles.y;
			
			transform.localEulerAngles = Vector3.Lerp(new Vector3(350,currentlocalAngles,0),new Vector3(350,angles[Game_Control.turn],0) ,Time.deltaTime *2.0f);	
			
		}
		else
			transform.LookAt(target.position);
		
	}




}
