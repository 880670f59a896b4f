/*
 * Checks a numeric code against a value derived from a device id, and assembles a score-list URL.
 * encryptID turns a five-character id into a five-digit string. testStrings compares that result
 * with a code as integers. getUrl adds fixed offsets to stored characters and inserts a suffix
 * chosen by the URL type.
 */
namespace BallGame
{
    static class CopyProtection
    {
        public static bool testStrings(string id, string code) {
            string encryptedID = encryptID(id);

            // Both values are compared as integers, so leading zeros are ignored. A non-numeric
            // code makes int.Parse throw.
            int crypted = int.Parse(encryptedID);
            int givenCode = int.Parse(code);

            return crypted == givenCode;
        }

        public static string encryptID(string id) {
            string newid = "";
            // Needs at least five characters and expects digits. The id characters are reordered
            // by index as 4, 2, 0, 1, 3.
            newid += id[4];
            newid += id[2];
            newid += id[0];
            newid += id[1];
            newid += id[3];

            int a = newid[0] - 48;
            int b = newid[1] - 48;
            int c = newid[2] - 48;
            int d = newid[3] - 48;
            int e = newid[4] - 48;

            // For id "12345", the reorder gives 5, 3, 1, 2, 4. Doubling a and e gives 0 and 8, and
            // the additions give "15463".
            a = (a * 2) % 10;
            e = (e * 2) % 10;

            a = (a + 1) % 10;
            b = (b + 2) % 10;
            c = (c + 3) % 10;
            d = (d + 4) % 10;
            e = (e + 5) % 10;

            return "" + a + b + c + d + e;
        }

        public static string getUrl(URL_TYPE ut) {
            string ret = "";

            char[] cursed = { 'w', 'v', 'v', '.', 'f', 'a', 'l', 'd', '.', 'e', 'w', 'a', 'l', 'p', 'l', 'e', '.', 'S', 'q', 'i', 'p', 'o', 'l', 'i', 'x', '/' };
            byte[] offsets = { 0, 1, 1, 0, 1, 0, 1, 1, 0, 0, 1, 0, 1, 0, 0, 0, 1, 1, 1, 0, 0, 1, 0, 0, 0, 0 };
            int i;
            for (i = 0; i < cursed.Length; i++) 
            { 
                // Each character is raised by 0 or 1 from the matching offsets entry, so both
                // arrays must stay the same length.
                cursed[i] += (char)offsets[i]; 
            }

            ret += "http://";
            ret += new string(cursed);


            
            if (ut == URL_TYPE.DAY)
            {
                ret += "hsDay";
            }
            else if (ut == URL_TYPE.WEEK)
            {
                ret += "hsWeek";
            }
            else if (ut == URL_TYPE.MONTH)
            {
                ret += "hsMonth";
            }
            else 
            {
                ret += "hsAll";
            }

            char[] c2 = { '.', 'o', 'g', 'p' };
            byte[] o2 = { 0, 1, 1, 0 };
            for (i = 0; i < c2.Length; i++)
            {
                c2[i] += (char)o2[i];
            }

            ret += new string(c2);


            return ret;
        }
    }
}
