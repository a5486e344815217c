using UnityEngine;

[System.Serializable]
public class setup : MonoBehaviour {
	
	/// <summary>
	/// Who holds seat 1, seat 3 in a two-person match, and seat 3 in a match against the computer.
	/// </summary>
	public static int p1set = (int)Player.human;
	public static int p2set = (int)Player.human;
	public static int p3set = (int)Player.cpu;
	
	public int gTurn = 1;
}
