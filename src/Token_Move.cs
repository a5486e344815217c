using UnityEngine;

[System.Serializable]
public class Token_Move : MonoBehaviour {
	
	public int baseField;
	public int sField;
	/// <summary>
	/// Fields come from the start field: 0 to 39 on the ring, 40 to 43 the seat's final fields.
	/// </summary>
	public int road = 0;
	public int pMode = (int)PieceMode.@base;
	
	Game_Control gameScript;
	int seat;
	
	public void Awake(){
		seat = int.Parse(tag.Substring(1));
		sField = 14 * (seat - 1) + 1;
	}
	
	public void Start(){
		gameScript = GameObject.Find("game").GetComponent<Game_Control>();
	}
	
	/// <summary>
	/// The board field after r fields. Each quarter of 14 fields holds ten ring fields, then the four
	/// final fields of the seat that starts in the next quarter.
	/// </summary>
	public int FieldAt( int r ){
		if( r >= 40 )
			return 14 * ((seat + 2) % 4) + 11 + r - 40;
		int ring = (10 * (seat - 1) + r) % 40;
		return 14 * (ring / 10) + ring % 10 + 1;
	}
	
	int Target( int drop ){
		if( pMode == (int)PieceMode.@base )
			return sField;
		return FieldAt( road + drop );
	}
	
	public bool CanIMove( int drop, int p ){
		if( pMode == (int)PieceMode.pack || (pMode == (int)PieceMode.@base ? drop != 6 : road + drop > 43) )
			return false;
		return Game_Control.f[ Target( drop ) ] != p;
	}
	
	public bool CanCPUMove(){
		return CanIMove( Game_Control.diceNo, Game_Control.turn );
	}
	
	public bool CanCPUEat(){
		int f = Game_Control.f[ Target( Game_Control.diceNo ) ];
		return f != 0 && f != Game_Control.turn;
	}
	
	public bool IsCPUHouse(){
		return pMode == (int)PieceMode.ingame && road + Game_Control.diceNo >= 40;
	}
	
	public void OnMouseUp(){
		if( gameScript.players[ Game_Control.turn ] == (int)Player.human )
			Click( Game_Control.turn );
	}
	
	public void Click( int p ){
		if( Game_Control.gameMode != (int)Mode.select || Game_Control.turn != p || seat != p || !CanIMove( Game_Control.diceNo, p ) )
			return;
		
		int to = Target( Game_Control.diceNo );
		if( pMode == (int)PieceMode.@base )
			road = 0;
		else{
			Game_Control.f[ FieldAt( road ) ] = 0;
			road += Game_Control.diceNo;
		}
		
		// An opponent's token on the landing field goes back to its base.
		if( Game_Control.f[ to ] != 0 ){
			foreach( GameObject o in GameObject.FindGameObjectsWithTag( "P" + Game_Control.f[ to ] ) ){
				Token_Move other = o.GetComponent<Token_Move>();
				if( other.pMode == (int)PieceMode.ingame && other.FieldAt( other.road ) == to ){
					string[] bases = other.seat == 1 ? gameScript.p1base : gameScript.p3base;
					o.transform.position = GameObject.Find( bases[ other.baseField ] ).transform.position;
					other.pMode = (int)PieceMode.@base;
					other.road = 0;
				}
			}
		}
		
		Game_Control.f[ to ] = p;
		transform.position = GameObject.Find( to.ToString() ).transform.position;
		pMode = road >= 40 ? (int)PieceMode.pack : (int)PieceMode.ingame;
		
		gameScript.MoveSound();
		gameScript.ChangeMode();
	}
}
