using UnityEngine;

[System.Serializable]
public class Pause : MonoBehaviour {
	
	/// <summary>
	/// The camera view, 1 to 3.
	/// </summary>
	public static int camNumber = 1;
}
