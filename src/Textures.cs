/*
 * Loads the game's images from embedded resources into static fields that drawing code reads
 * directly. loadLoaderTextures loads the two loading-screen images on the calling thread.
 * startLoading then fills in the rest on a background thread and raises progress as a rough
 * percentage, which reaches 100 only after the last image is assigned. Attr is also created on
 * that thread, so any drawing that uses it must wait for loading. Resource names depend on the
 * screen size and the language.
 */
using System;
using System.Reflection;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;

namespace BallGame
{
    static class Textures
    {
        public static Bitmap texBackground;
        public static Bitmap texGems;
        public static Bitmap texBtnQuit;
        public static Bitmap texDialog;
        public static Bitmap texBtn1;
        public static Bitmap texBtn2;
        public static Bitmap texBackHs;
        public static Bitmap texBtnHs1;
        public static Bitmap texBtnHs2;
        public static Bitmap texBtnHs3;
        public static Bitmap texBtnHs4;
        public static Bitmap texBtnHs5;
        public static Bitmap texBtnHs6;
        public static Bitmap texBackMenu;
        public static Bitmap texBtnMenu1;
        public static Bitmap texBtnMenu2;
        public static Bitmap texBtnMenu3;
        public static Bitmap texBtnMenu4;
        public static Bitmap name;
        public static Bitmap btnName;
        public static Bitmap shader;
        public static Bitmap texLoad1;
        public static Bitmap texLoad2;
        public static Bitmap texBtnGo3;
        public static Bitmap texBtnTut1;
        public static Bitmap texBtnTut2;
        public static Bitmap bVib;
        public static Bitmap bSound;

        public static Bitmap texMana;
        public static Bitmap texMulti;
        public static Bitmap texCombo;

        public static Bitmap texBoom;
        public static Bitmap texTip;

        public static Bitmap texPop;
        public static Bitmap texBar;
        public static Bitmap texBigCyphers;
        public static Bitmap texRemix;

        public static Bitmap[] texTut;

        /// <summary>
        /// Stays 0 until the loading thread starts writing it.
        /// </summary>
        public static int progress = 0;

        public static ImageAttributes Attr;

        public static void loadLoaderTextures()
        {
            // Neutral images, loaded synchronously, so a loading screen can be drawn before the
            // background thread starts.
            texLoad1 = new Bitmap(loadBitmapFromMemory("load1.png",true));
            texLoad2 = new Bitmap(loadBitmapFromMemory("load2.png",true));
        }

        public static void startLoading()
        {
            // Loading runs at the same time as the caller; nothing here joins or signals the
            // thread apart from progress.
            System.Threading.Thread T = new System.Threading.Thread(loadTexturesThread);
            T.Start();
        }

        private static void loadTexturesThread()
        {
            Attr = new ImageAttributes();
            // Both ends of the colour key range are magenta (255, 0, 255), so only that exact
            // colour becomes transparent in the gem and effect draws that pass Attr.
            Attr.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));

            // Each progress value is written before the images that follow it, so a value means
            // those images are still being loaded.
            progress = 2;
            texMana = new Bitmap(loadBitmapFromMemory("mana.png",true));
            
            progress = 22;
            texBackground = new Bitmap(loadBitmapFromMemory("bg.jpg",true));

            progress = 24;
            texGems = new Bitmap(loadBitmapFromMemory("gems.png",true));

            progress = 26;
            texTut = new Bitmap[5];
            texTut[0] = new Bitmap(loadBitmapFromMemory("tut1.jpg", false));
            texTut[1] = new Bitmap(loadBitmapFromMemory("tut2.jpg", false));
            texTut[2] = new Bitmap(loadBitmapFromMemory("tut3.jpg", false));
            texTut[3] = new Bitmap(loadBitmapFromMemory("tut4.jpg", false));

            progress = 34;
            texTut[4] = new Bitmap(loadBitmapFromMemory("tut5.jpg", false));

            texRemix = new Bitmap(loadBitmapFromMemory("remix.png", true));

            progress = 36;
            texBtnTut1 = new Bitmap(loadBitmapFromMemory("btntut1.jpg", true));
            texBtnTut2 = new Bitmap(loadBitmapFromMemory("btntut2.jpg", true));

            progress = 37;
            bVib = new Bitmap(loadBitmapFromMemory("bVib.png", true));
            bSound = new Bitmap(loadBitmapFromMemory("bSound.png", true));

            progress = 39;
            texBtnQuit = new Bitmap(loadBitmapFromMemory("btnQuit.png", true));
            texTip = new Bitmap(loadBitmapFromMemory("tip.png", true));

            progress = 43;
            texDialog = new Bitmap(loadBitmapFromMemory("gameover.png", false));
            texBtn1 = new Bitmap(loadBitmapFromMemory("goBtn1.jpg", false));

            progress = 46;
            texBtn2 = new Bitmap(loadBitmapFromMemory("goBtn2.jpg", false));
            texBtnGo3 = new Bitmap(loadBitmapFromMemory("goBtn3.jpg", false));

            texBar = new Bitmap(loadBitmapFromMemory("bar.jpg", true));

            progress = 50;
            texBackHs = new Bitmap(loadBitmapFromMemory("highscores.jpg", false));
            texPop = new Bitmap(loadBitmapFromMemory("particles.png", true));

            progress = 60;
            texBtnHs1 = new Bitmap(loadBitmapFromMemory("btnhs1.jpg", false));
            texBtnHs2 = new Bitmap(loadBitmapFromMemory("btnhs2.jpg", false));
            texBtnHs3 = new Bitmap(loadBitmapFromMemory("btnhs3.jpg", false));

            progress = 65;
            texBtnHs4 = new Bitmap(loadBitmapFromMemory("btnhs4.jpg", false));
            texBtnHs5 = new Bitmap(loadBitmapFromMemory("btnhs5.jpg", false));
            texBtnHs6 = new Bitmap(loadBitmapFromMemory("btnhs6.jpg", false));

            progress = 70;
            texBackMenu = new Bitmap(loadBitmapFromMemory("menu.jpg", false));

            progress = 80;
            texBtnMenu1 = new Bitmap(loadBitmapFromMemory("btnmenu1.jpg", false));
            texBtnMenu2 = new Bitmap(loadBitmapFromMemory("btnmenu2.jpg", false));
            texBtnMenu3 = new Bitmap(loadBitmapFromMemory("btnmenu3.jpg", false));
            texBtnMenu4 = new Bitmap(loadBitmapFromMemory("btnmenu4.jpg", false));

            progress = 85;
            name = new Bitmap(loadBitmapFromMemory("name.png", true));
            btnName = new Bitmap(loadBitmapFromMemory("btnname.jpg", true));
            shader = new Bitmap(loadBitmapFromMemory("shader.png", true));

            texBoom = new Bitmap(loadBitmapFromMemory("boom.png", true));

            progress = 95;
            texMulti = new Bitmap(loadBitmapFromMemory("multi.png", true));
            texCombo = new Bitmap(loadBitmapFromMemory("combo.png", true));
            texBigCyphers = new Bitmap(loadBitmapFromMemory("bigcyphers.png", true));

            progress = 100;
        }

        /// <summary>
        /// Builds the manifest resource name from resolution, language and file name. Divisor 2
        /// picks 240 and any other divisor picks 480, and neutral overrides German or English.
        /// Example: neutral gems.png at divisor 2 reads BallGame.Resources.240_Neu_gems.png. Any
        /// failure shows a message box with the file name and error, then returns null.
        /// </summary>
        private static Bitmap loadBitmapFromMemory(String filename, bool neutral)
        {
            Bitmap loadedBitmap = null;
            try
            {
                String language = "Eng";
                if (SaveData.german) language = "Ger";
                if (neutral) language = "Neu";

                String resolution = "480";
                if (Globals.divisor == 2) resolution = "240";

                System.IO.Stream myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("BallGame.Resources." + resolution + "_" + language + "_" + filename);

                loadedBitmap = new Bitmap(myStream);
            }
            catch (Exception e)
            {
                MessageBox.Show("Cannot load " + filename + ". Error:\n\r" + e.ToString());
            }

            return loadedBitmap;
        }

        /// <summary>
        /// Gem sheets hold four gems per row, so index 9 starts at column 1, row 2: (60, 120) at
        /// divisor 1 and (30, 60) at divisor 2.
        /// </summary>
        public static Point getGemTexStart(int index)
        {
            int i = index % 4;
            int j = index / 4;

            return new Point(i * 60 / Globals.divisor, j * 60 / Globals.divisor);
        }
    }

}
