/*
 * Shows a tutorial of five pages, indices 0 to 4 of Textures.texTut, with a back button on the
 * left and a forward button on the right. Pressing inside a button marks it down and plays a
 * sound, and the next paint draws its pressed image. Releasing clears both marks. If the release
 * lands inside a button, the form vibrates, plays a sound and turns the page, closing instead when
 * going back from page 0 or forward past page 4. Each paint redraws the page into an offscreen
 * bitmap before copying it to the screen.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace BallGame
{
	public class Tutorial : System.Windows.Forms.Form
	{
		private Bitmap canvas;
		private Graphics g;
		/// <summary>
		/// Page index, starting at 0. MouseUp keeps it between 0 and 4.
		/// </summary>
		private int page;

		private bool btn1Down, btn2Down;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;

		public Tutorial()
		{
			InitializeComponent();

			canvas = new Bitmap(Globals.resX, Globals.resY);
			g = Graphics.FromImage(canvas);

			Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs e) {}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			g.DrawImage(Textures.texTut[page], 0, 0);

			if (btn1Down)
				g.DrawImage(Textures.texBtnTut1, 17/Globals.divisor, 560/Globals.divisor);

			if (btn2Down)
				g.DrawImage(Textures.texBtnTut2, 337/Globals.divisor, 560/Globals.divisor);

			if (Globals.isWide)
				g.DrawImage(Textures.texBar, 0, 640/Globals.divisor);

			e.Graphics.DrawImage(canvas, 0, 0);
		}

		private void Tutorial_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// button bounds!
			if (e.X > 17/Globals.divisor && e.X < 140/Globals.divisor &&
				e.Y > 560/Globals.divisor && e.Y < 623/Globals.divisor)
			{
				btn1Down = true;

				SoundPlayer.play("ButtonDown.wav");
			}
			if (e.X > 337/Globals.divisor && e.X < 462/Globals.divisor &&
				e.Y > 560/Globals.divisor && e.Y < 623/Globals.divisor)
			{
				btn2Down = true;

				SoundPlayer.play("ButtonDown.wav");
			}
			
			Invalidate();
		}

		private void Tutorial_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Both marks clear on every release, so a press dragged off a button before release
			// turns no page.
			btn1Down = false;
			btn2Down = false;

			// button bounds!
			if (e.X > 17/Globals.divisor && e.X < 140/Globals.divisor &&
				e.Y > 560/Globals.divisor && e.Y < 623/Globals.divisor)
			{
				Vibration.vibrate();
				
				SoundPlayer.play("ButtonUp.wav");

				if (page > 0)
					page--;
				else
					Close();
			}
			if (e.X > 337/Globals.divisor && e.X < 462/Globals.divisor &&
				e.Y > 560/Globals.divisor && e.Y < 623/Globals.divisor)
			{
				Vibration.vibrate();
				
				SoundPlayer.play("ButtonUp.wav");

				if (page < 4)
					page++;
				else
					Close();
			}

			Invalidate();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The drawing surface and its bitmap are owned by this form and are released with
				// it.
				g.Dispose();
				canvas.Dispose();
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
			// Tutorial
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(480, 800);
			this.Location = new System.Drawing.Point(0, 0);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Name = "Tutorial";
			this.Text = "Tutorial";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Tutorial_MouseUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Tutorial_MouseDown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
