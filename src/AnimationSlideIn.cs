/*
 * Slides a ball of one color from a pixel position to a board cell's pixel spot, accelerating each
 * frame. The first draw or update runs start; update moves it until it sits exactly on the target,
 * then stop writes the color into the shared board.
 */
using System;
using System.Drawing;

namespace BallGame
{
    class AnimationSlideIn : Animation
    {
        private int[,] board;
        private int ballColor;
        private float posX, posY;
        private int targetCell;
        private float targetX, targetY;

        private float speed;

        public AnimationSlideIn(int color, float posX, float posY, int targetCell, bool blocking, int[,] b)
        {
            isBlocking = blocking;

            ballColor = color;
            board = b;

            this.targetCell = targetCell;
            this.posX = posX;
            this.posY = posY;
            // Cells are numbered row by row with 8 columns: cell 19 gives column 3 and row 2, so
            // with a divisor of 1 the target is 180, 120.
            this.targetX = (targetCell % 8) * 60 / Globals.divisor;
            this.targetY = (targetCell / 8) * 60 / Globals.divisor;
        }


        public override void draw(Graphics g)
        {
            if (virgin)
                start();
            Point pos = Textures.getGemTexStart(ballColor);
            g.DrawImage(Textures.texGems, new Rectangle((int)posX, (int)posY + 80 / Globals.divisor, 60 / Globals.divisor, 60 / Globals.divisor), pos.X, pos.Y, 60 / Globals.divisor, 60 / Globals.divisor, GraphicsUnit.Pixel, Textures.Attr);

        }


        public override void update(float dt)
        {
            if (!done)
            {
                if (virgin)
                    start();
                // Speed starts at zero and grows with elapsed time, so the ball speeds up as it
                // travels.
                speed += 0.001f * dt;
                if (posX > targetX)
                {
                    posX -= (dt * speed);
                    // Clamping stops overshoot, so the equality test below can become true.
                    if (posX < targetX) posX = targetX;
                }
                else if (posX < targetX)
                {
                    posX += (dt * speed);
                    if (posX > targetX) posX = targetX;
                }

                if (posY > targetY)
                {
                    posY -= (dt * speed);
                    if (posY < targetY) posY = targetY;
                }
                else if (posY < targetY)
                {
                    posY += (dt * speed);
                    if (posY > targetY) posY = targetY;
                }

                if(posX == targetX && posY == targetY)
                {
                    done = true;
                    stop();
                }
            }
        }

        public override void start()
        {
            virgin = false;
        }
        public override void stop()
        {
            // Indexed as column, row; the array belongs to the caller, so the ball only appears on
            // the real board once it has landed.
            board[targetCell % 8, targetCell / 8] = ballColor;
        }
        public override String getType()
        {
            return "slideIn";
        }
    }
}
