/*
 * Holds one day's record: reading strings in "hi/low/pls" form, times, a weight or temperature
 * value, comments, a check string and a holiday flag, and exposes them as display values for WPF
 * binding. Records are filled from a split CSV row by SetCSVString and written back by
 * ToCsvString, ToCsvString1 or ToCsvString2, while Copy moves content between instances but leaves
 * the date alone. Reading strings are split into three integers by Split or Separate, and
 * GetTextBlock colours them through SetRengColor using targetHi/targetLow and App's range
 * settings. The constructor runs FieldClear, so a new record starts with empty strings rather than
 * null.
 */
using System;
using System.Text;
using System.Windows.Media;
using System.Windows.Controls;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;

namespace Heart2 {
    public class DailyClass {
        /// <summary>
        /// Raw date text exactly as given; kept even when it cannot be parsed, and written
        /// unchanged to every CSV form.
        /// </summary>
        private string _日付;               //yyyy/MM/dd

        /// <summary>
        /// Parsed form of the date, used by DateWeek, week, IsBtn and WeekColor; only the Date
        /// setter updates it.
        /// </summary>
        public DateTime day { get; set; }
        /// <summary>
        /// aux1 and aux2 are read as numbers by 体温, 体温2 and 体温3 (aux1 is the middle value, aux2 the
        /// last); all five aux fields are stored in CSV columns 11 to 15.
        /// </summary>
        public string aux1 { get; set; }
        public string aux2 { get; set; }
        public string aux3 { get; set; }
        public string aux4 { get; set; }
        public string aux5 { get; set; }
        /// <summary>
        /// Holiday keeps this in 0..2 for non-negative input; WeekColor gives 2 priority over 1,
        /// and both take priority over the weekday colours.
        /// </summary>
        private int _holiday;               //基本は 0 で祝日なら 1、再発日なら 2

        private string _朝時間;
        private string _朝血圧;
        /// <summary>
        /// Extra readings in "hi/low/pls" form, read one at a time by Get朝Data1 and together by the
        /// array overloads of Get朝Data and Get朝Data3.
        /// </summary>
        public string 朝血圧1;
        public string 朝血圧2;
        public string 朝血圧3;
        /// <summary>
        /// Row height for binding: 20 shows the 昼 row when f朝昼晩 is set, and 0 collapses it.
        /// </summary>
        public int n昼Height { get { if (f朝昼晩) return 20; return 0; } }
        private string _昼時間;
        private string _昼血圧;
        public string 昼血圧1;
        public string 昼血圧2;
        public string 昼血圧3;

        private string _夜時間;
        private string _夜血圧;
        public string 夜血圧1;
        public string 夜血圧2;
        public string 夜血圧3;

        private string _体重;
        /// <summary>
        /// Reference day for IsBtn, captured once in the constructor, so a record kept past
        /// midnight still compares against the day it was created.
        /// </summary>
        public DateTime today;
        /// <summary>
        /// Selects the 体温 layout: 0 shows _体重 as is, 1 shows two values, 2 shows three; any other
        /// value also falls back to _体重.
        /// </summary>
        public int n体温検査回数;
        public bool f朝昼晩;
        /// <summary>
        /// Hour threshold for 夜時間1: hours from 0 up to f25h - 1 are shown as 24 or more; 0 turns
        /// the shift off.
        /// </summary>
        public int f25h;

        private string _コメント;
        private string _チェック;
        private string _コメント2;

        private bool _empty;
        /// <summary>
        /// The setter stores the text even when it is malformed; in that case day becomes
        /// default(DateTime), which IsBtn then treats as out of range.
        /// </summary>
        public string Date {
            get { return _日付; }
            set { 
                try {
                // The culture is fixed so that "/" in the format string matches a literal slash
                // whatever the machine's date separator is.
                CultureInfo cu = new CultureInfo("en-US");
                day = DateTime.ParseExact(value, "yyyy/MM/dd", cu);
                }
                catch {
                    day = new DateTime();
                }
                _日付 = value;
            }
        }

        public string DateWeek { 
            get {
                // Month and day, then the weekday name in parentheses; "ddd" follows the current
                // culture, so the weekday text depends on the UI language.
                return day.ToString("MM") + "/" + day.ToString("dd (ddd)");
            }
        }
        /// <summary>
        /// Derived from day, 0 for Sunday to 6 for Saturday; any value written through the setter
        /// is ignored.
        /// </summary>
        public int week { get { return (int)day.DayOfWeek; } set { ; } }
        public int Holiday {
            get { return _holiday; }
            // Wraps values into 0..2, for example 4 becomes 1 and 5 becomes 2.
            set { _holiday = value % 3; } 
        }
        public string 朝時間 {
            get { return _朝時間; }
            set { _朝時間 = value; }
        }
        public string 朝血圧 {
            get { return _朝血圧; }
            set { _朝血圧 = value; }
        }
        /// <summary>
        /// Each get builds a new TextBlock from the current reading; the codes 0 and 11 to 13 are
        /// resolved in GetTextBlock.
        /// </summary>
        public TextBlock 朝血圧txb { get { return GetTextBlock(0); } }
        public TextBlock 朝血圧1txb { get { return GetTextBlock(11); } }
        public TextBlock 朝血圧2txb { get { return GetTextBlock(12); } }
        public TextBlock 朝血圧3txb { get { return GetTextBlock(13); } }

        public string 昼時間 { get { return _昼時間; } set { _昼時間 = value; } }
        public string 昼血圧 {
            get { return _昼血圧; }
            set { _昼血圧 = value; }
        }
        public TextBlock 昼血圧txb { get { return GetTextBlock(1); } }
        public TextBlock 昼血圧1txb { get { return GetTextBlock(21); } }
        public TextBlock 昼血圧2txb { get { return GetTextBlock(22); } }
        public TextBlock 昼血圧3txb { get { return GetTextBlock(23); } }

        public string 夜時間 {
            get { return _夜時間; }
            set { _夜時間 = value; }
        }

        /// <summary>
        /// Shows early-morning times past midnight as hours 24 and up. With f25h = 3, "01:30"
        /// passes every check, hh = 1 is not above 2, so the result is "25:30", while "04:00" is
        /// returned unchanged. The "06:00" test is a string comparison, so it relies on two-digit
        /// hours.
        /// </summary>
        public string 夜時間1 {
            get { 
                if(_夜時間 == "") {
                    return _夜時間;
                }
                if(string.Compare(_夜時間 ,"06:00") >= 0) {
                    return _夜時間;
                }
                if (f25h == 0) {
                    return _夜時間;
                }
                // Both parts go through int.Parse, so they are expected to be plain integers once
                // the string passes the earlier checks.
                string[] a = _夜時間.Split(':');
                if(a.Length != 2) {
                    return _夜時間;
                }
                int hh = int.Parse(a[0]);           //0:00～05:59
                if (hh > f25h - 1) {
                    return _夜時間;
                }
                int mm = int.Parse(a[1]);
                return  string.Format("{0}:{1:00}", hh + 24, mm);
            }
        }
        public TextBlock 夜血圧txb { get { return GetTextBlock(2); } }
        public TextBlock 夜血圧1txb { get { return GetTextBlock(31); } }
        public TextBlock 夜血圧2txb { get { return GetTextBlock(32); } }
        public TextBlock 夜血圧3txb { get { return GetTextBlock(33); } }
        public string 夜血圧 {
            get { return _夜血圧; }
            set { _夜血圧 = value; }
        }

        public string 体重 {
            get { return _体重; }
            set { _体重 = value; }
        }
        /// <summary>
        /// Formats each value with one decimal and pads it to four characters, for example 36.5 to
        /// "36.5" and 5.2 to " 5.2". A missing value becomes four spaces, so the slashes stay
        /// aligned. A zero or unparsable value counts as missing, because TryParse leaves 0 on
        /// failure.
        /// </summary>
        public string 体温 {
            get {
                if(n体温検査回数 == 0) {            //体温検査なし
                    return _体重;
                }
                string t1 = "    ";
                string t2 = "    ";
                string t3 = "    ";
                double d1;
                double.TryParse(_体重, out d1);
                if (d1 != 0) {
                    t1 = string.Format("{0, 4}", string.Format("{0:##0.0}", d1));
                }
                double d2;
                double.TryParse(aux2, out d2);
                if (d2 != 0) {
                    t3 = string.Format("{0, 4}", string.Format("{0:##0.0}", d2));
                }
                if (n体温検査回数 == 1) {       //体温３回検査
                    if (d1 == 0 && d2 == 0 ) {
                        return "";
                    }
                    // With only aux2 missing, this gives "36.5/    "; the middle value aux1 is not
                    // shown in this mode.
                    return t1 + "/" + t3;
                }
                if (n体温検査回数 == 2) {       //体温５回検査

                    double d3;
                    double.TryParse(aux1, out d3);
                    if (d3 != 0) {
                        t2 = string.Format("{0, 4}", string.Format("{0:##0.0}", d3));
                    }
                    // Returns an empty cell rather than "    /    /    " when all three values are
                    // absent.
                    if (d1 == 0 && d2 == 0 && d3 == 0) {
                        return "";
                    }
                    return t1 + "/" + t2 + "/" + t3;
                }
                return _体重;

            }
        }
        /// <summary>
        /// Numeric value of _体重; 0 when it is empty or cannot be parsed.
        /// </summary>
        public double weigth {
            get {
                double width;

                double.TryParse(_体重, out width);
                return width;
            }
        }
        /// <summary>
        /// Height 20 shows the first temperature row in three-value mode, or in two-value mode when
        /// f朝昼晩 is set; otherwise 0 hides it.
        /// </summary>
        public int 体温1Height {
            get {
                if(n体温検査回数 == 2) {
                    return 20;
                }
                if(n体温検査回数 == 1) {
                    if (f朝昼晩) {
                        return 20;
                    }
                }
                return 0;
            }
        }
        /// <summary>
        /// Any positive count shows the second row.
        /// </summary>
        public int 体温2Height {
            get {
                if (n体温検査回数 > 0) {
                    return 20;
                }
                return 0;
            }
        }
        /// <summary>
        /// Returned raw, without the one-decimal formatting that 体温2 and 体温3 apply.
        /// </summary>
        public string 体温1 {
            get {
                return _体重;
            }
        }
        /// <summary>
        /// aux1 formatted like the values in 体温, or "" when it is zero or cannot be parsed.
        /// </summary>
        public string 体温2 {
            get {
                string t1 = "";
                double d1;
                double.TryParse(aux1, out d1);
                if (d1 != 0) {
                    t1 = string.Format("{0, 4}", string.Format("{0:##0.0}", d1));
                }
                if (d1 == 0) {
                    return "";
                }
                return t1;
            }
        }
        /// <summary>
        /// Same as 体温2, but for aux2.
        /// </summary>
        public string 体温3 {
            get {
                string t1 = "";
                double d1;
                double.TryParse(aux2, out d1);
                if (d1 != 0) {
                    t1 = string.Format("{0, 4}", string.Format("{0:##0.0}", d1));
                }
                if (d1 == 0) {
                    return "";
                }
                return t1;
            }
        }
        public string チェック {
            get { return _チェック; }
            set { _チェック = value; }
        }
        public string コメント {
            get { return _コメント; }
            set { _コメント = value; }
        }
        public string コメント2 {
            get { return _コメント2; }
            set { _コメント2 = value; }
        }

        public bool IsEmpty {
            get { return _empty; }
            set { _empty = value; }
        }
        /// <summary>
        /// Hidden for an empty date, a future day, or a day more than ten years before today. A
        /// date that failed to parse leaves day at its default, which is older than ten years, so
        /// it is hidden too.
        /// </summary>
        public Visibility IsBtn {
            get {
                if(_日付 == "") {
                    return Visibility.Hidden;
                }
                if(day > today) {
                    return Visibility.Hidden;
                }
                if(day < today.AddYears(-10)) {
                    return Visibility.Hidden;
                }
                
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Holiday flags are checked before the weekday, so a flag of 1 on a Sunday shows black,
        /// not red.
        /// </summary>
        public Brush WeekColor {
            get {
                if (_holiday == 2) {            //再発
                    return Brushes.Magenta;
                }
                if(_holiday == 1) {             //祝日
                    return Brushes.Black;
                }
                if(week == 0) {                 //日曜日
                    return Brushes.Red;
                }
                if (week == 6) {                //土曜日
                    return Brushes.Blue;
                }
                return Brushes.Black;
            }
        }
        /// <summary>
        /// Thresholds that GetTextBlock passes to SetRengColor: the first number is compared with
        /// targetHi and the second with targetLow.
        /// </summary>
        public int targetHi = 135;
        public int targetLow = 80;
        public int color_type = 1;
        public DailyClass() {
            today = DateTime.Today;
            // Set directly, not through Date, so day keeps its default until Date is assigned.
            _日付 = "";
            FieldClear();
        }

        /// <summary>
        /// Resets all content and marks the record empty. _日付, day, today and the display settings
        /// (f朝昼晩, n体温検査回数, f25h and the targets) are left unchanged.
        /// </summary>
        public void FieldClear() {
            _empty = true;
            _朝時間 = "";
            _朝血圧 = "";
            _昼時間 = "";
            _昼血圧 = "";
            _夜時間 = "";
            _夜血圧 = "";
            _体重 = "";
            _コメント = "";
            _チェック = "";
            _コメント2 = "";
            _holiday = 0;
            朝血圧1 = "";
            朝血圧2 = "";
            朝血圧3 = "";
            昼血圧1 = "";
            昼血圧2 = "";
            昼血圧3 = "";
            夜血圧1 = "";
            夜血圧2 = "";
            夜血圧3 = "";

            aux1 = "";
            aux2 = "";
            aux3 = "";
            aux4 = "";
            aux5 = "";

        }
        /// <summary>
        /// Column order matches the indexes read by SetCSVString: date, three time/reading pairs,
        /// _体重, comment, check, holiday, aux1 to aux5, then the extras in 朝, 夜, 昼 order. _コメント2 is
        /// left out and is written by ToCsvString2.
        /// </summary>
        public string ToCsvString() {
            if (_empty) {
                return "";
            }
            // Double quotes become single quotes before the comment is wrapped in quotes, so the
            // wrapping quotes are the only ones in the field and any commas inside it stay within
            // one field.
            string co = _コメント.Replace('"','\'');
            if (co != "") {
                co = "\"" + co + "\"";
            }

            // A holiday value of 0 is written as an empty column.
            string h = _holiday.ToString();
            if(h == "0") {
                h = "";
            }
            string res = _日付 + "," + _朝時間 + "," + _朝血圧 + "," + _昼時間 + "," + _昼血圧 + "," + _夜時間 + "," + _夜血圧 + "," + _体重 + "," + co + "," + _チェック + "," + h + "," + aux1 + "," + aux2 + "," + aux3 + "," + aux4 + "," + aux5 + "," + 朝血圧1 + "," + 朝血圧2 + "," + 朝血圧3 + "," + 夜血圧1 + "," + 夜血圧2 + "," + 夜血圧3 + "," + 昼血圧1 + "," + 昼血圧2 + "," + 昼血圧3 + ",";
            // Drops trailing empty columns. With only the date and 朝時間 set, "D,07:00,,,…," becomes
            // "D,07:00". Index 0 is never examined, so if nothing but commas follows the first
            // character, the whole string comes back unchanged.
            for (int i = res.Length; i > 1; i--) {
                if (res[i-1] != ',') {
                    return res.Substring(0, i);
                }
            }
            return res;
        }
        /// <summary>
        /// Unlike ToCsvString, the extras come in 朝, 昼, 夜 order, the comment is last and unquoted
        /// (with quotes still replaced), and trailing commas are kept, so every row has the same
        /// column count.
        /// </summary>
        public string ToCsvString1() {
            if (_empty) {
                return "";
            }
            string co = _コメント.Replace('"', '\'');

            string h = _holiday.ToString();
            if (h == "0") {
                h = "";
            }
            string res = _日付 + "," + _朝時間 + "," + _朝血圧 + "," + _昼時間 + "," + _昼血圧 + "," + _夜時間 + "," + _夜血圧 + "," + _体重 + "," + _チェック + "," + h + "," + aux1 + "," + aux2 + "," + aux3 + "," + aux4 + "," + aux5 + "," + 朝血圧1 + "," + 朝血圧2 + "," + 朝血圧3 + "," + 昼血圧1 + "," + 昼血圧2 + "," + 昼血圧3 + "," + 夜血圧1 + "," + 夜血圧2 + "," + 夜血圧3 + "," + co;
            return res;
        }
        /// <summary>
        /// Writes a row only when _コメント2 has text. Base64 of its UTF-8 bytes keeps commas, quotes
        /// and line breaks in the comment from breaking the "date,value" row.
        /// </summary>
        public string ToCsvString2() {
            if (_empty) {
                return "";
            }
            if (_コメント2 == "") {
                return "";
            }
            string s = "";
            s = Convert.ToBase64String(Encoding.UTF8.GetBytes(_コメント2));
            return _日付 + "," + s;
        }
        /// <summary>
        /// Trims the caller's array in place. Fields beyond the array's length keep their previous
        /// values, so calling FieldClear first gives a clean record.
        /// </summary>
        public void SetCSVString(string[] array) {
            int num = array.Length;
            for (int i = 0; i < num; i++) {
                array[i] = array[i].Trim();
            }
            // A row holding only the date stays empty; any row with at least two columns counts as
            // filled here.
            _empty = true;
            if (num == 0) {
                return;
            }
            // Stored directly in the field, not through Date, so day, week and the display getters
            // are not updated by loading.
            _日付 = array[0];
            if(num == 1) {
                return;
            }
            _朝時間 = array[1];
            _empty = false;
            if (num == 2) {
                return;
            }
            _朝血圧 = array[2];
            if(num == 3)
            {
                return;
            }
            _昼時間 = array[3];
            if (num == 4) {
                return;
            }
            _昼血圧 = array[4];
            if (num == 5) {
                return;
            }
            _夜時間 = array[5];
            if (num == 6) {
                return;
            }
            _夜血圧 = array[6];
            if (num == 7) {
                return;
            }
            _体重 = array[7];
            if (num == 8) {
                return;
            }
            _コメント = array[8];
            if (num == 9) {
                return;
            }
            _チェック = array[9];
            if (num == 10) {
                return;
            }
            // Only "1" and "2" are recognised; any other text, including blank, gives 0.
            _holiday = 0;
            if(array[10] == "1") {
                _holiday = 1;
            }
            if (array[10] == "2") {
                _holiday = 2;
            }
            if (num == 11) {
                return;
            }
            aux1 = array[11];
            if (num == 12) {
                return;
            }
            aux2 = array[12];
            if (num == 13) {
                return;
            }
            aux3 = array[13];
            if (num == 14) {
                return;
            }
            aux4 = array[14];
            if (num == 15) {
                return;
            }
            aux5 = array[15];
            if (num == 16) {
                return;
            }
            朝血圧1 = array[16];
            if (num == 17) {
                return;
            }
            朝血圧2 = array[17];
            if (num == 18) {
                return;
            }
            朝血圧3 = array[18];
            if (num == 19) {
                return;
            }
            夜血圧1 = array[19];
            if (num == 20) {
                return;
            }
            夜血圧2 = array[20];
            if (num == 21) {
                return;
            }
            夜血圧3 = array[21];
            if (num == 22) {
                return;
            }
            昼血圧1 = array[22];
            if (num == 23) {
                return;
            }
            昼血圧2 = array[23];
            if (num == 24) {
                return;
            }
            昼血圧3 = array[24];
            // This check is reached only when all 25 columns are present. Such a row is marked
            // empty again if columns 1 to 10 are all blank, but a shorter row with blank columns
            // stays non-empty.
            if(	array[1] == "" && 
                array[2] == "" && 
                array[3] == "" && 
                array[4] == "" && 
                array[5] == "" && 
                array[6] == "" && 
                array[7] == "" &&
                array[8] == "" &&
                array[9] == "" &&
                array[10] == "") {
                _empty = true;
            }

       }
        /// <summary>
        /// Copies content fields only; _日付, day, today and the display settings stay as they are,
        /// so the target keeps its own date.
        /// </summary>
        public void Copy(DailyClass rec) {
            _empty = rec.IsEmpty;
            _朝時間 = rec.朝時間;
            _朝血圧 = rec.朝血圧;
            _昼時間 = rec.昼時間;
            _昼血圧 = rec.昼血圧;
            _夜時間 = rec.夜時間;
            _夜血圧 = rec.夜血圧;
            _体重 = rec.体重;
            _コメント = rec.コメント;
            _チェック = rec.チェック;
            _コメント2 = rec.コメント2;
            _holiday = rec._holiday;
            aux1 = rec.aux1;
            aux2 = rec.aux2;
            aux3 = rec.aux3;
            aux4 = rec.aux4;
            aux5 = rec.aux5;

            朝血圧1 = rec.朝血圧1;
            朝血圧2 = rec.朝血圧2;
            朝血圧3 = rec.朝血圧3;

            昼血圧1 = rec.昼血圧1;
            昼血圧2 = rec.昼血圧2;
            昼血圧3 = rec.昼血圧3;

            夜血圧1 = rec.夜血圧1;
            夜血圧2 = rec.夜血圧2;
            夜血圧3 = rec.夜血圧3;
        }

        /// <summary>
        /// Splits "hi/low/pls" into three integers; "120/80/70" gives 120, 80 and 70. Null returns
        /// true with zeros, while "" or "120/80" return false, because the split does not give
        /// three parts. A non-numeric part becomes 0 but still returns true.
        /// </summary>
        public static bool Separate(string data, out int hi,out int low,out int pls) {
            hi = 0;
            low = 0;
            pls = 0;
            if (data == null) {
                return true;
            }
            string[] techii = data.Split('/');

            if (techii.Length != 3) {
                return false;
            };
            int.TryParse(techii[0], out hi);
            int.TryParse(techii[1], out low);
            int.TryParse(techii[2], out pls);

            return true;
        }

        /// <summary>
        /// FieldClear leaves the field as "", which Split rejects, so an empty reading returns
        /// false with zeros.
        /// </summary>
        public bool Get朝Data(out int hi,out int low,out int pls) {
            hi = 0;
            low = 0;
            pls = 0;
            return Split(_朝血圧, ref hi, ref low, ref pls);
        }
        public bool Get昼Data(out int hi, out int low, out int pls) {
            hi = 0;
            low = 0;
            pls = 0;
            return Split(_昼血圧, ref hi, ref low, ref pls);
        }
        public bool Get夜Data(out int hi, out int low, out int pls) {
            hi = 0;
            low = 0;
            pls = 0;
            return Split(_夜血圧, ref hi, ref low, ref pls);
        }
        /// <summary>
        /// n = 0 reads the main reading and 1 or 2 read the matching extra; any other n, negative
        /// included, reads 朝血圧3.
        /// </summary>
        public bool Get朝Data1(int n,out int hi, out int low, out int pls) {
            hi = 0;
            low = 0;
            pls = 0;
            string data = null;
            if(n ==0) {
                data = _朝血圧;
            }
            else if(n==1) {
                data = 朝血圧1;
            }
            else if (n == 2) {
                data = 朝血圧2;
            }
            else {
                data = 朝血圧3;
            }
            if (data == null) {
                return true;
            }
            return Split(data, ref hi, ref low, ref pls);
        }
        public bool Get昼Data1(int n,out int hi, out int low, out int pls) {
            hi = 0;
            low = 0;
            pls = 0;
            string data = null;
            if (n == 0) {
                data = _昼血圧;
            }
            else if (n == 1) {
                data = 昼血圧1;
            }
            else if (n == 2) {
                data = 昼血圧2;
            }
            else {
                data = 昼血圧3;
            }
            return Split(data, ref hi, ref low, ref pls);
        }
        public bool Get夜Data1(int n,out int hi, out int low, out int pls) {
            hi = 0;
            low = 0;
            pls = 0;
            string data = null;
            if (n == 0) {
                data = _夜血圧;
            }
            else if (n == 1) {
                data = 夜血圧1;
            }
            else if (n == 2) {
                data = 夜血圧2;
            }
            else {
                data = 夜血圧3;
            }
            return Split(data, ref hi, ref low, ref pls);
        }
        /// <summary>
        /// Returns false with all zeros when the first extra reading is zero or missing. A missing
        /// second or third reading copies the first, and then each array is sorted on its own, so
        /// index 0 holds the minimum and index 2 the maximum. For example, "130/85/70", "" and
        /// "120/80/75" give hi [120,130,130], low [80,85,85] and pls [70,70,75]. After sorting, a
        /// column no longer belongs to a single reading.
        /// </summary>
        public bool Get朝Data(out int[] hi,out int[] low,out int[] pls) {
            hi = new int[3];
            low = new int[3];
            pls = new int[3];

            hi[0] = 0;
            low[0] = 0;
            pls[0] = 0;
            Split(朝血圧1, ref hi[0], ref low[0], ref pls[0]);
            if(hi[0] == 0 && low[0] == 0 && pls[0] == 0) {
                return false;
            }
            Split(朝血圧2, ref hi[1], ref low[1], ref pls[1]);
            if (hi[1] == 0 && low[1] == 0 && pls[1] == 0) {
                hi[1] = hi[0];  low[1] = low[0];    pls[1] = pls[0];
            }
            Split(朝血圧3, ref hi[2], ref low[2], ref pls[2]);
            if (hi[2] == 0 && low[2] == 0 && pls[2] == 0) {
                hi[2] = hi[0];  low[2] = low[0];    pls[2] = pls[0];
            }
            Array.Sort(hi);
            Array.Sort(low);
            Array.Sort(pls);
            return true;
        }
        /// <summary>
        /// Same steps as the 朝 overload, applied to the 昼 extras.
        /// </summary>
        public bool Get昼Data(out int[] hi, out int[] low, out int[] pls) {
            hi = new int[3];
            low = new int[3];
            pls = new int[3];
            hi[0] = 0;
            low[0] = 0;
            pls[0] = 0;
            Split(昼血圧1, ref hi[0], ref low[0], ref pls[0]);
            if (hi[0] == 0 && low[0] == 0 && pls[0] == 0) {
                return false;
            }
            Split(昼血圧2, ref hi[1], ref low[1], ref pls[1]);
            if (hi[1] == 0 && low[1] == 0 && pls[1] == 0) {
                hi[1] = hi[0]; low[1] = low[0]; pls[1] = pls[0];
            }
            Split(昼血圧3, ref hi[2], ref low[2], ref pls[2]);
            if (hi[2] == 0 && low[2] == 0 && pls[2] == 0) {
                hi[2] = hi[0]; low[2] = low[0]; pls[2] = pls[0];
            }
            Array.Sort(hi);
            Array.Sort(low);
            Array.Sort(pls);
            return true;
        }
        /// <summary>
        /// Same steps as the 朝 overload, applied to the 夜 extras.
        /// </summary>
        public bool Get夜Data(out int[] hi, out int[] low, out int[] pls) {
            hi = new int[3];
            low = new int[3];
            pls = new int[3];
            hi[0] = 0;
            low[0] = 0;
            pls[0] = 0;
            Split(夜血圧1, ref hi[0], ref low[0], ref pls[0]);
            if (hi[0] == 0 && low[0] == 0 && pls[0] == 0) {
                return false;
            }
            Split(夜血圧2, ref hi[1], ref low[1], ref pls[1]);
            if (hi[1] == 0 && low[1] == 0 && pls[1] == 0) {
                hi[1] = hi[0]; low[1] = low[0]; pls[1] = pls[0];
            }
            Split(夜血圧3, ref hi[2], ref low[2], ref pls[2]);
            if (hi[2] == 0 && low[2] == 0 && pls[2] == 0) {
                hi[2] = hi[0]; low[2] = low[0]; pls[2] = pls[0];
            }
            Array.Sort(hi);
            Array.Sort(low);
            Array.Sort(pls);
            return true;
        }
        /// <summary>
        /// Like Get朝Data with arrays, but unsorted, so index i still holds the full hi/low/pls
        /// triple of reading i, or a copy of the first reading.
        /// </summary>
        public bool Get朝Data3(out int[] hi, out int[] low, out int[] pls) {
            hi = new int[3];
            low = new int[3];
            pls = new int[3];

            hi[0] = 0;
            low[0] = 0;
            pls[0] = 0;
            Split(朝血圧1, ref hi[0], ref low[0], ref pls[0]);
            if (hi[0] == 0 && low[0] == 0 && pls[0] == 0) {
                return false;
            }
            Split(朝血圧2, ref hi[1], ref low[1], ref pls[1]);
            if (hi[1] == 0 && low[1] == 0 && pls[1] == 0) {
                hi[1] = hi[0]; low[1] = low[0]; pls[1] = pls[0];
            }
            Split(朝血圧3, ref hi[2], ref low[2], ref pls[2]);
            if (hi[2] == 0 && low[2] == 0 && pls[2] == 0) {
                hi[2] = hi[0]; low[2] = low[0]; pls[2] = pls[0];
            }
            return true;
        }
        /// <summary>
        /// Unsorted version for the 昼 extras; see Get朝Data3.
        /// </summary>
        public bool Get昼Data3(out int[] hi, out int[] low, out int[] pls) {
            hi = new int[3];
            low = new int[3];
            pls = new int[3];
            hi[0] = 0;
            low[0] = 0;
            pls[0] = 0;
            Split(昼血圧1, ref hi[0], ref low[0], ref pls[0]);
            if (hi[0] == 0 && low[0] == 0 && pls[0] == 0) {
                return false;
            }
            Split(昼血圧2, ref hi[1], ref low[1], ref pls[1]);
            if (hi[1] == 0 && low[1] == 0 && pls[1] == 0) {
                hi[1] = hi[0]; low[1] = low[0]; pls[1] = pls[0];
            }
            Split(昼血圧3, ref hi[2], ref low[2], ref pls[2]);
            if (hi[2] == 0 && low[2] == 0 && pls[2] == 0) {
                hi[2] = hi[0]; low[2] = low[0]; pls[2] = pls[0];
            }
            return true;
        }
        /// <summary>
        /// Unsorted version for the 夜 extras; see Get朝Data3.
        /// </summary>
        public bool Get夜Data3(out int[] hi, out int[] low, out int[] pls) {
            hi = new int[3];
            low = new int[3];
            pls = new int[3];
            hi[0] = 0;
            low[0] = 0;
            pls[0] = 0;
            Split(夜血圧1, ref hi[0], ref low[0], ref pls[0]);
            if (hi[0] == 0 && low[0] == 0 && pls[0] == 0) {
                return false;
            }
            Split(夜血圧2, ref hi[1], ref low[1], ref pls[1]);
            if (hi[1] == 0 && low[1] == 0 && pls[1] == 0) {
                hi[1] = hi[0]; low[1] = low[0]; pls[1] = pls[0];
            }
            Split(夜血圧3, ref hi[2], ref low[2], ref pls[2]);
            if (hi[2] == 0 && low[2] == 0 && pls[2] == 0) {
                hi[2] = hi[0]; low[2] = low[0]; pls[2] = pls[0];
            }
            return true;
        }
        /// <summary>
        /// Sets position n (modulo 6) to the digit n + 1 and leaves the others alone; n = 2 on
        /// "------" gives "--3---". A string shorter than six is first reset to six dashes. The
        /// result is always six characters, so anything beyond the sixth is dropped.
        /// </summary>
        public void setCheck(int n, int mode) {
            n %= 6;
            if(_チェック.Length < 6) {
                _チェック = "------";
            }
            if (n == 0) {
                _チェック = "1" + _チェック.Substring(1, 5);
            }
            else if (n == 1) {
                _チェック = _チェック.Substring(0, 1) + "2" + _チェック.Substring(2, 4);
            }
            else if (n == 2) {
                _チェック = _チェック.Substring(0, 2) + "3" + _チェック.Substring(3, 3);
            }
            else if (n == 3) {
                _チェック = _チェック.Substring(0, 3) + "4" + _チェック.Substring(4, 2);
            }
            else if (n == 4) {
                _チェック = _チェック.Substring(0, 4) + "5" + _チェック.Substring(5, 1);
            }
            else if (n == 5) {
                _チェック = _チェック.Substring(0, 5) + "6";
            }
        }

        /// <summary>
        /// Same parsing as Separate, but through ref. When the data is null or does not split into
        /// three parts, the caller's values are left untouched, which is why the array overloads
        /// can test for all zeros afterwards.
        /// </summary>
        private bool Split(string data,ref int hi, ref int low, ref int pls) {
            if (data == null) {
                return true;
            }
            string[] techii = data.Split('/');

            if (techii.Length != 3) {
                return false;
            };
            int.TryParse(techii[0], out hi);
            int.TryParse(techii[1], out low);
            int.TryParse(techii[2], out pls);

            return true;
        }

        /// <summary>
        /// The code picks the reading: 0, 1 and 2 are the main 朝, 昼 and 夜 readings; in two-digit
        /// codes the tens digit picks 朝, 昼 or 夜 and the units digit picks extra 1 to 3. An unknown
        /// code, or a reading that is empty, malformed or all zero, returns a TextBlock with no
        /// text.
        /// </summary>
        public TextBlock GetTextBlock(int t) {
            TextBlock rtn = new TextBlock();


            int n1 = 0, n2 = 0, n3 = 0;
            if (t == 0) {
                Get朝Data(out n1, out n2, out n3);
            }
            else if (t == 1) {
                Get昼Data(out n1, out n2, out n3);
            }
            else if (t == 2) {
                Get夜Data(out n1, out n2, out n3);
            }
            else if (t == 11) {
                Get朝Data1(1,out n1, out n2, out n3);
            }
            else if (t == 12) {
                Get朝Data1(2,out n1, out n2, out n3);
            }
            else if (t == 13) {
                Get朝Data1(3, out n1, out n2, out n3);
            }
            else if (t == 21) {
                Get昼Data1(1, out n1, out n2, out n3);
            }
            else if (t == 22) {
                Get昼Data1(2, out n1, out n2, out n3);
            }
            else if (t == 23) {
                Get昼Data1(3, out n1, out n2, out n3);
            }
            else if (t == 31) {
                Get夜Data1(1, out n1, out n2, out n3);
            }
            else if (t == 32) {
                Get夜Data1(2, out n1, out n2, out n3);
            }
            else if (t == 33) {
                Get夜Data1(3, out n1, out n2, out n3);
            }

            if (n1 == 0 && n2 == 0 && n3 == 0) {
                return rtn;
            }

            SetRengColor(n1, n2, n3,targetHi,targetLow,ref rtn);
            return rtn;
        }
        /// <summary>
        /// Builds "hi/low/pls" as runs, each number right-aligned to width 3, such as "138/ 85/
        /// 70". Pulse is always black. For hi, with mode 1 and the two ranges at 5 and 15 above
        /// targetHi 135: 138 is black, 145 dark goldenrod, 150 red. Mode 0 never colours, and any
        /// other mode uses only color_rang2 for a black or red split.
        /// </summary>
        public static void SetRengColor(int n1, int n2, int n3,int targetHi,int targetLow,ref TextBlock tb) {
            string s;
            if(App.color_rangType == 0) {
                s = string.Format("{0,3}", n1);
                tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Black });
            }
            else if(App.color_rangType == 1) {
                if(n1 < (targetHi + App.color_rang1)) {
                    s = string.Format("{0,3}", n1);
                    tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Black });
                }
                else if (n1 < (targetHi + App.color_rang2)) {
                    s = string.Format("{0,3}", n1);
                    tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.DarkGoldenrod });
                }
                else {
                    s = string.Format("{0,3}", n1);
                    tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Red });
                }
            }
            else {
                if (n1 < (targetHi + App.color_rang2)) {
                    s = string.Format("{0,3}", n1);
                    tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Black });
                }
                else {
                    s = string.Format("{0,3}", n1);
                    tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Red });
                }
            }
            tb.Inlines.Add(new System.Windows.Documents.Run("/") { Foreground = Brushes.Black });
            s = string.Format("{0,3}", n2);


            // The second number uses the same banding as the first, measured from targetLow.
            if(App.color_rangType == 0) {
                tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Black });
            }
            else if (App.color_rangType == 1) {
                if (n2 < (targetLow + App.color_rang1)) {
                    tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Black });
                }
                else if (n2 < (targetLow + App.color_rang2)) {
                    tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.DarkGoldenrod });
                }
                else {
                    tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Red });
                }
            }
            else {
                if (n2 < (targetLow + App.color_rang2)) {
                    tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Black });
                }
                else {
                    tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Red });
                }
            }
            // The slash before the pulse is part of the same run, so it shares the pulse's black
            // colour.
            s = string.Format("/{0,3}", n3);
            tb.Inlines.Add(new System.Windows.Documents.Run(s) { Foreground = Brushes.Black });
        }

    }
}
