/*
 * Stores text records in a SQL Server table and, for each record, writes position indexes: rows of
 * (window or code, record id, position) for 1-, 2- and 4-character windows of the normalized text,
 * in up to six index tables. Table and column names come from GramLocSettings.GetTableNames, where
 * element 0 is the table and later elements are columns. UpdateSchema must run first. It reads the
 * database catalog and sets one validity flag per table, and every count, insert, update and
 * delete checks those flags to skip tables that are missing or lack a named column. Record writes
 * run the data-table change and all index changes in one transaction on one connection, rolling
 * back and rethrowing on failure. The static CreateTable builds the tables with default column
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;

namespace GramLoc
{
    public class DbAccess
    {
        /// <summary>
        /// Built from the same settings in the constructor; it supplies text normalization and the
        /// integer codes written to the Int index tables.
        /// </summary>
        protected SearchTools mSearchTools;

        protected GramLocSettings mSettings;

        /// <summary>
        /// Set only by UpdateSchema, and true only once the catalog could be read and checked
        /// without an exception.
        /// </summary>
        protected bool mValidConnection = false;

        /// <summary>
        /// Per-table flags, all false until UpdateSchema succeeds. While TextData is false,
        /// InsertRecord and UpdateRecord return without writing. While an index flag is false, its
        /// table is neither filled nor cleared.
        /// </summary>
        protected bool mValidTextData = false;
        protected bool mValidIndexChar1 = false;
        protected bool mValidIndexChar2 = false;
        protected bool mValidIndexChar4 = false;
        protected bool mValidIndexInt1 = false;
        protected bool mValidIndexInt2 = false;
        protected bool mValidIndexInt4 = false;

        public bool IsValidConnection { get { return this.mValidConnection; } }
        public bool IsTextDataValid { get { return this.mValidTextData; } }
        public bool IsChar1IndexValid { get { return this.mValidIndexChar1; } }
        public bool IsChar2IndexValid { get { return this.mValidIndexChar2; } }
        public bool IsChar4IndexValid { get { return this.mValidIndexChar4; } }
        public bool IsInt1IndexValid { get { return this.mValidIndexInt1; } }
        public bool IsInt2IndexValid { get { return this.mValidIndexInt2; } }
        public bool IsInt4IndexValid { get { return this.mValidIndexInt4; } }

        public GramLocSettings Settings { get { return mSettings; } }

        /// <summary>
        /// Table and column names read from sys.tables and sys.columns; each UpdateSchema call
        /// replaces the whole list, and CheckValidTable reads it.
        /// </summary>
        protected List<TableSchema> mTableSchemaList = new List<TableSchema>();
        public DbAccess(GramLocSettings settings)
        {
            mSettings = settings;
            this.mSearchTools = new SearchTools(this.mSettings);
        }

        public SearchTools Tools { get { return this.mSearchTools; } }

        /// <summary>
        /// Returns null when there is no connection string. Otherwise it returns seven row counts
        /// in the order data, Char1, Char2, Char4, Int1, Int2, Int4, taken from sp_spaceused on one
        /// shared connection instead of counting rows. A table whose flag is false, or for which
        /// the procedure returns no row, gets -1.
        /// </summary>
        public int[] GetRecordCount()
        {
            if (string.IsNullOrEmpty(mSettings.ConnectString)) { return null; }
            // The two arrays are parallel: flag i belongs to table i, and GetRecordCountText reads
            // the result slots in the same order.
            bool[] TableValidity = new bool[7] { mValidTextData, mValidIndexChar1, mValidIndexChar2, mValidIndexChar4, mValidIndexInt1, mValidIndexInt2, mValidIndexInt4 };
            GramLocSettings.Tables[] tables = new GramLocSettings.Tables[7] { GramLocSettings.Tables.DataTable, GramLocSettings.Tables.IndexChar1, GramLocSettings.Tables.IndexChar2, GramLocSettings.Tables.IndexChar4, GramLocSettings.Tables.IndexInt1, GramLocSettings.Tables.IndexInt2, GramLocSettings.Tables.IndexInt4 };
            var rc = new int[TableValidity.Length];
            using (SqlConnection cnn = new SqlConnection(mSettings.ConnectString))
            {
                cnn.Open();
                for (int i = 0; i < TableValidity.Length; i++)
                {
                    if (TableValidity[i])
                    {
                        var strings = mSettings.GetTableNames(tables[i]);
                        string text = "EXEC sp_spaceused @objname";
                        using (SqlCommand cmd = new SqlCommand(text, cnn))
                        {
                            // Only the table name, element 0, is passed; sp_spaceused returns one
                            // summary row for that object.
                            cmd.Parameters.Add(new SqlParameter("@objname", strings[0]));
                            if (mSettings.CommandTimeout > 0) { cmd.CommandTimeout = mSettings.CommandTimeout; }
                            var rdr = cmd.ExecuteReader();
                            if (rdr.Read())
                            {
                                // The rows column comes back as text, so it is read as a string
                                // and converted to an integer.
                                string rows = rdr.GetString(rdr.GetOrdinal("rows"));
                                rc[i] = Convert.ToInt32(rows);
                            }
                            else
                            {
                                rc[i] = -1;
                            }
                            // The reader is closed before the next iteration because the same
                            // connection runs the next sp_spaceused call.
                            rdr.Close();
                        } 
                    }
                    else
                    {
                        rc[i] = -1;
                    }
                }
                cnn.Close();
            }
            return rc;
        }
        /// <summary>
        /// Formats the seven counts from GetRecordCount for display. Every slot starts as an empty
        /// string, and that is also what a null result or a -1 count leaves.
        /// </summary>
        public string[] GetRecordCountText()
        {
            var rct = new string[7];
            for (int i = 0; i < rct.Length; i++) { rct[i] = ""; }
            try
            {
                var counts = this.GetRecordCount();
                if (counts == null) { return rct; }
                for (int i = 0; i < counts.Length && i < rct.Length; i++)
                {
                    // Zero is handled separately because "##,#" has no mandatory digit and would
                    // render 0 as an empty string. For example, 1234567 becomes "1,234,567" under
                    // a culture that groups with commas.
                    if (counts[i] == 0) { rct[i] = "0"; }
                    else if (counts[i] < 0) { rct[i] = ""; }
                    else { rct[i] = counts[i].ToString("##,#"); }
                }
                
            }
            catch (Exception e)
            {
                // Any failure, including a failed connection, puts the exception message in the
                // first slot; slots filled before the failure keep their values.
                rct[0] = e.Message;
            }
            return rct;
        }
        /// <summary>
        /// Exact count for one table, using COUNT over its first named column, which counts only
        /// non-null values. Returns -1 without touching the database when there is no connection
        /// string or the table's flag is false.
        /// </summary>
        public int GetRecordCount(GramLocSettings.Tables table)
        {
            if (string.IsNullOrEmpty(mSettings.ConnectString)) { return -1; }
            if ((table == GramLocSettings.Tables.DataTable) && !this.mValidTextData) { return -1; }
            if ((table == GramLocSettings.Tables.IndexChar1) && !this.mValidIndexChar1) { return -1; } 
            if ((table == GramLocSettings.Tables.IndexChar2) && !this.mValidIndexChar2) { return -1; } 
            if ((table == GramLocSettings.Tables.IndexChar4) && !this.mValidIndexChar4) { return -1; } 
            if ((table == GramLocSettings.Tables.IndexInt1) && !this.mValidIndexInt1) { return -1; }
            if ((table == GramLocSettings.Tables.IndexInt2) && !this.mValidIndexInt2) { return -1; }
            if ((table == GramLocSettings.Tables.IndexInt4) && !this.mValidIndexInt4) { return -1; }
            // For the data table, element 1 is the id column; for index tables it is the code
            // column.
            string[] strings = this.mSettings.GetTableNames(table);
            string cmdText = "SELECT COUNT([" + strings[1] + "]) FROM [" + strings[0] + "];";

            int count = -1;
            using (SqlConnection cnn = new SqlConnection(mSettings.ConnectString))
            {
                cnn.Open();
                using (SqlCommand cmd = new SqlCommand(cmdText, cnn))
                {
                    if (mSettings.CommandTimeout > 0) { cmd.CommandTimeout = mSettings.CommandTimeout; }
                    count = Convert.ToInt32(cmd.ExecuteScalar());
                }
                cnn.Close();
            }
            return count;
        }

        /// <summary>
        /// Text form of a single table's count: "?" means no connection string, "" means an invalid
        /// table, and counts are shown as "0" or grouped digits, as in GetRecordCountText.
        /// </summary>
        public string GetRecordCountText(GramLocSettings.Tables table)
        {
            if (string.IsNullOrEmpty(mSettings.ConnectString)) { return "?"; }
            try
            {
                var count = this.GetRecordCount(table);
                if (count == 0) { return "0"; }
                if (count < 0) { return ""; }
                return count.ToString("##,#");
            }
            catch (Exception e)
            {
                // The match is ordinal and case-sensitive, so only messages containing exactly
                // "Timeout" collapse to that word; any other message is returned unchanged.
                if (e.Message.Contains("Timeout"))
                {
                    return "Timeout";
                }
                return e.Message;
            }
        }
        /// <summary>
        /// Reads every table name from sys.tables, then fetches each table's columns from
        /// sys.columns. One parameterized command is reused, with its value swapped for each table.
        /// A table with no column rows is still returned.
        /// </summary>
        public static List<TableSchema> GetTableSchema(string connstring)
        {
            List<TableSchema> ltables = new List<TableSchema>();
            string sqlTables = "SELECT * FROM Sys.Tables";
            string sqlColumns = "SELECT * FROM Sys.Columns WHERE [object_id] = object_id(@TableName);";
            using (SqlConnection cnn = new SqlConnection(connstring))
            {
                cnn.Open();
                using (SqlCommand cmd = new SqlCommand(sqlTables, cnn))
                {
                    var rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        ltables.Add(new TableSchema(rdr.GetString(rdr.GetOrdinal("name"))));
                    }
                    // This reader must be closed before the column command runs, since the
                    // connection serves one open reader at a time.
                    rdr.Close();
                }
                using (SqlCommand cmd = new SqlCommand(sqlColumns, cnn))
                {
                    SqlParameter para = new SqlParameter("@TableName", "");
                    cmd.Parameters.Add(para);
                    foreach (var tbschema in ltables)
                    {
                        // object_id resolves an unqualified name against the connection's default
                        // schema; a name it cannot resolve yields NULL, and the table gets no
                        // column rows.
                        para.Value = tbschema.TableName;
                        var rdr = cmd.ExecuteReader();
                        while (rdr.Read())
                        {
                            string col = rdr.GetString(rdr.GetOrdinal("name"));
                            tbschema.AddColumn(col);
                        }
                        rdr.Close();
                    }
                }
            }
            return ltables;
        }
        /// <summary>
        /// names[0] is a table name and the rest are column names. Returns true only if no entry is
        /// blank, a cached table has exactly that name, and it contains every listed column. Names
        /// are compared ordinally and case-sensitively, and the first matching table decides.
        /// </summary>
        protected bool CheckValidTable(string[] names)
        {
            foreach (var str in names)
            {
                if (string.IsNullOrWhiteSpace(str)) { return false; }
            }
            foreach (var schema in mTableSchemaList)
            {
                if (schema.TableName == names[0])
                {
                    for (int i = 1; i < names.Length; i++)
                    {
                        if (!schema.Columns.Contains(names[i])) { return false; }
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Clears every flag before touching the database, so a failure at any step leaves the
        /// object reporting nothing valid. Returns whether the catalog was read and checked.
        /// </summary>
        public bool UpdateSchema()
        {
            this.mValidConnection = false;
            this.mValidTextData = false;
            this.mValidIndexChar1 = false;
            this.mValidIndexChar2 = false;
            this.mValidIndexChar4 = false;
            this.mValidIndexInt1 = false;
            this.mValidIndexInt2 = false;
            this.mValidIndexInt4 = false;
            if (string.IsNullOrWhiteSpace(this.mSettings.ConnectString)) { return false; }
            try
            {
                // The cached list is replaced before the checks, so every CheckValidTable call
                // below sees this fresh catalog.
                this.mTableSchemaList = DbAccess.GetTableSchema(this.mSettings.ConnectString);
                this.mValidTextData = this.CheckValidTable(this.mSettings.GetTableNames(GramLocSettings.Tables.DataTable));
                this.mValidIndexChar1 = this.CheckValidTable(this.mSettings.GetTableNames(GramLocSettings.Tables.IndexChar1));
                this.mValidIndexChar2 = this.CheckValidTable(this.mSettings.GetTableNames(GramLocSettings.Tables.IndexChar2));
                this.mValidIndexChar4 = this.CheckValidTable(this.mSettings.GetTableNames(GramLocSettings.Tables.IndexChar4));
                this.mValidIndexInt1 = this.CheckValidTable(this.mSettings.GetTableNames(GramLocSettings.Tables.IndexInt1));
                this.mValidIndexInt2 = this.CheckValidTable(this.mSettings.GetTableNames(GramLocSettings.Tables.IndexInt2));
                this.mValidIndexInt4 = this.CheckValidTable(this.mSettings.GetTableNames(GramLocSettings.Tables.IndexInt4));
                // Reached only when the catalog read and all seven checks finished; any exception
                // is swallowed and leaves this false.
                this.mValidConnection = true;
            }
            catch (Exception) { }
            return this.mValidConnection;
        }

        /// <summary>
        /// Builds one multi-row INSERT for at most 100 positions of text, starting at n. Each row
        /// holds the code at that position, the record id and the position. Returns "" for any
        /// table that is not an Int index. Example: with text length 250 and n = 200, the loop
        /// stops at the end of the text after 50 rows.
        /// </summary>
        protected string MakeInsertIntIndexSQL(GramLocSettings.Tables table, int id, string text, int n)
        {
            string[] strings = this.mSettings.GetTableNames(table);
            // Element 1 is the code column, 2 the record id column and 3 the position column,
            // matching the order inside each VALUES tuple below.
            string sql = "INSERT INTO [" + strings[0] + "](" + strings[1] + "," + strings[2] + "," + strings[3] + ") VALUES";
            int i = 0;
            // The 100-row cap keeps each statement under SQL Server's limit of 1000 row
            // constructors in one VALUES list.
            while (i < 100 && n < text.Length)
            {
                if (i > 0) { sql += ","; }
                if (table == GramLocSettings.Tables.IndexInt1)
                {
                    sql += string.Format("('{0}','{1}','{2}')", this.mSearchTools.Get1gramCode(text, n), id, n);
                }
                else if (table == GramLocSettings.Tables.IndexInt2)
                {
                    sql += string.Format("('{0}','{1}','{2}')", this.mSearchTools.Get2gramCode(text, n), id, n);
                }
                else if (table == GramLocSettings.Tables.IndexInt4)
                {
                    sql += string.Format("('{0}','{1}','{2}')", this.mSearchTools.Get4gramCode(text, n), id, n);
                }
                else
                {
                    return "";
                }
                i++;
                n++;
            }
            sql += ";";
            return sql;
        }
        /// <summary>
        /// Writes the Int index rows for one record inside the caller's transaction, using that
        /// transaction's connection. Positions index the normalized text, not the text as passed
        /// in, and each enabled table gets its own run of batches.
        /// </summary>
        public void InsertIntIndex(SqlTransaction transaction, int id, string text)
        {
            string normalText = this.mSearchTools.NormalizeTextData(text);
            using (SqlCommand cmd = new SqlCommand(null, transaction.Connection, transaction))
            {
                if (mSettings.CommandTimeout > 0) { cmd.CommandTimeout = mSettings.CommandTimeout; }
                if (this.IsInt1IndexValid)
                {
                    // Steps by 100 to match the batch size in MakeInsertIntIndexSQL; a
                    // 250-character text produces three statements, starting at 0, 100 and 200. An
                    // empty normalized text runs no statement.
                    for (int i = 0; i < normalText.Length; i += 100)
                    {
                        cmd.CommandText = this.MakeInsertIntIndexSQL(GramLocSettings.Tables.IndexInt1, id, normalText, i);
                        cmd.ExecuteNonQuery();
                    }
                }
                if (this.IsInt2IndexValid)
                {
                    for (int i = 0; i < normalText.Length; i += 100)
                    {
                        cmd.CommandText = this.MakeInsertIntIndexSQL(GramLocSettings.Tables.IndexInt2, id, normalText, i);
                        cmd.ExecuteNonQuery();
                    }
                }
                if (this.IsInt4IndexValid)
                {
                    for (int i = 0; i < normalText.Length; i += 100)
                    {
                        cmd.CommandText = this.MakeInsertIntIndexSQL(GramLocSettings.Tables.IndexInt4, id, normalText, i);
                        cmd.ExecuteNonQuery();
                    }
                }
                
            }
        }
        protected void InsertCharIndex(SqlTransaction transaction, int id, string text)
        {
            string normalText = this.mSearchTools.NormalizeTextData(text);
            using (SqlCommand cmd = new SqlCommand(null, transaction.Connection, transaction))
            {
                if (mSettings.CommandTimeout > 0) { cmd.CommandTimeout = mSettings.CommandTimeout; }
                // The loops below reach parameters by index: 0 is @CHAR, 1 is @ID and 2 is @POS,
                // so this order must stay as it is.
                cmd.Parameters.Add(new SqlParameter("@CHAR", (object)null)); 
                cmd.Parameters.Add(new SqlParameter("@ID", id)); 
                cmd.Parameters.Add(new SqlParameter("@POS", (object)null)); 
                if (this.IsChar1IndexValid)
                {
                    string[] strings = this.mSettings.GetTableNames(GramLocSettings.Tables.IndexChar1);
                    cmd.CommandText = "INSERT INTO [" + strings[0] + "](" + strings[1] + "," + strings[2] + "," + strings[3] + ") VALUES(@CHAR,@ID,@POS)";
                    for (int i = 0; i < normalText.Length; i++)
                    {
                        cmd.Parameters[0].Value = normalText[i].ToString();
                        cmd.Parameters[2].Value = i;
                        cmd.ExecuteNonQuery(); 
                    }
                }
                if (this.IsChar2IndexValid)
                {
                    string[] strings = this.mSettings.GetTableNames(GramLocSettings.Tables.IndexChar2);
                    cmd.CommandText = "INSERT INTO [" + strings[0] + "](" + strings[1] + "," + strings[2] + "," + strings[3] + ") VALUES(@CHAR,@ID,@POS)";
                    for (int i = 0; i < normalText.Length; i++)
                    {
                        char[] chars = new char[2];
                        chars[0] = normalText[i];
                        if (i + 1 < normalText.Length) { chars[1] = normalText[i + 1]; } else { chars[1] = '\u0001'; }
                        cmd.Parameters[0].Value = new string(chars);
                        cmd.Parameters[2].Value = i;
                        cmd.ExecuteNonQuery();
                    }
                }
                if (this.IsChar4IndexValid)
                {
                    string[] strings = this.mSettings.GetTableNames(GramLocSettings.Tables.IndexChar4);
                    cmd.CommandText = "INSERT INTO [" + strings[0] + "](" + strings[1] + "," + strings[2] + "," + strings[3] + ") VALUES(@CHAR,@ID,@POS)";
                    for (int i = 0; i < normalText.Length; i++)
                    {
                        char[] chars = new char[4];
                        // Same padding over four characters: for "abc", position 0 stores "abc"
                        // plus one pad, position 1 stores "bc" plus two, and position 2 stores "c"
                        // plus three.
                        chars[0] = normalText[i];
                        if (i + 1 < normalText.Length) { chars[1] = normalText[i + 1]; } else { chars[1] = '\u0001'; }
                        if (i + 2 < normalText.Length) { chars[2] = normalText[i + 2]; } else { chars[2] = '\u0001'; }
                        if (i + 3 < normalText.Length) { chars[3] = normalText[i + 3]; } else { chars[3] = '\u0001'; }
                        cmd.Parameters[0].Value = new string(chars);
                        cmd.Parameters[2].Value = i;
                        cmd.ExecuteNonQuery();
                    } 
                }
            }
        }
        /// <summary>
        /// Inserts the text unchanged into the data table, then builds the index rows from its
        /// normalized form. Needs an already open connection, and does nothing if the data table is
        /// not valid.
        /// </summary>
        public void InsertRecord(SqlConnection cnn, string text)
        {
            if (!this.IsTextDataValid) { return; }

            string[] strings = this.mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
            // SCOPE_IDENTITY in the same batch returns the identity value this INSERT generated;
            // that value becomes the id stored in every index row.
            string sql = "INSERT INTO [" + strings[0] + "](" + strings[2] + ") VALUES(@text); SELECT SCOPE_IDENTITY()";

            SqlTransaction transaction = cnn.BeginTransaction();
            try
            {
                int id;
                using (SqlCommand cmd = new SqlCommand(sql, cnn, transaction))
                {
                    if (mSettings.CommandTimeout > 0) { cmd.CommandTimeout = mSettings.CommandTimeout; }
                    cmd.Parameters.Add(new SqlParameter("@text", text));
                    id = Convert.ToInt32(cmd.ExecuteScalar());
                }
                this.InsertCharIndex(transaction, id, text);
                this.InsertIntIndex(transaction, id, text);
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback undoes the data row and any index rows written so far, then the
                // exception goes back to the caller.
                transaction.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Overload that opens and closes its own connection around a single insert.
        /// </summary>
        public void InsertRecord(string text)
        {
            using (SqlConnection cnn = new SqlConnection(mSettings.ConnectString))
            {
                cnn.Open();
                this.InsertRecord(cnn, text);
                cnn.Close();
            }
        }
        /// <summary>
        /// Replaces the text of an existing record and rebuilds its index rows in one transaction:
        /// update the text, delete the old rows from every valid index table, then insert the new
        /// ones.
        /// </summary>
        public void UpdateRecord(int id, string text)
        {
            if (!this.IsTextDataValid) { return; }

            string[] strings = this.mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
            string sql = "UPDATE [" + strings[0] + "] SET [" + strings[2] + "]=@Text WHERE [" + strings[1] + "]=@Id;";
            // The delete statements are built before the connection opens, from the flags as they
            // stand at that moment.
            string[] delSQL = this.MakeDeleteIndexSQL(id);

            using (SqlConnection cnn = new SqlConnection(mSettings.ConnectString))
            {
                cnn.Open();
                SqlTransaction transaction = cnn.BeginTransaction();
                try
                {
                    using (SqlCommand cmd = new SqlCommand(sql, cnn, transaction))
                    {
                        if (mSettings.CommandTimeout > 0) { cmd.CommandTimeout = mSettings.CommandTimeout; }
                        cmd.Parameters.Add(new SqlParameter("@Text", text));
                        cmd.Parameters.Add(new SqlParameter("@Id", id));
                        cmd.ExecuteNonQuery();
                        // The delete statements take no parameters, so the text and id parameters
                        // are removed before the command text is swapped.
                        cmd.Parameters.Clear();
                        foreach (var cstr in delSQL)
                        {
                            cmd.CommandText = cstr;
                            cmd.ExecuteNonQuery();
                        }
 
                    }
                    // New index rows are written only after the old ones are deleted; otherwise
                    // rows with the same code, id and position would collide on the index tables'
                    // primary key.
                    this.InsertCharIndex(transaction, id, text);
                    this.InsertIntIndex(transaction, id, text);
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    throw e;
                }
                cnn.Close();
            }
        } 
        /// <summary>
        /// Returns the stored text for an id, or null when no row matches. Unlike the write
        /// methods, it does not check the validity flags.
        /// </summary>
        public string SelectTextData(int id)
        {
            string[] strings = this.mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
            string sql = "SELECT [" + strings[2] + "] FROM [" + strings[0] + "] WHERE [" + strings[1] + "]=@Id";
            string text = null;
            using (SqlConnection cnn = new SqlConnection(mSettings.ConnectString))
            {
                cnn.Open();
                using (SqlCommand cmd = new SqlCommand(sql, cnn))
                {
                    cmd.Parameters.Add(new SqlParameter("@Id", id));
                    var rdr = cmd.ExecuteReader();
                    if (rdr.Read())
                    {
                        // Column 0 is the only selected column, the text column.
                        text = rdr.GetString(0);
                    }
                }
                cnn.Close();
            }
            return text;
        }
        /// <summary>
        /// Produces one DELETE per valid index table, matching rows on the record id column
        /// (element 2). Tables run in the order Char1, Char2, Char4, Int1, Int2, Int4, and the
        /// result is empty when no index table is valid.
        /// </summary>
        protected string[] MakeDeleteIndexSQL(int id)
        {
            bool[] Enabled = new bool[6] { this.mValidIndexChar1, this.mValidIndexChar2, this.mValidIndexChar4, this.mValidIndexInt1, this.mValidIndexInt2, this.mValidIndexInt4 };
            GramLocSettings.Tables[] Tables = new GramLocSettings.Tables[6] { GramLocSettings.Tables.IndexChar1, GramLocSettings.Tables.IndexChar2, GramLocSettings.Tables.IndexChar4, GramLocSettings.Tables.IndexInt1, GramLocSettings.Tables.IndexInt2, GramLocSettings.Tables.IndexInt4 };
            List<string> sqls = new List<string>();
            for (int i = 0; i < Enabled.Length; i++)
            {
                if (Enabled[i])
                {
                    string[] strings = this.mSettings.GetTableNames(Tables[i]);
                    // id is an int, so the quoted literal holds only digits, and SQL Server
                    // converts it to the column's type.
                    sqls.Add("DELETE FROM [" + strings[0] + "] WHERE [" + strings[2] + "]='" + id + "';");
                }
            }
            return sqls.ToArray();
        }
        /// <summary>
        /// Removes a record and its index rows in one transaction; when the data table is not
        /// valid, only the index rows are deleted.
        /// </summary>
        public void DeleteRecord(int id)
        {
            string DeletionSQL = null;
            if (this.mValidTextData)
            {
                string[] strings = this.mSettings.GetTableNames(GramLocSettings.Tables.DataTable);
                DeletionSQL = "DELETE FROM [" + strings[0] + "] WHERE [" + strings[1] + "]='" + id + "';";
            }

            using (SqlConnection cnn = new SqlConnection(mSettings.ConnectString))
            {
                cnn.Open();
                SqlTransaction transaction = cnn.BeginTransaction();
                try
                {
                    // The command may be created with null text; it is only executed after a
                    // non-empty statement is assigned to it.
                    using (SqlCommand cmd = new SqlCommand(DeletionSQL, cnn, transaction))
                    {
                        if (mSettings.CommandTimeout > 0) { cmd.CommandTimeout = mSettings.CommandTimeout; }
                        if (!string.IsNullOrEmpty(DeletionSQL)) { cmd.CommandText = DeletionSQL; cmd.ExecuteNonQuery(); }
                        foreach (var cstr in this.MakeDeleteIndexSQL(id))
                        {
                            cmd.CommandText = cstr;
                            cmd.ExecuteNonQuery();
                        } 
                    }
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    throw e;
                }
                cnn.Close();
            }
        }

        /// <summary>
        /// Creates each of the seven tables whose name argument is not blank, in one transaction,
        /// using GramLocSettings' default column names rather than configured ones. Returns how
        /// many tables were requested, or 0 without connecting when every name is blank.
        /// </summary>
        public static int CreateTable(string constring, string datatable, string char1, string char2, string char4, string int1, string int2, string int4)
        {
            string sqlDataTableTRANSACTSQL = @"
                CREATE TABLE [#DATATABLE_NAME#](
	                [#DATATABLE_ID#] [int] IDENTITY(1,1) NOT NULL,
	                [#DATATABLE_TEXT#] [ntext] NULL,
                 CONSTRAINT [PK_#DATATABLE_NAME#] PRIMARY KEY CLUSTERED 
                (
	                [#DATATABLE_ID#] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];";

            string sqlIntIndexTRANSACTSQL = @"
                CREATE TABLE [#INDEXTABLE_NAME#](
	                [#INDEXTABLE_CHARCODE#] [#CODESIZE#] NOT NULL,
	                [#INDEXTABLE_ID#] [int] NOT NULL,
	                [#INDEXTABLE_POSITION#] [smallint] NOT NULL,
                 CONSTRAINT [PK_#INDEXTABLE_NAME#] PRIMARY KEY CLUSTERED 
                (
	                [#INDEXTABLE_CHARCODE#] ASC,
	                [#INDEXTABLE_ID#] ASC,
	                [#INDEXTABLE_POSITION#] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY];";

            string sqlCharIndexTRANSACTSQL = @"
                CREATE TABLE [#INDEXTABLE_NAME#](
	                [#INDEXTABLE_CHARCODE#] [nchar](#CODESIZE#) NOT NULL,
	                [#INDEXTABLE_ID#] [int] NOT NULL,
	                [#INDEXTABLE_POSITION#] [smallint] NOT NULL,
                 CONSTRAINT [PK_#INDEXTABLE_NAME#] PRIMARY KEY CLUSTERED 
                (
	                [#INDEXTABLE_CHARCODE#] ASC,
	                [#INDEXTABLE_ID#] ASC,
	                [#INDEXTABLE_POSITION#] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY];";

            // The batch starts with these SET options and then grows by one CREATE TABLE block for
            // each requested table.
            string SQL = @"SET ANSI_NULLS ON;
                          SET QUOTED_IDENTIFIER ON;";
            int NumTables = 0;

            if (!string.IsNullOrWhiteSpace(datatable))
            {
                // Placeholders are replaced right after each template is appended. Because earlier
                // blocks are already filled in, each Replace pass touches only the block just
                // added; filling them in only after all appends would give every index table the
                // first index name.
                NumTables++; SQL += sqlDataTableTRANSACTSQL;
                SQL = SQL.Replace("#DATATABLE_NAME#", datatable);
                SQL = SQL.Replace("#DATATABLE_ID#", GramLocSettings.DefaultDataColumnNames[0]);
                SQL = SQL.Replace("#DATATABLE_TEXT#", GramLocSettings.DefaultDataColumnNames[1]);
            }
            if (!string.IsNullOrWhiteSpace(char1))
            {
                NumTables++; SQL += sqlCharIndexTRANSACTSQL;
                SQL = SQL.Replace("#INDEXTABLE_NAME#", char1);
                SQL = SQL.Replace("#INDEXTABLE_CHARCODE#", GramLocSettings.DefaultIndexColumnNames[0]);
                SQL = SQL.Replace("#INDEXTABLE_ID#", GramLocSettings.DefaultIndexColumnNames[1]);
                SQL = SQL.Replace("#INDEXTABLE_POSITION#", GramLocSettings.DefaultIndexColumnNames[2]);
                // Char tables store the window as nchar of width 1, 2 or 4, the same widths
                // InsertCharIndex writes.
                SQL = SQL.Replace("#CODESIZE#", "1");
            }
            if (!string.IsNullOrWhiteSpace(char2))
            {
                NumTables++; SQL += sqlCharIndexTRANSACTSQL;
                SQL = SQL.Replace("#INDEXTABLE_NAME#", char2);
                SQL = SQL.Replace("#INDEXTABLE_CHARCODE#", GramLocSettings.DefaultIndexColumnNames[0]);
                SQL = SQL.Replace("#INDEXTABLE_ID#", GramLocSettings.DefaultIndexColumnNames[1]);
                SQL = SQL.Replace("#INDEXTABLE_POSITION#", GramLocSettings.DefaultIndexColumnNames[2]);
                SQL = SQL.Replace("#CODESIZE#", "2");
            }
            if (!string.IsNullOrWhiteSpace(char4))
            {
                NumTables++; SQL += sqlCharIndexTRANSACTSQL;
                SQL = SQL.Replace("#INDEXTABLE_NAME#", char4);
                SQL = SQL.Replace("#INDEXTABLE_CHARCODE#", GramLocSettings.DefaultIndexColumnNames[0]);
                SQL = SQL.Replace("#INDEXTABLE_ID#", GramLocSettings.DefaultIndexColumnNames[1]);
                SQL = SQL.Replace("#INDEXTABLE_POSITION#", GramLocSettings.DefaultIndexColumnNames[2]);
                SQL = SQL.Replace("#CODESIZE#", "4");
            }
            if (!string.IsNullOrWhiteSpace(int1))
            {
                NumTables++; SQL += sqlIntIndexTRANSACTSQL;
                SQL = SQL.Replace("#INDEXTABLE_NAME#", int1);
                SQL = SQL.Replace("#INDEXTABLE_CHARCODE#", GramLocSettings.DefaultIndexColumnNames[0]);
                SQL = SQL.Replace("#INDEXTABLE_ID#", GramLocSettings.DefaultIndexColumnNames[1]);
                SQL = SQL.Replace("#INDEXTABLE_POSITION#", GramLocSettings.DefaultIndexColumnNames[2]);
                // Int tables store the code as smallint, int or bigint for the Int1, Int2 and Int4
                // tables respectively.
                SQL = SQL.Replace("#CODESIZE#", "smallint");
            }
            if (!string.IsNullOrWhiteSpace(int2))
            {
                NumTables++; SQL += sqlIntIndexTRANSACTSQL;
                SQL = SQL.Replace("#INDEXTABLE_NAME#", int2);
                SQL = SQL.Replace("#INDEXTABLE_CHARCODE#", GramLocSettings.DefaultIndexColumnNames[0]);
                SQL = SQL.Replace("#INDEXTABLE_ID#", GramLocSettings.DefaultIndexColumnNames[1]);
                SQL = SQL.Replace("#INDEXTABLE_POSITION#", GramLocSettings.DefaultIndexColumnNames[2]);
                SQL = SQL.Replace("#CODESIZE#", "int");
            }
            if (!string.IsNullOrWhiteSpace(int4))
            {
                NumTables++; SQL += sqlIntIndexTRANSACTSQL;
                SQL = SQL.Replace("#INDEXTABLE_NAME#", int4);
                SQL = SQL.Replace("#INDEXTABLE_CHARCODE#", GramLocSettings.DefaultIndexColumnNames[0]);
                SQL = SQL.Replace("#INDEXTABLE_ID#", GramLocSettings.DefaultIndexColumnNames[1]);
                SQL = SQL.Replace("#INDEXTABLE_POSITION#", GramLocSettings.DefaultIndexColumnNames[2]);
                SQL = SQL.Replace("#CODESIZE#", "bigint");
            }
            // Nothing was requested, so no connection is opened.
            if (NumTables == 0) { return NumTables; }
            using (SqlConnection cnn = new SqlConnection(constring))
            {
                cnn.Open();
                SqlTransaction transaction = cnn.BeginTransaction();
                try
                {
                    // A single ExecuteNonQuery runs the whole batch; if any CREATE fails, the
                    // rollback also removes tables created earlier in the same batch.
                    using (SqlCommand cmd = new SqlCommand(SQL, cnn, transaction)) 
                    { 
                        cmd.ExecuteNonQuery();
                        transaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    throw e;
                }
                
                cnn.Close();
            }
            return NumTables;
        }
    }
}
