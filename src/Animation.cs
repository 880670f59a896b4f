using System;
using System.Drawing;

namespace BallGame
{
    /// <summary>
    /// One step of the board's animation queue. virgin stays true until start() runs; done is set
    /// when the animation has finished and written its result to the board.
    /// </summary>
    abstract class Animation
    {
        public bool isBlocking;
        public bool virgin = true;
        public bool done;

        public abstract void draw(Graphics g);
        public abstract void update(float dt);
        public abstract void start();
        public abstract void stop();
        public abstract String getType();
    }
}
