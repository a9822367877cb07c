/*
 * Checks the SQL that MainForm.MakeSearchSql builds for each method number. Every method must find
 * exactly the records holding a word, bad input must throw, and the SQL dialog must show the
 * statement unchanged.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using GramLoc;
using Xunit;

namespace GramlocTester.Tests
{
    public class SearchTests
    {
        [Fact]
        public void EveryMethodFindsExactlyTheRecordsHoldingTheWord()
        {
            DbAccess db = TestDatabase.Open("Search", TestDatabase.AllTables);
            db.InsertRecord("Hello World from GramLoc");
            db.InsertRecord("日本語の全文検索テスト");

            // Words of one to six characters from each record must find only that record with
            // every method, and "xyz" must find none.
            string[] wrong = new[] { "W", "WO", "WOR", "WORL", "GRAMLO" }.SelectMany(word => TestDatabase.NotFoundByAll(db, word, 1))
                .Concat(new[] { "全", "全文", "全文検", "全文検索", "日本語の全文" }.SelectMany(word => TestDatabase.NotFoundByAll(db, word, 2)))
                .Concat(TestDatabase.NotFoundByAll(db, "xyz")).ToArray();
            Assert.Empty(wrong);
        }

        [Fact]
        public void AnEmptyWordOrAMissingIndexFails()
        {
            DbAccess db = TestDatabase.Open("SearchError", GramLocSettings.Tables.DataTable);
            Assert.ThrowsAny<ArgumentException>(() => MainForm.MakeSearchSql(db.Tools, 1, ""));
            // Method 1 rejects an empty word with an ArgumentException, while method 4 fails on it
            // with an index error.
            Assert.ThrowsAny<IndexOutOfRangeException>(() => MainForm.MakeSearchSql(db.Tools, 4, ""));
            // Method 2 queries an index table that this database lacks, so the server raises an
            // error.
            Assert.Throws<SqlException>(() => TestDatabase.Found(db, 2, "ab"));
        }

        [Fact]
        public void SqlDialogShowsTheStatementOfTheWordAndMethod()
        {
            DbAccess db = TestDatabase.Open("Sql");
            string sql = MainForm.MakeSearchSql(db.Tools, 5, "ab");
            // Method 5 reads the Int2 index table, whose name starts with the name the database
            // was opened under.
            Assert.Contains("FROM [Sql_Int2] AS [idx_table0]", sql);
            using (DlgShowSQL dlg = new DlgShowSQL(sql))
            {
                Assert.Equal(sql, dlg.Controls.Find("tbxSql", false)[0].Text);
            }
        }
    }
}
