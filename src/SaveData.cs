/*
 * Keeps the start count, user code, player name and language flag in a one-line text file, loading
 * it into static fields and Globals.playerName and writing it back. If the file cannot be opened,
 * load writes defaults through save first and then reads them.
 */
using System;
using System.IO;

namespace BallGame
{
    static class SaveData
    {

        public static int numStartsLeft = 0;
        public static string userCode = "60039";
        public static bool german = false;

        public static void load()
        {
            string fileName = @"\Windows\LS_ttempBL.ncb";

            FileStream fs;

            try
            {
                fs = new FileStream(fileName, FileMode.Open);
            }
            catch (Exception)
            {
                userCode = "60039";
                numStartsLeft = 4;
                german = false;
                Globals.playerName = "NoName";
                save();
                fs = new FileStream(fileName, FileMode.Open);
            }

            StreamReader sr = new StreamReader(fs);

            string line = sr.ReadLine();

            sr.Close();
            fs.Close();
            
            // Fields sit at fixed positions, so the start count must stay one digit and the user
            // code five characters.
            numStartsLeft = line[6] - '0'; //377021
            userCode = (line[13] - '0').ToString() + (line[14] - '0').ToString() + (line[15] - '0').ToString() + (line[16] - '0').ToString() + (line[17] - '0').ToString(); //542660
            
            // The name runs from the first '#' to the first '?', so it cannot contain '?'.
            Globals.playerName = line.Substring(line.IndexOf('#')+1, line.IndexOf('?') - line.IndexOf('#')-1); //339472
            if (line.EndsWith("1"))
                german = true;
            
        }

        public static void save()
        {
            int gerVal = 0;
            if (german)
                gerVal = 1;

            string Text2Write = "377021" + numStartsLeft + "542660" + userCode + "339472#" + Globals.playerName + "?" + gerVal;
            string fileName = @"\Windows\LS_ttempBL.ncb";

            FileStream fs = new FileStream(fileName, FileMode.Create);
            BinaryWriter w = new BinaryWriter(fs);

            // Writing a char array adds no length prefix, so the file reads back as plain text.
            w.Write(Text2Write.ToCharArray());
            w.Close();
            fs.Close();

        }
    }
}
