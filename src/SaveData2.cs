/*
 * Persists the sound and vibration switches as two digits in a fixed file. load reads them into
 * Globals. If opening fails, load first writes the current Globals values through save and then
 * reopens the file.
 */
using System;
using System.IO;

namespace BallGame
{
    static class SaveData2{

        public static void load() {
            string path = @"\Windows\Tripplix.sav";
            FileStream fs;
            try
            {
                fs = new FileStream(path, FileMode.Open);
            }
            catch (Exception)
            {
                save();
                fs = new FileStream(path, FileMode.Open);
                
            }
            StreamReader sr = new StreamReader(fs);
            string input = sr.ReadLine();
            sr.Close();
            fs.Close();

            // Only a '0' changes a setting, and it can only switch the setting off. Any other
            // character leaves the current Globals value as it is.
            if (input[0] == '0')
            {
                Globals.doSound = false;
            }

            if (input[1] == '0')
            {
                Globals.doVibration = false;
            }
            
            
        }

        public static void save() {

            int sound = 0; int vibr = 0;
            if (Globals.doSound) sound = 1;
            if (Globals.doVibration) vibr = 1;

                string s = sound.ToString() + vibr.ToString();
    
                string path = @"\Windows\Tripplix.sav";

                FileStream fs = new FileStream(path, FileMode.Create);
                BinaryWriter w = new BinaryWriter(fs);
                // Writing a char array adds no length prefix or newline, so the file holds exactly
                // two digits, which ReadLine returns as one line.
                w.Write(s.ToCharArray());
                w.Close();
                fs.Close();


            
        }
    }
}
