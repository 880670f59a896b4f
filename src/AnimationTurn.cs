/*
 * Animates one gem flipping to a new color. The constructor captures the cell's current color and
 * position. The first update clears the cell to -1 through start. The gem then waits, and after
 * that narrows and widens horizontally. At the midpoint it switches to the new color, and stop
 * writes that new color into the board.
 */
using System;
using System.Drawing;

namespace BallGame
{
    class AnimationTurn : Animation
    {
        int[,] board;
        int cell;
        float val;
        float size = 1f;
        bool waiting = true;
       
        int ballColor;
        int newBallColor;

        int posX, posY;

        public AnimationTurn(int cell, int[,] b, int newColor) {
            board = b;
            this.cell = cell;
            ballColor = b[cell % 8, cell / 8];
            posX = (cell % 8) * 60/Globals.divisor;
            posY = (cell / 8) * 60/Globals.divisor;

            newBallColor = newColor;
        }

        public override void draw(Graphics g)
        {
            // The offset centres the narrowed gem horizontally: at size 0.5 it is (60 - 30) * 0.5
            // = 15. Height stays a full cell, so only the width shrinks.
            float offset = (60-(60f*size))*0.5f;

            Point tex = Textures.getGemTexStart(ballColor);

            g.DrawImage(Textures.texGems, new Rectangle(posX + (int)offset, posY + 80/Globals.divisor, ((int)(60f * size))/Globals.divisor, 60/Globals.divisor), tex.X, tex.Y, 60/Globals.divisor, 60/Globals.divisor, GraphicsUnit.Pixel, Textures.Attr);
        }

        public override void update(float dt)
        {
            if (!done)
            {
                if (virgin) {
                    start();
                }
                val += dt * 0.5f;

                // The delay lasts until val reaches 500, a dt total of 1000. val is then reset so
                // the flip phase starts from 0 degrees.
                if (waiting)
                {
                    if (val >= 500) {
                        val = 0;
                        waiting = false;
                    }
                    return;
                }

                // Width falls to 0 at 90 degrees and returns to full at 180.
                size = 1-(float)Math.Sin(val * Math.PI / 180);
                if (val >= 90) {
                    // The color swaps while the gem is edge-on, so it reappears already showing
                    // the new color.
                    ballColor = newBallColor;
                }
                if (val >= 180) {
                    done = true;
                    stop();
                }
            }
        }

        public override void start()
        {
            this.virgin = false;
            board[cell % 8, cell / 8] = -1;
        }

        public override void stop()
        {
            board[cell % 8, cell / 8] = ballColor;
        }

        public override string getType()
        {
            return "turn";
        }
    }
}
