using Xunit;

namespace BallGame.Tests
{
    public class BoardHelperTests
    {
        PlayerStats ps = new PlayerStats();

        public BoardHelperTests()
        {
            Globals.divisor = 1;
            Globals.doSound = false;
            Globals.doVibration = false;
        }

        [Fact]
        public void runsOfThreeAreFoundAcrossAndDownAndSpecialGemsJoinThem()
        {
            Assert.False(TestBoard.make(ps, TestBoard.plain).checkForTripples());
            Assert.True(TestBoard.make(ps, "44401010", "23232323", "01010101", "23232323",
                "01010101", "23232323", "01010101", "23232323").checkForTripples());
            Assert.True(TestBoard.make(ps, "01010101", "23232323", "01010101", "23232353",
                "01010151", "23232353", "01010101", "23232323").checkForTripples());
            Assert.True(TestBoard.make(ps, "01010101", "23232323", "01010101", "23232323",
                "01010101", "2323266c", "01010101", "23232323").checkForTripples());
        }

        [Fact]
        public void thePossibleMoveIsTheGemThatCompletesARun()
        {
            Assert.Equal(-1, TestBoard.make(ps, TestBoard.plain).checkForPossibleMove());
            // A pair of 4s at the top left; the 4 diagonal to its right end moves up to finish it.
            Assert.Equal(2 + 1 * 8, TestBoard.make(ps, "44010101", "23432323", "01010101", "23232323",
                "01010101", "23232323", "01010101", "23232323").checkForPossibleMove());
            // 5 _ 5 down column 7, filled from the side by the 5 at column 6.
            Assert.Equal(6 + 4 * 8, TestBoard.make(ps, "01010101", "23232323", "01010101", "23232325",
                "01010151", "23232325", "01010101", "23232323").checkForPossibleMove());
        }

        [Fact]
        public void specialGemsGiveTheirBonusWhenTheyArePopped()
        {
            // 8: 100 points on top of the run's 3 * 3.
            BoardHelper board = TestBoard.make(ps, "44a10101", "23232323", "01010101", "23232323",
                "01010101", "23232323", "01010101", "23232323");
            board.popTripples();
            Assert.Equal(109, ps.curScore);
            Assert.Equal(3, ps.poppedBalls);

            // 9: the eight cells around it go too (the 3 below it keeps it out of a column run).
            ps = new PlayerStats();
            TestBoard.make(ps, TestBoard.plain[0], TestBoard.plain[1], TestBoard.plain[2], "2344b323",
                "01013101", TestBoard.plain[5], TestBoard.plain[6], TestBoard.plain[7]).popTripples();
            Assert.Equal(3 + 8, ps.poppedBalls);

            // 10: its row and column go too, counted as 15.
            ps = new PlayerStats();
            board = TestBoard.make(ps, TestBoard.plain[0], TestBoard.plain[1], TestBoard.plain[2], "2344c323",
                TestBoard.plain[4], TestBoard.plain[5], TestBoard.plain[6], TestBoard.plain[7]);
            board.popTripples();
            Assert.True(ps.poppedBalls >= 3 + 15);
            int[,] cells = TestBoard.cells(board);
            for (int i = 0; i < 8; i++)
                Assert.True(cells[4, i] == -1 && cells[i, 3] == -1);

            // 11: 200 mana on top of the run's 20.
            ps = new PlayerStats();
            ps.changeMana(-900);
            TestBoard.make(ps, "44d10101", "23232323", "01010101", "23232323",
                "01010101", "23232323", "01010101", "23232323").popTripples();
            Assert.Equal(100 + 20 + 200, ps.mana);
        }

        [Fact]
        public void twoRunsAtOnceCountDoubleAndACascadeRaisesTheCombo()
        {
            BoardHelper board = TestBoard.make(ps, "44401010", "23232323", "01010101", "23232323",
                "01010101", "23232323", "01010101", "23255523");
            board.popTripples();
            // Two runs of three: (9 + 9) * combo step 1 * 2 runs.
            Assert.Equal(36, ps.curScore);

            // The next step of the cascade clears another run: 9 * combo step 2 * 1 run.
            TestBoard.cells(board)[3, 3] = TestBoard.cells(board)[4, 3] = TestBoard.cells(board)[5, 3] = 6;
            board.popTripples();
            Assert.Equal(36 + 18, ps.curScore);
            Assert.Equal(0, ps.highestCombo);

            // A step that clears nothing ends the chain and keeps it as the best combo.
            board.popTripples();
            Assert.Equal(2, ps.highestCombo);
        }

        [Fact]
        public void aRowAndAColumnThatShareAGemAreBothCleared()
        {
            TestBoard.make(ps, "44401010", "43232323", "41010101", "23232323",
                "01010101", "23232323", "01010101", "23232323").popTripples();
            Assert.Equal(5, ps.poppedBalls);
            Assert.Equal(36, ps.curScore);
        }

        [Fact]
        public void aBoardWithNoMoveLeftIsRemixed()
        {
            BoardHelper board = TestBoard.make(ps, TestBoard.plain);
            board.startTipAnimation(0);
            board.update(16);
            for (int i = 0; i < 5000 && board.isLocked; i++)
                board.update(16);

            int changed = 0;
            for (int row = 0; row < 8; row++)
                for (int column = 0; column < 8; column++)
                    if (board.getCellColor(column, row) != TestBoard.plain[row][column] - '0')
                        changed++;
            Assert.True(changed > 0);
        }
    }
}
