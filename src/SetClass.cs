/*
 * Holds three limits as a comma-separated string, and checks the running version and a received
 * text array against the main window's settings file. InformationClass needs WebTxData and
 * mainWindow set before use. Index 1 of WebTxData is a marker that records whether the data has
 * been read. The entries from index 5 on are rotated as URLs.
 */
using System;

namespace Heart2
{
    public class DataLimitClass
    {
        public int Max { get; set; }
        public int Min { get; set; }
        public int Range { get; set; }

        public DataLimitClass()
        {
        }

        public void SetString(string ss)
        {
            // A missing field leaves its property unchanged, and an unparsable one sets it to 0,
            // so "10,x" gives Max 10, Min 0 and keeps Range.
            string[] tstr = ss.Split(',');
            if (tstr.Length >= 1)
            {
                int.TryParse(tstr[0], out int m);
                Max = m;
            }

            if (tstr.Length >= 2)
            {
                int.TryParse(tstr[1], out int m);
                Min = m;
            }

            if (tstr.Length >= 3)
            {
                int.TryParse(tstr[2], out int m);
                Range = m;
            }
        }

        public string GetString()
        {
            // Matches the field order SetString reads back.
            return $"{Max},{Min},{Range}";
        }
    }

    public class InformationClass
    {
        public MainWindow mainWindow;
        public string[] WebTxData;
        public int errLevel;
        public string msg1;
        public string msg2;

        public InformationClass()
        {
            msg1 = "";
            msg2 = "";
        }
        //バージョンチェック
        public static bool VersionCheck(string data)
        {
            System.Version ver = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            // Major 1 with Minor 2 gives 1.2, so data "1.3" returns true and "1.2" returns false.
            double nv = ver.Major + ver.Minor / 10d;
            if(!double.TryParse(data, out double wv)) return false;
            if(nv < wv) return true;
            return false;
        }

        public string GetCMURL()
        {
            string ss ="http://www.vendor.example/Products/index.html";
            if (WebTxData == null) return ss;
            // max counts the URL entries, so a length of 8 gives pages 0 to 2.
            int max = WebTxData.Length - 5;
            if (max > 0)
            {
                int page = 0;
                try
                {
                    page = mainWindow.SettingFile.ReadInt("情報", "CMPage", "0");
                    // An out-of-range stored page wraps to 0.
                    if (page >= max) page = 0;
                }
                catch
                {
                    page = 0;
                }
                try
                {
                    ss = WebTxData[5 + page];
                    // Saving page+1 makes the next call return the following entry.
                    mainWindow.SettingFile.WriteInt("情報", "CMPage", page+1);
                }
                catch
                {
                }
            }
            return ss;
        }

        public void setReadFlag(bool b)
        {
            if (WebTxData == null) return;
            // No marker is written while errLevel is non-zero.
            if (errLevel != 0) return;
            try
            {
                if (b)
                    mainWindow.SettingFile.WriteString("情報", "変更日", WebTxData[1]);
                else
                    mainWindow.SettingFile.WriteString("情報", "変更日", "");
            }
            catch
            {
            }
        }

        public bool checkReadFlag()
        {
            // Missing data or an error counts as already read.
            if (WebTxData == null) return true;
            if (errLevel != 0) return true;
            try
            {
                return mainWindow.SettingFile.ReadString("情報", "変更日", "") == WebTxData[1];
            }
            catch
            {
                return false;
            }
        }

    }
}
