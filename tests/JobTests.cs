/*
 * xUnit tests that build level 2 with Example.Build, drive it frame by frame through Engine.Frame,
 * and check fields, turns, throws, the computer seat, wins, camera, banners and effects. Begin
 * rebuilds the scene and lets it start before each scenario. Throw fixes a throw's value without
 * waiting for the spin, and Place sets tokens on the ring directly, so tests reach board positions
 * in a few steps. The static fields of the scripts carry from one Begin to the next, so tests set
 * or compare them explicitly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scripts keep static state.
public class JobTests {
	Game_Control game;
	Moving_Dice dice;
	Cpu_Control cpu;
	
	/// <summary>
	/// Sets the flag before Build reads it, then runs two frames (0.04 s at 0.02 s a frame) so the
	/// scene's scripts have started before a test acts.
	/// </summary>
	void Begin( bool computer = false ){
		Main_Menu.iscomputer = computer;
		game = Example.Build();
		dice = GameObject.Find( "dice" ).GetComponent<Moving_Dice>();
		cpu = GameObject.Find( "CPU" ).GetComponent<Cpu_Control>();
		Frames( 0.04f );
	}
	
	static void Frames( float seconds ){
		// The 0.001 margin keeps float sums from adding a frame: Frames(0.2f) runs 10 frames and
		// Frames(0.9f) runs 45.
		for( float t = 0; t < seconds - 0.001f; t += Time.deltaTime )
			Engine.Frame();
	}
	
	void Throw( int value ){
		// Setting drop and then calling SetDice settles a throw at once, skipping the spin.
		Moving_Dice.drop = value;
		dice.SetDice();
	}
	
	Token_Move P1( int i ){ return game.p1pieces[i].GetComponent<Token_Move>(); }
	Token_Move P3( int i ){ return game.p3pieces[i].GetComponent<Token_Move>(); }
	
	static void Place( Token_Move t, int seat, int road ){
		// The token's base is not cleared, so only the token and f reflect the placement.
		t.pMode = (int)PieceMode.ingame;
		t.road = road;
		Game_Control.f[ t.FieldAt( road ) ] = seat;
	}
	
	static Vector3 At( string name ){ return GameObject.Find( name ).transform.position; }
	
	[Fact]
	public void StartMatch(){
		PlayerPrefs.SetInt( "SOUND", 1 );
		// f is filled with 1s so the later assert shows that the build clears it.
		Game_Control.f = Enumerable.Repeat( 1, 57 ).ToArray();
		Begin();
		Assert.False( AudioListener.pause );
		Assert.False( game.Win_Dialog1.activeSelf || game.lose_Dialog1.activeSelf || game.allParticle.activeSelf );
		// players is indexed by seat, and only seats 1 and 3 play.
		Assert.Equal( new[] { 0, (int)Player.human, 0, (int)Player.human, 0 }, game.players );
		Assert.Equal( new int[57], Game_Control.f );
		Assert.Equal( 4, GameObject.FindGameObjectsWithTag( "P1" ).Length );
		Assert.Equal( 4, GameObject.FindGameObjectsWithTag( "P3" ).Length );
		// Token index 1 stands on p3base2 with baseField 2, so token i uses base i + 1.
		Assert.Equal( At( "p3base2" ), game.p3pieces[1].transform.position );
		Assert.Equal( 2, P3( 1 ).baseField );
		Assert.Equal( 1, Game_Control.turn );
		Assert.Equal( 3, Game_Control.throwNo );
		Assert.Equal( (int)Mode.dice, Game_Control.gameMode );
		Assert.Null( GameObject.Find( "setup" ) );
		
		PlayerPrefs.SetInt( "SOUND", 0 );
		Begin( true );
		Assert.True( AudioListener.pause );
		Assert.Equal( (int)Player.cpu, game.players[3] );
	}
	
	[Fact]
	public void ThrowDie(){
		Begin();
		dice.OnMouseUp();
		// The spin lasts 1 s, so the die still counts at 0.9 s and has stopped by 1.1 s.
		Frames( 0.9f );
		Assert.True( dice.count );
		Frames( 0.2f );
		Assert.False( dice.count );
		Assert.InRange( Game_Control.diceNo, 1, 6 );
		Assert.Equal( 2, Game_Control.throwNo );
		// With every token in base, only a 6 leaves a move, so only then does the mode become
		// select.
		Assert.Equal( Game_Control.diceNo == 6 ? (int)Mode.select : (int)Mode.dice, Game_Control.gameMode );
		
		Game_Control.gameMode = (int)Mode.dice;
		Throw( 6 );
		Assert.Equal( new Vector3( 0, 135, 0 ), dice.transform.eulerAngles );
		Assert.Equal( (int)Mode.select, Game_Control.gameMode );
		// A click in select mode must not start another spin.
		dice.OnMouseUp();
		Assert.False( dice.count );
		
		// No move and no throw left: the next seat.
		Game_Control.throwNo = 1;
		Throw( 2 );
		Assert.Equal( 3, Game_Control.turn );
		Assert.Equal( 3, Game_Control.throwNo );
	}
	
	[Fact]
	public void MoveTokenAndTurns(){
		Begin();
		Throw( 6 );
		// Field 1 is seat 1's start: FieldAt(0) gives ring 0, that is 14·0 + 0 + 1.
		P1( 0 ).Click( 1 );
		Assert.Equal( At( "1" ), P1( 0 ).transform.position );
		Assert.Equal( 1, Game_Control.f[1] );
		Assert.Equal( (int)PieceMode.ingame, P1( 0 ).pMode );
		Assert.Equal( 1, Game_Control.turn );
		Assert.Equal( 1, Game_Control.throwNo );
		Assert.Equal( (int)Mode.dice, Game_Control.gameMode );
		
		// Road 3 gives field 4. With the last throw used, the turn passes to seat 3 with three
		// throws.
		Throw( 3 );
		P1( 0 ).Click( 1 );
		Assert.Equal( 0, Game_Control.f[1] );
		Assert.Equal( 1, Game_Control.f[4] );
		Assert.Equal( At( "4" ), P1( 0 ).transform.position );
		Assert.Equal( 3, Game_Control.turn );
		Assert.Equal( 3, Game_Control.throwNo );
		
		Throw( 6 );
		// Seat 3 starts on field 29, since FieldAt(0) gives 14·2 + 0 + 1.
		P3( 0 ).Click( 3 );
		Assert.Equal( 3, Game_Control.f[29] );
		Throw( 1 );
		P3( 0 ).Click( 3 );
		Assert.Equal( 1, Game_Control.turn );
		Assert.Equal( 1, Game_Control.throwNo );
	}
	
	[Fact]
	public void TokenRules(){
		Begin();
		// Out of the base only on a 6, and not onto an own token on the start field.
		Assert.False( P1( 0 ).CanIMove( 5, 1 ) );
		Place( P1( 0 ), 1, 0 );
		// Field 1 already holds seat 1, so a second token cannot come out, while P1(0) may move 6
		// to field 7.
		Assert.False( P1( 1 ).CanIMove( 6, 1 ) );
		Assert.True( P1( 0 ).CanIMove( 6, 1 ) );
		// Never past the last final field, nor out of a final field.
		Place( P1( 2 ), 1, 38 );
		// Road 38 plus 5 is 43, the last final field; plus 6 would be 44.
		Assert.True( P1( 2 ).CanIMove( 5, 1 ) );
		Assert.False( P1( 2 ).CanIMove( 6, 1 ) );
		P1( 2 ).pMode = (int)PieceMode.pack;
		Assert.False( P1( 2 ).CanIMove( 1, 1 ) );
		
		// Clicks outside select mode, for the other seat or off turn are ignored.
		Throw( 3 );
		// The first click names a seat the token does not belong to, and the second is off turn.
		P3( 0 ).Click( 1 );
		P3( 0 ).Click( 3 );
		Game_Control.gameMode = (int)Mode.dice;
		P1( 0 ).Click( 1 );
		Assert.Equal( 0, P1( 0 ).road );
		Assert.Equal( (int)PieceMode.@base, P3( 0 ).pMode );
		
		// Seat 3 goes from 52 on to 1, and into its final fields 25 to 28.
		Game_Control.turn = 3;
		// Road 17 is ring (20 + 17) % 40 = 37, field 50. Adding 4 gives ring 1, field 2, so the
		// token passes from 52 to 1.
		Place( P3( 1 ), 3, 17 );
		Throw( 4 );
		P3( 1 ).Click( 3 );
		Assert.Equal( 3, Game_Control.f[2] );
		Assert.Equal( 0, Game_Control.f[50] );
		Game_Control.turn = 3;
		// Road 37 plus 5 is 42, which is final field 14·1 + 11 + 2 = 27 and packs the token.
		Place( P3( 2 ), 3, 37 );
		Throw( 5 );
		P3( 2 ).Click( 3 );
		Assert.Equal( 3, Game_Control.f[27] );
		Assert.Equal( (int)PieceMode.pack, P3( 2 ).pMode );
		
		// A take sends the other seat's token back to its base and clears it from f.
		Game_Control.turn = 3;
		// Seat 1 on road 22 stands on field 31. Seat 3 from field 29 with a 2 reaches ring 22, the
		// same field 31.
		Place( P1( 3 ), 1, 22 );
		Place( P3( 3 ), 3, 0 );
		Throw( 2 );
		P3( 3 ).Click( 3 );
		Assert.Equal( 3, Game_Control.f[31] );
		Assert.Equal( 0, Game_Control.f[29] );
		Assert.Equal( (int)PieceMode.@base, P1( 3 ).pMode );
		Assert.Equal( At( "p1base4" ), P1( 3 ).transform.position );
	}
	
	[Fact]
	public void ComputerSeat(){
		Begin( true );
		Game_Control.turn = 3;
		// With throwDelay at 2.5 s, there is no spin at 2.4 s and a spin by 2.6 s.
		Frames( 2.4f );
		Assert.False( dice.count );
		Frames( 0.2f );
		Assert.True( dice.count );
		// Setting drop during the spin makes the throw a 6; the 2.2 s cover the rest of the spin
		// plus selectDelay.
		Moving_Dice.drop = 6;
		Frames( 2.2f );
		Assert.Equal( 3, Game_Control.f[29] );
		Assert.Equal( 1, game.p3pieces.Count( p => p.GetComponent<Token_Move>().pMode == (int)PieceMode.ingame ) );
		
		// A take beats a plain move further on when canEat is higher.
		Begin( true );
		Game_Control.turn = 3;
		// Token 0 on field 34 could move to 37. Token 1 could go from 29 to 32, where seat 1's
		// road 23 stands, and the computer is expected to take.
		Place( P3( 0 ), 3, 5 );
		Place( P3( 1 ), 3, 0 );
		Place( P1( 0 ), 1, 23 );
		Throw( 3 );
		cpu.SelectPiece();
		Assert.Equal( 3, P3( 1 ).road );
		Assert.Equal( (int)PieceMode.@base, P1( 0 ).pMode );
	}
	
	[Fact]
	public void Win(){
		Begin();
		Vector3 view = At( "view1" );
		float distance = Vector3.Distance( At( "camera" ), view );
		// Seat 1's final fields are 53 to 56, that is 14·3 + 11 onward.
		for( int i = 53; i <= 56; i++ )
			Game_Control.f[i] = 1;
		Frames( 2 );
		Assert.Equal( 1, Game_Control.winner );
		Assert.True( game.Win_Dialog1.activeSelf && game.allParticle.activeSelf );
		Assert.False( game.lose_Dialog1.activeSelf || game.pause.activeSelf );
		Assert.Equal( 0, PlayerPrefs.GetInt( "CompleteAd", 1 ) );
		// The camera is expected to hang from view1 and to close more than 10 units on it within 2
		// s.
		Assert.Same( GameObject.Find( "view1" ).transform, GameObject.Find( "camera" ).transform.parent );
		Assert.True( Vector3.Distance( At( "camera" ), view ) < distance - 10 );
		
		Begin();
		PlayerPrefs.SetInt( "Ad", 0 );
		// Seat 3's final fields are 25 to 28, that is 14·1 + 11 onward.
		for( int i = 25; i <= 28; i++ )
			Game_Control.f[i] = 3;
		Frames( 0.02f );
		Assert.Equal( 3, Game_Control.winner );
		Assert.True( game.lose_Dialog1.activeSelf );
		Assert.False( game.Win_Dialog1.activeSelf );
		Assert.Equal( 1, PlayerPrefs.GetInt( "Ad", 0 ) );
	}
	
	[Fact]
	public void HomeBanners(){
		Begin();
		Triggera home = GameObject.Find( "home" ).GetComponent<Triggera>();
		Triggera.P1Pass = 3;
		// Road 38 plus 4 is 42, field 55, which lies inside the home box.
		Place( P1( 0 ), 1, 38 );
		Throw( 4 );
		P1( 0 ).Click( 1 );
		Frames( 0.1f );
		Assert.Equal( 4, Triggera.P1Pass );
		Assert.True( home.ob.activeSelf && home.Win1.activeSelf );
		Assert.False( home.Win2.activeSelf );
		Frames( 0.2f );
		Assert.False( P1( 0 ).gameObject.activeSelf );
		// Select mode is set so the switch back to dice mode can be seen after Triggera's 3 s
		// reset.
		Game_Control.gameMode = (int)Mode.select;
		Frames( 3 );
		Assert.False( home.ob.activeSelf );
		Assert.Equal( (int)Mode.dice, Game_Control.gameMode );
	}
	
	[Fact]
	public void TurnDisplay(){
		Begin();
		Transform pivot = GameObject.Find( "pivot" ).transform;
		pivot.eulerAngles = new Vector3( 350, 100, 0 );
		Frames( 0.02f );
		Assert.True( dice.RPlayer.activeSelf && dice.BlinkREd.activeSelf && dice.Green.activeSelf );
		Assert.False( dice.Red.activeSelf || dice.GPlayer.activeSelf );
		Assert.Equal( new[] { false, false, true, false, false }, game.blinkimage.Select( b => b.activeSelf ) );
		Assert.Equal( 96, pivot.eulerAngles.y, 3 );
		
		Game_Control.turn = 3;
		// camNumber changes for one frame only and is put back, since it is static and later tests
		// expect view 1.
		Pause.camNumber = 2;
		Frames( 0.02f );
		Pause.camNumber = 1;
		Assert.True( dice.Red.activeSelf && dice.BlinkGreen.activeSelf && dice.GPlayer.activeSelf );
		Assert.False( dice.RPlayer.activeSelf || dice.Green.activeSelf );
		Assert.Equal( new[] { false, true, false, true, false }, game.blinkimage.Select( b => b.activeSelf ) );
		Assert.True( pivot.eulerAngles.y > 96 );
	}
	
	[Fact]
	public void MenuAndRestart(){
		Begin();
		game.RestartButton();
		// Frame returns the loaded level and has already emptied the scene.
		Assert.Equal( 2, Engine.Frame() );
		Assert.Null( GameObject.Find( "game" ) );
		Begin();
		game.MainMenu();
		Assert.Equal( 1, Engine.Frame() );
	}
	
	[Fact]
	public void Effects(){
		Begin();
		// field.P1 is static, so the test compares against its value before the move.
		int entered = field.P1;
		Throw( 6 );
		P1( 0 ).Click( 1 );
		for( int i = 53; i <= 56; i++ )
			Game_Control.f[i] = 1;
		Frames( 0.02f );
		Assert.Equal( entered + 1, field.P1 );
		Assert.NotNull( GameObject.Find( "particles(Clone)" ) );
		Vector2 offset = GameObject.Find( "background" ).GetComponent<Renderer>().material.mainTextureOffset;
		// Frame advances Time.time after Update, so the expected offset uses the time one step
		// back.
		Assert.Equal( (Time.time - Time.deltaTime) * 0.5f, offset.y, 4 );
		// After a further 4.1 s the particle clone is expected to be gone from the scene.
		Frames( 4.1f );
		Assert.Null( GameObject.Find( "particles(Clone)" ) );
	}
}
