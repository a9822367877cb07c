/*
 * Holds the table names, column names, connection string, command timeout and text length limits
 * that the program keeps in its INI file, using the profile helpers inherited from InitialFile.
 * The constructor fills every value with a built-in default. ReadSettings then overwrites each
 * value from the DataBase and InsertData sections, falling back to those same defaults for keys
 * that are absent. WriteSettings stores the values back under the same keys. GetTableNames packs
 * one table's name and its column names into a new array for callers.
 */
namespace GramLoc
{
    ///<summary>
    /// INIファイルに保存された設定を取り扱う
    /// </summary>
    public class GramLocSettings : InitialFile {

        /// <summary>
        /// テーブルの種類
        /// </summary>
        public enum Tables {
            /// <summary>
            /// データテーブル
            /// </summary>
            DataTable,
            /// <summary>
            /// インデックスチャー１テーブル
            /// </summary>
            IndexChar1,
            /// <summary>
            /// インデックスチャー２テーブル
            /// </summary>
            IndexChar2,
            /// <summary>
            /// インデックスチャー４テーブル
            /// </summary>
            IndexChar4,
            /// <summary>
            /// インデックスint１テーブル
            /// </summary>
            IndexInt1,
            /// <summary>
            /// インデックスint２テーブル
            /// </summary>
            IndexInt2,
            /// <summary>
            /// インデックスint４テーブル
            /// </summary>
            IndexInt4
        }

        /// <summary>
        /// These defaults serve both the constructor and the fallbacks in ReadSettings, so a fresh
        /// object and a missing INI key give the same value.
        /// </summary>
        public static readonly string DefaultDataTableName = "GL_SampleData";
        /// <summary>
        /// Element 0 is the ID column and element 1 is the text column. ReadSettings, WriteSettings
        /// and GetTableNames all rely on this order.
        /// </summary>
        public static readonly string[] DefaultDataColumnNames = { "ID", "SENTENCE" };
        public static readonly string DefaultIndexTableChar1 = "GL_IndexChar1";
        public static readonly string DefaultIndexTableChar2 = "GL_IndexChar2";
        public static readonly string DefaultIndexTableChar4 = "GL_IndexChar4";
        public static readonly string DefaultIndexTableInt1 = "GL_IndexInt1";
        public static readonly string DefaultIndexTableInt2 = "GL_IndexInt2";
        public static readonly string DefaultIndexTableInt4 = "GL_IndexInt4";
        /// <summary>
        /// Element 0 is the character code column, 1 the ID column and 2 the position column. These
        /// match the keys IndexTableCharCode, IndexTableID and IndexTablePosition.
        /// </summary>
        public static readonly string[] DefaultIndexColumnNames = { "CHARCODE", "ID", "POSITION" };

        private string mDataTableName;
        /// <summary>
        /// Starts as a copy of DefaultDataColumnNames. ReadSettings and WriteSettings use slots 0
        /// and 1, so an array set through DataTableColumns needs at least two elements.
        /// </summary>
        private string[] mDataTableColumns;
        private string mIndexTableChar1;
        private string mIndexTableChar2;
        private string mIndexTableChar4;
        private string mIndexTableInt1;
        private string mIndexTableInt2;
        private string mIndexTableInt4;
        /// <summary>
        /// Starts as a copy of DefaultIndexColumnNames. Slots 0 to 2 are used by ReadSettings,
        /// WriteSettings and GetTableNames, so a replacement array needs at least three elements.
        /// </summary>
        private string[] mIndexTableColumns;
        /// <summary>
        /// Stays null after construction until ReadSettings runs or the property is set.
        /// ReadSettings uses an empty string when the key is absent.
        /// </summary>
        private string mConnectString;
        private int mInsertTextMinimum;
        private int mInsertTextMaximum;
        /// <summary>
        /// Defaults to -1, both in the constructor and when the Timeout key is missing.
        /// </summary>
        private int mCommandTimeout;

        /// <summary>
        /// データ記録用テーブル名
        /// </summary>
        public string DataTableName {
            get { return mDataTableName; }
            set { mDataTableName = value; }
        }



        /// <summary>
        /// データ記録用テーブルのカラム名
        /// </summary>
        public string[] DataTableColumns {
            // Returns the stored array itself, not a copy. Changing an element through this
            // property therefore changes what WriteSettings and GetTableNames use.
            get { return mDataTableColumns; }
            set { mDataTableColumns = value; }
        }

        /// <summary>
        /// インデックスチャー１テーブル名
        /// </summary>
        public string IndexTableChar1 {
            get { return mIndexTableChar1; }
            set { mIndexTableChar1 = value; }
        }

        /// <summary>
        /// インデックスチャー２テーブル名
        /// </summary>
        public string IndexTableChar2 {
            get { return mIndexTableChar2; }
            set { mIndexTableChar2 = value; }
        }

        /// <summary>
        /// インデックスチャー４テーブル名
        /// </summary>
        public string IndexTableChar4 {
            get { return mIndexTableChar4; }
            set { mIndexTableChar4 = value; }
        }

        /// <summary>
        /// インデックスint１テーブル名
        /// </summary>
        public string IndexTableInt1 {
            get { return mIndexTableInt1; }
            set { mIndexTableInt1 = value; }
        }

        /// <summary>
        /// インデックスint２テーブル名
        /// </summary>
        public string IndexTableInt2 {
            get { return mIndexTableInt2; }
            set { mIndexTableInt2 = value; }
        }

        /// <summary>
        /// インデックスint４テーブル名
        /// </summary>
        public string IndexTableInt4 {
            get { return mIndexTableInt4; }
            set { mIndexTableInt4 = value; }
        }

        /// <summary>
        /// インデックス情報のカラム名
        /// </summary>
        public string[] IndexTableColumns {
            get { return mIndexTableColumns; }
            set { mIndexTableColumns = value; }
        }

        /// <summary>
        /// 登録するテキスト長さの最低値
        /// </summary>
        public int InsertTextMinimam {
            get { return mInsertTextMinimum; }
            set { mInsertTextMinimum = value; }
        }


        /// <summary>
        /// 登録するテキスト長さの最大値
        /// </summary>
        public int InsertTextMaximam {
            get { return mInsertTextMaximum; }
            set { mInsertTextMaximum = value; }
        }

        /// <summary>
        /// コネクトストリーング
        /// </summary>
        public string ConnectString {
            get { return mConnectString; }
            set { mConnectString = value; }
        }

        /// <summary>
        /// タイムアウト
        /// </summary>
        public int CommandTimeout {
            get { return mCommandTimeout; }
            set { mCommandTimeout = value; }
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GramLocSettings() {
            mDataTableName = DefaultDataTableName;
            // The clone is needed because ReadSettings assigns into the array's elements. Without
            // the copy, reading settings would overwrite the shared static defaults for every
            // instance and for later fallbacks.
            mDataTableColumns = (string[])DefaultDataColumnNames.Clone();
            mIndexTableChar1 = DefaultIndexTableChar1;
            mIndexTableChar2 = DefaultIndexTableChar2;
            mIndexTableChar4 = DefaultIndexTableChar4;
            mIndexTableInt1 = DefaultIndexTableInt1;
            mIndexTableInt2 = DefaultIndexTableInt2;
            mIndexTableInt4 = DefaultIndexTableInt4;
            // Cloned for the same reason as the data columns: ReadSettings replaces this array
            // element by element.
            mIndexTableColumns = (string[])DefaultIndexColumnNames.Clone();
            // The length limits default to 400 and 800, the same fallbacks that ReadSettings
            // passes.
            mInsertTextMinimum = 400;
            mInsertTextMaximum = 800;
            mCommandTimeout = -1;

        }

        /// <summary>
        /// INIファイルから読む
        /// </summary>
        public void ReadSettings() {
            // Every value is replaced, even one set earlier through a property, because a missing
            // key yields the default. With no INI file at all, everything returns to its default
            // and the connection string becomes an empty string.
            mConnectString = ReadProfileString("DataBase","ConnectString", "");

            mDataTableName = ReadProfileString("DataBase","DataTableName", DefaultDataTableName);
            // Assigns into the existing array slots rather than replacing the array. This is why
            // the constructor clones the defaults.
            mDataTableColumns[0] = ReadProfileString("DataBase","DataTableID", DefaultDataColumnNames[0]);
            mDataTableColumns[1] = ReadProfileString("DataBase","DataTableText", DefaultDataColumnNames[1]);

            mIndexTableChar1 = ReadProfileString("DataBase","IndexTableNameChar1", DefaultIndexTableChar1);
            mIndexTableChar2 = ReadProfileString("DataBase","IndexTableNameChar2", DefaultIndexTableChar2);
            mIndexTableChar4 = ReadProfileString("DataBase","IndexTableNameChar4", DefaultIndexTableChar4);
            mIndexTableInt1 = ReadProfileString("DataBase", "IndexTableNameInt1", DefaultIndexTableInt1);
            mIndexTableInt2 = ReadProfileString("DataBase", "IndexTableNameInt2", DefaultIndexTableInt2);
            mIndexTableInt4 = ReadProfileString("DataBase", "IndexTableNameInt4", DefaultIndexTableInt4);
            mIndexTableColumns[0] = ReadProfileString("DataBase","IndexTableCharCode", DefaultIndexColumnNames[0]);
            mIndexTableColumns[1] = ReadProfileString("DataBase","IndexTableID", DefaultIndexColumnNames[1]);
            mIndexTableColumns[2] = ReadProfileString("DataBase","IndexTablePosition", DefaultIndexColumnNames[2]);

            // Integer keys go through ReadProfileInt. Timeout belongs to the DataBase section,
            // while the length limits belong to InsertData.
            mCommandTimeout = ReadProfileInt("DataBase", "Timeout", -1);

            // The keys TextMinimam and TextMaximam must be spelled exactly as in WriteSettings for
            // values to round-trip.
            mInsertTextMinimum = ReadProfileInt("InsertData","TextMinimam",400);
            mInsertTextMaximum = ReadProfileInt("InsertData", "TextMaximam", 800);
        }

        /// <summary>
        /// INIファイルへ書き出し
        /// </summary>
        public void WriteSettings() {
            // Uses the same sections and keys that ReadSettings reads, so writing and then reading
            // gives back the same values.
            WriteProfile("DataBase", "ConnectString", mConnectString);

            WriteProfile("DataBase", "DataTableName", mDataTableName);
            WriteProfile("DataBase", "DataTableID", mDataTableColumns[0]);
            WriteProfile("DataBase", "DataTableText", mDataTableColumns[1]);

            WriteProfile("DataBase", "IndexTableNameChar1", mIndexTableChar1);
            WriteProfile("DataBase", "IndexTableNameChar2", mIndexTableChar2);
            WriteProfile("DataBase", "IndexTableNameChar4", mIndexTableChar4);
            WriteProfile("DataBase", "IndexTableNameInt1", mIndexTableInt1);
            WriteProfile("DataBase", "IndexTableNameInt2", mIndexTableInt2);
            WriteProfile("DataBase", "IndexTableNameInt4", mIndexTableInt4);
            WriteProfile("DataBase", "IndexTableCharCode", mIndexTableColumns[0]);
            WriteProfile("DataBase", "IndexTableID", mIndexTableColumns[1]);
            WriteProfile("DataBase", "IndexTablePosition", mIndexTableColumns[2]);

            // The int overload stores decimal text. For example, a CommandTimeout of 30 becomes
            // Timeout=30 in the DataBase section.
            WriteProfile("DataBase", "Timeout", mCommandTimeout);

            WriteProfile("InsertData", "TextMinimam", mInsertTextMinimum);
            WriteProfile("InsertData", "TextMaximam", mInsertTextMaximum);
        }

        /// <summary>
        /// 指定されたテーブルの名前一式を収めたstring配列を返す、
        /// 最初がテーブル名、それ以下がカラム名
        /// </summary>
        /// <param name="table"></param>
        /// <returns>string[0]がテーブル名、string[1..]がカラム名のstring配列</returns>
        public string[] GetTableNames(Tables table) {
            // Builds a fresh array on each call, so callers can change it without affecting the
            // settings.
            string[] ss;
            // The data table has two columns, so the result has three elements. With the defaults,
            // DataTable gives GL_SampleData, ID, SENTENCE.
            if (table == Tables.DataTable) {
                ss = new string[3];
                ss[0] = mDataTableName;
                ss[1] = mDataTableColumns[0];
                ss[2] = mDataTableColumns[1];
            }
            else {
                // All six index tables share the same three column names, so only element 0
                // differs between them. With the defaults, IndexChar2 gives GL_IndexChar2,
                // CHARCODE, ID, POSITION.
                ss = new string[4];
                if (table == Tables.IndexChar1) {
                    ss[0] = mIndexTableChar1;
                }
                else if (table == Tables.IndexChar2) {
                    ss[0] = mIndexTableChar2;
                }
                else if (table == Tables.IndexChar4) {
                    ss[0] = mIndexTableChar4;
                }
                else if (table == Tables.IndexInt1) {
                    ss[0] = mIndexTableInt1;
                }
                else if (table == Tables.IndexInt2) {
                    ss[0] = mIndexTableInt2;
                }
                else if (table == Tables.IndexInt4) {
                    ss[0] = mIndexTableInt4;
                }
                // A value outside the enum's listed members leaves element 0 null, while the
                // column names are still filled in.
                ss[1] = mIndexTableColumns[0];
                ss[2] = mIndexTableColumns[1];
                ss[3] = mIndexTableColumns[2];
            }
            return ss;
        }
    }
}
