using System;

namespace BallGame
{
    /// <summary>
    /// The running game's numbers. Plain gems are the colours 0 to numColors - 1 of the gem
    /// sheet; the mana starts full and the game is over when it is gone.
    /// </summary>
    class PlayerStats
    {
        public const float fullMana = 1000f;

        public int numColors = 7;
        public int curScore = 0;
        public int poppedBalls = 0;
        public int highestCombo = 0;
        public float mana = fullMana;

        /// <summary>
        /// Adds the amount, which may be negative, keeping the mana between 0 and full.
        /// </summary>
        public void changeMana(float amount)
        {
            mana = Math.Max(0f, Math.Min(fullMana, mana + amount));
        }
    }
}
