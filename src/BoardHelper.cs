/*
 * Holds the 8 by 8 match-three board and runs each move from the swap to a settled board. Cells
 * store -1 for empty, 0 to numColors-1 for plain gems and 8 to 11 for bonus gems, addressed as
 * board[column, row] or as one cell index column + row * 8. A move queues animations. update
 * advances them, and once the list drains it calls popTripples, which clears and scores runs and
 * queues slide-in animations that lead to the next cascade step. setPlayerStats must run before
 * initBoard, which reads the colour count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;

namespace BallGame
{
    class BoardHelper
    {
        /// <summary>
        /// Pending animations, run in list order; draw and update stop after the first one marked
        /// blocking, so later entries wait behind it. initBoard creates the list.
        /// </summary>
        private List<Animation> animList;

        int[,] board = new int[8, 8];
        /// <summary>
        /// Refreshed at the start of each update: true while any animation is queued.
        /// </summary>
        public bool isLocked;
        Random rand;

        PlayerStats ps;
        TextEffectMan te;
        EffectMan em;

        /// <summary>
        /// Number of consecutive cascade steps that cleared at least one run since the last swap or
        /// tip; it picks the pop sound and multiplies the score.
        /// </summary>
        int comboCounter;
        /// <summary>
        /// Cell index of the anchor of the most recently cleared run, used as the position of multi
        /// and combo text effects.
        /// </summary>
        int whereIsGroup;

        /// <summary>
        /// Returns the raw value, so callers see -1 for an empty cell and 8 to 11 for bonus gems.
        /// </summary>
        public int getCellColor(int x, int y)
        {
            return board[x, y];
        }

        public BoardHelper()
        {
            rand = new Random();
        }

        /// <summary>
        /// Scoring, text effects and pop effects all go through these three objects, so this must
        /// run before initBoard or any popping.
        /// </summary>
        public void setPlayerStats(PlayerStats p, TextEffectMan t, EffectMan e)
        {
            ps = p;
            te = t;
            em = e;
        }

        /// <summary>
        /// Draws each non-empty cell from the gem sheet, then the queued animations. At
        /// Globals.divisor 1, cell (2,3) lands at (120, 260); at divisor 2 it lands at (60, 130),
        /// because the 80-pixel top offset scales too.
        /// </summary>
        public void draw(Graphics g)
        {
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (board[i, j] != -1)
                    {
                        Point p = Textures.getGemTexStart(board[i, j]);
                        g.DrawImage(Textures.texGems, new Rectangle(i * 60 / Globals.divisor, j * 60 / Globals.divisor + 80/ Globals.divisor, 60 / Globals.divisor, 60 / Globals.divisor), p.X, p.Y, 60 / Globals.divisor, 60 / Globals.divisor, GraphicsUnit.Pixel, Textures.Attr);
                    }
                    
                }
            }

            foreach (Animation anim in animList)
            {
                anim.draw(g);
                if (anim.isBlocking) break;
            }
        }

        /// <summary>
        /// Resets the animation list and fills the board with random plain gems, never bonuses,
        /// then breaks up every starting run of three.
        /// </summary>
        public void initBoard()
        {
            animList = new List<Animation>();

            int i, j;
            for (i = 0; i < 8; i++)
            {    
                for (j = 0; j < 8; j++)
                {
                    board[i, j] = rand.Next() % ps.numColors ;

                }
            }
           

            // Repeats until a full sweep finds no run, because bumping a middle gem to the next
            // colour can create a new run beside it. The first loop scans down each column and the
            // second along each row.
            bool possibleTrip = true;
                while (possibleTrip)
                {
                    possibleTrip = false;
                    
                    for (i = 0; i < 8; i++)
                    {
                        for (j = 0; j < 6; j++)
                        {
                            if (board[i, j] == board[i, j + 1] && board[i, j] == board[i, j + 2])
                            {
                                // Example with 5 colours: a column holding 4,4,4 becomes 4,0,4,
                                // since (4+1) % 5 wraps to 0.
                                board[i, j + 1] = (board[i, j + 1] + 1) % ps.numColors;    
                                possibleTrip = true;
                            }
                        }
                    }

                    for (i = 0; i < 6; i++)
                    {
                        for (j = 0; j < 8; j++)
                        {
                            if (board[i, j] == board[i + 1, j] && board[i, j] == board[i + 2, j])
                            {
                                board[i + 1, j] = (board[i + 1, j] + 1) % ps.numColors; 
                                possibleTrip = true;
                            }
                        }
                    }
                }
        
        }

        /// <summary>
        /// Reports whether any plain gem is the start, middle or end of a run of three along its
        /// column or row. Bonus gems never anchor a check, but through checkGemEquality they match
        /// anything next to them. Each break only leaves the inner loop, which does not change the
        /// result.
        /// </summary>
        public bool checkForTripples()
        {
            bool success = false;

            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (board[i, j] < 8)
                    {
                        if ((checkGemEquality(i, j, i, j + 1) && (checkGemEquality(i, j, i, j + 2))) ||
                            (checkGemEquality(i, j, i, j - 1) && checkGemEquality(i, j, i, j + 1)) ||
                            (checkGemEquality(i, j, i, j - 1) && checkGemEquality(i, j, i, j - 2)))
                        {
                            success = true;
                            break;
                        }
                    }
                }
            }

            for (int j = 0; j < 8; j++)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (board[i, j] < 8)
                    {

                        if ((checkGemEquality(i, j, i + 1, j) && (checkGemEquality(i, j, i + 2, j))) ||
                            (checkGemEquality(i, j, i - 1, j) && checkGemEquality(i, j, i + 1, j)) ||
                            (checkGemEquality(i, j, i - 1, j) && checkGemEquality(i, j, i - 2, j)))
                        {
                            success = true;
                            break;
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Looks for a gem that one swap would move into a run of three and returns its cell index,
        /// or -1 if there is none. It uses exact colour equality. res is overwritten on every hit,
        /// so later passes override earlier ones. Example: if (2,0) and (3,0) share colour c and
        /// (4,1) is also c, pair i=2 gives candidate arr[5] = (4,1), so res = 4 + 1*8 = 12;
        /// swapping that gem up into (4,0) completes columns 2, 3 and 4.
        /// </summary>
        public int checkForPossibleMove()
        {
            int res = -1;

            // Adjacent pair along a row at columns i and i+1. The six candidates are the cells
            // that could step into column i-1 or i+2, either from the same row or from the rows
            // above and below.
            for (int j = 0; j < 8; j++)
                for (int i = 0; i < 7; i++)
                {
                    if (board[i, j] == board[i + 1, j])
                    {
                        int[,] arr = new int[6, 2];
                        arr[0, 0] = i - 2;
                        arr[0, 1] = j;

                        arr[1, 0] = i - 1;
                        arr[1, 1] = j - 1;

                        arr[2, 0] = i - 1;
                        arr[2, 1] = j + 1;

                        arr[3, 0] = i + 3;
                        arr[3, 1] = j;

                        arr[4, 0] = i + 2;
                        arr[4, 1] = j - 1;

                        arr[5, 0] = i + 2;
                        arr[5, 1] = j + 1;
                        for (int s = 0; s < 6; s++)
                        {
                            // Bounds are tested before the board is read, so off-board candidates
                            // such as column i-2 = -2 are skipped; the break only ends this
                            // candidate loop.
                            if (arr[s, 0] >= 0 && arr[s, 0] < 8 && arr[s, 1] >= 0 && arr[s, 1] < 8 && board[i, j] == board[arr[s, 0], arr[s, 1]])
                            {
                                res = arr[s, 0] + arr[s, 1] * 8;
                                break;
                            }
                        }
                    }
                }

            // Gap pattern along a row: columns i and i+2 match, so a matching gem directly above
            // or below column i+1 can fill the gap.
            for (int j = 0; j < 8; j++)
                for (int i = 0; i < 6; i++)
                {
                    if (board[i, j] == board[i + 2, j])
                    {
                        int[,] arr = new int[2,2];
                        arr[0, 0] = i + 1;
                        arr[0, 1] = j - 1;

                        arr[1, 0] = i + 1;
                        arr[1, 1] = j + 1;

                        for (int s = 0; s < 2; s++)
                        {
                            if (arr[s, 0] >= 0 && arr[s, 0] < 8 && arr[s, 1] >= 0 && arr[s, 1] < 8 && board[i,j] == board[arr[s, 0], arr[s, 1]])
                            {
                                res = arr[s, 0] + arr[s, 1] * 8;
                                break;
                            }
                        }
                    }
                }

            // The same two patterns down each column, with the roles of rows and columns swapped.
            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 7; j++)
                {
                    if (board[i, j] == board[i, j + 1])
                    {
                        int[,] arr = new int[6, 2];
                        arr[0, 0] = i;
                        arr[0, 1] = j - 2;

                        arr[1, 0] = i - 1;
                        arr[1, 1] = j - 1;

                        arr[2, 0] = i + 1;
                        arr[2, 1] = j - 1;

                        arr[3, 0] = i;
                        arr[3, 1] = j + 3;

                        arr[4, 0] = i - 1;
                        arr[4, 1] = j + 2;

                        arr[5, 0] = i + 1;
                        arr[5, 1] = j + 2;
                        for (int s = 0; s < 6; s++)
                        {
                            if (arr[s, 0] >= 0 && arr[s, 0] < 8 && arr[s, 1] >= 0 && arr[s, 1] < 8 && board[i, j] == board[arr[s, 0], arr[s, 1]])
                            {
                                res = arr[s, 0] + arr[s, 1] * 8;
                                break;
                            }
                        }
                    }
                }

            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 6; j++)
                {
                    if (board[i, j] == board[i, j + 2])
                    {
                        int[,] arr = new int[2, 2];
                        arr[0, 0] = i - 1;
                        arr[0, 1] = j + 1;

                        arr[1, 0] = i + 1;
                        arr[1, 1] = j + 1;

                        for (int s = 0; s < 2; s++)
                        {
                            if (arr[s, 0] >= 0 && arr[s, 0] < 8 && arr[s, 1] >= 0 && arr[s, 1] < 8 && board[i, j] == board[arr[s, 0], arr[s, 1]])
                            {
                                res = arr[s, 0] + arr[s, 1] * 8;
                                break;
                            }
                        }
                    }
                }

            return res;

        }

        /// <summary>
        /// Returns a plain gem 95 times in 100 (p from 0 to 94). Otherwise it returns one of the
        /// four bonus values 8 to 11 with equal chance, about 1.25 percent each.
        /// </summary>
        private int generateGem()
        {
            int p = rand.Next() % 100;
            if (p < 95) return rand.Next() % ps.numColors;
            else return 8 + rand.Next() % 4;
        }

        /// <summary>
        /// Matching rule for runs: false if either cell is off the board, and true if the values
        /// are equal or either one is a bonus gem, which acts as a wildcard. Example: 3 and 9
        /// match, but 3 and 4 do not.
        /// </summary>
        private bool checkGemEquality(int x1, int y1, int x2, int y2)
        {
            if (x1 < 0 || y1 < 0 || x2 < 0 || y2 < 0 || x1 > 7 || y1 > 7 || x2 > 7 || y2 > 7) return false;

            int cc1 = board[x1, y1];
            int cc2 = board[x2, y2];

            if (cc1 == cc2) return true;
            if ((cc1 == 8) || (cc1 == 9) || (cc1 == 10) || (cc1 == 11)) return true;
            if ((cc2 == 8) || (cc2 == 9) || (cc2 == 10) || (cc2 == 11)) return true;

            return false;
        }

        /// <summary>
        /// True when the gem at x,y is one of three in a row down its column that all match a plain
        /// gem among them, which is a run the vertical pass of popTripples finds.
        /// </summary>
        private bool inColumnRun(int x, int y)
        {
            // Window starts run from y-2 to y, clamped to 0..5, so each window is a full
            // three-cell slice containing y; for y = 0 only rows 0..2 are tried. Any plain gem in
            // the window serves as the reference colour, which lets bonus gems fit in as
            // wildcards.
            for (int j = Math.Max(0, y - 2); j <= Math.Min(5, y); j++)
                for (int p = j; p < j + 3; p++)
                    if (board[x, p] >= 0 && board[x, p] < 8 && checkGemEquality(x, p, x, j) && checkGemEquality(x, p, x, j + 1) && checkGemEquality(x, p, x, j + 2))
                        return true;
            return false;
        }

        /// <summary>
        /// Fires the effect of a bonus gem, then spawns a pop effect at the cell without emptying
        /// it; callers set the cell to -1. Bonus values map to rows of the particle sheet: 8 to 5,
        /// 9 to 3, 10 to 4 and 11 to 2. Plain colours use their own row.
        /// </summary>
        private void popBall(int col, int row, int color)
        {
            if (board[col, row] >= 8) executeBonus(board[col, row], (col + row * 8));
            if (color == 8) color = 5;
            if (color == 9) color = 3;
            if (color == 10) color = 4;
            if (color == 11) color = 2;

            em.addEffect(col * 60 / Globals.divisor, (row * 60 + 80) / Globals.divisor, color);
        }

        /// <summary>
        /// One cascade step: clears every run of three or more, scores it and refills the board
        /// with slide-in animations. A run of n cells adds n squared to groupSum and (n-1)*10 mana.
        /// The score grows by groupSum * comboCounter * groupNum after comboCounter is raised. A
        /// first step clearing one run of three gives 9 * 1 * 1 = 9, and a second step clearing two
        /// such runs gives 18 * 2 * 2 = 72.
        /// </summary>
        public void popTripples()
        {
            int maxlen = 0;

            int groupNum = 0;
            int groupSum = 0;

            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Only plain gems anchor a run. l counts the matching cells on both sides
                    // along row j, so l >= 2 means at least three in a row.
                    if (board[i, j] < 8 && board[i, j] >= 0)
                    {
                        int l = 0; int k = i;
                        while (checkGemEquality(i, j, k + 1, j))
                        {
                            k++;
                            l++;
                        }
                        k = i;
                        while (checkGemEquality(i, j, k - 1, j))
                        {
                            k--;
                            l++;
                        }
                        k = i;

                        // Cleared cells become -1, which no plain anchor matches, so a later
                        // anchor inside the same run finds l below 2 and the run is not counted
                        // twice.
                        if (l >= 2)
                        {
                            groupSum += (l + 1) * (l + 1);
                            ps.changeMana(l * 10f);

                            groupNum++;

                            maxlen = Math.Max(maxlen, l);
                            // A gem that also stands in a column run is left for the vertical
                            // pass, which clears and counts it with that run.
                            while (checkGemEquality(i, j, k + 1, j))
                            {
                                if (!inColumnRun(k + 1, j))
                                {
                                    popBall(k + 1, j, board[k + 1, j]);
                                    board[k + 1, j] = -1;
                                    ps.poppedBalls++;
                                }
                                k++;
                            }
                            k = i;
                            while (checkGemEquality(i, j, k - 1, j))
                            {
                                if (!inColumnRun(k - 1, j))
                                {
                                    popBall(k - 1, j, board[k - 1, j]);
                                    board[k - 1, j] = -1;
                                    ps.poppedBalls++;
                                }
                                k--;
                            }

                            whereIsGroup = i + j * 8;
                            if (!inColumnRun(i, j))
                            {
                                popBall(i, j, board[i, j]);
                                board[i, j] = -1;
                                ps.poppedBalls++;
                            }

                        }
                    }
                }
            }




            // Vertical pass runs after the horizontal one has already emptied cells; a gem in both
            // a row and a column run was left in place for this pass, so it is counted once.
            for (int i = 0; i < 8; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if (board[i, j] < 8 && board[i, j] >= 0)
                    {
                        int l = 0; int k = j;
                        while (checkGemEquality(i, j, i, k + 1))
                        {
                            k++;
                            l++;
                        }
                        k = j;
                        while (checkGemEquality(i, j, i, k - 1))
                        {
                            k--;
                            l++;
                        }
                        k = j;

                        if (l >= 2)
                        {
                            groupSum += (l + 1) * (l + 1);
                            ps.changeMana(l * 10f);

                            groupNum++;

                            maxlen = Math.Max(maxlen, l);
                            while (checkGemEquality(i, j, i, k + 1))
                            {
                                popBall(i, k + 1, board[i, k + 1]);
                                board[i, k + 1] = -1;
                                ps.poppedBalls++;
                                k++;
                            }
                            k = j;
                            while (checkGemEquality(i, j, i, k - 1))
                            {
                                popBall(i, k - 1, board[i, k - 1]);
                                board[i, k - 1] = -1;
                                ps.poppedBalls++;
                                k--;
                            }

                            // Unlike the horizontal pass, this clears every cell of the run.
                            popBall(i, j, board[i, j]);
                            board[i, j] = -1;
                            whereIsGroup = i + j * 8;

                            ps.poppedBalls++;
                            
                        }
                    }
                }
            }

            // The sound is chosen before comboCounter is raised, so the first step of a move plays
            // Pop1.
            if (groupNum > 0)
            {
                if (comboCounter == 0) SoundPlayer.play("Pop1.wav");
                else if (comboCounter == 1) SoundPlayer.play("Pop2.wav");
                else if (comboCounter == 2) SoundPlayer.play("Pop3.wav");
                else SoundPlayer.play("Pop4.wav");
            }

            // Two or more runs in one step show a multi text effect at the last run's anchor.
            if (groupNum > 1)
            {
                te.addEffect(whereIsGroup, TextEffectType.TE_MULTI, groupNum);
                Vibration.vibrate();
            }

            // The counter grows for each cascade step that clears something; when a step clears
            // nothing, a chain of two or more is reported and recorded as the best combo, and the
            // counter starts again.
            if (groupNum > 0) comboCounter++;
            else if (comboCounter > 1) 
            {
                te.addEffect(whereIsGroup, TextEffectType.TE_COMBO, comboCounter);
                ps.highestCombo = Math.Max(ps.highestCombo, comboCounter);
                Vibration.vibrate();
            }
            if (groupNum == 0) comboCounter = 0;

            ps.curScore += groupSum * comboCounter * groupNum;

            // Board index [j,i] here uses j as column: columns 3..0 are refilled from the left
            // edge, and offBoard puts new gems further off-screen so they queue in order.
            int offBoard = 1;
            // Example at divisor 1: a row holding A, empty, empty, B in columns 0 to 3 gets A slid
            // from x 0 into column 2. New gems then slide in from x -60 into column 1 and from x
            // -120 into column 0.
            for (int i = 0; i < 8; i++)
            {
                offBoard = 1;
                for (int j = 3; j >= 0; j--)
                {
                    if (this.board[j, i] == -1)
                    {
                        bool moved = false;
                        for (int k = j - 1; k >= 0; k--)
                        {
                            if (this.board[k, i] != -1)
                            {
                                animList.Add(new AnimationSlideIn(board[k, i], k * 60 / Globals.divisor, i * 60 / Globals.divisor, j + i * 8, false, this.board));
                                // The source is emptied at once so the next empty cell further
                                // left cannot take the same gem.
                                this.board[k, i] = -1;
                                moved = true;
                                break;
                            }
                        }
                        if (!moved)
                        {
                            animList.Add(new AnimationSlideIn(generateGem(), -offBoard * 60 / Globals.divisor, i * 60 / Globals.divisor, j + i * 8, false, this.board));
                            offBoard++;
                        }
                    }
                }

            }

            // Columns 4 to 7 fill the same way from the right. Gems move left toward the centre,
            // and new gems start at x = 8*60, 9*60 and so on, just past the right edge.
            for (int i = 0; i < 8; i++)
            {
                offBoard = 8;
                for (int j = 4; j < 8; j++)
                {
                    if (this.board[j, i] == -1)
                    {
                        bool moved = false;
                        for (int k = j + 1; k < 8; k++)
                        {
                            if (this.board[k, i] != -1)
                            {
                                animList.Add(new AnimationSlideIn(board[k, i], k * 60 / Globals.divisor, i * 60 / Globals.divisor, j + i * 8, false, this.board));
                                this.board[k, i] = -1;
                                moved = true;
                                break;
                            }
                        }
                        if (!moved)
                        {
                            animList.Add(new AnimationSlideIn(generateGem(), offBoard * 60 / Globals.divisor, i * 60 / Globals.divisor, j + i * 8, false, this.board));
                            offBoard++;
                        }
                        
                    }
                }
            }
            

        }

        /// <summary>
        /// Runs once per frame: sets isLocked from whether anything is queued, advances animations
        /// up to the first blocking one and drops finished ones.
        /// </summary>
        public void update(float dt)
        {
            
            if (animList.Count == 0) isLocked = false;
            else isLocked = true;

            foreach (Animation anim in animList)
            {
                anim.update(dt);
                if (anim.isBlocking) break;
            }

            bool wasBusy = false;
            if (animList.Count > 0) wasBusy = true;

            for (int i = 0; i < animList.Count; i++)
            {
                if (animList[i].done)
                {
                    animList.Remove(animList[i]);
                }
            }

            // wasBusy limits this to the frame on which the list became empty, so popTripples
            // runs once per finished animation batch.
            if (wasBusy && animList.Count == 0)
            {
                popTripples();
            }

            // The list is checked again after popTripples. If popTripples queued slide-ins, the
            // board is still moving, so the no-move check waits for a board where nothing more
            // clears.
            if (wasBusy && (animList.Count == 0) && (checkForPossibleMove() == -1))
            {
                rockTheBoard();
            }


        }

        /// <summary>
        /// Queues a turn animation with a fresh gem for 32 cells, those whose column has the same
        /// parity as their row, which forms a checkerboard half. In the index i*8+j, i is the row
        /// and j the column.
        /// </summary>
        public void rockTheBoard()
        {
            te.addEffect(35, TextEffectType.TE_REMIX, 0);

            for (int i = 0; i < 8; i++)
                for (int j = i % 2; j < 8; j += 2)
                {
                    animList.Add(new AnimationTurn(i * 8 + j, board, generateGem()));
                }
        }

        /// <summary>
        /// Tests a swap of cells b1 and b2 (indices 0 to 63) by swapping them in place, running
        /// checkForTripples and swapping back, so the board itself is left unchanged here.
        /// comboCounter is reset so the cascade that follows counts from its first step. A failed
        /// test queues the same swap animation a second time.
        /// </summary>
        public void startSwapAnimation(int b1, int b2)
        {
            comboCounter = 0;

            int tmp = board[b1 % 8, b1 / 8];
            board[b1 % 8, b1 / 8] = board[b2 % 8, b2 / 8];
            board[b2 % 8, b2 / 8] = tmp;
            bool success = checkForTripples();
            tmp = board[b1 % 8, b1 / 8];
            board[b1 % 8, b1 / 8] = board[b2 % 8, b2 / 8];
            board[b2 % 8, b2 / 8] = tmp;

            animList.Add(new AnimationSwap(b1, b2, true, board));

            if (!success)
            {
                animList.Add(new AnimationSwap(b1, b2, true, board));
                SoundPlayer.play("SwapFail.wav");
                
            }
            else
            {
                SoundPlayer.play("Swap.wav");
            }
        }

        /// <summary>
        /// Resets the combo count and queues a highlight on a cell index of the form
        /// checkForPossibleMove returns.
        /// </summary>
        public void startTipAnimation(int cell)
        {
            comboCounter = 0;

            animList.Add(new AnimationHighlight(cell, board));
        }

        /// <summary>
        /// Applies a bonus effect at cell x + y*8. Value 8 adds 100 points, 9 clears the eight
        /// surrounding cells, 10 clears the rest of its row and column, and 11 adds 200 mana. The
        /// caller empties the bonus cell itself.
        /// </summary>
        private void executeBonus(int color, int cell)
        {
            if (color == 8)
            {
                SoundPlayer.play("Cash.wav");
                ps.curScore += 100;
            }
            if (color == 9)
            {
                SoundPlayer.play("Explosion.wav");
                Vibration.vibrate();
                int i = cell % 8;
                int j = cell / 8;

                // The boom sprite is 100 pixels wide against a 60-pixel cell, so an offset of -20,
                // which is (60 - 100) / 2, centres it.
                em.addEffect((i * 60 - 20) / Globals.divisor, (j * 60 + 80 - 20) / Globals.divisor, -1);

                // Neighbours holding 9 or 10 are cleared without popBall, so one explosion never
                // fires another, while an 8 or 11 neighbour still pays out through popBall. The
                // edge tests keep every index within 0..7.
                if ((i > 0) && (board[i - 1, j] != 9) && (board[i - 1, j] != 10)) popBall(i - 1, j, board[i - 1, j]);
                if ((i < 7) && (board[i + 1, j] != 9) && (board[i + 1, j] != 10)) popBall(i + 1, j, board[i + 1, j]);
                if ((j > 0) && (board[i, j - 1] != 9) && (board[i, j - 1] != 10)) popBall(i, j - 1, board[i, j - 1]);
                if ((j < 7) && (board[i, j + 1] != 9) && (board[i, j + 1] != 10)) popBall(i, j + 1, board[i, j + 1]);

                if ((i > 0) && (j > 0) && (board[i - 1, j - 1] != 9) && (board[i - 1, j - 1] != 10)) popBall(i - 1, j - 1, board[i - 1, j - 1]);
                if ((i < 7) && (j < 7) && (board[i + 1, j + 1] != 9) && (board[i + 1, j + 1] != 10)) popBall(i + 1, j + 1, board[i + 1, j + 1]);
                if ((i > 0) && (j < 7) && (board[i - 1, j + 1] != 9) && (board[i - 1, j + 1] != 10)) popBall(i - 1, j + 1, board[i - 1, j + 1]);
                if ((i < 7) && (j > 0) && (board[i + 1, j - 1] != 9) && (board[i + 1, j - 1] != 10)) popBall(i + 1, j - 1, board[i + 1, j - 1]);


                // Clearing comes after all the pops, so each popBall above saw the neighbour's
                // value before it was emptied.
                if (i > 0) board[i - 1, j] = -1;
                if (i < 7) board[i + 1, j] = -1;
                if (j > 0) board[i, j - 1] = -1;
                if (j < 7) board[i, j + 1] = -1;

                if (i > 0 && j > 0) board[i - 1, j - 1] = -1;
                if (i < 7 && j < 7) board[i + 1, j + 1] = -1;
                if (i > 0 && j < 7) board[i - 1, j + 1] = -1;
                if (i < 7 && j > 0) board[i + 1, j - 1] = -1;

                ps.poppedBalls += 8;
            }
            if (color == 10)
            {
                SoundPlayer.play("Explosion.wav");
                Vibration.vibrate();
                int x = cell % 8;
                int y = cell / 8;

                em.addEffect((x * 60 - 20) / Globals.divisor, (y * 60 + 80 - 20) / Globals.divisor, -1);

                // Covers every other cell of the gem's column and row.
                for (int i = 0; i < 8; i++)
                {
                    if (x + i * 8 != cell)
                    {
                        if ((board[x, i] != 10) && (board[x, i] != 9))
                        {
                            popBall(x, i, board[x, i]);
                        }
                        board[x, i] = -1;
                    }
                    if (i + y * 8 != cell)
                    {
                        if ((board[i, y] != 10) && (board[i, y] != 9))
                        {
                            popBall(i, y, board[i, y]);
                        }
                        board[i, y] = -1;
                    }
                }

                ps.poppedBalls += 15;
            }
            if (color == 11)
            {
                SoundPlayer.play("Clock.wav");
                ps.changeMana(200);
            }

        }

    }
}
