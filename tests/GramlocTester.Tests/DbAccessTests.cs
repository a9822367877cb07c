/*
 * Tests DbAccess and the insert, index-build and error dialogs against a test database. Each test
 * opens its own named database through TestDatabase with a chosen set of tables. The dialogs'
 * private fields are set and their worker methods called by reflection, so the insert and index
 * logic runs without showing a form. Results are checked through the record counts, the stored
 * text and TestDatabase's searches.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using GramLoc;
using Xunit;

namespace GramlocTester.Tests
{
    public class DbAccessTests
    {
        /// <summary>
        /// Private instance members are reached with these flags. A name that does not match makes
        /// GetField or GetMethod return null, and the test then fails with a
        /// NullReferenceException.
        /// </summary>
        const BindingFlags Member = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void ConnectShowsEachTableValidOrMissingWithItsCount()
        {
            DbAccess db = TestDatabase.Open("Status", GramLocSettings.Tables.DataTable);
            Assert.True(db.IsValidConnection);
            Assert.True(db.IsTextDataValid);
            Assert.False(db.IsChar1IndexValid);
            // The seven count texts follow table order with the data table first. Only the data
            // table was opened, so it shows "0" and each missing table shows an empty string.
            Assert.Equal(new[] { "0", "", "", "", "", "", "" }, db.GetRecordCountText());
        }

        [Fact]
        public void AnEmptyOrWrongConnectStringIsNotConnected()
        {
            DbAccess db = TestDatabase.Open("NoServer");
            // With an empty connect string UpdateSchema fails and no count text is filled in.
            db.Settings.ConnectString = "";
            Assert.False(db.UpdateSchema());
            Assert.Equal(Enumerable.Repeat("", 7), db.GetRecordCountText());

            // Nothing is expected to listen on port 1 of the loopback address, and the two-second
            // timeout bounds the wait. The first count entry then holds some non-empty text
            // instead of a number.
            db.Settings.ConnectString = "Data Source=127.0.0.1,1;User ID=user;Password=secret;Connect Timeout=2";
            Assert.False(db.UpdateSchema());
            Assert.False(db.IsValidConnection);
            Assert.NotEqual("", db.GetRecordCountText()[0]);
        }

        [Fact]
        public void CreateTableCreatesTheMissingTablesAllOrNone()
        {
            DbAccess db = TestDatabase.Open("Create", GramLocSettings.Tables.IndexInt4);

            // IndexInt4 already exists, so creating all seven tables throws on it. The next checks
            // show the data table was not created either, so creation is all or nothing.
            SqlException e = Assert.Throws<SqlException>(() => TestDatabase.Create(db, TestDatabase.AllTables));
            Assert.Contains("already exists", e.Message);
            Assert.True(db.UpdateSchema());
            Assert.False(db.IsTextDataValid);

            // The first six tables leave out the existing IndexInt4. Create returns the number it
            // made, 6, and afterwards all seven tables are valid and empty.
            Assert.Equal(6, TestDatabase.Create(db, TestDatabase.AllTables.Take(6).ToArray()));
            Assert.True(db.UpdateSchema());
            Assert.True(db.IsTextDataValid && db.IsChar1IndexValid && db.IsChar2IndexValid && db.IsChar4IndexValid
                && db.IsInt1IndexValid && db.IsInt2IndexValid && db.IsInt4IndexValid);
            Assert.Equal(Enumerable.Repeat("0", 7), db.GetRecordCountText());

            db.Settings.ConnectString = "Data Source=127.0.0.1,1;Connect Timeout=2";
            // Against an unreachable server Create returns 0 instead of throwing.
            Assert.Equal(0, TestDatabase.Create(db));
        }

        [Fact]
        public void InsertDialogAddsRecordsUpToTheTargetWithEveryIndexFilled()
        {
            DbAccess db = TestDatabase.Open("Insert", TestDatabase.AllTables);
            string english = Path.GetTempFileName(), japanese = Path.GetTempFileName();
            File.WriteAllText(english, "The quick brown fox jumps over the lazy dog.\r\n", Encoding.UTF8);
            File.WriteAllText(japanese, "いろはにほへと　ちりぬるを、全文検索のテストです。\r\n", Encoding.UTF8);
            using (DlgInsertData dlg = new DlgInsertData(db))
            {
                // These fields stand in for the dialog's controls: two files read as UTF-8, record
                // lengths from 10 to 40, and 20 records to add.
                typeof(DlgInsertData).GetField("mFileNames", Member).SetValue(dlg, new List<string> { english, japanese });
                typeof(DlgInsertData).GetField("mCurrEncoding", Member).SetValue(dlg, Encoding.UTF8);
                typeof(DlgInsertData).GetField("mCharCountMin", Member).SetValue(dlg, 10);
                typeof(DlgInsertData).GetField("mCharCountMax", Member).SetValue(dlg, 40);
                typeof(DlgInsertData).GetField("mRemainCount", Member).SetValue(dlg, 20);
                typeof(DlgInsertData).GetMethod("ThreadMethodInsert", Member).Invoke(dlg, null);
                Assert.Empty((List<InsertError>)typeof(DlgInsertData).GetField("mErrorList", Member).GetValue(dlg));

                int[] counts = db.GetRecordCount();
                Assert.Equal(20, counts[0]);
                // The bounds allow each of the 20 records between 12 and 42 rows in the first
                // index table. Every other index table must hold the same row count.
                Assert.InRange(counts[1], 20 * 12, 20 * 42);
                Assert.All(counts.Skip(2), count => Assert.Equal(counts[1], count));

                // After a run that ended in the second file, the files are cleared and one is added:
                // the progress shows that file, and reading starts at its beginning.
                FieldInfo fileIndex = typeof(DlgInsertData).GetField("mCurrFileIndex", Member);
                fileIndex.SetValue(dlg, 1);
                typeof(DlgInsertData).GetMethod("btnClearFiles_Click", Member).Invoke(dlg, new object[] { null, EventArgs.Empty });
                List<string> files = (List<string>)typeof(DlgInsertData).GetField("mFileNames", Member).GetValue(dlg);
                files.Add(english);
                // Clearing must reset the current index to 0, the only file now listed; a kept
                // value of 1 would be out of range.
                Assert.Equal(english, files[(int)fileIndex.GetValue(dlg)]);
                typeof(DlgInsertData).GetField("mRemainCount", Member).SetValue(dlg, 1);
                typeof(DlgInsertData).GetMethod("ThreadMethodInsert", Member).Invoke(dlg, null);
                // The one new record follows the first twenty as id 21, and it starts at the
                // file's first words.
                Assert.StartsWith("The quick", db.SelectTextData(21));
            }
            File.Delete(english);
            File.Delete(japanese);
        }

        [Fact]
        public void InsertFailureIsListedInTheErrorDialog()
        {
            DbAccess db = TestDatabase.Open("InsertError", GramLocSettings.Tables.DataTable);
            // An unusable connect string makes each insert attempt fail.
            db.Settings.ConnectString = "no such setting";
            using (DlgInsertData dlg = new DlgInsertData(db))
            {
                typeof(DlgInsertData).GetField("mRemainCount", Member).SetValue(dlg, 5);
                typeof(DlgInsertData).GetMethod("ThreadMethodInsert", Member).Invoke(dlg, null);
                List<InsertError> errors = (List<InsertError>)typeof(DlgInsertData).GetField("mErrorList", Member).GetValue(dlg);
                // The run still ends with nothing remaining, and the grid shows that five
                // requested records produced a single error row.
                Assert.Equal(0, (int)typeof(DlgInsertData).GetField("mRemainCount", Member).GetValue(dlg));
                using (DlgInsertError list = new DlgInsertError(errors))
                {
                    System.Windows.Forms.DataGridView grid = (System.Windows.Forms.DataGridView)list.Controls.Find("dgvErrorList", false)[0];
                    Assert.Equal(1, grid.Rows.Count);
                    Assert.Equal(0, grid.Rows[0].Cells[0].Value);
                    Assert.Equal(errors[0].Message, grid.Rows[0].Cells[1].Value);
                }
            }
        }

        [Fact]
        public void IndexDialogBuildsTheNumericIndexesOfEveryRecord()
        {
            // Records are added while only the data and character index tables exist. The numeric
            // index tables are then created empty and the schema refreshed, so the dialog has
            // indexes to build.
            DbAccess db = TestDatabase.Open("Build", TestDatabase.DataAndChar);
            string[] texts = { "Numeric index", "数値インデックス" };
            foreach (string text in texts) { db.InsertRecord(text); }
            TestDatabase.Create(db, TestDatabase.IntIndexes);
            db.UpdateSchema();

            using (DlgIndexBuild dlg = new DlgIndexBuild(db))
            {
                FieldInfo error = typeof(DlgIndexBuild).GetField("mErrorMessage", Member);
                FieldInfo remain = typeof(DlgIndexBuild).GetField("mRemainCount", Member);
                Action click = () => typeof(DlgIndexBuild).GetMethod("btnStart_Click", Member).Invoke(dlg, new object[] { null, EventArgs.Empty });
                // wait polls every 20 ms for up to about 20 seconds. It does not fail on timeout;
                // the checks after it do.
                Action wait = () => { for (int i = 0; i < 1000 && (int)remain.GetValue(dlg) != 0; i++) { Thread.Sleep(20); } };

                db.Settings.ConnectString = "no such setting";
                // Calling the worker directly over a bad connection leaves an error message for
                // the next step to clear.
                typeof(DlgIndexBuild).GetMethod("ThreadMethodInsert", Member).Invoke(dlg, null);
                Assert.NotNull(error.GetValue(dlg));
                db.Settings.ConnectString = TestDatabase.ConnectString;

                // A run started by the button does not show the failed run's message.
                click();
                wait();
                Assert.Null(error.GetValue(dlg));

                // A second click stops a run, which counts as running until the worker has ended.
                click();
                // The second click follows at once, so the remaining count is read before the
                // stopped worker has ended.
                click();
                Assert.NotEqual(0, (int)remain.GetValue(dlg));
                wait();
            }

            // After the full run and the stopped one, every index table holds exactly one row per
            // normalized character of both texts, so building again adds no duplicates.
            int grams = texts.Sum(text => db.Tools.NormalizeTextData(text).Length);
            Assert.Equal(new[] { 2, grams, grams, grams, grams, grams, grams }, db.GetRecordCount());
            // Method 6 finds the Japanese word only in record 2.
            Assert.Equal(new[] { 2 }, TestDatabase.Found(db, 6, "インデックス"));
        }

        [Fact]
        public void OneRecordIsReadAddedUpdatedAndDeletedWithItsIndexes()
        {
            DbAccess db = TestDatabase.Open("Record", TestDatabase.AllTables);
            db.InsertRecord("keep this record");
            db.InsertRecord("Old Words Here");
            Assert.Equal("Old Words Here", db.SelectTextData(2));
            // An empty result means every search method found exactly record 2. The uppercase word
            // matches the mixed-case text.
            Assert.Empty(TestDatabase.NotFoundByAll(db, "OLD", 2));

            db.UpdateRecord(2, "新しい言葉");
            Assert.Equal("新しい言葉", db.SelectTextData(2));
            // After the update the old word must be gone from every index, not only from the text.
            Assert.Empty(TestDatabase.NotFoundByAll(db, "OLD"));
            Assert.Empty(TestDatabase.NotFoundByAll(db, "言葉", 2));

            db.DeleteRecord(2);
            Assert.Null(db.SelectTextData(2));
            // Deleting the record also removes its index rows, so no method finds its word.
            Assert.Empty(TestDatabase.NotFoundByAll(db, "言葉"));
            int grams = db.Tools.NormalizeTextData("keep this record").Length;
            // Only the kept record's rows remain in each index table.
            Assert.Equal(new[] { 1, grams, grams, grams, grams, grams, grams }, db.GetRecordCount());
        }
    }
}
