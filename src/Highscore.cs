namespace BallGame
{
    /// <summary>
    /// One row of an online highscore list.
    /// </summary>
    class Highscore
    {
        public string name;
        public int score;

        public Highscore(string name, int score)
        {
            this.name = name;
            this.score = score;
        }

        public override string ToString()
        {
            return name + "   " + score;
        }
    }
}
