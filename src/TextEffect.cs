/*
 * Floating labels announce a multiplier, combo or remix: TextEffectMan.addEffect turns a board
 * cell index into a jittered screen target and queues a TextEffect, update advances each effect
 * and drops finished ones, and draw paints them in list order. Each TextEffect slides in from the
 * right while slowing, waits, then speeds off to the left and sets isOver. NumberDrawer splits an
 * integer into fixed-count decimal digits and draws each from a strip of digit glyphs, the same
 * strip the effects use for their single digit.
 */
using System;
using System.Collections.Generic;

namespace BallGame
{
	class TextEffectMan {
		List<TextEffect>	te;

		public TextEffectMan() {
			te = new List<TextEffect>();
		}

		public void addEffect ( int targetCell, TextEffectType type, int value ) {
			Random r = new Random();
			
			// The cell index is read as an 8-column grid of 60-pixel cells plus -10..9 jitter;
			// cell 13 gives column 5, so x is 300 plus jitter.
			int targetX = (targetCell % 8 * 60 + r.Next()%20-10);
			if ( type == TextEffectType.TE_MULTI ) {
				// These clamps are compared before the divisor, with full-size bounds. They keep
				// each label's wide image on screen; multiplier and combo/remix have different
				// right limits.
				if ( targetX < 40 )
					targetX = 40;
				if ( targetX > 300 )
					targetX = 300;
			} else if ( type == TextEffectType.TE_COMBO ) {
				if ( targetX < 40 )
					targetX = 40;
				if ( targetX > 260 )
					targetX = 260;
			} else if ( type == TextEffectType.TE_REMIX ) {
				if ( targetX < 40 )
					targetX = 40;
				if ( targetX > 260 )
					targetX = 260;
			}
			
			// Row is cell / 8; cell 13 is row 1, so y is 60 + 80 = 140 plus -30..29.
			float targetY = (targetCell / 8 * 60 + 80 + r.Next()%60-30);
			
			// Effects enter from x 500, stop at targetX and finish once past -250, all divided by
			// the divisor here.
			te.Add ( new TextEffect ( 500/Globals.divisor, targetX/Globals.divisor, -250/Globals.divisor, targetY/Globals.divisor, type, value ) );
		}
		
		public void update ( float dt ) {
			// RemoveAt shifts the next item into slot i, so i steps back to update it this frame.
			for ( int i = 0; i < te.Count; ++i ) {
				te[i].update(dt);
				if (te[i].isOver) {
					te.RemoveAt(i--);
				}
			}
		}
		
		public void draw ( System.Drawing.Graphics g ) {
			for ( int i = 0; i < te.Count; ++i )
				te[i].draw(g);
		}
	}
	
	class TextEffect {
		float 				curX, curY;
		float 				target1X, target2X;
		TextEffectType		type;
		int   				value;
		/// <summary>
		/// Horizontal step is speed * 0.01 per dt unit; speed falls to a floor of 0.5 while
		/// entering and rises while leaving.
		/// </summary>
		float 				speed = 60f / Globals.divisor;
		/// <summary>
		/// Drains at 0.01 per dt unit, so the pause lasts 1000 dt units.
		/// </summary>
		float				wait = 10;
		public 				bool isOver = false;
		int					phase = 0;
		
		public TextEffect ( float startX, float target1X, float target2X, float y, TextEffectType type, int value ) {
			Random r = new Random();
			this.curX = startX;
			// Adds -20..19 full-size pixels of vertical jitter, divided by the divisor with
			// integer division.
			this.curY = y + (r.Next()%40-20) / Globals.divisor;
			this.target1X = target1X;
			this.target2X = target2X;
			this.type = type;
			this.value = value;
			// Capped at 9 because draw uses value as the glyph column in the digit strip.
			if ( this.value > 9 )
				this.value = 9;
		}
		
		public void update ( float dt ) {
			// move in
			if ( phase == 0 ) {
				curX -= dt * speed * 0.01f;
				speed -= dt * 0.001f;
				if ( speed < 0.5f ) 
					speed = 0.5f;
				// Snapping to target1X fixes the resting spot before the wait phase.
				if ( curX < target1X ) {
					curX = target1X;
					phase ++;
				}
			}
			
			else if ( phase == 1 ) {
				wait -= dt * 0.01f;
				if ( wait < 0 ) {
					phase++;
				}
			}

			// move out
			else if ( phase == 2 ) {
				curX -= dt * speed * 0.01f;
				speed += dt * 0.002f;
				if ( curX < target2X ) {
					isOver = true;
				}
			}
		}

		public void draw ( System.Drawing.Graphics g ) {
			// Remix has no number; other types draw their digit 40 scaled pixels left of the
			// label.
			if ( type != TextEffectType.TE_REMIX )
				g.DrawImage ( Textures.texBigCyphers, new System.Drawing.Rectangle ( (int)curX-40/Globals.divisor, (int)curY, 30/Globals.divisor, 40/Globals.divisor ),
					value * 30/Globals.divisor, 0, 30/Globals.divisor,40/Globals.divisor, System.Drawing.GraphicsUnit.Pixel, Textures.Attr );

			if ( type == TextEffectType.TE_MULTI )
				g.DrawImage ( Textures.texMulti, new System.Drawing.Rectangle ( (int)curX, (int)curY, 180/Globals.divisor, 40/Globals.divisor ),
					0,0, 180/Globals.divisor,40/Globals.divisor, System.Drawing.GraphicsUnit.Pixel, Textures.Attr );
					
			else if ( type == TextEffectType.TE_COMBO )
				g.DrawImage ( Textures.texCombo, new System.Drawing.Rectangle ( (int)curX, (int)curY, 220/Globals.divisor, 40/Globals.divisor ),
					0,0, 220/Globals.divisor,40/Globals.divisor, System.Drawing.GraphicsUnit.Pixel, Textures.Attr );

			else if ( type == TextEffectType.TE_REMIX )
				g.DrawImage ( Textures.texRemix, new System.Drawing.Rectangle ( (int)curX, (int)curY, 166/Globals.divisor, 40/Globals.divisor ),
					0,0, 166/Globals.divisor,40/Globals.divisor, System.Drawing.GraphicsUnit.Pixel, Textures.Attr );
			
		}
	}
	
	class NumberDrawer {
		public NumberDrawer() {
		}
		
		/// <summary>
		/// Peels digits from the highest place down, subtracting each so the next division sees
		/// only the rest: 1234567 gives 1,2,3,4,5,6,7, and 42 draws as 0000042.
		/// </summary>
		public void drawNumber7 ( int number, int x, int y, System.Drawing.Graphics g, int width, int height ) {
			int c1 = number / 1000000;
				number -= c1*1000000;
			int c2 = number / 100000;
				number -= c2*100000;
			int c3 = number / 10000;
				number -= c3*10000;
			int c4 = number / 1000;
				number -= c4*1000;
			int c5 = number / 100;
				number -= c5*100;
			int c6 = number / 10;
				number -= c6*10;
			int c7 = number % 10;
		
			drawCypher ( c1, x, y, g, width, height );
			// Each digit advances 85% of width, so glyphs overlap; width 30 steps (int)25.5 = 25.
			x += (int)(width*0.85f);

			drawCypher ( c2, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c3, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c4, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c5, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c6, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c7, x, y, g, width, height );
		}
		
		public void drawNumber5 ( int number, int x, int y, System.Drawing.Graphics g, int width, int height ) {
			int c1 = number / 10000;
				number -= c1*10000;
			int c2 = number / 1000;
				number -= c2*1000;
			int c3 = number / 100;
				number -= c3*100;
			int c4 = number / 10;
				number -= c4*10;
			int c5 = number % 10;
		
			drawCypher ( c1, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c2, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c3, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c4, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c5, x, y, g, width, height );
		}

		public void drawNumber4 ( int number, int x, int y, System.Drawing.Graphics g, int width, int height ) {
			int c1 = number / 1000;
				number -= c1*1000;
			int c2 = number / 100;
				number -= c2*100;
			int c3 = number / 10;
				number -= c3*10;
			int c4 = number % 10;
		
			drawCypher ( c1, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c2, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c3, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c4, x, y, g, width, height );
		}

		public void drawNumber2 ( int number, int x, int y, System.Drawing.Graphics g, int width, int height ) {
			int c1 = number / 10;
				number -= c1*10;
			int c2 = number % 10;
		
			drawCypher ( c1, x, y, g, width, height );
			x += (int)(width*0.85f);

			drawCypher ( c2, x, y, g, width, height );
		}

		/// <summary>
		/// Picks column cypher of 30-pixel cells (scaled) from the strip and stretches it to width
		/// by height.
		/// </summary>
		public void drawCypher(int cypher, int x, int y, System.Drawing.Graphics g, int width, int height){
			g.DrawImage ( Textures.texBigCyphers, new System.Drawing.Rectangle (x, y, width, height ),
					    cypher * 30/Globals.divisor, 0, 30 / Globals.divisor, 40 / Globals.divisor, System.Drawing.GraphicsUnit.Pixel, Textures.Attr );
		}
	}
}
