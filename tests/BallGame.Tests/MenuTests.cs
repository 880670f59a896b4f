/*
 * Subclasses Menu and Tutorial to reach their protected OnMouseDown and OnMouseUp and simulate
 * clicks at screen points. One test checks that sound and vibration switched off in the menu come
 * back off from SaveData2.load. The other checks when the tutorial closes.
 */
using System.Windows.Forms;
using Xunit;

namespace BallGame.Tests
{
    public class MenuTests
    {
        class PressedMenu : Menu
        {
            /// <summary>
            /// Down and up at the same point make a full click on whatever lies there.
            /// </summary>
            public void press(int x, int y)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }
        }

        class PressedTutorial : Tutorial
        {
            public void press(int x, int y)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }
        }

        public MenuTests()
        {
            Globals.divisor = 1;
        }

        [Fact]
        public void soundAndVibrationSwitchedOffStayOffAfterLoading()
        {
            Globals.doSound = true;
            Globals.doVibration = true;
            PressedMenu menu = new PressedMenu();
            // These two presses turn the two settings from on to off.
            menu.press(50, 590);
            menu.press(430, 590);
            Assert.False(Globals.doSound);
            Assert.False(Globals.doVibration);

            // Both are set on again, so only a saved off state can make load turn them off.
            Globals.doSound = true;
            Globals.doVibration = true;
            SaveData2.load();
            Assert.False(Globals.doSound);
            Assert.False(Globals.doVibration);
        }

        [Fact]
        public void theTutorialClosesOnNextOnTheLastPageAndOnBackOnTheFirst()
        {
            PressedTutorial tutorial = new PressedTutorial();
            // Four presses of next leave the form open, and the fifth closes it.
            for (int page = 0; page < 4; page++)
                tutorial.press(400, 590);
            Assert.False(tutorial.IsDisposed);
            tutorial.press(400, 590);
            Assert.True(tutorial.IsDisposed);

            tutorial = new PressedTutorial();
            // After one next, the first back returns without closing and the second closes.
            tutorial.press(400, 590);
            tutorial.press(80, 590);
            Assert.False(tutorial.IsDisposed);
            tutorial.press(80, 590);
            Assert.True(tutorial.IsDisposed);
        }
    }
}
