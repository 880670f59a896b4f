using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BallGame
{
	/// <summary>
	/// The first screen: sets up the screen values and the saved state, shows the loading bar
	/// while the textures load, then checks the registration code before the menu opens. An
	/// unregistered game shows the device hash, the starts left and a box for the code.
	/// </summary>
	public class Nag : System.Windows.Forms.Form
	{
		private Bitmap canvas;
		private Graphics g;
		private Font font;
		private TextBox codeBox;

		private bool checkedCode;
		private bool btnRegisterDown, btnPlayDown;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;

		public Nag()
		{
			InitializeComponent();

			Globals.resX = Screen.PrimaryScreen.Bounds.Width;
			Globals.resY = Screen.PrimaryScreen.Bounds.Height;
			Globals.divisor = Globals.resX == 240 ? 2 : 1;
			Globals.isWide = Globals.resY > 640/Globals.divisor;

			SaveData.load();
			SaveData2.load();

			Textures.loadLoaderTextures();
			Textures.startLoading();

			canvas = new Bitmap(Globals.resX, Globals.resY);
			g = Graphics.FromImage(canvas);
			font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Regular);

			codeBox = new TextBox();
			codeBox.Location = new Point(180/Globals.divisor, 215/Globals.divisor);
			codeBox.Width = 150/Globals.divisor;
			codeBox.Visible = false;
			Controls.Add(codeBox);

			Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs e) {}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			g.DrawImage(Textures.texLoad1, 0, 0);

			// Only the two loader images may be touched until the loader reaches 100.
			if (Textures.progress < 100)
			{
				int width = Textures.texLoad2.Width * Textures.progress / 100;
				if (width > 0)
					g.DrawImage(Textures.texLoad2, new Rectangle(40/Globals.divisor, 560/Globals.divisor, width, Textures.texLoad2.Height),
						0, 0, width, Textures.texLoad2.Height, GraphicsUnit.Pixel);
				e.Graphics.DrawImage(canvas, 0, 0);
				Invalidate();
				return;
			}

			if (!checkedCode)
			{
				checkedCode = true;
				if (codeFits(SaveData.userCode))
				{
					// The menu opens once this paint is over.
					BeginInvoke(new MethodInvoker(goOn));
					return;
				}
				codeBox.Visible = true;
			}

			Brush white = new SolidBrush(Color.White);
			g.DrawString((SaveData.german ? "Geräte-ID: " : "Device ID: ") + DeviceID.GetUniqueDeviceIDHash(), font, white, 40/Globals.divisor, 120/Globals.divisor);
			g.DrawString((SaveData.german ? "Verbleibende Starts: " : "Starts left: ") + SaveData.numStartsLeft, font, white, 40/Globals.divisor, 170/Globals.divisor);
			g.DrawString("Code:", font, white, 40/Globals.divisor, 218/Globals.divisor);

			drawButton(SaveData.german ? "Registrieren" : "Register", 290, btnRegisterDown);
			// Without a code the game goes on only while starts are left.
			if (SaveData.numStartsLeft > 0)
				drawButton(SaveData.german ? "Spielen" : "Play", 390, btnPlayDown);

			if (Globals.isWide)
				g.DrawImage(Textures.texBar, 0, 640/Globals.divisor);

			e.Graphics.DrawImage(canvas, 0, 0);
		}

		private void drawButton(string text, int y, bool down)
		{
			Rectangle r = new Rectangle(90/Globals.divisor, y/Globals.divisor, 300/Globals.divisor, 60/Globals.divisor);
			g.FillRectangle(new SolidBrush(down ? Color.Gray : Color.DimGray), r);
			g.DrawRectangle(new Pen(Color.White), r);
			StringFormat centre = new StringFormat();
			centre.Alignment = StringAlignment.Center;
			centre.LineAlignment = StringAlignment.Center;
			g.DrawString(text, font, new SolidBrush(Color.White), r, centre);
		}

		private bool inButton(MouseEventArgs e, int y)
		{
			return e.X > 90/Globals.divisor && e.X < 390/Globals.divisor &&
				e.Y > y/Globals.divisor && e.Y < (y + 60)/Globals.divisor;
		}

		/// <summary>
		/// True when the code is right for this device. An empty or non-numeric code makes
		/// testStrings throw, and counts as wrong.
		/// </summary>
		private static bool codeFits(string code)
		{
			try
			{
				return CopyProtection.testStrings(DeviceID.GetUniqueDeviceIDHash(), code);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Keeps and saves a right code; a wrong one changes nothing.
		/// </summary>
		internal bool register(string code)
		{
			if (!codeFits(code))
				return false;

			// Saved as five digits, the width SaveData.load reads back.
			SaveData.userCode = int.Parse(code).ToString("00000");
			SaveData.save();
			return true;
		}

		/// <summary>
		/// Spends one of the starts left, saved at once; false when none is left.
		/// </summary>
		internal bool useStart()
		{
			if (SaveData.numStartsLeft <= 0)
				return false;

			SaveData.numStartsLeft--;
			SaveData.save();
			return true;
		}

		private void goOn()
		{
			codeBox.Visible = false;
			new Menu().ShowDialog();
			Close();
		}

		private void Nag_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!codeBox.Visible)
				return;

			btnRegisterDown = inButton(e, 290);
			btnPlayDown = inButton(e, 390) && SaveData.numStartsLeft > 0;
			if (btnRegisterDown || btnPlayDown)
				SoundPlayer.play("ButtonDown.wav");

			Invalidate();
		}

		private void Nag_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bool register = btnRegisterDown && inButton(e, 290);
			bool play = btnPlayDown && inButton(e, 390);
			btnRegisterDown = btnPlayDown = false;

			if (register || play)
			{
				Vibration.vibrate();
				SoundPlayer.play("ButtonUp.wav");
			}

			if (register)
			{
				if (this.register(codeBox.Text))
				{
					goOn();
					return;
				}
				MessageBox.Show(SaveData.german ? "Der Code ist falsch." : "The code is wrong.");
			}
			else if (play && useStart())
			{
				goOn();
				return;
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
			// Nag
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(480, 800);
			this.Location = new System.Drawing.Point(0, 0);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Name = "Nag";
			this.Text = "Start";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Nag_MouseUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Nag_MouseDown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
