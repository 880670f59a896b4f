/*
 * Shows the online highscore lists on a form drawn entirely by hand, with a refresh button, a
 * close button and four tabs for day, week, month and all-time. Each frame is drawn into an
 * offscreen bitmap in OnPaint and then copied to the screen in one call. A mouse press only
 * switches a button to its pressed look. The matching release does the action: a refresh stores
 * the player's last score once, when the form is not view-only, and fetches the four lists through
 * SQL, while a tab sets viewMode, which chooses the list OnPaint draws. All hit areas and draw
 * positions are laid out for a 480-wide screen and divided by Globals.divisor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace BallGame
{
    public class Highscores : Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;

        /// <summary>
        /// Offscreen buffer of Globals.resX by Globals.resY pixels. Everything is drawn here
        /// through g, and only the finished image reaches the screen.
        /// </summary>
        private Bitmap canvas;
        private Graphics g;

        /// <summary>
        /// Pressed or selected look of each button: 1 is refresh, 2 is close, and 3 to 6 are the
        /// day, month, week and all-time tabs.
        /// </summary>
        bool btn1Down = false;
        bool btn2Down = false;
        bool btn4Down = false;
        bool btn5Down = false;
        bool btn6Down = false;
        
        Font font1;
        Font font2;

        /// <summary>
        /// 0 is day, 1 is week, 2 is month and 3 is all-time. Only these four values are ever
        /// assigned, so OnPaint always finds a list to draw.
        /// </summary>
        int viewMode = 0;

        int lastTickCount = Environment.TickCount;
        /// <summary>
        /// Stays false until a download succeeds, and until then OnPaint shows the "Refresh"
        /// instructions instead of a list.
        /// </summary>
        bool loaded = false;
        /// <summary>
        /// Set once the score is on the server, so a Refresh after a failed download does not
        /// send it again.
        /// </summary>
        bool stored = false;
        List<Highscore> hsDay;
        List<Highscore> hsWeek;
        List<Highscore> hsMonth;
        List<Highscore> hsEver;
        /// <summary>
        /// Starts true because viewMode starts at 0, so the day tab shows as selected.
        /// </summary>
        bool btn3Down=true;

        /// <summary>
        /// When false, a score is waiting to be submitted: a name is asked for on construction and
        /// the first refresh uploads it.
        /// </summary>
        bool viewOnly = true;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The buffer, its Graphics and both fonts belong to this form and are released only on
            // an explicit dispose.
            if (disposing)
            {
                g.Dispose();
                canvas.Dispose();
                font1.Dispose();
                font2.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(480, 800);
            this.Location = new Point(0, 0);
            this.StartPosition = FormStartPosition.Manual;
            this.Name = "Menu";
            this.Text = "Highscores";
            this.WindowState = FormWindowState.Maximized;
            this.MouseUp += new MouseEventHandler(this.Highscores_MouseUp);
            this.MouseDown += new MouseEventHandler(this.Highscores_MouseDown);
            this.ResumeLayout(false);
        }

        public Highscores(bool viewOnly)
        {
            this.viewOnly = viewOnly;
            InitializeComponent();
            font1 = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Regular);
            font2 = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Regular);

            // create double buffer
            canvas = new Bitmap(Globals.resX, Globals.resY);

            // create graphics class for double buffer
            g = Graphics.FromImage(canvas);

            this.Invalidate();

            hsDay = new List<Highscore>();
            hsWeek = new List<Highscore>();
            hsMonth = new List<Highscore>();
            hsEver = new List<Highscore>();

            // ShowDialog blocks, so the name entry finishes before this constructor returns and
            // before the form is shown.
            if (!viewOnly)
            {
                NameEntry ne = new NameEntry();
                ne.ShowDialog();
                ne.Dispose();
            }
        }

        /// <summary>
        /// Left empty so the form is not cleared before OnPaint copies the full canvas over it,
        /// which would make it flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // time measurement
            int tc = Environment.TickCount;
            float frameTime = tc - lastTickCount;
            if (frameTime > 100)
                frameTime = 100;
            lastTickCount = tc;

            // draw background
            g.DrawImage(Textures.texBackHs, 0, 0); 
            


            // Pressed or selected buttons are drawn over the background. Buttons that are not
            // pressed are already part of the background image.
            if (btn1Down)
                g.DrawImage(Textures.texBtnHs1, 1 / Globals.divisor, 6 / Globals.divisor);
            if (btn2Down)
                g.DrawImage(Textures.texBtnHs2, 296 / Globals.divisor, 6 / Globals.divisor);
            if (btn3Down)
                g.DrawImage(Textures.texBtnHs3, 3 / Globals.divisor, 514 / Globals.divisor);
            if (btn4Down)
                g.DrawImage(Textures.texBtnHs4, 3 / Globals.divisor, 580 / Globals.divisor);
            if (btn5Down)
                g.DrawImage(Textures.texBtnHs5, 241 / Globals.divisor, 514 / Globals.divisor);
            if (btn6Down)
                g.DrawImage(Textures.texBtnHs6, 241 / Globals.divisor, 580 / Globals.divisor);


            if (!loaded)
            {
                
                if (SaveData.german)
                {
                    g.DrawString("Um deinen Highscore einzutragen", font2, Brushes.White, new RectangleF(36 / Globals.divisor, 256 / Globals.divisor, 400 / Globals.divisor, 60 / Globals.divisor));
                    g.DrawString("und die der anderen Spieler", font2, Brushes.White, new RectangleF(72 / Globals.divisor, 294 / Globals.divisor, 400 / Globals.divisor, 60 / Globals.divisor));
                    g.DrawString("herunterzuladen klicke bitte auf", font2, Brushes.White, new RectangleF(50 / Globals.divisor, 332 / Globals.divisor, 400 / Globals.divisor, 60 / Globals.divisor));
                    g.DrawString("\"Aktualisieren\"", font2, Brushes.White, new RectangleF(150 / Globals.divisor, 370 / Globals.divisor, 400 / Globals.divisor, 60 / Globals.divisor));
                }
                else
                {
                    g.DrawString("To send your Score online", font2, Brushes.White, new RectangleF(81 / Globals.divisor, 256 / Globals.divisor, 400 / Globals.divisor, 60 / Globals.divisor));
                    g.DrawString("and download other player's", font2, Brushes.White, new RectangleF(72 / Globals.divisor, 294 / Globals.divisor, 400 / Globals.divisor, 60 / Globals.divisor));
                    g.DrawString("scores please click on", font2, Brushes.White, new RectangleF(90 / Globals.divisor, 332 / Globals.divisor, 400 / Globals.divisor, 60 / Globals.divisor));
                    g.DrawString("\"Refresh\"", font2, Brushes.White, new RectangleF(185 / Globals.divisor, 370 / Globals.divisor, 400 / Globals.divisor, 60 / Globals.divisor));
                }
            }else
            {


                List<Highscore> hs = null;

                // Picks the list for the selected tab: 0 day, 1 week, 2 month, 3 all-time.
                if (viewMode == 0)
                    hs = hsDay;
                else if (viewMode == 1)
                    hs = hsWeek;
                else if (viewMode == 2)
                    hs = hsMonth;
                else if (viewMode == 3)
                    hs = hsEver;

                int n = 1;

                foreach (Highscore h in hs)
                {
                    // Only the first ten entries are drawn, however many the server returned.
                    if (n > 10)
                        break;
                    Color color = Color.White;

                    // The player's own entry is drawn in red, but only when both the name and the
                    // score match their last game.
                    if (Globals.playerLastScore == h.score && Globals.playerName == h.name)
                        color = Color.Red;

                    // Rows are 38 units apart below 87. With a divisor of 1, row 1 is drawn at y
                    // 125 and row 10 at y 467.
                    using (SolidBrush brush = new SolidBrush(color))
                        g.DrawString(n.ToString() + ".   " + h.ToString(), font1, brush, new RectangleF(55 / Globals.divisor, 87 / Globals.divisor + n * 38 / Globals.divisor, 600 / Globals.divisor, 60 / Globals.divisor));
                    n++;
                }
            }

            // The extra bar image is drawn only on wide screens.
            if (Globals.isWide)
                g.DrawImage(Textures.texBar, 0, 640 / Globals.divisor);

           
            // blit double buffer
            e.Graphics.DrawImage(canvas, 0, 0);
        }



        /// <summary>
        /// A press only marks the button under the pointer and plays a click. The regions do not
        /// overlap, so at most one flag is set per press. With a divisor of 2, for example, the
        /// refresh area spans x 1 to 144.
        /// </summary>
        private void Highscores_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.X > 2 / Globals.divisor && e.X < 288 / Globals.divisor && e.Y > 9 / Globals.divisor && e.Y < 63 / Globals.divisor)
            {
                btn1Down=true;

                SoundPlayer.play("ButtonDown.wav");
            } 
            if (e.X > 296 / Globals.divisor && e.X < 475 / Globals.divisor && e.Y > 9 / Globals.divisor && e.Y < 63 / Globals.divisor)
            {
                btn2Down = true;
                SoundPlayer.play("ButtonDown.wav");
            }

            if (e.X > 5 / Globals.divisor && e.X < 236 / Globals.divisor && e.Y > 514 / Globals.divisor && e.Y < 572 / Globals.divisor)
            {
                btn3Down = true;
                SoundPlayer.play("ButtonDown.wav");
            }

            if (e.X > 5 / Globals.divisor && e.X < 236 / Globals.divisor && e.Y > 580 / Globals.divisor && e.Y < 636 / Globals.divisor)
            {
                btn4Down = true;
                SoundPlayer.play("ButtonDown.wav");
            }

            if (e.X > 242 / Globals.divisor && e.X < 475 / Globals.divisor && e.Y > 514 / Globals.divisor && e.Y < 572 / Globals.divisor)
            {
                btn5Down = true;
                SoundPlayer.play("ButtonDown.wav");
            }

            if (e.X > 242 / Globals.divisor && e.X < 475 / Globals.divisor && e.Y > 580 / Globals.divisor && e.Y < 636 / Globals.divisor)
            {
                btn6Down = true;
                SoundPlayer.play("ButtonDown.wav");
            }
            this.Invalidate();
        }



        /// <summary>
        /// The release decides the action from its own position, so pressing on one button and
        /// releasing on another acts on the second.
        /// </summary>
        private void Highscores_MouseUp(object sender, MouseEventArgs e)
        {
            btn1Down = false;
            btn2Down = false;
            // Releasing the mouse clears every pressed look but keeps the tab of viewMode
            // selected. A tab branch below then moves the selection if the release lands on that
            // tab.
            btn3Down = viewMode == 0;
            btn4Down = viewMode == 2;
            btn5Down = viewMode == 1;
            btn6Down = viewMode == 3;


            if (e.X > 2/Globals.divisor && e.X < 288/Globals.divisor && e.Y > 9/Globals.divisor && e.Y < 63/Globals.divisor)
            {
                // Once a score has been submitted and the lists loaded, further refreshes do
                // nothing. A view-only form can refresh again and again.
                if (loaded && !viewOnly)
                {
                    this.Invalidate();
                    return;
                }

                Vibration.vibrate();
                SoundPlayer.play("ButtonUp.wav");
                // The score upload and all four downloads share one try block, so any failure
                // leaves every list as it was before this attempt.
                try
                {
                    if (!viewOnly && !stored)
                        SQL.storeHighscore(Globals.playerName, Globals.playerLastScore);
                    stored = true;

                    hsDay = SQL.getHighscoresDay();
                    hsWeek = SQL.getHighscoresWeek();
                    hsMonth = SQL.getHighscoresMonth();
                    hsEver = SQL.getHighscoresAllTime();

                }catch(Exception)
                {
                    // On failure the method returns before the tab checks and without
                    // invalidating, and loaded stays false, so the instructions remain and the
                    // refresh can be tried again.
                    if (SaveData.german)
                        MessageBox.Show("Bei der Übertragung ist ein Fehler aufgetreten. Besteht eine Internetverbindung?");
                    else
                        MessageBox.Show("Can't contact server. Are you connected to the internet?");
                    return;
                }


                loaded = true;

            }

            // Closing returns at once, because the form is going away and needs no repaint.
            if (e.X > 296 / Globals.divisor && e.X < 475 / Globals.divisor && e.Y > 9 / Globals.divisor && e.Y < 63 / Globals.divisor)
            {
                Vibration.vibrate();
                SoundPlayer.play("ButtonUp.wav");
                this.Close();
                return;
            } 

            // Each tab sets viewMode and makes its own button the only selected one. The next
            // repaint then draws that list, or the instructions if nothing has loaded yet.
            if (e.X > 5 / Globals.divisor && e.X < 236 / Globals.divisor && e.Y > 514 / Globals.divisor && e.Y < 572 / Globals.divisor)
            {
                viewMode = 0;
                Vibration.vibrate();
                SoundPlayer.play("ButtonUp.wav");
                btn3Down = true;
                btn4Down = false;
                btn5Down = false;
                btn6Down = false;
                
            }

            if (e.X > 5 / Globals.divisor && e.X < 236 / Globals.divisor && e.Y > 580 / Globals.divisor && e.Y < 636 / Globals.divisor)
            {
                viewMode = 2;
                Vibration.vibrate();
                SoundPlayer.play("ButtonUp.wav");
                btn4Down = true;
                btn3Down = false;
                btn5Down = false;
                btn6Down = false;
            }

            if (e.X > 242 / Globals.divisor && e.X < 475 / Globals.divisor && e.Y > 514 / Globals.divisor && e.Y < 572 / Globals.divisor)
            {
                viewMode = 1;
                Vibration.vibrate();
                SoundPlayer.play("ButtonUp.wav");
                btn5Down = true;
                btn4Down = false;
                btn3Down = false;
                btn6Down = false;
            }

            if (e.X > 242 / Globals.divisor && e.X < 475 / Globals.divisor && e.Y > 580 / Globals.divisor && e.Y < 636 / Globals.divisor)
            {
                viewMode = 3;
                Vibration.vibrate();
                SoundPlayer.play("ButtonUp.wav");
                btn6Down = true;
                btn4Down = false;
                btn5Down = false;
                btn3Down = false;
            }

            this.Invalidate();
        }
    }
}
