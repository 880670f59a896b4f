using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace BallGame
{
    /// <summary>
    /// The online highscore lists. A list page answers one "name TAB score" line an entry, best
    /// first. Any failure throws; the caller turns it into its message.
    /// </summary>
    static class SQL
    {
        public static List<Highscore> getHighscoresDay()
        {
            return getHighscores(URL_TYPE.DAY);
        }

        public static List<Highscore> getHighscoresWeek()
        {
            return getHighscores(URL_TYPE.WEEK);
        }

        public static List<Highscore> getHighscoresMonth()
        {
            return getHighscores(URL_TYPE.MONTH);
        }

        public static List<Highscore> getHighscoresAllTime()
        {
            return getHighscores(URL_TYPE.ALL);
        }

        private static List<Highscore> getHighscores(URL_TYPE ut)
        {
            List<Highscore> list = new List<Highscore>();
            WebRequest request = WebRequest.Create(CopyProtection.getUrl(ut));
            using (WebResponse response = request.GetResponse())
            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Length == 0)
                        continue;
                    int tab = line.LastIndexOf('\t');
                    list.Add(new Highscore(line.Substring(0, tab), int.Parse(line.Substring(tab + 1))));
                }
            }
            return list;
        }

        /// <summary>
        /// Posts the name and the score as form fields to the all-time page.
        /// </summary>
        public static void storeHighscore(string name, int score)
        {
            byte[] form = Encoding.UTF8.GetBytes("name=" + Uri.EscapeDataString(name) + "&score=" + score);
            WebRequest request = WebRequest.Create(CopyProtection.getUrl(URL_TYPE.ALL));
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = form.Length;
            using (Stream s = request.GetRequestStream())
                s.Write(form, 0, form.Length);
            request.GetResponse().Close();
        }
    }
}
