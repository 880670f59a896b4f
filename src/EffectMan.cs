/*
 * Keeps the list of active effects. It steps each one per frame, drops each one as soon as it
 * reports isOver, and draws the rest in insertion order.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BallGame
{
    class EffectMan
    {
        List<Effect> effects;
        public EffectMan()
        {
            effects = new List<Effect>();
        }

        public void addEffect(int x, int y, int type)
        {
            effects.Add(new Effect(x, y, type));
        }

        public void update(float dt) {
            for (int i = 0; i < effects.Count; i++)
            {
                effects[i].update(dt);
                if (effects[i].isOver) 
                { 
                    // Stepping i back after removal makes the loop check the element that shifted
                    // into this slot. Without it, that element would be skipped.
                    effects.RemoveAt(i--);
                }
            }
        }

        public void draw(Graphics g) {
            for (int i = 0; i < effects.Count; i++)
            {
                effects[i].draw(g);
            }
        }
    }
}
