using System.Collections.Generic;
using System.Drawing;

namespace BallGame
{
    /// <summary>
    /// Owns the active effects. Effects are dropped once they report isOver.
    /// </summary>
    class EffectMan
    {
        List<Effect> te;
        public EffectMan()
        {
            te = new List<Effect>();
        }

        public void addEffect(int x, int y, int type)
        {
            te.Add(new Effect(x, y, type));
        }

        /// <summary>
        /// Each effect advances by dt and is removed when it finishes.
        /// </summary>
        public void update(float dt) {
            for (int i = 0; i < te.Count; i++)
            {
                te[i].update(dt);
                if (te[i].isOver) 
                { 
                    te.RemoveAt(i--);
                }
            }
        }

        public void draw(Graphics g) {
            for (int i = 0; i < te.Count; i++)
            {
                te[i].draw(g);
            }
        }
    }
}
