using System;
using System.Drawing;

namespace BallGame
{
    /// <summary>
    /// Slides the gems of two cells to each other's place and writes them swapped when they
    /// arrive. The colours are read at start, so a second swap queued behind this one swaps back
    /// what this one left.
    /// </summary>
    class AnimationSwap : Animation
    {
        private int[,] board;
        private int b1, b2;
        private int color1, color2;
        // Distance covered so far, in full-size pixels out of the 60 between the two cells.
        private float moved;
        private float speed;

        public AnimationSwap(int b1, int b2, bool blocking, int[,] board)
        {
            isBlocking = blocking;
            this.b1 = b1;
            this.b2 = b2;
            this.board = board;
        }

        public override void draw(Graphics g)
        {
            if (virgin)
                start();
            drawGem(g, color1, b1, b2);
            drawGem(g, color2, b2, b1);
        }

        private void drawGem(Graphics g, int color, int from, int to)
        {
            float share = moved / 60f;
            int x = (int)((from % 8 + (to % 8 - from % 8) * share) * 60) / Globals.divisor;
            int y = (int)((from / 8 + (to / 8 - from / 8) * share) * 60) / Globals.divisor;
            Point tex = Textures.getGemTexStart(color);
            // Drawn 80/divisor below the top, as AnimationSlideIn draws.
            g.DrawImage(Textures.texGems, new Rectangle(x, y + 80 / Globals.divisor, 60 / Globals.divisor, 60 / Globals.divisor), tex.X, tex.Y, 60 / Globals.divisor, 60 / Globals.divisor, GraphicsUnit.Pixel, Textures.Attr);
        }

        public override void update(float dt)
        {
            if (!done)
            {
                if (virgin)
                    start();
                speed += 0.001f * dt;
                moved += dt * speed;
                if (moved >= 60)
                {
                    moved = 60;
                    done = true;
                    stop();
                }
            }
        }

        public override void start()
        {
            virgin = false;
            color1 = board[b1 % 8, b1 / 8];
            color2 = board[b2 % 8, b2 / 8];
            // Both cells are empty while the gems travel, so the board does not draw them too.
            board[b1 % 8, b1 / 8] = -1;
            board[b2 % 8, b2 / 8] = -1;
        }

        public override void stop()
        {
            board[b1 % 8, b1 / 8] = color2;
            board[b2 % 8, b2 / 8] = color1;
        }

        public override String getType()
        {
            return "swap";
        }
    }
}
