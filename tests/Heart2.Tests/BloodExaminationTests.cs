/*
 * Exercises the newest-first date list and the item list of BloodExamination. Each test builds a
 * fresh object through a helper, so the tests share no state.
 */
using System;
using System.Collections.Generic;
using Heart2;
using Xunit;

namespace Heart2.Tests
{
    public class BloodExaminationTests
    {
        /// <summary>
        /// Builds an exam with an empty date list and with item, range and comment arrays of equal
        /// length. Each range and comment is tagged with its item name, so a test can see that they
        /// move together.
        /// </summary>
        static BloodExamination Exam(params string[] items)
        {
            var be = new BloodExamination();
            be.ExamData = new List<BloodExamination.検査データ>();
            be.ExamItems = items;
            be.ExamReng = Array.ConvertAll(items, i => i + "-range");
            be.ExamComment = Array.ConvertAll(items, i => i + "-comment");
            return be;
        }

        [Fact]
        public void DatesStayNewestFirstAndAreNeverDuplicated()
        {
            var be = Exam();
            // 2026/05/01 goes in at 0. 2026/11/03 is newer, so it takes index 0 and pushes the
            // first date to 1. 2025/01/09 is the oldest and lands at 2.
            Assert.Equal(0, be.AddDate(new DateTime(2026, 5, 1)));
            Assert.Equal(0, be.AddDate(new DateTime(2026, 11, 3)));
            Assert.Equal(2, be.AddDate(new DateTime(2025, 1, 9)));
            // the same day returns the entry it already has
            Assert.Equal(1, be.AddDate(new DateTime(2026, 5, 1)));
            Assert.Equal(3, be.ExamData.Count);

            // moving a date re-sorts and gives its new place, with the memo kept
            Assert.Equal(0, be.Update(2, new DateTime(2026, 12, 1), "再検査"));
            Assert.Equal(new[] { "2026/12/01", "2026/11/03", "2026/05/01" }, be.ExamData.ConvertAll(d => d.date).ToArray());
            Assert.Equal("再検査", be.ExamData[0].memo);
        }

        [Fact]
        public void ItemsAreInsertedAndDeletedWithTheirRangesAndComments()
        {
            var be = Exam("A", "B", "C");

            // Inserting at 0 and then at 2 shifts the later items right, so Y lands between A and
            // B, and B's comment follows B to index 3.
            be.InsertItem(0, "Z", "Z-range", "Z-comment");
            be.InsertItem(2, "Y", "Y-range", "Y-comment");
            Assert.Equal(new[] { "Z", "A", "Y", "B", "C" }, be.ExamItems);
            Assert.Equal("Y-range", be.ExamReng[2]);
            Assert.Equal("B-comment", be.ExamComment[3]);

            be.Delitem(1);
            Assert.Equal(new[] { "Z", "Y", "B", "C" }, be.ExamItems);
            Assert.Equal(new[] { "Z-range", "Y-range", "B-range", "C-range" }, be.ExamReng);

            // a full list takes no more items
            var full = Exam(new string[BloodExamination.n項目数]);
            full.InsertItem(0, "X", "", "");
            Assert.Equal(BloodExamination.n項目数, full.ExamItems.Length);
            Assert.Equal(1, Exam().Delitem(0));
        }
    }
}
