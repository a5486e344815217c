// Plays Unity's part for the scripts in src/: builds the game scene (level 2) in code on the
// stand-in engine, runs its frames and hands on clicks typed as commands.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the computer-opponent flag that Example.Main and the tests set before building.
/// </summary>
public static class Example {
	
	/// <summary>
	/// Every object made here joins the scene at height 0, and x and z give its place on the board
	/// plane.
	/// </summary>
	static GameObject Make( string name, double x = 0, double z = 0 ){
		GameObject g = new GameObject( name );
		g.transform.position = new Vector3( (float)x, 0, (float)z );
		return g;
	}
	
	static GameObject[] Plain( params string[] names ){
		// These objects only need to exist so they can be found or toggled, so all of them sit at
		// the origin.
		return names.Select( n => Make( n ) ).ToArray();
	}
	
	// A point at ring step a (40 steps round) and radius r.
	static GameObject OnCircle( string name, double a, double r ){
		// The angle a·π/20 makes step 40 one full turn; for example, a 10 with r 10 gives x 10 and
		// z about 0, and a 20 gives z -10.
		return Make( name, r * Math.Sin( a * Math.PI / 20 ), r * Math.Cos( a * Math.PI / 20 ) );
	}
	
	static GameObject Prefab( string name, string tag ){
		// The prefab is kept out of the scene. Its tag must be P followed by the seat number,
		// because Token_Move.Awake reads the seat from it. Its collider is not a trigger, so
		// clones set off the board's trigger boxes.
		GameObject g = new GameObject( name, false ) { tag = tag };
		g.AddComponent<Token_Move>();
		g.AddComponent<Collider>();
		return g;
	}
	
	/// <summary>
	/// Builds level 2 as the scene would hold it: ring fields on a circle, final fields inside it
	/// towards the centre, bases outside.
	/// </summary>
	public static Game_Control Build(){
		// Clears the scene, pending Invokes, destroys and trigger contacts, so a rebuild starts
		// empty.
		Engine.Reset();
		GameObject game = Make( "game" );
		Game_Control gc = game.AddComponent<Game_Control>();
		game.AddComponent<AudioSource>();
		Moving_Dice dice = Make( "dice" ).AddComponent<Moving_Dice>();
		Cpu_Control cpu = Make( "CPU" ).AddComponent<Cpu_Control>();
		Make( "MainCanvas" ).AddComponent<Pause>();
		Make( "setup" ).AddComponent<setup>();
		
		for( int n = 1; n <= 56; n++ ){
			// Each quarter q of 14 fields holds ten ring fields (k 0 to 9) at radius 10. It then
			// holds four final fields on the quarter's last step, moving inward from radius 5 to
			// 2. For example, field 11 is q 0, k 10, step 9, radius 5, and field 15 opens the next
			// quarter at step 10.
			int q = (n - 1) / 14, k = (n - 1) % 14;
			GameObject square = k < 10 ? OnCircle( n.ToString(), 10 * q + k, 10 ) : OnCircle( n.ToString(), 10 * q + 9, 15 - k );
			// A size-1 trigger on each field lets the engine report a token arriving there. The
			// field is named by its number, which Token_Move looks up.
			square.AddComponent<field>();
			square.AddComponent<Collider>().isTrigger = true;
		}
		// Index 0 stays empty so base numbers 1 to 4 index directly.
		gc.p1base = new string[5];
		gc.p3base = new string[5];
		for( int i = 1; i <= 4; i++ ){
			// Seat 1's bases flank step 0, where its start field 1 lies, and seat 3's bases flank
			// step 20, field 29. Both sets sit outside the ring at radius 13.
			gc.p1base[i] = OnCircle( "p1base" + i, i - 2.5, 13 ).name;
			gc.p3base[i] = OnCircle( "p3base" + i, 20 + i - 2.5, 13 ).name;
		}
		GameObject home = Make( "home" );
		Triggera triggera = home.AddComponent<Triggera>();
		Collider box = home.AddComponent<Collider>();
		box.isTrigger = true;
		// The box reaches 5.5 from the centre. That covers every final field (radius 5 or less)
		// but no ring field at radius 10.
		box.size = new Vector3( 11, 2, 11 );
		triggera.Moving_DiceComponent = dice;
		triggera.Win1 = Make( "Win1" );
		triggera.Win2 = Make( "Win2" );
		triggera.ob = Make( "banner" );
		
		Make( "pivot" ).AddComponent<Camera_center>().angles = new int[] { 0, 0, 90, 180, 270 };
		GameObject camera = Make( "camera", 0, -25 );
		camera.transform.position += new Vector3( 0, 15, 0 );
		Cam_Rotate cam = camera.AddComponent<Cam_Rotate>();
		// Entries 1 and 3 sit behind the start fields of seats 1 and 3, at steps 0 and 20 and
		// radius 16; entries 0 and 2 stay null.
		cam.transArray = new Transform[] { null, OnCircle( "view1", 0, 16 ).transform, null, OnCircle( "view3", 20, 16 ).transform };
		cam.dist = 6;
		GameObject background = Make( "background" );
		background.AddComponent<Renderer>();
		background.AddComponent<ScrollUV>();
		
		gc.p1o = Prefab( "p1o", "P1" );
		gc.p3o = Prefab( "p3o", "P3" );
		gc.particles = new GameObject( "particles", false );
		gc.particles.AddComponent<Particles>();
		gc.pause = Make( "pauseButton" );
		gc.allParticle = Make( "allParticle" );
		gc.Win_Dialog1 = Make( "Win_Dialog" );
		gc.lose_Dialog1 = Make( "lose_Dialog" );
		gc.OtherObject = new GameObject[0];
		gc.blinkimage = Plain( "blink0", "blink1", "blink2", "blink3", "blink4" );
		gc.pieceSound = new AudioClip { name = "piece" };
		gc.diceSound = new AudioClip { name = "dice" };
		gc.winSound = new AudioClip { name = "win" };
		gc.ludoSkin = new GUISkin();
		
		GameObject[] s = Plain( "RPlayer", "GPlayer", "RPlayer1", "GPlayer1", "Red", "BlinkREd", "Green", "BlinkGreen" );
		dice.RPlayer = s[0]; dice.GPlayer = s[1]; dice.RPlayer1 = s[2]; dice.GPlayer1 = s[3];
		dice.Red = s[4]; dice.BlinkREd = s[5]; dice.Green = s[6]; dice.BlinkGreen = s[7];
		
		// The computer waits out Triggera's 3 s dice reset: throwDelay plus the 1 s spin.
		cpu.throwDelay = 2.5f;
		cpu.selectDelay = 1;
		// These four numbers weight the computer's choice between tokens. The ComputerSeat test
		// relies on a take (canEat) outscoring a plain move further along the ring.
		cpu.newPiece = 150;
		cpu.canEat = 200;
		cpu.inHouse = 50;
		cpu.roadValue = 1;
		cpu.Moving_DiceComponent = dice;
		return gc;
	}
	
	static string Tokens( GameObject[] pieces ){
		// A token in its final fields prints as 53 to 56 for seat 1, or 25 to 28 for seat 3.
		return string.Join( " ", pieces.Select( p => p.GetComponent<Token_Move>() ).Select( t => t.pMode == (int)PieceMode.@base ? "base" : t.FieldAt( t.road ).ToString() ) );
	}
	
	// Runs frames until a person must act, a seat has won, or two minutes of game time have passed.
	static bool Settle(){
		// 6000 frames of 0.02 s make the two minutes.
		for( int i = 0; i < 6000; i++ ){
			int level = Engine.Frame();
			// Engine.Frame has already emptied the scene when a level loads, so level 2 is rebuilt
			// here, while level 1 ends the run.
			if( level == 1 ){
				Console.WriteLine( "level 1, the main menu, is not part of this code" );
				return false;
			}
			if( level == 2 )
				Build();
			Game_Control gc = GameObject.Find( "game" ).GetComponent<Game_Control>();
			// && binds tighter than ||. The loop stops on a winner, or when the seat to play is
			// human, the die is not spinning and no Invoke is pending.
			if( Game_Control.winner != 0 || gc.players[ Game_Control.turn ] == (int)Player.human && !GameObject.Find( "dice" ).GetComponent<Moving_Dice>().count && !Engine.busy )
				break;
		}
		Game_Control g = GameObject.Find( "game" ).GetComponent<Game_Control>();
		Console.WriteLine( "turn " + Game_Control.turn + " die " + Game_Control.diceNo + " mode " + Game_Control.gameMode + " throws " + Game_Control.throwNo
			+ " | P1 " + Tokens( g.p1pieces ) + " | P3 " + Tokens( g.p3pieces ) + " | winner " + Game_Control.winner );
		return true;
	}
	
	static void Main( string[] args ){
		// The flag must be set before Build.
		Main_Menu.iscomputer = args.Length > 0 && args[0] == "computer";
		Build();
		// The first pass has an empty line, so the game settles before any input; end of input or
		// quit stops the loop.
		for( string line = ""; line != null && line != "quit"; line = Console.ReadLine() ){
			Game_Control gc = GameObject.Find( "game" ).GetComponent<Game_Control>();
			// dice clicks the die, and restart and menu press those buttons. 1 to 4 click that
			// token of seat 1 on seat 1's turn, else of seat 3, and OnMouseUp ignores the click
			// when the seat is not human.
			if( line == "dice" )
				GameObject.Find( "dice" ).GetComponent<Moving_Dice>().OnMouseUp();
			else if( line == "restart" )
				gc.RestartButton();
			else if( line == "menu" )
				gc.MainMenu();
			else if( line.Length == 1 && line[0] >= '1' && line[0] <= '4' )
				(Game_Control.turn == 1 ? gc.p1pieces : gc.p3pieces)[ line[0] - '1' ].GetComponent<Token_Move>().OnMouseUp();
			// Settle returns false only when the main menu loads, which ends Main.
			if( !Settle() )
				return;
		}
	}
}
