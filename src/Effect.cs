/*
 * Plays one short sprite animation at a fixed screen position. A non-negative type selects a row
 * of the particle sheet, and -1 selects the larger explosion sheet. The timer's tens digit is the
 * frame, and isOver tells the owner that the last frame has been reached.
 */
using System.Drawing;

namespace BallGame
{
    class Effect
    {
        float timer;
        public bool isOver;
        int x, y, type;
        public Effect(int posX, int posY, int type)
        {
            x = posX;
            y = posY;
            this.type = type;
        }

        /// <summary>
        /// The timer rises by dt*0.2. Pops end at 39 (frames 0 to 3) and explosions at 49 (frames 0
        /// to 4); clamping to 39.9 or 49.9 keeps the last frame showing.
        /// </summary>
        public void update(float dt)
        {
            if (type != -1)
            {
                timer += dt*0.2f;
                if (timer >= 39)
                {
                    timer = 39.9f;
                    isOver = true;
                }
            }
            else
            {
                timer += dt * 0.2f;
                if (timer >= 49)
                {
                    timer = 49.9f;
                    isOver = true;
                }
            }
        }

        public void draw(Graphics g)
        {
            if (type != -1) g.DrawImage(Textures.texPop, new Rectangle(x, y, 60 / Globals.divisor, 60 / Globals.divisor), ((int)timer / 10) * 60 / Globals.divisor, type * 60 / Globals.divisor, 60 / Globals.divisor, 60 / Globals.divisor, GraphicsUnit.Pixel, Textures.Attr);
            else g.DrawImage(Textures.texBoom, new Rectangle(x, y, 100 / Globals.divisor, 100 / Globals.divisor), ((int)timer / 10) * 100 / Globals.divisor, 0, 100 / Globals.divisor, 100 / Globals.divisor, GraphicsUnit.Pixel, Textures.Attr);
        }
    }
}
