/*
 * Lets the player type the name a score is uploaded under. The text box starts with
 * Globals.playerName. Pressing and releasing the single button checks the typed name. A valid name
 * is stored in Globals.playerName, saved, and the form closes. An invalid one shows a message in
 * German or English and leaves the form open.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BallGame
{
	/// <summary>
	/// Asks for the name an uploaded score goes under, before Highscores stores it.
	/// </summary>
	public class NameEntry : System.Windows.Forms.Form
	{
		private Bitmap canvas;
		private Graphics g;
		private TextBox nameBox;

		private bool btnDown;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;

		public NameEntry()
		{
			InitializeComponent();

			canvas = new Bitmap(Globals.resX, Globals.resY);
			g = Graphics.FromImage(canvas);

			nameBox = new TextBox();
			nameBox.Location = new Point(60/Globals.divisor, 262/Globals.divisor);
			nameBox.Width = 360/Globals.divisor;
			nameBox.Text = Globals.playerName;
			Controls.Add(nameBox);

			Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs e) {}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Cleared each paint because the canvas is reused and OnPaintBackground does nothing.
			g.Clear(Color.Black);
			g.DrawImage(Textures.name, 20/Globals.divisor, 200/Globals.divisor);

			if (btnDown)
				g.DrawImage(Textures.btnName, 140/Globals.divisor, 320/Globals.divisor);

			if (Globals.isWide)
				g.DrawImage(Textures.texBar, 0, 640/Globals.divisor);

			e.Graphics.DrawImage(canvas, 0, 0);
		}

		private bool inButton(MouseEventArgs e)
		{
			// The button is 200 x 60 at (140, 320), scaled by divisor.
			return e.X > 140/Globals.divisor && e.X < 340/Globals.divisor &&
				e.Y > 320/Globals.divisor && e.Y < 380/Globals.divisor;
		}

		private void NameEntry_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (inButton(e))
			{
				btnDown = true;

				SoundPlayer.play("ButtonDown.wav");
			}

			Invalidate();
		}

		private void NameEntry_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Counts only when the press and the release are both inside the button.
			bool pressed = btnDown && inButton(e);
			btnDown = false;
			// Repainted before the early return, so the pressed image goes away even on a miss.
			Invalidate();

			if (!pressed)
				return;

			Vibration.vibrate();

			SoundPlayer.play("ButtonUp.wav");

			// SaveData keeps the name between '#' and '?', so it can hold neither.
			string name = nameBox.Text;
			// An empty name is refused as well, and the form stays open for another try.
			if (name.Length == 0 || name.IndexOf('#') >= 0 || name.IndexOf('?') >= 0)
			{
				MessageBox.Show(SaveData.german ? "Bitte gib einen Namen ohne # und ? ein." : "Please enter a name without # or ?.");
				return;
			}

			// The name is kept in Globals and saved before the form closes.
			Globals.playerName = name;
			SaveData.save();
			Close();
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
			// NameEntry
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(480, 800);
			this.Location = new System.Drawing.Point(0, 0);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Name = "NameEntry";
			this.Text = "Name";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NameEntry_MouseUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NameEntry_MouseDown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
