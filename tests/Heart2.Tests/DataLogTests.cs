/*
 * Checks DataLogClass, which holds one DailyClass per day from 2006/01/01 through 1 January of the
 * year after the given day. Slot lookup, copying records in, month and 31-day windows, and
 * look-back searches all run against a log built for a fixed day. The file also covers the CSV and
 * diary line forms of DailyClass and the string form of DataLimitClass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Heart2;
using Xunit;

namespace Heart2.Tests
{
    public class DataLogTests
    {
        /// <summary>
        /// A fixed today keeps the list's last date (2027/01/01) and every expected index stable
        /// from run to run.
        /// </summary>
        static readonly DateTime Today = new DateTime(2026, 12, 13);

        /// <summary>
        /// Splits on plain commas, which works only for lines without quoted commas; the round-trip
        /// test uses TextFieldParser for those.
        /// </summary>
        static DailyClass Rec(string csv)
        {
            var rec = new DailyClass();
            rec.SetCSVString(csv.Split(','));
            return rec;
        }

        [Fact]
        public void SlotsAndListPositionsMapToTheSameDate()
        {
            var log = new DataLogClass(Today);
            var top = new DateTime(2006, 1, 1);

            Assert.Equal("2006/01/01", log.logList[0].Date);
            // GetListPr counts days from 2006/01/01, so the day 400 days later is list index 400,
            // and that slot's Date is in the invariant yyyy/MM/dd form.
            Assert.Equal(400, log.GetListPr(top.AddDays(400)));
            Assert.Equal(top.AddDays(400).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture), log.logList[400].Date);
            // GetRecData returns the very object stored in logList, since Assert.Same checks
            // reference identity; 2024/02/29 tests a leap day.
            Assert.Same(log.GetRecData(new DateTime(2024, 2, 29)), log.logList[log.GetListPr(new DateTime(2024, 2, 29))]);
            // past the last list entry falls back to the first
            Assert.Equal(0, log.GetListPr(new DateTime(2030, 1, 1)));
            // the list ends with 1 January of next year
            Assert.Equal("2027/01/01", log.logList[log.logList.Count - 1].Date);
        }

        [Fact]
        public void SetRecDataCopiesValuesIntoTheDatedSlot()
        {
            var log = new DataLogClass(Today);
            // The first field is a placeholder, and the test expects the slot's Date to be the
            // target date rather than x.
            log.SetRecData(new DateTime(2026, 3, 2), Rec("x,07:00,130/ 80/ 70"));

            // slot holds the shared reference, so the later asserts would see any change the 1990
            // call made.
            DailyClass slot = log.GetRecData(new DateTime(2026, 3, 2));
            Assert.Equal("2026/03/02", slot.Date);
            Assert.Equal("130/ 80/ 70", slot.朝血圧);
            Assert.False(slot.IsEmpty);
            // a date outside the 21 years is ignored and changes no slot
            log.SetRecData(new DateTime(1990, 1, 1), Rec("x,07:00"));
            Assert.Equal("130/ 80/ 70", slot.朝血圧);
            // Slot 0 (2006/01/01) staying empty shows that the 1990 date was not clamped onto the
            // first slot.
            Assert.True(log.logList[0].IsEmpty);
        }

        [Fact]
        public void MonthAnd31DayListsCoverTheRightDays()
        {
            var log = new DataLogClass(Today);
            var lst = new List<DailyClass>();

            // 2024 is a leap year, so the month list runs 29 entries starting from the 1st.
            log.GetMonthRec(new DateTime(2024, 2, 10), ref lst);
            Assert.Equal(29, lst.Count);
            Assert.Equal("2024/02/01", lst[0].Date);
            Assert.Equal("2024/02/29", lst[28].Date);

            // The 31-day list ends on the given day: counting back 30 days from 2026/03/02 passes
            // through February's 28 days to 2026/01/31.
            log.Get31Rec(new DateTime(2026, 3, 2), ref lst);
            Assert.Equal(31, lst.Count);
            Assert.Equal("2026/01/31", lst[0].Date);
            Assert.Equal("2026/03/02", lst[30].Date);
        }

        [Fact]
        public void RecentValuesLookBackOverEmptyDays()
        {
            var log = new DataLogClass(Today);
            // After the date come the morning time and pressure, a blank noon time and pressure,
            // the evening time and pressure, and then the weight.
            log.SetRecData(new DateTime(2026, 12, 1), Rec("x,07:00,120/ 70/ 60,,,21:00,125/ 75/ 65,65.5"));
            log.SetRecData(new DateTime(2026, 12, 5), Rec("x,07:00,118/ 72/ 61"));

            // the evening reading wins over the morning one, and the latest filled day wins
            Assert.Equal("118/ 72/ 61", log.GetRecentData(new DateTime(2026, 12, 10)));
            // From 12/04 the search skips the later 12/05 record and finds 12/01, whose evening
            // reading is taken over its morning one.
            Assert.Equal("125/ 75/ 65", log.GetRecentData(new DateTime(2026, 12, 4)));
            // the weight search skips days without a weight
            Assert.Equal("65.5", log.GetRecentWeight(new DateTime(2026, 12, 10)));
            // No day on or before 11/30 holds a weight, so the result is an empty string.
            Assert.Equal("", log.GetRecentWeight(new DateTime(2026, 11, 30)));
        }
    }

    public class DailyClassCsvTests
    {
        [Fact]
        public void CsvRoundTripKeepsEveryField()
        {
            // Field order is date, three time and pressure pairs, weight, quoted comment, a dashed
            // field, holiday, five a-fields, and nine more pressures, so 夜血圧1 is field 19 and 昼血圧1
            // is field 22.
            string line = "2026/12/01,07:00,130/ 80/ 70,12:00,125/ 78/ 68,21:00,128/ 79/ 66,65.5,\"walk, then tea\",1-3---,2,a1,a2,a3,a4,a5,131/ 81/ 71,130/ 80/ 70,129/ 79/ 69,127/ 78/ 65,128/ 79/ 66,129/ 80/ 67,124/ 77/ 67,125/ 78/ 68,126/ 79/ 69";
            // TextFieldParser honours the quotes, so the comma in the comment stays inside one
            // field.
            var parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(new System.IO.StringReader(line));
            parser.SetDelimiters(",");
            parser.HasFieldsEnclosedInQuotes = true;
            var rec = new DailyClass();
            rec.SetCSVString(parser.ReadFields());

            Assert.Equal("walk, then tea", rec.コメント);
            Assert.Equal(2, rec.Holiday);
            Assert.Equal("127/ 78/ 65", rec.夜血圧1);
            Assert.Equal("124/ 77/ 67", rec.昼血圧1);
            Assert.Equal(line, rec.ToCsvString());
        }

        [Fact]
        public void CsvDropsTrailingEmptyFieldsAndQuotesInComments()
        {
            var rec = new DailyClass();
            rec.SetCSVString(new[] { "2026/12/01", "07:00", "", "", "", "", "", "", "say \"hi\"" });
            // Trailing empty fields are cut, and double quotes inside the comment come back as
            // single quotes within the enclosing quotes.
            Assert.Equal("2026/12/01,07:00,,,,,,,\"say 'hi'\"", rec.ToCsvString());

            var dateOnly = new DailyClass();
            dateOnly.SetCSVString(new[] { "2026/12/01" });
            // A record holding only a date counts as empty and serializes to an empty string.
            Assert.True(dateOnly.IsEmpty);
            Assert.Equal("", dateOnly.ToCsvString());

            // a full row with all main fields blank is empty
            var blank = new DailyClass();
            // These 25 blank fields fill every column the round-trip line uses, yet the record
            // still counts as empty.
            blank.SetCSVString(System.Linq.Enumerable.Repeat("", 25).ToArray());
            Assert.True(blank.IsEmpty);
        }

        [Fact]
        public void DiaryLineIsDateAndBase64Text()
        {
            var rec = new DailyClass();
            rec.SetCSVString(new[] { "2026/12/01", "07:00" });
            // With no diary text, the diary line is empty.
            Assert.Equal("", rec.ToCsvString2());

            rec.コメント2 = "散歩,\n晴れ";
            // Base64 keeps the comma and newline of the text from splitting the line, so a plain
            // split gives just the date and the encoded text.
            string[] parts = rec.ToCsvString2().Split(',');
            Assert.Equal("2026/12/01", parts[0]);
            Assert.Equal("散歩,\n晴れ", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(parts[1])));
        }
    }

    public class DataLimitTests
    {
        [Fact]
        public void StringFormIsMaxMinRangeAndKeepsMissingFields()
        {
            var limit = new DataLimitClass();
            // The three numbers are Max, Min and a third value, and GetString writes them back in
            // the same order.
            limit.SetString("220,60,220");
            Assert.Equal(220, limit.Max);
            Assert.Equal(60, limit.Min);
            Assert.Equal("220,60,220", limit.GetString());

            // On the same object, the unparseable Min becomes 0 while the missing third field
            // keeps its earlier 220.
            limit.SetString("180,x");
            Assert.Equal("180,0,220", limit.GetString());
        }
    }
}
