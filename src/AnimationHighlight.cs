/*
 * Animates one gem on the 8-column board pulsing in place. The constructor reads the gem's color
 * from the shared board array. The first update calls start, which writes -1 into that cell. Later
 * updates advance a phase that drives the drawn size. Once the phase completes, stop writes the
 * color back.
 */
using System;
using System.Drawing;

namespace BallGame
{
    class AnimationHighlight : Animation
    {
        int[,] board;
        int cell;
        float val;
        float size = 1f;

        int ballColor;

        int posX, posY;

        public AnimationHighlight(int cell, int[,] b)
        {
            board = b;
            this.cell = cell;
            ballColor = b[cell % 8, cell / 8];
            // Column is cell % 8 and row is cell / 8, so cell 19 gives column 3, row 2 and posX
            // 180 at divisor 1.
            posX = (cell % 8) * 60/Globals.divisor;
            posY = (cell / 8) * 60/Globals.divisor;
            

        }


        public override void draw(Graphics g)
        {
            float offset = (60 - (60f * size)) * 0.5f;
            Point tex = Textures.getGemTexStart(ballColor);
            g.DrawImage(Textures.texGems, new Rectangle(posX + (int)offset, posY + (int)offset + 80/Globals.divisor, ((int)(60f * size))/Globals.divisor, ((int)(60f * size))/Globals.divisor), tex.X, tex.Y, 60 / Globals.divisor, 60 / Globals.divisor, GraphicsUnit.Pixel, Textures.Attr);

        }

        public override void update(float dt)
        {
            if (!done)
            {
                if (virgin) {
                    start();
                }
                val += dt * 0.5f;

                // The phase is in degrees and runs 0 to 360 over a dt total of 720. Size dips to
                // 0.75 at 90, returns to 1 at 180, swells to 1.25 at 270, and ends at 1.
                size = 1- (float)Math.Sin(val * Math.PI / 180) * 0.25f;
                if (val >= 360) {
                    done = true;
                    stop();
                }
            }
        }



        public override void start()
        {
            virgin = false;
            board[cell % 8, cell / 8] = -1;
        }

        public override void stop()
        {
            board[cell % 8, cell / 8] = ballColor;
        }

        public override string getType()
        {
            return "slideIn";
        }
    }
}
