/*
 * Maps a random draw to a ball kind by fixed weights: getRandomBall returns 1 to 4 at 20% each, 5
 * at 7%, 7 and 8 at 5% each and 9 at 3%, never 6; getRandomBallWithoutSpecial returns only 1 to 4,
 * evenly.
 */
using System;
namespace BallGame
{
	static class BallRandomizer
	{
		public static int getRandomBall ( Random r ) {
			int v = r.Next() % 100;
			if (v >= 0 && v < 20 ) {
				return 1;
			}
			if (v >= 20 && v < 40 ) {
				return 2;
			}
			if (v >= 40 && v < 60 ) {
				return 3;
			}
			if (v >= 60 && v < 80 ) {
				return 4;
			}
			if (v >= 80 && v < 87 ) {
				return 5;
			}
			if (v >= 87 && v < 92 ) {
				return 7;
			}
			if (v >= 92 && v < 97 ) {
				return 8;
			}
			if (v >= 97 && v < 100 ) {
				return 9;
			}
			return 1;
		}
		
		public static int getRandomBallWithoutSpecial ( Random r ) {
			int v = r.Next() % 80;
			if (v >= 0 && v < 20 ) {
				return 1;
			}
			if (v >= 20 && v < 40 ) {
				return 2;
			}
			if (v >= 40 && v < 60 ) {
				return 3;
			}
			if (v >= 60 && v < 80 ) {
				return 4;
			}
			return 1;
		}
	}
}
