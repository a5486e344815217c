/*
 * Holds match state as statics (turn, gameMode, diceNo, throwNo, field array f, winner) and runs
 * the turn cycle for seats 1 and 3. Awake reads seat kinds and the first turn from the setup
 * object. Start spawns tokens and then destroys setup. The dice and CPU scripts call ChangeMode,
 * ChangePlayer and CheckThrowNo as throws resolve. Update keeps the turn indicators in step with
 * the camera and checks for a winner, which OnGUI then shows.
 */
using UnityEngine;

[System.Serializable]
 public class Game_Control : MonoBehaviour {
	
	/// <summary>
	/// Indexed by player number 1 to 4, each a Player value.
	/// </summary>
	public int[] players= {0,0,0,0,0};
	public GameObject p1o;
	public GameObject p3o;
	public GameObject pause;
	/// <summary>
	/// Indexed 1 to 4 by base slot; CreatePlayers sets each used entry to 1.
	/// </summary>
	public static int[] p1start = new int[5];
	public static int[] p3start = new int[5];
	public GameObject particles;
	
	public static int turn;
	private int oldturn = -1;
	/// <summary>
	/// One entry per board field, 57 after Awake; CheckForWinner expects the player number in
	/// fields 53 to 56 for player 1 and 25 to 28 for player 3.
	/// </summary>
	public static int[] f;
	public static int gameMode;
	
	/// <summary>
	/// CreatePlayers reads these names at indices 1 to 4, so each array needs at least five
	/// entries.
	/// </summary>
	public string[] p1base ;
	public string[] p3base ;
	
	public Vector3[] p3offset;
	
	public static int diceNo;
	public static int throwNo;
	public static UnityScript.Lang.Array moveList;
	public static GameObject selection;
	public static Vector3 startPos;
	public static int cmove;
	[HideInInspector]
	public float counter = 0;

	public GameObject[] p1pieces ;
	public GameObject[] p3pieces ;
	
	public Moving_Dice diceScript;
	public Cpu_Control cpuScript;
	
	public GUISkin ludoSkin;
	
	public static int winner = 0;
	public AudioClip pieceSound;
	public AudioClip diceSound;
	public AudioClip winSound;
	public Texture2D Win_Dialog;
	public Texture2D lose_Dialog;
	public Texture2D Restart;
	public Texture2D Menu;
	bool Showadd= true;
	public bool Correct;
	public GameObject[] OtherObject;
	public GameObject allParticle;
	public GameObject Win_Dialog1;
	public GameObject lose_Dialog1;
	public GameObject[] blinkimage;
	
	
	
	public Pause Can;
	
	public void Awake()
	{
		// SOUND at 0, also the default, pauses the audio listener, and 1 unpauses it; other values
		// leave it as it is.
		if(PlayerPrefs.GetInt("SOUND",0)==0)
		{
			AudioListener.pause=true;
		
		}
		if(PlayerPrefs.GetInt("SOUND",0)==1)
		{
			AudioListener.pause=false;
		
	
		}
		
		allParticle.SetActive(false);
		Win_Dialog1.SetActive(false);
		lose_Dialog1.SetActive(false);
		
		for(int i=0; i<OtherObject.GetLength(0);i++)
		{
			OtherObject[i].SetActive(true);
		}
		
		setup setupScript = null;
		// Seat 3 takes p2set against a person and p3set against the computer. Both branches reset
		// winner and reallocate f, since statics outlive a scene reload.
		if(!Main_Menu.iscomputer)
		{
			setupScript = GameObject.Find("setup").GetComponent<setup>();
			players[1] = setup.p1set;
			players[3] = setup.p2set;
			turn = setupScript.gTurn;
			winner = 0;
			f = new int[57];
		}
		else
		{
			setupScript = GameObject.Find("setup").GetComponent<setup>();
			players[1] = setup.p1set;
			players[3] = setup.p3set;
			turn = setupScript.gTurn;
			winner = 0;
			f = new int[57];
		}
	}
	
	public void Start(){
		
		Can= GameObject.Find("MainCanvas").GetComponent<Pause>();
		Showadd= true;
		
		diceScript = GameObject.Find("dice").GetComponent<Moving_Dice>();
		cpuScript = GameObject.Find("CPU").GetComponent<Cpu_Control>();
		
		// Tokens must exist before CheckThrowNo, which finds them by tag to count those in play.
		CreatePlayers();
		
		//check if 6 is thrown or no pieces are not in game
		CheckThrowNo(turn);
		
		gameMode = (int)Mode.dice;
		cpuScript.isThrow = false;
		cpuScript.isSelect = false;
		
		GameObject myChoices = GameObject.Find("setup");
		// setup is destroyed only after Awake has read it.
		UnityEngine.Object.Destroy(myChoices);
	}
	
	public void Update()
	{
		// Each camera number shows its own set of blinkimage indicators for the side to move, so
		// blinkimage needs five entries.
		if(turn ==1){
			
			if(Pause.camNumber==1)
			{
				blinkimage[0].SetActive(false);
				blinkimage[1].SetActive(false);
				blinkimage[2].SetActive(true);
				blinkimage[3].SetActive(false);
				blinkimage[4].SetActive(false);
			}
			
			else if(Pause.camNumber==2)
			{
				blinkimage[0].SetActive(true);
				blinkimage[1].SetActive(false);
				blinkimage[2].SetActive(false);
				blinkimage[3].SetActive(false);
				blinkimage[4].SetActive(false);
			}
			
			else if(Pause.camNumber==3)
			{
				blinkimage[0].SetActive(true);
				blinkimage[1].SetActive(false);
				blinkimage[2].SetActive(false);
				blinkimage[3].SetActive(false);
				blinkimage[4].SetActive(false);
			}
		}
		
		else if (turn ==3)
		
		{
			if(Pause.camNumber==1)
			{
				blinkimage[0].SetActive(false);
				blinkimage[1].SetActive(false);
				blinkimage[2].SetActive(false);
				blinkimage[3].SetActive(true);
				blinkimage[4].SetActive(false);
				oldturn = turn;
				
			}
			
			else if(Pause.camNumber==2){
				blinkimage[0].SetActive(false);
				blinkimage[1].SetActive(true);
				blinkimage[2].SetActive(false);
				blinkimage[3].SetActive(true);
				blinkimage[4].SetActive(false);
				oldturn = turn;
			}
			if(Pause.camNumber==3)
			{
				blinkimage[0].SetActive(false);
				blinkimage[1].SetActive(false);
				blinkimage[2].SetActive(false);
				blinkimage[3].SetActive(false);
				blinkimage[4].SetActive(true);
				oldturn = turn;
			}
		}
		
		
		if( winner == 0 )
			CheckForWinner();
		
		
		if( turn != oldturn ){
			if(turn == 1){
				oldturn=turn;
			}
			else if(turn == 3){
				oldturn=turn;
			}
		}
	}//eoUpdate
	
	public void CreatePlayers(){
		int i;
		Vector3 pos;
		GameObject neww;
		
		
		// Spawns four tokens for each occupied seat at its base points, with baseField 1 to 4,
		// while the pieces arrays stay 0-indexed.
		if( (players[1]==(int)Player.human || players[1]==(int)Player.cpu) ){
			p1pieces = new GameObject[4]; 
			for( i=1; i <= 4; i++ ){
				pos = GameObject.Find( p1base[ i ] ).transform.position;
				neww = (GameObject) Instantiate( p1o , pos , Quaternion.Euler( 270 , 0 , 0 ) );
				
				p1start[i] = 1;
				p1pieces[i-1] =	neww;
				
				neww.GetComponent<Token_Move>().baseField = i;

			}
		}
		
		if( (players[3]==(int)Player.human || players[3]==(int)Player.cpu) ){
			p3pieces = new GameObject[4];
			for( i=1; i <= 4; i++ ){
				
				pos = GameObject.Find( p3base[ i ] ).transform.position;
				neww = (GameObject) Instantiate( p3o , pos , Quaternion.Euler( 270 , 0 , 0 ) );
		
				p3start[i] = 1;
				p3pieces[i-1] = neww;
				neww.GetComponent<Token_Move>().baseField = i;
			}
						
		}
	
	}
	
	/// <summary>
	/// A 6 keeps the turn and grants one more throw; any other value passes the turn. Both clear
	/// the CPU flags so the computer can act again.
	/// </summary>
	public void ChangeMode(){
		
		if(diceNo == 6)
		{
			print("yes");
			gameMode = (int)Mode.dice;
			cpuScript.isThrow = false;
			cpuScript.isSelect = false;
			throwNo=1;
		}
		
		else{
		
			ChangePlayer();
			gameMode = (int)Mode.dice;
			cpuScript.isThrow = false;
			cpuScript.isSelect = false;
		}
	}
	
	public void ChangePlayer(){
		
		int i=0;
				
		// Steps through players cyclically, wrapping after 4. For example, turn 3 tries 4, then 1.
		// The turn is given only to a seat held by a person or the computer.
		for( int loop = 1; loop < 5; loop++ ){
			// Loop 4 comes back to the current seat, so with no other occupied seat the same
			// player keeps the turn.
			i = turn + loop;
			if( i > 4 )
				i = i - 4;
			if( players[i]==(int)Player.human || players[i]==(int)Player.cpu ){
				turn = i;
				CheckThrowNo(i);
				break;
			}
		}
		
		gameMode = (int)Mode.dice;
		cpuScript.isThrow = false;
		cpuScript.isSelect = false;
			
	}
	
	/// <summary>
	/// Allows three throws when none of the player's tokens is in play and one otherwise; only
	/// players 1 and 3 map to a tag.
	/// </summary>
	public void CheckThrowNo( int player ){
		int	count = 0;
		string p="";
		GameObject[] cpieces =null ;
		
		if( player == 1 )
			p = "P1";
		else if( player == 3 )
			p = "P3";
		
		cpieces = GameObject.FindGameObjectsWithTag( p );
		
		foreach(GameObject c in cpieces){
			int mode = c.GetComponent<Token_Move>().pMode ;
			if( mode == (int)PieceMode.ingame )
			count++;
		}
		
		if( count == 0)
			throwNo = 3;
		else 
		{throwNo = 1;
		}
	}
	
	public void MainMenu()
	{
		// Scene index 1 is loaded here and index 2 by RestartButton, by build order.
		Application.LoadLevel(1);
		Destroy(gameObject);
	}
	public void RestartButton()
	{
		
		Application.LoadLevel(2);
	}
	
	
	public void OnGUI()
	{
		GUI.skin= ludoSkin;
		// Runs on every GUI event while a winner is set, so these activations and preference
		// writes repeat on each call.
		if(winner != 0)
		{
			if(winner ==1)
			{
				Win_Dialog1.SetActive(true);
				print("player 1 winner...............");
				
				lose_Dialog1.SetActive(false);
				allParticle.SetActive(true);
				{
					PlayerPrefs.SetInt("CompleteAd",0);
					PlayerPrefs.Save();
				}
				
				pause.SetActive(false);
				
			}
			else if(winner ==3)
			{
				Win_Dialog1.SetActive(false);
				
				lose_Dialog1.SetActive(true);
				print("player 2 winner...............");
				PlayerPrefs.SetInt("Ad",1);
				PlayerPrefs.Save();
				allParticle.SetActive(true);
			}
		
		
		}
	}
	
	public void CheckForWinner()
	{
		int p1finished = 0;
		int p3finished = 0;
		int finalPosition =0;
		int final =0;
		
		
		
		
		
		// Player 1 wins when fields 53 to 56 all hold 1; only if not are fields 25 to 28 checked
		// for four 3s.
		finalPosition = 53;
		for( int i= 0; i < 4; i++ ){
			final = finalPosition + i;
			if( f[final] == 1 )
				p1finished++;
		}
		if( p1finished == 4 ){
			
			
			if(Showadd){
				Showadd= false;
			}
			winner = 1;
			this.GetComponent<AudioSource>().PlayOneShot(winSound);
			Instantiate(this.particles,new Vector3(1.56f,8.5f,-112.49f),Quaternion.identity);
		}
		else{
			
			finalPosition = 25;
			for( int i= 0; i < 4; i++ ){
				final = finalPosition + i;
				if( f[final] == 3 )
					p3finished++;
			}
			if( p3finished == 4 ){
				if(Showadd){
				Showadd=false;
				}
				winner = 3;
				this.GetComponent<AudioSource>().PlayOneShot(winSound);
				Instantiate(this.particles,new Vector3(1.56f,8.5f,-112.49f),Quaternion.identity);
			}
			
		}//els
		
	}//eo CheckForWinner
	
	public void MoveSound()
	{
		
		this.GetComponent<AudioSource>().PlayOneShot(pieceSound);
	}
	
	public void DiceSound()
	{
		this.GetComponent<AudioSource>().PlayOneShot(diceSound);
	}
}
