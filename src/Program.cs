/*
 * Runs the application's message loop with a new Nag form as its main window.
 */
using System;
using System.Windows.Forms;


namespace BallGame
{
    static class Program
    {

        [MTAThread]
        static void Main()
        {
            Application.Run(new Nag());
        }
    }
}
