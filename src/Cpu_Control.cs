/*
 * Plays for computer seats: after a delay it throws the dice or picks a token. isThrow and
 * isSelect block repeats until Game_Control or Moving_Dice clears them. A pick scores the current
 * player's four tokens and clicks the best one, using weights for leaving base, capturing,
 * IsCPUHouse and road travelled.
 */
using UnityEngine;

[System.Serializable]
public class Cpu_Control : MonoBehaviour {
	
	public Game_Control gameScript;
	public Moving_Dice diceScript;
	
	/// <summary>
	/// One timer serves both the throw and select delays and is reset to 0 after each action.
	/// </summary>
	public float counter = 0.0f;
	public float throwDelay = 0.0f;
	public float selectDelay = 0.0f;
	
	public bool isThrow = false;
	public bool isSelect = false;
	
	public int newPiece = 0;
	public int canEat = 0;
	public int inHouse = 0;
	public int roadValue = 0;
	
	
	public int piece =0;
	public Moving_Dice Moving_DiceComponent;
	public bool Eatt;
	public bool b ;
	public int canMove ;
	
	public void Start(){
		gameScript = GameObject.Find("game").GetComponent<Game_Control>();
		diceScript = GameObject.Find("dice").GetComponent<Moving_Dice>();
	}
	
	public void Update(){
		
		// Throws for a computer side only in dice mode with no winner, after counter passes
		// throwDelay; isThrow blocks a second throw.
		if (Game_Control.gameMode == (int)Mode.dice && Game_Control.winner == 0 && gameScript.players[Game_Control.turn]  == (int)Player.cpu  && isThrow == false  )
		{
			if( counter >= throwDelay )			{
				counter = 0;
				diceScript.CPUDice();
				isThrow = true;
			}
			else
				counter += Time.deltaTime;
		}
		
		if( Game_Control.gameMode  == (int)Mode.select && gameScript.players[Game_Control.turn]==(int)Player.cpu  && isSelect == false  ){
			if( counter >= selectDelay ){
				counter = 0;
				SelectPiece();
				isSelect = true;
			}
			else
				counter += Time.deltaTime;
		}
		
		// When b is set on turn 3, throws, puts gameMode back to dice and clicks player 3's token
		// at index piece at once.
		if(b && Game_Control.turn==3)
		{
			print("b is true");
			b=false;
			counter = 0;
			diceScript.CPUDice();
			isThrow = true;
			
			Moving_DiceComponent.resetDiceMode();
			isSelect = true;
			gameScript.p3pieces[piece].GetComponent<Token_Move>().Click(3);
		}
		
	}//eo update
	
	public void SelectPiece(){
		int[] scores= new int[4];
		int score = 0;
		int bestScore = 0;
		
		
		// Only turns 1 and 3 are handled; the first block's loops leave i at 4, so the player 3
		// block is then skipped.
		int i = Game_Control.turn;
		
		if(i==1 )
		{
			if( gameScript.players[1]==(int)Player.cpu)
			{
				print ("PP11");
				for( i= 0; i < 4; i++ )
					scores[i] = GetPieceScore(gameScript.p1pieces[i]);
					
				for( i= 0; i < 4; i++ ){
					score = scores[ i ];
					// Strict > keeps the lowest index among ties; if every score is 0, piece keeps
					// its value from an earlier call.
					if( score > bestScore ){
						bestScore = score;
						piece = i;
					}
				}
				
				
				
				{
					isSelect = true;
					gameScript.p1pieces[piece].GetComponent<Token_Move>().Click(1);
				}
			}			
		}
		
		if( i==3)
		{
			if( gameScript.players[3]==(int)Player.cpu){
				print ("PP33");
				for( i= 0; i < 4; i++ )
					scores[i] = GetPieceScore(gameScript.p3pieces[i]);
				
				for( i= 0; i < 4; i++ ){
					score = scores[ i ];
					if( score > bestScore ){
						bestScore = score;
						piece = i;
					}
				}
				
				
				
				{
					isSelect = true;
					gameScript.p3pieces[piece].GetComponent<Token_Move>().Click(3);
				}
				
			}
		}//ed If for 3
		
	}//eo SelectPiece
	
	
	
	/// <summary>
	/// Example: a base token with a 6 and a start field not held by the mover scores newPiece; a
	/// movable in-game token scores 100 plus canEat, inHouse and road * roadValue as they apply; a
	/// token that cannot move scores 0.
	/// </summary>
	public int GetPieceScore( GameObject token ){
		int score = 0;
		int pMode = 0;
		bool canM = false;
		bool canE = false;
		bool ish = false;
		
		int road = 0;
		
		int sField = 0 ;
		
		Token_Move pScript = token.GetComponent<Token_Move>();
		pMode = pScript.pMode;
		
		if( pMode == (int)PieceMode.@base && Game_Control.diceNo==6 ){
			
			sField = pScript.sField;
			
			// A start field whose f entry already equals the current turn gives 0.
			if( Game_Control.f[ sField ] != Game_Control.turn ){
				score += newPiece;
			}
			else{
				return 0;
			}
		}
		else if( pMode == (int)PieceMode.@base && Game_Control.diceNo != 6 ){
			return 0;
		}
		
		if( pMode == (int)PieceMode.ingame ){
			canM = pScript.CanCPUMove();
			if( canM )
			{
				score +=100 ;
				canE = pScript.CanCPUEat();
				if( canE )
					score += canEat;
				
				ish	= pScript.IsCPUHouse();
				if( ish )
					score += inHouse;
				
				road = pScript.road;
				score += road * roadValue;

			}
			else
				return 0;
		}
		return score;
	}
}
