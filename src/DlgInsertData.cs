/*
 * Fills the data table up to a chosen row count with text cut from text files the user picks. The
 * start click fixes the encoding, the per-record length range and the number of rows to add, then
 * runs ThreadMethodInsert on its own thread. That worker calls GetNextDataText for each record and
 * inserts the result through DbAccess.InsertRecord. GetNextDataText draws a random length and
 * takes that many characters from GetNextDataChar, which walks the files in turn and keeps its
 * place in mCurrFileIndex, mCurrFileText and mCurrTextIndex between records. The worker and the UI
 * share mRemainCount, mInitDataCount and mErrorList; a one-second UI timer polls them, and at zero
 * shows the errors or a finish message and unlocks the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.IO;
using System.Threading;
using System.Data.SqlClient;

namespace GramLoc
{
    /// <summary>
    /// データ挿入画面
    /// </summary>
    public class DlgInsertData : Form
    {
        /// <summary>
        /// 元データ・ファイル用グループボックス
        /// </summary>
        private GroupBox gbxSourceFiles;
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private Button btnClose;
        /// <summary>
        /// ファイルを選択ボタン
        /// </summary>
        private Button btnAddFiles;
        /// <summary>
        /// 選択済みファイル一覧
        /// </summary>
        private ListBox lbxFileNames;
        /// <summary>
        /// 現在処理中のファイル名と残り件数表示ラベル
        /// </summary>
        private Label lbCurrentFileName;
        /// <summary>
        /// 目標データ数ラベル
        /// </summary>
        private Label label1;
        /// <summary>
        /// 目標データ数
        /// </summary>
        private NumericUpDown nudTargetCount;
        /// <summary>
        /// 開始ボタン
        /// </summary>
        private Button btnStart;
        /// <summary>
        /// 進捗バー
        /// </summary>
        private ProgressBar pgbRemain;
        /// <summary>
        /// ファイル選択ダイアログ
        /// </summary>
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// 文字数範囲・最大数
        /// </summary>
        private NumericUpDown nudCharCountMax;
        /// <summary>
        /// 文字数範囲・区切りラベル
        /// </summary>
        private Label label3;
        /// <summary>
        /// 文字数範囲・最小値
        /// </summary>
        private NumericUpDown nudCharCountMin;
        /// <summary>
        /// 文字数範囲・最小値ラベル
        /// </summary>
        private Label label2;
        /// <summary>
        /// データ設定用グループボックス
        /// </summary>
        private GroupBox gbxTargets;
        /// <summary>
        /// クリアボタン
        /// </summary>
        private Button btnClearFiles;
        /// <summary>
        /// 目標データ数・文字数範囲設定グループボックス
        /// </summary>
        private GroupBox groupBox1;
        /// <summary>
        /// 文字コード選択
        /// </summary>
        private ComboBox ddlCharCode;
        /// <summary>
        /// 文字コードラベル
        /// </summary>
        private Label label4;

        /// <summary>
        /// 挿入元テキストファイルリスト
        /// </summary>
        protected List<string> mFileNames = new List<string>();
        /// <summary>
        /// テキストファイル文字コード
        /// </summary>
        protected Encoding mCurrEncoding = Encoding.Default;
        /// <summary>
        /// ランダム
        /// </summary>
        protected Random mRand = new Random();

        /// <summary>
        /// 文字数範囲・最小値
        /// </summary>
        protected int mCharCountMin = 400;
        /// <summary>
        /// 文字数範囲・最大値
        /// </summary>
        protected int mCharCountMax = 800;
        /// <summary>
        /// 初期レコードカウント
        /// </summary>
        protected int mInitDataCount;
        /// <summary>
        /// 残り挿入レコードカウント
        /// </summary>
        protected int mRemainCount;

        /// <summary>
        /// エラーリスト
        /// </summary>
        protected List<InsertError> mErrorList = new List<InsertError>();
        /// <summary>
        /// プログレスバー用タイマー
        /// </summary>
        protected System.Windows.Forms.Timer mProgressTimer;

        /// <summary>
        /// 選択ファイルの読み取り位置
        /// </summary>
        protected int mCurrFileIndex;
        /// <summary>
        /// 選択ファイルのテキスト内容
        /// </summary>
        protected string mCurrFileText;
        /// <summary>
        /// 選択ファイルのテキスト内容の文字位置
        /// </summary>
        protected int mCurrTextIndex;
        /// <summary>
        /// データベースアクセスクラス
        /// </summary>
        private DbAccess mDbAccess;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DlgInsertData(DbAccess dbaccess)
        {
            InitializeComponent();

            mDbAccess = dbaccess;
            // Ticks run on the UI thread, which alone touches the controls.
            mProgressTimer = new System.Windows.Forms.Timer();
            mProgressTimer.Interval = 1000;
            mProgressTimer.Tick += new EventHandler(mProgressTimer_Tick);

            // The last saved range is restored; NumericUpDown throws ArgumentOutOfRangeException
            // if a stored value lies outside the controls' 10 to 32000 range.
            nudCharCountMin.Value = mDbAccess.Settings.InsertTextMinimam;
            nudCharCountMax.Value = mDbAccess.Settings.InsertTextMaximam;
            // Index 0 is the ANSI entry, which btnStart_Click maps to Encoding.Default.
            ddlCharCode.SelectedIndex = 0;
        }
        /// <summary>
        /// ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgInsertData_Load(object sender, EventArgs e)
        {
            try
            {
                // The current row count is both the base for the number to insert and the lowest
                // target allowed, so the target can never ask for fewer rows than exist.
                mInitDataCount = mDbAccess.GetRecordCount(GramLocSettings.Tables.DataTable);

                nudTargetCount.Maximum = 10000000;
                nudTargetCount.Minimum = mInitDataCount;
                nudTargetCount.Value = mInitDataCount;

                UpdateEnableDisable();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 表示状態を更新する
        /// </summary>
        protected void UpdateEnableDisable()
        {
            // Start and clear are usable only once at least one file is listed.
            if (mFileNames.Count > 0)
            {
                btnStart.Enabled = true;
                btnClearFiles.Enabled = true;
            }
            else
            {
                btnStart.Enabled = false;
                btnClearFiles.Enabled = false;
            }

            // A non-zero counter means a run is in progress: the start button becomes the stop
            // button, and the settings, file list and close button stay locked until the tick
            // handler sees zero.
            if (mRemainCount == 0)
            {
                btnStart.Text = "開始(&S)";
                gbxSourceFiles.Enabled = true;
                gbxTargets.Enabled = true;
                btnClose.Enabled = true;
            }
            else
            {
                btnStart.Text = "中止(&S)";
                gbxSourceFiles.Enabled = false;
                gbxTargets.Enabled = false;
                btnClose.Enabled = false;
            }
        }
        /// <summary>
        /// ファイル一つ分の最後までいったらパスからファイルを開いて
        /// 先頭から次の1文字を返す
        /// </summary>
        /// <returns></returns>
        protected char GetNextDataChar()
        {
            // A new file is loaded when nothing is loaded yet or every character of the current
            // one has been used.
            bool updateFile = false;
            if (string.IsNullOrEmpty(mCurrFileText))
            {
                updateFile = true;
            }
            else if (mCurrTextIndex >= mCurrFileText.Length)
            {
                updateFile = true;
            }

            // An empty file is passed over for the next one; only when every file is empty does
            // the read below fail.
            for (int n = 0; updateFile && n < mFileNames.Count; n++)
            {
                // Reading moves to the file after mCurrFileIndex and wraps to the first; with
                // three files and the index at 0 the order is 1, 2, 0, 1. Each file is read whole
                // into memory with the chosen encoding.
                mCurrFileIndex = (mCurrFileIndex + 1) % mFileNames.Count;
                using (StreamReader sr = new StreamReader(mFileNames[mCurrFileIndex], mCurrEncoding))
                {
                    mCurrFileText = sr.ReadToEnd();
                }
                mCurrTextIndex = 0;
                updateFile = (mCurrFileText.Length == 0);
            }

            // The index is not reset between records, so each record continues where the previous
            // one stopped and may span the end of one file and the start of the next.
            return mCurrFileText[mCurrTextIndex++];
        }
        /// <summary>
        /// 次のレコードのテキストを返す
        /// </summary>
        /// <returns></returns>
        protected string GetNextDataText()
        {
            StringBuilder sb = new StringBuilder();
            int count = mCharCountMin;
            if (mCharCountMax > mCharCountMin)
            {
                // Random.Next(n) returns 0 to n − 1, so the added 1 makes the maximum reachable:
                // with 400 and 800, Next(401) gives 0..400 and a length of 400 to 800. Equal
                // bounds give exactly the minimum.
                count += mRand.Next(mCharCountMax - mCharCountMin + 1);
            }

            while (sb.Length < count)
            {
                sb.Append(GetNextDataChar());
            }

            return sb.ToString();
        }

        /// <summary>
        /// ファイル選択ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            try
            {
                if (System.Windows.Forms.DialogResult.OK != openFileDialog1.ShowDialog())
                {
                    return;
                }

                // Selections are appended, not replaced, and duplicates are kept, so a file chosen
                // twice is read twice per cycle; the list box is rebuilt from the full list with
                // file names only.
                mFileNames.AddRange(openFileDialog1.FileNames);
                lbxFileNames.Items.Clear();
                foreach (string name in mFileNames)
                {
                    lbxFileNames.Items.Add(Path.GetFileName(name));
                }

                UpdateEnableDisable();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// ファイルクリアボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearFiles_Click(object sender, EventArgs e)
        {
            try
            {
                mFileNames.Clear();
                lbxFileNames.Items.Clear();
                // The reading position starts over, so no index or text of a cleared file is used.
                mCurrFileIndex = 0;
                mCurrFileText = null;
                UpdateEnableDisable();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 開始ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                // The error list is cleared on both start and stop clicks. The worker adds to it
                // under the same lock.
                lock (mErrorList) { mErrorList.Clear(); }
                // Zero means idle, so the click starts a run; otherwise the else branch is a stop
                // request.
                if (mRemainCount == 0)
                {
                    // The indexes follow the combo items ANSI, Unicode, Unicode big endian and
                    // UTF-8; with no selection (-1) the click ends without starting.
                    if (ddlCharCode.SelectedIndex == 0)
                    {
                        mCurrEncoding = Encoding.Default;
                    }
                    else if (ddlCharCode.SelectedIndex == 1)
                    {
                        mCurrEncoding = Encoding.Unicode;
                    }
                    else if (ddlCharCode.SelectedIndex == 2)
                    {
                        mCurrEncoding = Encoding.BigEndianUnicode;
                    }
                    else if (ddlCharCode.SelectedIndex == 3)
                    {
                        mCurrEncoding = Encoding.UTF8;
                    }
                    else
                    {
                        return;
                    }

                    // The two bounds are ordered and written back, so a range entered as 900 to
                    // 500 runs, is shown and is saved as 500 to 900.
                    mCharCountMin = (int)Math.Min(nudCharCountMin.Value, nudCharCountMax.Value);
                    mCharCountMax = (int)Math.Max(nudCharCountMin.Value, nudCharCountMax.Value);
                    nudCharCountMin.Value = mCharCountMin;
                    nudCharCountMax.Value = mCharCountMax;
                    nudCharCountMin.Update();
                    nudCharCountMax.Update();

                    // Without files only the range is normalized and nothing starts.
                    if (mFileNames.Count == 0)
                    {
                        return;
                    }

                    // The normalized range is saved before the run so the next dialog opens with
                    // it.
                    mDbAccess.Settings.InsertTextMinimam = mCharCountMin;
                    mDbAccess.Settings.InsertTextMaximam = mCharCountMax;
                    mDbAccess.Settings.WriteSettings();

                    // The count to insert is the target minus the rows present at load or at the
                    // end of the last run; the target's minimum keeps it at zero or above. A
                    // target equal to the row count gives zero, so the worker inserts nothing and
                    // only recounts.
                    mRemainCount = Convert.ToInt32(nudTargetCount.Value) - mInitDataCount;

                    // Maximum is the count plus one: 10 rows to add give 11, and the tick shows
                    // the bar at 1 at first and at 11 when the counter is zero.
                    pgbRemain.Minimum = 0;
                    pgbRemain.Maximum = mRemainCount + 1;
                    pgbRemain.Value = 0;

                    UpdateEnableDisable();

                    Thread th = new Thread(ThreadMethodInsert);
                    th.Start();

                    mProgressTimer.Start();
                }
                else
                {
                    // Zeroing ends the worker's loop after its current record, and the next tick
                    // treats the run as finished.
                    mRemainCount = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// プログレスバー更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mProgressTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The name shown is the file GetNextDataChar last loaded, or the first in the list
                // before any load.
                string filename = Path.GetFileName(mFileNames[mCurrFileIndex]);
                lbCurrentFileName.Text = " 残り：" + mRemainCount + "   " + filename;

                // Value is kept within 0..Maximum because ProgressBar throws outside its range.
                pgbRemain.Value = Math.Max(Math.Min(pgbRemain.Maximum - mRemainCount, pgbRemain.Maximum), 0);

                if (mRemainCount == 0)
                {
                    mProgressTimer.Stop();
                    if (mErrorList.Count > 0)
                    {
                        DlgInsertError dlg = new DlgInsertError(mErrorList);
                        dlg.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("追加が終了しました。");
                    }

                    // The worker counts each insert into mInitDataCount, and recounts it at the end,
                    // so the target's floor rises to the new row count.
                    nudTargetCount.Minimum = mInitDataCount;
                    UpdateEnableDisable();
                }
            }
            catch (Exception ex)
            {
                mProgressTimer.Stop();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 挿入スレッド
        /// </summary>
        private void ThreadMethodInsert()
        {
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(mDbAccess.Settings.ConnectString))
                {
                    // The loop ends when all rows are added, on a stop request, or once 100 errors
                    // are listed; each failure waits a second before the next try, so constant
                    // failure ends the run after about 100 seconds.
                    const int maxsql = 100;
                    // sqlindex numbers every attempt from 1, failed ones included, so an error's
                    // number is the attempt at which it occurred.
                    int sqlindex = 1;
                    while (mRemainCount > 0 && mErrorList.Count < maxsql)
                    {
                        try
                        {
                            // A connection that has closed or broken is reopened before the next
                            // record.
                            if (sqlConnection.State == System.Data.ConnectionState.Closed)
                            {
                                sqlConnection.Open();
                            }
                            else if (sqlConnection.State == System.Data.ConnectionState.Broken)
                            {
                                sqlConnection.Close();
                                sqlConnection.Open();
                            }

                            string text = GetNextDataText();
                            
                            // A failure anywhere in this try skips the counter update below, so
                            // the record is tried again with newly drawn text.
                            mDbAccess.InsertRecord(sqlConnection, text);

                            // The row count follows each insert, so the target's floor is current
                            // once the counter reaches zero. The guard keeps a stop click that
                            // already set zero from being decremented to -1.
                            mInitDataCount++;
                            if (mRemainCount > 0)
                            {
                                mRemainCount--;
                            }
                        }
                        catch (Exception ex)
                        {
                            lock (mErrorList) { mErrorList.Add(new InsertError(sqlindex, ex.Message)); }
                            Thread.Sleep(1000);
                        }
                        sqlindex++;
                    }

                    sqlConnection.Close();
                }

                // The real row count replaces the running tally and is written before the counter
                // is zeroed, so the tick that sees zero raises the target's minimum to it.
                mInitDataCount = mDbAccess.GetRecordCount(GramLocSettings.Tables.DataTable);
                mRemainCount = 0;
            }
            catch (Exception ex)
            {
                // A failure outside the loop is logged with number 0, and then the counter is zeroed
                // so the tick handler shows the error dialog.
                lock (mErrorList) { mErrorList.Add(new InsertError(0, ex.Message)); }
                mRemainCount = 0;
            }
        }

        private void DlgInsertData_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the counter is above zero.
            if (mRemainCount > 0)
            {
                e.Cancel = true;
            }
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.pgbRemain = new System.Windows.Forms.ProgressBar();
            this.lbCurrentFileName = new System.Windows.Forms.Label();
            this.gbxTargets = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nudCharCountMax = new System.Windows.Forms.NumericUpDown();
            this.nudTargetCount = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nudCharCountMin = new System.Windows.Forms.NumericUpDown();
            this.gbxSourceFiles = new System.Windows.Forms.GroupBox();
            this.ddlCharCode = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnClearFiles = new System.Windows.Forms.Button();
            this.btnAddFiles = new System.Windows.Forms.Button();
            this.lbxFileNames = new System.Windows.Forms.ListBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.gbxTargets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCharCountMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTargetCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCharCountMin)).BeginInit();
            this.gbxSourceFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnStart);
            this.groupBox1.Controls.Add(this.pgbRemain);
            this.groupBox1.Controls.Add(this.lbCurrentFileName);
            this.groupBox1.Location = new System.Drawing.Point(245, 107);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(296, 146);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(106, 92);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 30);
            this.btnStart.TabIndex = 2;
            this.btnStart.Text = "開始";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // pgbRemain
            // 
            this.pgbRemain.Location = new System.Drawing.Point(14, 53);
            this.pgbRemain.Name = "pgbRemain";
            this.pgbRemain.Size = new System.Drawing.Size(276, 23);
            this.pgbRemain.TabIndex = 1;
            // 
            // lbCurrentFileName
            // 
            this.lbCurrentFileName.AutoSize = true;
            this.lbCurrentFileName.Location = new System.Drawing.Point(12, 27);
            this.lbCurrentFileName.Name = "lbCurrentFileName";
            this.lbCurrentFileName.Size = new System.Drawing.Size(39, 12);
            this.lbCurrentFileName.TabIndex = 0;
            this.lbCurrentFileName.Text = "残り：  ";
            // 
            // gbxTargets
            // 
            this.gbxTargets.Controls.Add(this.label1);
            this.gbxTargets.Controls.Add(this.nudCharCountMax);
            this.gbxTargets.Controls.Add(this.nudTargetCount);
            this.gbxTargets.Controls.Add(this.label3);
            this.gbxTargets.Controls.Add(this.label2);
            this.gbxTargets.Controls.Add(this.nudCharCountMin);
            this.gbxTargets.Location = new System.Drawing.Point(245, 12);
            this.gbxTargets.Name = "gbxTargets";
            this.gbxTargets.Size = new System.Drawing.Size(296, 89);
            this.gbxTargets.TabIndex = 1;
            this.gbxTargets.TabStop = false;
            this.gbxTargets.Text = "データ設定";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "目標データ数(T)：";
            // 
            // nudCharCountMax
            // 
            this.nudCharCountMax.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudCharCountMax.Location = new System.Drawing.Point(218, 52);
            this.nudCharCountMax.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
            this.nudCharCountMax.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudCharCountMax.Name = "nudCharCountMax";
            this.nudCharCountMax.Size = new System.Drawing.Size(64, 19);
            this.nudCharCountMax.TabIndex = 5;
            this.nudCharCountMax.Value = new decimal(new int[] {
            800,
            0,
            0,
            0});
            // 
            // nudTargetCount
            // 
            this.nudTargetCount.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudTargetCount.Location = new System.Drawing.Point(122, 23);
            this.nudTargetCount.Name = "nudTargetCount";
            this.nudTargetCount.Size = new System.Drawing.Size(106, 19);
            this.nudTargetCount.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(195, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "～";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "１レコード文字数(R)：";
            // 
            // nudCharCountMin
            // 
            this.nudCharCountMin.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudCharCountMin.Location = new System.Drawing.Point(122, 52);
            this.nudCharCountMin.Maximum = new decimal(new int[] {
            32000,
            0,
            0,
            0});
            this.nudCharCountMin.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudCharCountMin.Name = "nudCharCountMin";
            this.nudCharCountMin.Size = new System.Drawing.Size(64, 19);
            this.nudCharCountMin.TabIndex = 3;
            this.nudCharCountMin.Value = new decimal(new int[] {
            400,
            0,
            0,
            0});
            // 
            // gbxSourceFiles
            // 
            this.gbxSourceFiles.Controls.Add(this.ddlCharCode);
            this.gbxSourceFiles.Controls.Add(this.label4);
            this.gbxSourceFiles.Controls.Add(this.btnClearFiles);
            this.gbxSourceFiles.Controls.Add(this.btnAddFiles);
            this.gbxSourceFiles.Controls.Add(this.lbxFileNames);
            this.gbxSourceFiles.Location = new System.Drawing.Point(12, 12);
            this.gbxSourceFiles.Name = "gbxSourceFiles";
            this.gbxSourceFiles.Size = new System.Drawing.Size(219, 295);
            this.gbxSourceFiles.TabIndex = 0;
            this.gbxSourceFiles.TabStop = false;
            this.gbxSourceFiles.Text = "元データ・ファイル";
            // 
            // ddlCharCode
            // 
            this.ddlCharCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlCharCode.FormattingEnabled = true;
            this.ddlCharCode.Items.AddRange(new object[] {
            "ANSI",
            "Unicode",
            "Unicode big endian",
            "UTF-8"});
            this.ddlCharCode.Location = new System.Drawing.Point(75, 266);
            this.ddlCharCode.Name = "ddlCharCode";
            this.ddlCharCode.Size = new System.Drawing.Size(132, 20);
            this.ddlCharCode.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 269);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "文字コード：";
            // 
            // btnClearFiles
            // 
            this.btnClearFiles.Location = new System.Drawing.Point(147, 18);
            this.btnClearFiles.Name = "btnClearFiles";
            this.btnClearFiles.Size = new System.Drawing.Size(60, 23);
            this.btnClearFiles.TabIndex = 1;
            this.btnClearFiles.Text = "クリア(&C)";
            this.btnClearFiles.UseVisualStyleBackColor = true;
            this.btnClearFiles.Click += new System.EventHandler(this.btnClearFiles_Click);
            // 
            // btnAddFiles
            // 
            this.btnAddFiles.Location = new System.Drawing.Point(6, 18);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new System.Drawing.Size(123, 23);
            this.btnAddFiles.TabIndex = 0;
            this.btnAddFiles.Text = "ファイルの選択(&F)";
            this.btnAddFiles.UseVisualStyleBackColor = true;
            this.btnAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            // 
            // lbxFileNames
            // 
            this.lbxFileNames.FormattingEnabled = true;
            this.lbxFileNames.ItemHeight = 12;
            this.lbxFileNames.Location = new System.Drawing.Point(6, 47);
            this.lbxFileNames.Name = "lbxFileNames";
            this.lbxFileNames.Size = new System.Drawing.Size(201, 208);
            this.lbxFileNames.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(437, 281);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "テキスト ファイル|*.txt|すべてのファイル|*.*";
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Title = "元データ・ファイルの選択";
            // 
            // DlgInsertData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(553, 319);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gbxTargets);
            this.Controls.Add(this.gbxSourceFiles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgInsertData";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "データの挿入";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgInsertData_FormClosing);
            this.Load += new System.EventHandler(this.DlgInsertData_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbxTargets.ResumeLayout(false);
            this.gbxTargets.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCharCountMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTargetCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCharCountMin)).EndInit();
            this.gbxSourceFiles.ResumeLayout(false);
            this.gbxSourceFiles.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
