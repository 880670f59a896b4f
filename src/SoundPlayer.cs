using System.Reflection;

namespace BallGame
{
    static class SoundPlayer
    {
        /// <summary>
        /// Plays an embedded WAV such as "Pop1.wav" in the background, when sound is on.
        /// </summary>
        public static void play(string name)
        {
            if (!Globals.doSound)
                return;
            System.IO.Stream wav = Assembly.GetExecutingAssembly().GetManifestResourceStream("BallGame.Resources." + name);
            new System.Media.SoundPlayer(wav).Play();
        }
    }
}
