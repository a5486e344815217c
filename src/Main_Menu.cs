using UnityEngine;

[System.Serializable]
public class Main_Menu : MonoBehaviour {
	
	/// <summary>
	/// When true, seat 3 is played by the computer.
	/// </summary>
	public static bool iscomputer = false;
}
