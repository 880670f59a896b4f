/*
 * Shared mutable settings that other classes read and change directly. divisor scales the 60-pixel
 * cell and 80-pixel top offset used when drawing animations.
 */
namespace BallGame
{
   static class Globals
    {
       public static int minGroupSize = 5;
       public static int newSpawns = 2;
       public static int movesUntilNextLevel = 20;
       public static int startBalls = 25;

       public static string playerName = "unbekannt";
       public static int playerLastScore = 0;

       public static bool doSound = true;
       public static bool doVibration = true;
       
            public static int divisor = 1;
       public static bool isWide = false;
       public static int resX = 1;
       public static int resY = 1;


       
    }
}
