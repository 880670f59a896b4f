/*
 * Starts a highscore server script with python3 and routes the game's web requests to it by
 * changing WebRequest.DefaultWebProxy. Two scores are stored and read back from the day and
 * all-time lists. The server is then killed, and a week query must throw. A second test calls the
 * Highscores form's private mouse-up handler by reflection and reads its tab fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BallGame.Tests
{
    public class HighscoreTests
    {
        [Fact]
        public void aStoredScoreIsReadBackAboveALowerOneAndAStoppedServerThrows()
        {
            // The script's first line of standard output is read as its port, so output is
            // redirected and no shell is used.
            ProcessStartInfo info = new ProcessStartInfo("python3", "highscore_server.py 0");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process server = Process.Start(info);
            // The old proxy is kept so the finally block can restore it and later tests do not go
            // to a dead server.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                // The stand-in is reached as the game reaches it: through the proxy setting.
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", int.Parse(server.StandardOutput.ReadLine()));
                SQL.storeHighscore("Low", 40);
                // The second name holds a space and is stored after the lower score.
                SQL.storeHighscore("Anna Maria", 1234);

                // Each list must hold exactly the two entries, the higher score first.
                foreach (List<Highscore> list in new[] { SQL.getHighscoresDay(), SQL.getHighscoresAllTime() })
                {
                    Assert.Equal(2, list.Count);
                    Assert.Equal("Anna Maria", list[0].name);
                    Assert.Equal(1234, list[0].score);
                    Assert.Equal("Low", list[1].name);
                }

                server.Kill();
                // Waiting for exit ensures nothing is listening when the week query runs.
                server.WaitForExit();
                Assert.ThrowsAny<Exception>(() => SQL.getHighscoresWeek());
            }
            finally
            {
                // An assert that fails before Kill leaves the server running.
                if (!server.HasExited)
                    server.Kill();
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void theChosenTabStaysDrawnWhenTheMouseIsReleasedElsewhere()
        {
            Globals.divisor = 1;
            Globals.doSound = false;
            Globals.doVibration = false;
            Highscores form = new Highscores(true);
            MethodInfo mouseUp = typeof(Highscores).GetMethod("Highscores_MouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
            // The first release lands at a different point from the second; the asserts show the
            // second leaves viewMode 2 and btn4Down set.
            mouseUp.Invoke(form, new object[] { form, new MouseEventArgs(MouseButtons.Left, 1, 120, 600, 0) });
            mouseUp.Invoke(form, new object[] { form, new MouseEventArgs(MouseButtons.Left, 1, 240, 300, 0) });

            Assert.Equal(2, (int)TestBoard.field(form, "viewMode"));
            Assert.True((bool)TestBoard.field(form, "btn4Down"));
            Assert.False((bool)TestBoard.field(form, "btn3Down"));
        }
    }
}
