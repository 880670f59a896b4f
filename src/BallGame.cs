/*
 * Runs the game inside a maximized form using a repaint loop. Each paint measures the time since
 * the previous frame, advances the Game by that amount and draws it into an offscreen bitmap. The
 * bitmap is then copied to the screen. Mouse down, move and up are passed to the game as finger
 * events at the same coordinates.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace BallGame
{
	public class BallGame : System.Windows.Forms.Form
	{
		private Game game;

		private Bitmap canvas;
		private Graphics g;
		/// <summary>
		/// Tick count of the previous frame. It starts at construction, so the first frame sees
		/// only the time the form took to appear.
		/// </summary>
		private int lastTickCount = Environment.TickCount;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;

		public BallGame()
		{
			InitializeComponent();
			
			game = new Game();

			canvas = new Bitmap(Globals.resX, Globals.resY);
			g = Graphics.FromImage(canvas);

			if (Globals.isWide)
				g.DrawImage(Textures.texBar, 0, 640/Globals.divisor);

			Invalidate();
		}

		/// <summary>
		/// Left empty so the screen is not cleared before each frame, which would flicker under the
		/// canvas copied in OnPaint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) {}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			int currentTickCount = Environment.TickCount;
			float timePassed = currentTickCount - lastTickCount;
			// Capped so a long stall, such as 450 ms, advances the game no further than a 100 ms
			// frame would.
			if (timePassed > 100) timePassed = 100;

			lastTickCount = currentTickCount;

			// Game time runs 1.3 times faster than wall time: a 20 ms frame advances the game by
			// 26.
			game.update(timePassed*1.3f);
			game.draw(g);

			e.Graphics.DrawImage(canvas, 0, 0);

			// to exit from the app.
			if (game.wantsToQuit)
				Close();

			// Requesting another paint here keeps the loop running one frame after another. It
			// pauses while a form opened from the game (the highscores) is on top: under Mono a
			// form that repaints without end keeps any other form from painting.
			if (Application.OpenForms[Application.OpenForms.Count - 1] == this)
				Invalidate();
		}

		private void BallGame_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			game.fingerDown(new Point(e.X, e.Y));
		}

		private void BallGame_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			game.fingerUp(new Point(e.X, e.Y));
		}

		private void BallGame_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			game.fingerMove(new Point(e.X, e.Y));
		}

		public void reset()
		{
			game.reset();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			// 
			// BallGame
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Desktop;
			this.ClientSize = new System.Drawing.Size(480, 800);
			this.Location = new System.Drawing.Point(0, 0);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Name = "Tripplix";
			this.Text = "Tripplix";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BallGame_MouseUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BallGame_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BallGame_MouseMove);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
