/*
 * Runs an end-of-game panel as a small state machine: update slides it up from below, then counts
 * the shown score, ball count and combo up to the totals passed to setStats, one after another.
 * draw paints the panel, any pressed button and the running digits. mouseDown highlights buttons
 * and mouseUp acts on release, setting wantsToQuit and wantsToRestart for the owner to read.
 * Buttons respond only once the slide has finished, and reset restores the start state so the same
 * instance can be reused, keeping the last stats.
 */
using System.Drawing;

namespace BallGame
{
	class GameOverDialog {
		float		 		pos = 1000f / Globals.divisor;
		float		 		speed = 1;
		/// <summary>
		/// 0 slides in, 1 counts score, 2 counts balls, 3 counts combo, and 4 or above leaves
		/// everything still.
		/// </summary>
		int 				phase = 0;
		float 				displayScore = 0, displayBalls = 0, displayCombo = 0;
		int 				realScore = 0, realBalls = 0, realCombo = 0;
		NumberDrawer		nd = null;
		bool				btn1Down, btn2Down, btn3Down;

		public bool			wantsToQuit = false;
		public bool			wantsToRestart = false;

		public GameOverDialog() {
			nd = new NumberDrawer();
		}
		
		public void reset() {
			pos = 1000f / Globals.divisor;
			speed = 1;
			phase = 0;
			displayScore = displayBalls = displayCombo = 0;
			btn1Down = btn2Down = btn3Down = false;
			wantsToQuit = false;
			wantsToRestart = false;
		}
		
		public void setStats( int score, int balls, int combo ) {
			realScore = score;
			realBalls = balls;
			realCombo = combo;
		}
		
		public void update ( float dt ) {
			// Moving dialog
			if ( phase == 0 ) {
				pos -= dt * speed ;
				if ( pos < 400f/Globals.divisor ) {
					// Below 400 the upward speed shrinks each frame, easing the panel into place.
					speed -= dt * 0.001f;
				}
				if ( pos < 100f/Globals.divisor ) {
					// Pinned at 100 so any overshoot from a large dt is removed before counting
					// starts.
					pos = 100f/Globals.divisor;
					phase = 1;
				}
			}
				
			else if ( phase == 1 ) {
				// Score counts 1.2 per dt unit, balls 1.0 and combo 0.1, so even a two-digit combo
				// takes a visible time to count up.
				displayScore += dt * 1.2f;
				if ( displayScore >= realScore ) {
					// Snapping to the total keeps the float from overshooting into a wrong final
					// digit.
					displayScore = realScore;
					phase++;
				}
			}
			
			else if ( phase == 2 ) {
				displayBalls += dt * 1.0f;
				if ( displayBalls >= realBalls ) {
					displayBalls = realBalls;
					phase++;
				}
			}

			else if ( phase == 3 ) {
				displayCombo += dt * 0.1f;
				if ( displayCombo >= realCombo ) {
					displayCombo = realCombo;
					phase++;
				}
			}
		}
		
		public void draw ( Graphics g ) {
			g.DrawImage( Textures.texDialog, new Rectangle( 20/Globals.divisor, (int)pos, 445/Globals.divisor, 445/Globals.divisor ),
				0,0,445/Globals.divisor,445/Globals.divisor, GraphicsUnit.Pixel, Textures.Attr );
				
			if ( btn1Down )
				g.DrawImage( Textures.texBtn1, new Rectangle( 40/Globals.divisor, 407/Globals.divisor, 195/Globals.divisor, 54/Globals.divisor ),
					0,0,195/Globals.divisor,54/Globals.divisor, GraphicsUnit.Pixel, Textures.Attr );
			if ( btn2Down )
				g.DrawImage( Textures.texBtn2, new Rectangle( 250/Globals.divisor, 407/Globals.divisor, 195/Globals.divisor, 54/Globals.divisor ),
					0,0,195/Globals.divisor,54/Globals.divisor, GraphicsUnit.Pixel, Textures.Attr );
			if ( btn3Down )
				g.DrawImage( Textures.texBtnGo3, new Rectangle( 40/Globals.divisor, 471/Globals.divisor, 406/Globals.divisor, 54/Globals.divisor ),
					0,0,406/Globals.divisor,54/Globals.divisor, GraphicsUnit.Pixel, Textures.Attr );
				
			// Digits track pos so they ride with the panel; score, balls and combo are drawn with
			// five, four and two digits including leading zeros.
			nd.drawNumber5 ( (int)displayScore,   300/Globals.divisor, (int)pos + 103/Globals.divisor, g, 30/Globals.divisor, 50/Globals.divisor );
			nd.drawNumber4 ( (int)displayBalls,   325/Globals.divisor, (int)pos + 163/Globals.divisor, g, 30/Globals.divisor, 50/Globals.divisor );
			nd.drawNumber2 ( (int)displayCombo,   375/Globals.divisor, (int)pos + 223/Globals.divisor, g, 30/Globals.divisor, 50/Globals.divisor );
		}

		public void mouseDown ( int x, int y ) {
			if ( phase > 0 ) {
				// new game
				if ( x > 40/Globals.divisor && y > 405/Globals.divisor && x < 233/Globals.divisor && y < 460/Globals.divisor ) {
					btn1Down = true;
					SoundPlayer.play ( "ButtonDown.wav" );
				}
				
				// highscores
				if ( x > 250/Globals.divisor && y > 405/Globals.divisor && x < 442/Globals.divisor && y < 460/Globals.divisor ) {
					btn2Down = true;
					SoundPlayer.play ( "ButtonDown.wav" );
				}
				
				// Quit
				if ( x > 40/Globals.divisor && y > 473/Globals.divisor && x < 440/Globals.divisor && y < 523/Globals.divisor ) {
					btn3Down = true;
					SoundPlayer.play ( "ButtonDown.wav" );
				}
			}
		}

		public void mouseUp ( int x, int y ) {
			// Every release clears the highlights first, even a release outside all buttons.
			btn1Down = btn2Down = btn3Down = false;
			
			if ( phase > 0 ) {
				// new game
				if ( x > 40/Globals.divisor && y > 405/Globals.divisor && x < 233/Globals.divisor && y < 460/Globals.divisor ) {
					Vibration.vibrate();
					SoundPlayer.play ( "ButtonUp.wav" );
					wantsToQuit = true;
					// New game sets both flags; quit and the highscores visit leave wantsToRestart
					// false.
					wantsToRestart = true;
				}
				
				// highscores
				if ( x > 250/Globals.divisor && y > 405/Globals.divisor && x < 442/Globals.divisor && y < 460/Globals.divisor ) {
					Vibration.vibrate();
					SoundPlayer.play ( "ButtonUp.wav" );
					Highscores d = new Highscores(false);
					d.ShowDialog();
					d.Dispose();
					wantsToQuit = true;
				}
				
				// Quit
				if ( x > 40/Globals.divisor && y > 473/Globals.divisor && x < 440/Globals.divisor && y < 523/Globals.divisor ) {
					Vibration.vibrate();
					SoundPlayer.play ( "ButtonUp.wav" );
					wantsToQuit = true;
				}
			}
		}
	}
}
