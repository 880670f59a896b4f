/*
 * Drives a GameOverDialog in fixed 16 ms steps and reads its private phase and display counters
 * through TestBoard.field. One test checks that the score, ball and combo counters climb in turn
 * to the values given to setStats. The other checks that the buttons ignore presses during phase 0
 * and that reset clears both flags.
 */
using Xunit;

namespace BallGame.Tests
{
    public class GameOverDialogTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts at divisor 1 (full-size
        /// coordinates) with sound and vibration off.
        /// </summary>
        public GameOverDialogTests()
        {
            Globals.divisor = 1;
            Globals.doSound = false;
            Globals.doVibration = false;
        }

        /// <summary>
        /// Phase 0 is the stretch in which button presses are ignored, as the button test shows.
        /// </summary>
        static int phase(GameOverDialog d)
        {
            return (int)TestBoard.field(d, "phase");
        }

        [Fact]
        public void theCountersClimbToTheScoreBallsAndComboInTurn()
        {
            GameOverDialog d = new GameOverDialog();
            d.setStats(1200, 45, 3);
            // The cap of 1000 steps makes a dialog stuck in phase 0 fail the assert below instead
            // of hanging the run.
            for (int i = 0; i < 1000 && phase(d) == 0; i++)
                d.update(16);

            Assert.Equal(1, phase(d));
            // One step into phase 1 the balls counter is still 0, which shows it waits while the
            // score counts.
            d.update(16);
            Assert.Equal(0f, (float)TestBoard.field(d, "displayBalls"));

            // By phase 4 all three counters must sit exactly on their targets.
            for (int i = 0; i < 1000 && phase(d) < 4; i++)
                d.update(16);
            Assert.Equal(1200f, (float)TestBoard.field(d, "displayScore"));
            Assert.Equal(45f, (float)TestBoard.field(d, "displayBalls"));
            Assert.Equal(3f, (float)TestBoard.field(d, "displayCombo"));
        }

        [Fact]
        public void theButtonsWaitForThePanelThenRestartOrQuit()
        {
            GameOverDialog d = new GameOverDialog();
            // This press comes before the panel is ready, so it must raise no flag.
            d.mouseDown(100, 430);
            d.mouseUp(100, 430);
            Assert.False(d.wantsToQuit);

            for (int i = 0; i < 1000 && phase(d) == 0; i++)
                d.update(16);
            d.mouseDown(100, 430);
            d.mouseUp(100, 430);
            // A press at (100, 430) raises both flags together.
            Assert.True(d.wantsToRestart && d.wantsToQuit);

            d.reset();
            Assert.False(d.wantsToRestart || d.wantsToQuit);
            for (int i = 0; i < 1000 && phase(d) == 0; i++)
                d.update(16);
            // A press that slides off the quit button does nothing; one released on it quits.
            d.mouseDown(200, 500);
            d.mouseUp(200, 600);
            Assert.False(d.wantsToQuit);
            d.mouseDown(200, 500);
            d.mouseUp(200, 500);
            Assert.True(d.wantsToQuit && !d.wantsToRestart);
        }
    }
}
