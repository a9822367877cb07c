using System;
using System.Data;
using System.Linq;
using GramLoc;

namespace GramlocTester.Tests
{
    /// <summary>
    /// Tables of their own for each test, on the SQL Server stand-in that the test command starts.
    /// </summary>
    static class TestDatabase
    {
        public static readonly string ConnectString = Environment.GetEnvironmentVariable("GRAMLOC_TEST_CONNECT");
        public static readonly GramLocSettings.Tables[] AllTables = (GramLocSettings.Tables[])Enum.GetValues(typeof(GramLocSettings.Tables));
        public static readonly GramLocSettings.Tables[] DataAndChar = { GramLocSettings.Tables.DataTable,
            GramLocSettings.Tables.IndexChar1, GramLocSettings.Tables.IndexChar2, GramLocSettings.Tables.IndexChar4 };
        public static readonly GramLocSettings.Tables[] IntIndexes = { GramLocSettings.Tables.IndexInt1,
            GramLocSettings.Tables.IndexInt2, GramLocSettings.Tables.IndexInt4 };

        /// <summary>A DbAccess whose seven table names start with prefix, after creating the given tables.</summary>
        public static DbAccess Open(string prefix, params GramLocSettings.Tables[] create)
        {
            GramLocSettings settings = new GramLocSettings();
            settings.ConnectString = ConnectString;
            settings.DataTableName = prefix + "_Data";
            settings.IndexTableChar1 = prefix + "_Char1";
            settings.IndexTableChar2 = prefix + "_Char2";
            settings.IndexTableChar4 = prefix + "_Char4";
            settings.IndexTableInt1 = prefix + "_Int1";
            settings.IndexTableInt2 = prefix + "_Int2";
            settings.IndexTableInt4 = prefix + "_Int4";
            DbAccess db = new DbAccess(settings);
            Create(db, create);
            db.UpdateSchema();
            return db;
        }

        /// <summary>CreateTable with the names of the given tables and "" for the others, as the main window calls it.</summary>
        public static int Create(DbAccess db, params GramLocSettings.Tables[] tables)
        {
            string[] n = AllTables.Select(t => tables.Contains(t) ? db.Settings.GetTableNames(t)[0] : "").ToArray();
            return DbAccess.CreateTable(db.Settings.ConnectString, n[0], n[1], n[2], n[3], n[4], n[5], n[6]);
        }

        /// <summary>The IDs that a search method of the main window finds.</summary>
        public static int[] Found(DbAccess db, int method, string word)
        {
            DataTable table = MainForm.ExecuteSql(db.Settings, MainForm.MakeSearchSql(db.Tools, method, word));
            return table.Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row[0])).OrderBy(id => id).ToArray();
        }

        /// <summary>"method:word" for each of the seven methods that does not find exactly the given IDs.</summary>
        public static string[] NotFoundByAll(DbAccess db, string word, params int[] ids)
        {
            return Enumerable.Range(0, 7).Where(method => !Found(db, method, word).SequenceEqual(ids))
                .Select(method => method + ":" + word).ToArray();
        }
    }
}
