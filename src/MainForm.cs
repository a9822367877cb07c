/*
 * Windows Forms front end that reads the settings once at startup, passes that same settings
 * object to a DbAccess, and drives table creation, data insertion, index building, searching and
 * single-record edits from buttons. Actions that change the database go through RunAndUpdate,
 * which turns any exception into a message box and then redraws the table list. Dialogs go through
 * OpenDialog. Searches build their SQL through the DbAccess's Tools and run it on a fresh
 * SqlConnection opened from the current connection string. The connection string box writes
 * through to the settings on every edit, and the settings are saved when the form closes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace GramLoc
{
    /// <summary>
    /// メイン画面
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// テーブルの表示順
        /// </summary>
        protected static readonly GramLocSettings.Tables[] AllTables = {
            GramLocSettings.Tables.DataTable, GramLocSettings.Tables.IndexChar1, GramLocSettings.Tables.IndexChar2, GramLocSettings.Tables.IndexChar4,
            GramLocSettings.Tables.IndexInt1, GramLocSettings.Tables.IndexInt2, GramLocSettings.Tables.IndexInt4 };

        /// <summary>
        /// INIファイルの設定
        /// </summary>
        private GramLocSettings mSettings;
        /// <summary>
        /// データベースアクセスクラス
        /// </summary>
        private DbAccess mDbAccess;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainForm()
        {
            // InitializeComponent must run first, because the lines below write into the text box
            // and combo box it creates.
            InitializeComponent();

            mSettings = new GramLocSettings();
            mSettings.ReadSettings();
            mDbAccess = new DbAccess(mSettings);

            // Setting Text fires tbxConnectString_TextChanged, which copies the same value back
            // into mSettings.
            tbxConnectString.Text = mSettings.ConnectString;
            // Index 0 is the LIKE item, so the form starts on the plain LIKE search.
            ddlMethod.SelectedIndex = 0;
        }

        /// <summary>
        /// 検索方式(ddlMethodの並び)に応じた検索SQL
        /// </summary>
        public static string MakeSearchSql(SearchTools tools, int method, string text)
        {
            // The cases follow the item order of ddlMethod: 0 LIKE, 1 Char1, 2 Char2, 3 Char4, 4
            // Int1, 5 Int2, 6 Int4. Index 0, -1 (nothing selected) and any other value fall to the
            // LIKE query, so reordering the combo items means changing these numbers too.
            switch (method)
            {
                case 1: return tools.MakeChar1SqlCommand(text);
                case 2: return tools.MakeChar2SqlCommand(text);
                case 3: return tools.MakeChar4SqlCommand(text);
                case 4: return tools.MakeInt1SqlCommand(text);
                case 5: return tools.MakeInt2SqlCommand(text);
                case 6: return tools.MakeInt4SqlCommand(text);
                default: return tools.MakeLikeSqlCommand(text);
            }
        }

        /// <summary>
        /// SQLを実行して結果の表を返す
        /// </summary>
        public static DataTable ExecuteSql(GramLocSettings settings, string sql)
        {
            DataTable table = new DataTable();
            using (SqlConnection cnn = new SqlConnection(settings.ConnectString))
            using (SqlCommand cmd = new SqlCommand(sql, cnn))
            {
                // A setting of 0 or less keeps SqlCommand's default of 30 seconds instead of
                // passing 0, which SqlClient treats as no limit.
                if (settings.CommandTimeout > 0) { cmd.CommandTimeout = settings.CommandTimeout; }
                // Fill opens and closes the connection itself, so no explicit Open is needed. The
                // using blocks dispose the command and connection afterwards.
                new SqlDataAdapter(cmd).Fill(table);
            }
            return table;
        }

        /// <summary>
        /// AllTablesの順に各テーブルが有効かどうか
        /// </summary>
        protected bool[] GetValidFlags()
        {
            // The order must match AllTables, because UpdateTableStatus and btnCreateTable_Click
            // pair valid[i] with AllTables[i].
            return new bool[] { mDbAccess.IsTextDataValid, mDbAccess.IsChar1IndexValid, mDbAccess.IsChar2IndexValid, mDbAccess.IsChar4IndexValid,
                mDbAccess.IsInt1IndexValid, mDbAccess.IsInt2IndexValid, mDbAccess.IsInt4IndexValid };
        }

        /// <summary>
        /// テーブルの状態と件数を表示する
        /// </summary>
        protected void UpdateTableStatus()
        {
            bool[] valid = GetValidFlags();
            // counts is read with the same index i as AllTables, so its entries are taken to be in
            // that order.
            string[] counts = mDbAccess.GetRecordCountText();

            lbConnection.Text = mDbAccess.IsValidConnection ? "接続済み" : "未接続";
            // The list is rebuilt from scratch each time, with one row per entry of AllTables: its
            // first configured name, 有効 or なし, and the count text.
            lvwTables.Items.Clear();
            for (int i = 0; i < AllTables.Length; i++)
            {
                lvwTables.Items.Add(new ListViewItem(new string[] {
                    mSettings.GetTableNames(AllTables[i])[0], valid[i] ? "有効" : "なし", counts[i] }));
            }
        }

        /// <summary>
        /// 接続文字列の変更
        /// </summary>
        private void tbxConnectString_TextChanged(object sender, EventArgs e)
        {
            // This runs on every edit, including the one caused by the constructor, so mSettings
            // always holds what the box shows. ExecuteSql connects with that value, and
            // WriteSettings saves it on close.
            mSettings.ConnectString = tbxConnectString.Text;
        }

        /// <summary>
        /// 処理を実行し、失敗はメッセージで示して、テーブルの状態と件数を更新する
        /// </summary>
        protected void RunAndUpdate(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // This runs after success and after failure alike, so the list shows whatever part of
            // the action completed before an exception.
            UpdateTableStatus();
        }

        /// <summary>
        /// ダイアログをモーダルで開く
        /// </summary>
        protected void OpenDialog(Func<Form> create)
        {
            try
            {
                // create runs inside the try, so a failing dialog constructor is also reported in
                // a message box. using disposes the dialog once ShowDialog returns.
                using (Form dlg = create())
                {
                    dlg.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 接続ボタン
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            RunAndUpdate(() => mDbAccess.UpdateSchema());
        }

        /// <summary>
        /// テーブル作成ボタン　無いテーブルだけを作る
        /// </summary>
        private void btnCreateTable_Click(object sender, EventArgs e)
        {
            RunAndUpdate(() =>
            {
                // The schema is re-read first so the validity flags reflect the database now, not
                // as of the last refresh.
                mDbAccess.UpdateSchema();
                bool[] valid = GetValidFlags();
                string[] names = new string[AllTables.Length];
                for (int i = 0; i < AllTables.Length; i++)
                {
                    // For example, if only the data table and IndexChar1 are valid, names[0] and
                    // names[1] are empty and the other five get their first configured names.
                    names[i] = valid[i] ? "" : mSettings.GetTableNames(AllTables[i])[0];
                }
                DbAccess.CreateTable(mSettings.ConnectString, names[0], names[1], names[2], names[3], names[4], names[5], names[6]);
                // The schema is read again so that the list RunAndUpdate draws includes the tables
                // just created.
                mDbAccess.UpdateSchema();
            });
        }

        /// <summary>
        /// データの挿入ボタン
        /// </summary>
        private void btnInsertData_Click(object sender, EventArgs e)
        {
            OpenDialog(() => new DlgInsertData(mDbAccess));
            // The list is refreshed once the dialog closes, and also when opening it failed.
            UpdateTableStatus();
        }

        /// <summary>
        /// インデックス構築ボタン
        /// </summary>
        private void btnIndexBuild_Click(object sender, EventArgs e)
        {
            OpenDialog(() => new DlgIndexBuild(mDbAccess));
            UpdateTableStatus();
        }

        /// <summary>
        /// バージョン情報ボタン
        /// </summary>
        private void btnVersionInfo_Click(object sender, EventArgs e)
        {
            OpenDialog(() => new DlgVersionInfo());
        }

        /// <summary>
        /// 検索ボタン
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // The SQL is rebuilt from the current search text and method on each click. The
                // search does not go through RunAndUpdate, so the table list is not redrawn, and
                // on failure the grid keeps its previous result.
                DataTable table = ExecuteSql(mSettings, MakeSearchSql(mDbAccess.Tools, ddlMethod.SelectedIndex, tbxSearch.Text));
                dgvResult.DataSource = table;
                lbResultCount.Text = table.Rows.Count + " 件";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// SQL表示ボタン
        /// </summary>
        private void btnShowSql_Click(object sender, EventArgs e)
        {
            // This builds the same SQL the search button would run, but does not execute it.
            OpenDialog(() => new DlgShowSQL(MakeSearchSql(mDbAccess.Tools, ddlMethod.SelectedIndex, tbxSearch.Text)));
        }

        /// <summary>
        /// レコード読込ボタン
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            try
            {
                // int.Parse throws on an empty or non-numeric ID, and the catch below reports it.
                // A null result is treated as no record with that ID and leaves the text box
                // unchanged.
                string text = mDbAccess.SelectTextData(int.Parse(tbxRecordId.Text));
                if (text == null)
                {
                    MessageBox.Show("ID " + tbxRecordId.Text + " のレコードはありません。");
                    return;
                }
                tbxRecordText.Text = text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// レコード追加ボタン
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            RunAndUpdate(() => mDbAccess.InsertRecord(tbxRecordText.Text));
        }

        /// <summary>
        /// レコード更新ボタン
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // An ID that does not parse throws FormatException inside the action, so RunAndUpdate
            // reports it before anything is sent to the database.
            RunAndUpdate(() => mDbAccess.UpdateRecord(int.Parse(tbxRecordId.Text), tbxRecordText.Text));
        }

        /// <summary>
        /// レコード削除ボタン
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            RunAndUpdate(() => mDbAccess.DeleteRecord(int.Parse(tbxRecordId.Text)));
        }

        /// <summary>
        /// 終了時に設定を保存する
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Saves the last connection string typed, whether or not it ever connected. A
                // failure is only reported, and the form closes regardless.
                mSettings.WriteSettings();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
