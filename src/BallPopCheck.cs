/*
 * Finds the balls to pop on an 8 by 10 board whose cells hold color codes. The constructor starts
 * a line scan from every colored cell (codes 1 to 4) not yet in a group. checkForGroup walks four
 * lines through that cell, treating codes 5 and above as matching any color, and accepts each run
 * of at least Globals.minGroupSize cells. Accepted cells go into popPositions and are marked in
 * addedToAGroup so no later run reuses them, and the multiplier is computed from them at the end.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BallGame
{
    class BallPopCheck
    {
        public int numberOfGroupsToPop;
        public int numberOfBallsToPop;
        /// <summary>
        /// Starts at 1 and is only multiplied, so it stays 1 when no popped cell holds code 8 or 9.
        /// </summary>
        public int multiplikator = 1;
        public List<Point> popPositions;
        private bool[,] visited;
        private bool[,] addedToAGroup;
        private int[,] board;

        public BallPopCheck(int[,] board)
        {
            this.board = board;
            popPositions = new List<Point>();
            visited = new bool[8, 10];
            addedToAGroup = new bool[8, 10];

            //Find all groups
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 10; y++)
                {
                    //look for group starting from blue to green
                    if (!addedToAGroup[x, y] && board[x, y] > 0 && board[x, y] < 5)
                    {
                        resetVisited();
                        checkForGroup(x , y);
                    }
                }
            }
            
            //Count the multiplikator
            foreach (Point point in popPositions)
            {
                if (board[point.X, point.Y] == 8) multiplikator *= 2;
                if (board[point.X, point.Y] == 9) multiplikator *= 4;
            }
        }

        /**
          * reset the vistited field;
          */
        private void resetVisited()
        {
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 10; y++)
                {
                    visited[x, y] = false;
                }
            }
        }

        private void checkForGroup(int X, int Y)
        {
            // The start cell always holds a code from 1 to 4; a run stops at the board edge, at a
            // cell already in a group, or at a different code below 5.
            int checkColor = board[X, Y];
            int x, y;
            List<Point> temp = new List<Point>();

            //Look in X_ direction
            x = X;
            y = Y;
            temp.Clear();
            while (x < 8 && !addedToAGroup[x, y] && (board[x, y] == checkColor || board[x,y] >= 5))
            {
                temp.Add(new Point(x, y));
                x++;
            }
            x = X;
            y = Y;
            while (x >= 0 && !addedToAGroup[x, y] && ((board[x, y] == checkColor || board[x, y] >= 5)))
            {
                // The forward scan already added the start cell, so the backward scan skips it to
                // avoid counting it twice.
                if (!(x == X && y == Y))
                    temp.Add(new Point(x, y));
                x--;
            }
            // If the minimum were 3, a start of color 2 followed by codes 5 and 2, with other
            // colors at both ends, forms a group of three; a shorter run is dropped and its cells
            // stay free for other scans.
            if (temp.Count >= Globals.minGroupSize)
            {
                numberOfBallsToPop += temp.Count;
                numberOfGroupsToPop++;
                foreach (Point t in temp)
                {
                    popPositions.Add(t);
                    addedToAGroup[t.X, t.Y] = true;
                }

            }
            //Look in _Y direction
            x = X;
            y = Y;
            temp.Clear();
            // Once an earlier direction has accepted a run, the start cell is marked, so this scan
            // and the later ones stop at once and add nothing.
            while (y < 10 && !addedToAGroup[x, y] && ((board[x, y] == checkColor || board[x, y] >= 5)))
            {
                temp.Add(new Point(x, y));
                y++;
            }
            x = X;
            y = Y;
            while (y >= 0 && !addedToAGroup[x, y] && ((board[x, y] == checkColor || board[x, y] >= 5)))
            {
                if (!(x == X && y == Y))
                   temp.Add(new Point(x, y));
                y--;
            }
            if (temp.Count >= Globals.minGroupSize)
            {
                numberOfBallsToPop += temp.Count;
                numberOfGroupsToPop++;
                foreach (Point t in temp)
                {
                    popPositions.Add(t);
                    addedToAGroup[t.X, t.Y] = true;
                }
            }
            //Look in XY direction
            x = X;
            y = Y;
            temp.Clear();
            // First diagonal: x and y both grow here and both shrink in the backward half.
            while (x < 8 && y < 10 && !addedToAGroup[x, y] && ((board[x, y] == checkColor || board[x, y] >= 5)))
            {
                temp.Add(new Point(x, y));
                x++;
                y++;
            }
            x = X;
            y = Y;
            while (x >= 0 && y >= 0 && !addedToAGroup[x, y] && ((board[x, y] == checkColor || board[x, y] >= 5)))
            {
                if (!(x == X && y == Y))
                    temp.Add(new Point(x, y));
                x--;
                y--;
            }
            if (temp.Count >= Globals.minGroupSize)
            {
                numberOfBallsToPop += temp.Count;
                numberOfGroupsToPop++;
                foreach (Point t in temp)
                {
                    popPositions.Add(t);
                    addedToAGroup[t.X, t.Y] = true;
                }
            }

            //Look in XY' direction
            x = X;
            y = Y;
            temp.Clear();
            // Second diagonal: x grows while y shrinks, then the reverse.
            while (x < 8 && y >= 0 && !addedToAGroup[x, y] && ((board[x, y] == checkColor || board[x, y] >= 5)))
            {
                temp.Add(new Point(x, y));
                x++;
                y--;
            }
            x = X;
            y = Y;
            while (x >= 0 && y < 10 && !addedToAGroup[x, y] && ((board[x, y] == checkColor || board[x, y] >= 5)))
            {
                if (!(x == X && y == Y))
                    temp.Add(new Point(x, y));
                x--;
                y++;
            }
            if (temp.Count >= Globals.minGroupSize)
            {
                numberOfBallsToPop += temp.Count;
                numberOfGroupsToPop++;
                foreach (Point t in temp)
                {
                    popPositions.Add(t);
                    addedToAGroup[t.X, t.Y] = true;
                }
            }
            
        }
    }
}
