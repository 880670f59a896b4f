/*
 * Draws the main menu into an off-screen bitmap and copies it to the form in one step. btnDown is
 * shared by the mouse handlers and OnPaint. A press records the button and repaints it as pressed.
 * A release on the same button runs its action: it opens a modal form, closes the menu, or flips
 * the sound or vibration setting and saves it.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BallGame
{
	public class Menu : System.Windows.Forms.Form
	{
		private Bitmap canvas;
		private Graphics g;

		/// <summary>
		/// The button held down: 0 none, 1 new game, 2 highscores, 3 tutorial, 4 quit, 5 sound,
		/// 6 vibration.
		/// </summary>
		private int btnDown;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;

		public Menu()
		{
			InitializeComponent();

			canvas = new Bitmap(Globals.resX, Globals.resY);
			g = Graphics.FromImage(canvas);

			Invalidate();
		}

		/// <summary>
		/// Left empty because OnPaint covers the whole form with the canvas.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) {}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// The whole canvas is redrawn from the background each time, so a lifted button's
			// pressed image disappears.
			g.DrawImage(Textures.texBackMenu, 0, 0);

			// Only buttons 1 to 4 have a pressed image. The toggles show their state instead.
			if (btnDown == 1)
				g.DrawImage(Textures.texBtnMenu1, 90/Globals.divisor, 170/Globals.divisor);
			if (btnDown == 2)
				g.DrawImage(Textures.texBtnMenu2, 90/Globals.divisor, 260/Globals.divisor);
			if (btnDown == 3)
				g.DrawImage(Textures.texBtnMenu3, 90/Globals.divisor, 350/Globals.divisor);
			if (btnDown == 4)
				g.DrawImage(Textures.texBtnMenu4, 90/Globals.divisor, 440/Globals.divisor);

			// The toggles are drawn while their setting is on.
			if (Globals.doSound)
				g.DrawImage(Textures.bSound, 20/Globals.divisor, 560/Globals.divisor);
			if (Globals.doVibration)
				g.DrawImage(Textures.bVib, 400/Globals.divisor, 560/Globals.divisor);

			// Screens taller than 640/divisor get a bar below the menu.
			if (Globals.isWide)
				g.DrawImage(Textures.texBar, 0, 640/Globals.divisor);

			e.Graphics.DrawImage(canvas, 0, 0);
		}

		/// <summary>
		/// The button under a point, numbered as btnDown; the four menu buttons are 300 x 70 and
		/// 90 apart, the toggles 60 x 60.
		/// </summary>
		private int buttonAt(int x, int y)
		{
			// For example, with divisor 1, y = 300 lies in 260..330, so i = 1 and the result is 2.
			// y = 250 falls in the gap between buttons and gives 0.
			for (int i = 0; i < 4; i++)
			{
				if (x > 90/Globals.divisor && x < 390/Globals.divisor &&
					y > (170 + i * 90)/Globals.divisor && y < (240 + i * 90)/Globals.divisor)
					return i + 1;
			}
			if (y > 560/Globals.divisor && y < 620/Globals.divisor)
			{
				if (x > 20/Globals.divisor && x < 80/Globals.divisor)
					return 5;
				if (x > 400/Globals.divisor && x < 460/Globals.divisor)
					return 6;
			}
			return 0;
		}

		private void Menu_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			btnDown = buttonAt(e.X, e.Y);
			if (btnDown != 0)
				SoundPlayer.play("ButtonDown.wav");

			Invalidate();
		}

		private void Menu_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A release lifts the button; its action runs only if the release is on the same one.
			int pressed = btnDown;
			// Cleared before any dialog opens, so the menu shows no pressed button behind or after
			// it.
			btnDown = 0;

			if (pressed != 0 && pressed == buttonAt(e.X, e.Y))
			{
				Vibration.vibrate();

				SoundPlayer.play("ButtonUp.wav");

				if (pressed == 1)
					using (Form form = new BallGame()) form.ShowDialog();
				else if (pressed == 2)
					using (Form form = new Highscores(true)) form.ShowDialog();
				else if (pressed == 3)
					using (Form form = new Tutorial()) form.ShowDialog();
				else if (pressed == 4)
				{
					Close();
					// Returns at once, so the closing form is not invalidated.
					return;
				}
				else
				{
					if (pressed == 5)
						Globals.doSound = !Globals.doSound;
					else
						Globals.doVibration = !Globals.doVibration;
					// The flipped setting is saved at once.
					SaveData2.save();
				}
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
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.SuspendLayout();
			// 
			// Menu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(480, 800);
			this.Location = new System.Drawing.Point(0, 0);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Name = "Menu";
			this.Text = "Menu";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Menu_MouseUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Menu_MouseDown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
