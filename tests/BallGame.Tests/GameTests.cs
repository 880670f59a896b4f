/*
 * Plays Game through its finger handlers on boards written by TestBoard, stepping updates until
 * the board unlocks, then checks score, board content and the game-over handoff. One test checks
 * where TextEffectMan places an effect at divisor 2.
 */
using System.Drawing;
using Xunit;

namespace BallGame.Tests
{
    public class GameTests
    {
        public GameTests()
        {
            Globals.divisor = 1;
            Globals.doSound = false;
        }

        // Row 0 is 4 4 0 4 ...: moving the third 4 one cell left makes a row of three.
        static readonly string[] oneMove = {
            "44040101", "23232323", "01010101", "23232323",
            "01010101", "23232323", "01010101", "23232323" };

        /// <summary>
        /// Cells are 60 pixels square and the board starts 80 pixels down, so (3, 0) maps to (210,
        /// 110).
        /// </summary>
        static Point centreOf(int column, int row)
        {
            return new Point(column * 60 + 30, 80 + row * 60 + 30);
        }

        /// <summary>
        /// The first update runs even if the board is not yet locked; after that at most 5000 steps
        /// run before the assert.
        /// </summary>
        static void runUntilUnlocked(Game game)
        {
            game.update(16);
            for (int i = 0; i < 5000 && game.board.isLocked; i++)
                game.update(16);
            Assert.False(game.board.isLocked);
        }

        [Fact]
        public void aSwapThatMakesARowClearsItScoresAndRefillsTheBoard()
        {
            Game game = new Game();
            TestBoard.fill(game.board, oneMove);

            // This swaps the 4 at column 3 with the 0 at column 2, so row 0 starts 4 4 4.
            game.fingerDown(centreOf(3, 0));
            game.fingerMove(centreOf(2, 0));
            game.fingerUp(centreOf(2, 0));
            runUntilUnlocked(game);

            // The checks are lower bounds, since refilled gems may form further rows.
            Assert.True(game.ps.poppedBalls >= 3);
            Assert.True(game.ps.curScore >= 9);
            // No row of three may remain, and a -1 in any cell would be a cleared cell left empty.
            Assert.False(game.board.checkForTripples());
            int[,] b = TestBoard.cells(game.board);
            foreach (int cell in b)
                Assert.NotEqual(-1, cell);
        }

        [Fact]
        public void aSwapThatMakesNoRowPutsBothGemsBack()
        {
            Game game = new Game();
            TestBoard.fill(game.board, oneMove);

            // Releasing on the cell below swaps without a fingerMove; the 1 and the 3 swapped
            // would leave column 5 reading 1 3 1 3 3 1 1 3, which holds no three.
            game.fingerDown(centreOf(5, 4));
            game.fingerUp(centreOf(5, 5));
            runUntilUnlocked(game);

            Assert.Equal(0, game.ps.curScore);
            Assert.Equal(1, game.board.getCellColor(5, 4));
            Assert.Equal(3, game.board.getCellColor(5, 5));
        }

        [Fact]
        public void aTextEffectStopsOverItsCellOnTheHalfSizeScreen()
        {
            // The finally block puts divisor back to 1 so later tests see full size.
            Globals.divisor = 2;
            try
            {
                TextEffectMan te = new TextEffectMan();
                te.addEffect(3, TextEffectType.TE_MULTI, 2);
                // Column 3 is 180 pixels in, give or take 10, halved.
                float x = (float)TestBoard.field(((System.Collections.IList)TestBoard.field(te, "te"))[0], "target1X");
                Assert.InRange(x, 85f, 95f);
            }
            finally
            {
                Globals.divisor = 1;
            }
        }

        [Fact]
        public void whenTheManaIsGoneTheDialogTakesTheScoreAndItsQuitButtonEndsTheGame()
        {
            Game game = new Game();
            // Taking away fullMana empties the mana, and a single update hands the score to
            // Globals.playerLastScore.
            game.ps.curScore = 345;
            game.ps.changeMana(-PlayerStats.fullMana);
            game.update(16);
            Assert.Equal(345, Globals.playerLastScore);

            // The board no longer takes touches; the dialog's buttons wait until it has slid in.
            for (int i = 0; i < 200; i++)
                game.update(16);
            // (200, 500) is the same quit button the dialog test presses.
            game.fingerDown(new Point(200, 500));
            game.fingerUp(new Point(200, 500));
            game.update(16);
            Assert.True(game.wantsToQuit);
        }
    }
}
