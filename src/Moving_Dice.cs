/*
 * Runs the dice. A person's click or CPUDice rolls 1 to 6 into drop and starts a spin. When the
 * spin ends, it shows the face, stores diceNo, spends a throw and moves to select mode if a move
 * exists; otherwise it grants another throw or passes the turn. Update swaps the red and green
 * indicators, treating any turn but 1 as the second side.
 */
using System;
using UnityEngine;

[Serializable]
 public class Moving_Dice : MonoBehaviour
{
	/// <summary>
	/// The last roll, 1 to 6, is static so SetDice and CheckForMove can read it after the spin.
	/// </summary>
	public static int drop;
	public float counter = 0.0f;
	public bool count = false;

	public Game_Control gameScript;
	public Cpu_Control cpuScript;

	public static int test;
	
	
	public GameObject RPlayer;
	public GameObject GPlayer;
	
	public GameObject RPlayer1;
	public GameObject GPlayer1;
	public AudioClip diceSound;
	
	public  GameObject Red;
	public  GameObject BlinkREd;
	public  GameObject Green;
	public GameObject BlinkGreen;
	
	
	
	
	public void Start(){
		gameScript = GameObject.Find("game").GetComponent<Game_Control>();
		cpuScript = GameObject.Find("CPU").GetComponent<Cpu_Control>();
	}
	
	public void Update()
	{
		if(Game_Control.turn == 1){
			RPlayer.SetActive(true);
			RPlayer1.SetActive(false);
			GPlayer.SetActive(false);
			GPlayer1.SetActive(true);
			Red.SetActive(false);
			BlinkREd.SetActive(true);
			Green.SetActive(true);
			BlinkGreen.SetActive(false);
		}
		
		else if (Game_Control.turn != 1)
		{
			RPlayer1.SetActive(true);
			GPlayer.SetActive(true);
			RPlayer.SetActive(false);
			GPlayer1.SetActive(false);
			Red.SetActive(true);
			BlinkREd.SetActive(false);
			Green.SetActive(false);
			BlinkGreen.SetActive(true);
		}
		
		if( count )
		{	
			// counter grows by 10 per second, so a spin lasts about one second before it reaches
			// 10.
			counter += 10.0f * Time.deltaTime;
			transform.Rotate(1000*Time.deltaTime, 1200*Time.deltaTime, 1100*Time.deltaTime);
			if( counter >= 10 )
			{
				counter = 0;
				count = false;
				
				gameScript.DiceSound();
				SetDice();
			}
		}	
	}
	
	public void OnMouseUp()
	{
		// A click throws only for a human player in dice mode and never during a spin.
		if(Game_Control.gameMode == (int)Mode.dice && gameScript.players[Game_Control.turn]== (int)Player.human && count == false){
			// Random.Range with ints excludes the upper bound, giving 1 to 6.
			drop = UnityEngine.Random.Range( 1, 7 );
			count = true;
		}//eo if
	}//eo function
	
	public void CPUDice()
	{
		// Ignored while a spin runs, so repeated calls do not roll again.
		if(count==false)
		{	
			drop = UnityEngine.Random.Range( 1, 7 );
			count = true;
		}
	}
	
	public void resetDiceMode()
	{
		Game_Control.gameMode = (int)Mode.dice;
	}
	
	public void SetDice()
	{

		int Value = drop;
		if( Value == 1 )
			transform.eulerAngles = new Vector3( 0, 135, 180 );
		else if( Value == 2 )
			transform.eulerAngles = new Vector3( 90, 45, 0 );
		else if( Value == 3 )
			transform.eulerAngles = new Vector3( 0, 45, -90 );
		else if( Value == 4 )
			transform.eulerAngles = new Vector3( 0, 45, 90 );
		else if( Value == 5 )
			transform.eulerAngles = new Vector3( -90, 45, 0 );
		else if( Value == 6 )
			transform.eulerAngles = new Vector3( 0, 135, 0 );
				
			
		Game_Control.diceNo = drop;
		// Example: with three throws allowed and no move possible, throwNo goes 3 to 2 to 1 to 0,
		// so the player rolls three times before ChangePlayer.
		Game_Control.throwNo--;
		
		ChangeMode();
	}
	
	public void ChangeMode(){
		bool check;
		
		check = CheckForMove();
		
		print("cm "+ check);
		if( check == true ){
			// With a legal move, select mode waits for a token choice.
			Game_Control.gameMode = (int)Mode.select;
			cpuScript.isSelect = false;
			
		}
			
		else{
			// A 6 with no move still sets throwNo to 1, so the same player throws again.
			if( Game_Control.diceNo == 6 )
				Game_Control.throwNo = 1;
			
			if( Game_Control.throwNo > 0  ){
				cpuScript.isThrow = false;
				cpuScript.isSelect = false;
			}
			else
				gameScript.ChangePlayer();	
		}	
	}
	
	/// <summary>
	/// Returns true at the first token of the current player that CanIMove accepts for drop, and
	/// false if none does.
	/// </summary>
	public bool CheckForMove()
	{
		int p=0;
		GameObject[] cpieces = null;

		int player = Game_Control.turn;
		if( player == 1 ){
			cpieces = GameObject.FindGameObjectsWithTag("P1");
			p = 1;
		}
		else if( player == 2 ){
			cpieces = GameObject.FindGameObjectsWithTag("P2");
			p = 2;
		}
		else if( player == 3 ){
			cpieces = GameObject.FindGameObjectsWithTag("P3");
			p = 3;
		}
		else if( player == 4 ){
			cpieces = GameObject.FindGameObjectsWithTag("P4");
			p = 4;
		}
		
		bool check;
		foreach(GameObject c in cpieces){
			check = c.GetComponent<Token_Move>().CanIMove( drop, p );
			print ("pm  " + check);
			
			if( check ){
				return true  ;
			}
		}	
		return false;
	}//eo CheckForMove
}
