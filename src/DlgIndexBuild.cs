/*
 * Rebuilds an index over every row of the data table from a dialog with one start/stop button. A
 * start click stores the row count in mRemainCount and runs ThreadMethodInsert on its own thread.
 * That worker reads every id, fetches each row's text and passes it to DbAccess.InsertIntIndex
 * inside a per-row transaction. The worker and the UI share only mRemainCount, mStopRequested and
 * mErrorMessage. The UI thread polls them through a one-second timer that moves the progress bar
 * and shows the result once the counter reaches zero, and the form refuses to close while the
 * counter is above zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlClient;

namespace GramLoc
{
    /// <summary>
    /// インデックス再構築画面
    /// </summary>
    public class DlgIndexBuild : System.Windows.Forms.Form
    {
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private Button btnClose;
        /// <summary>
        /// ファイル読み込みグループボックス
        /// </summary>
        private GroupBox groupBox1;
        /// <summary>
        /// 開始ボタン
        /// </summary>
        private Button btnStart;
        /// <summary>
        /// データ読み取り状況プログレスバー
        /// </summary>
        private ProgressBar pgbRemain;
        /// <summary>
        /// 現在読み込み中のファイル名・件数ラベル
        /// </summary>
        private Label lbCurrentFileName;
        /// <summary>
        /// 読み込み中のデータ件数を保持
        /// </summary>
        private Label lbDataCount;
        /// <summary>
        /// 残り件数
        /// </summary>
        protected int mRemainCount;
        /// <summary>
        /// プログレス表示用タイマー
        /// </summary>
        protected Timer mProgressTimer;
        /// <summary>
        /// データベースアクセスクラス
        /// </summary>
        private DbAccess mDbAccess;
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        protected string mErrorMessage;
        /// <summary>
        /// 中止要求
        /// </summary>
        protected bool mStopRequested;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbaccess"></param>
        public DlgIndexBuild(DbAccess dbaccess)
        {
            InitializeComponent();

            mDbAccess = dbaccess;
            // A Windows Forms timer ticks on the UI thread, so its handler may set the label and
            // bar directly while the worker only writes fields.
            mProgressTimer = new Timer();
            mProgressTimer.Interval = 1000;
            mProgressTimer.Tick += new EventHandler(mProgressTimer_Tick);
        }
        /// <summary>
        /// ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgIndexBuild_Load(object sender, EventArgs e)
        {

            // Before any run the label shows the table's row count as a bare number; the first
            // tick replaces it with the remaining count.
            lbCurrentFileName.Text = mDbAccess.GetRecordCount(GramLocSettings.Tables.DataTable).ToString();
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
                // The same button both starts and stops. A zero counter means nothing is running;
                // otherwise a stop is requested, and the worker sets the counter to zero when it
                // has ended, which lets the form close and the tick handler finish.
                if (mRemainCount == 0)
                {
                    mDbAccess.Settings.WriteSettings();
                    mStopRequested = false;
                    mErrorMessage = null;

                    // The row count taken here starts the counter; while it holds, the tick shows
                    // the bar at 1 of count + 1.
                    mRemainCount = mDbAccess.GetRecordCount(GramLocSettings.Tables.DataTable);

                    pgbRemain.Minimum = 0;
                    // Maximum is one more than the count, so the range is never empty even for
                    // zero rows. Example: 3 rows give Maximum 4; the bar shows 4 − 3 = 1 at first
                    // and 4 once the counter is zero.
                    pgbRemain.Maximum = mRemainCount + 1;
                    pgbRemain.Value = 0;

                    // Being a plain Thread, the worker is a foreground thread and keeps the
                    // process alive until its loop ends; it writes no controls.
                    System.Threading.Thread th = new System.Threading.Thread(ThreadMethodInsert);
                    th.Start();
                    mProgressTimer.Start();
                }
                else
                {
                    // Only the flag is set here; the worker checks it before its next row and then
                    // zeroes the counter, so the row being written is still committed.
                    mStopRequested = true;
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
                lbCurrentFileName.Text = " 残り：" + mRemainCount;


                // Value is kept within 0..Maximum because ProgressBar throws
                // ArgumentOutOfRangeException for a value outside its range.
                pgbRemain.Value = Math.Max(Math.Min(pgbRemain.Maximum - mRemainCount, pgbRemain.Maximum), 0);

                if (mRemainCount == 0)
                {
                    // Stopping the timer before the modal message box keeps later ticks from
                    // showing the message again while the box is open.
                    mProgressTimer.Stop();
                    // mErrorMessage is cleared at start and set only by the worker's catch, so null
                    // here means the run ended without an error.
                    if (mErrorMessage != null)
                    {
                        MessageBox.Show(mErrorMessage);
                    }else
                    {
                        MessageBox.Show("終了しました。");
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Any failure stops polling so the same error is not shown every second.
                mProgressTimer.Stop();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// インデックス生成
        /// </summary>
        private void ThreadMethodInsert()
        {
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(mDbAccess.Settings.ConnectString))
                {
                    sqlConnection.Open();
                    List<int> idlist = new List<int>();
                    // The SQL below uses element 0 as the table, 1 as the id column and 2 as the
                    // text column. Each ']' is doubled so a name stays inside its bracket quotes,
                    // e.g. a]b becomes [a]]b]; a null name stays null.
                    string[] tbl = Array.ConvertAll(mDbAccess.Settings.GetTableNames(GramLocSettings.Tables.DataTable),
                        name => name == null ? name : name.Replace("]", "]]"));
                    // All ids are read and the reader closed before the loop, so each per-row
                    // command runs on the same connection without an open reader; GetInt32
                    // requires the id column to hold int values.
                    string sqlselect = "SELECT [" + tbl[1] + "] FROM [" + tbl[0] + "];";
                    using (SqlCommand sqlcom = new SqlCommand(sqlselect, sqlConnection))
                    {
                        SqlDataReader dr = sqlcom.ExecuteReader();
                        while (dr.Read())
                        {
                            idlist.Add(dr.GetInt32(0));
                        }
                        dr.Close();
                    }
                    for (int i = 0; i < idlist.Count && !mStopRequested; i++)
                    {
                        // A connection that has closed or broken during the run is reopened before
                        // the next row.
                        if (sqlConnection.State == System.Data.ConnectionState.Closed)
                        {
                            sqlConnection.Open();
                        }else if (sqlConnection.State == System.Data.ConnectionState.Broken)
                        {
                            sqlConnection.Close();
                            sqlConnection.Open();
                        }
                        string sql = "SELECT [" + tbl[2] + "] FROM [" + tbl[0] + "] WHERE [" + tbl[1] + "]=@ID;";
                        string data = "";
                        using (SqlCommand sqlcom = new SqlCommand(sql,sqlConnection))
                        {
                            sqlcom.Parameters.Add( new SqlParameter ("@ID",idlist[i]));
                            // Convert.ToString gives an empty string for a null result or DBNull,
                            // so a missing row or NULL text is passed on as "".
                            data = Convert.ToString(sqlcom.ExecuteScalar());

                            // Each row has its own transaction: a failure rolls back only that row
                            // and is rethrown to the outer catch, which ends the run; rows
                            // committed earlier stay.
                            var tran = sqlConnection.BeginTransaction();
                            try
                            {
                                mDbAccess.InsertIntIndex(tran, idlist[i], data);
                                tran.Commit();
                            }
                            catch(Exception e)
                            {
                                tran.Rollback();
                                throw e;
                            }
                        }
                        // This is set after record i is committed. With 3 ids the counter goes 3,
                        // 2, 1, and the assignment after the loop then sets 0, so the counter
                        // reaches zero only after the loop.
                        mRemainCount = idlist.Count - i;
                    }

                    sqlConnection.Close();
                    // Zero is what the tick handler and FormClosing wait for.
                    mRemainCount = 0;
                }

            }
            catch (Exception e)
            {
                // The message is stored before the counter is zeroed, so the tick that sees zero
                // also sees the error.
                mErrorMessage = e.Message;
                mRemainCount = 0;
            }
        }
        private void DlgIndexBuild_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing, including through the close button, is refused while a run is in progress.
            if(mRemainCount>0)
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
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.pgbRemain = new System.Windows.Forms.ProgressBar();
            this.lbCurrentFileName = new System.Windows.Forms.Label();
            this.lbDataCount = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(272, 217);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnStart);
            this.groupBox1.Controls.Add(this.pgbRemain);
            this.groupBox1.Controls.Add(this.lbCurrentFileName);
            this.groupBox1.Location = new System.Drawing.Point(51, 58);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(296, 140);
            this.groupBox1.TabIndex = 3;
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
            // lbDataCount
            // 
            this.lbDataCount.AutoSize = true;
            this.lbDataCount.Location = new System.Drawing.Point(49, 21);
            this.lbDataCount.Name = "lbDataCount";
            this.lbDataCount.Size = new System.Drawing.Size(35, 12);
            this.lbDataCount.TabIndex = 4;
            this.lbDataCount.Text = "label1";
            // 
            // DlgIndexBuild
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 262);
            this.Controls.Add(this.lbDataCount);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgIndexBuild";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DlgIndexBuild";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgIndexBuild_FormClosing);
            this.Load += new System.EventHandler(this.DlgIndexBuild_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
