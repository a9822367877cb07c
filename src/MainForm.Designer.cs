namespace GramLoc {
    partial class MainForm {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false。</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.gbxConnection = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxConnectString = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lvwTables = new System.Windows.Forms.ListView();
            this.lbConnection = new System.Windows.Forms.Label();
            this.btnCreateTable = new System.Windows.Forms.Button();
            this.btnInsertData = new System.Windows.Forms.Button();
            this.btnIndexBuild = new System.Windows.Forms.Button();
            this.btnVersionInfo = new System.Windows.Forms.Button();
            this.gbxSearch = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxSearch = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ddlMethod = new System.Windows.Forms.ComboBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnShowSql = new System.Windows.Forms.Button();
            this.lbResultCount = new System.Windows.Forms.Label();
            this.dgvResult = new System.Windows.Forms.DataGridView();
            this.gbxRecord = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxRecordId = new System.Windows.Forms.TextBox();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.tbxRecordText = new System.Windows.Forms.TextBox();
            this.chTableName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chState = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chCount = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.gbxConnection.SuspendLayout();
            this.gbxSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.gbxRecord.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxConnection
            // 
            this.gbxConnection.Controls.Add(this.label1);
            this.gbxConnection.Controls.Add(this.tbxConnectString);
            this.gbxConnection.Controls.Add(this.btnConnect);
            this.gbxConnection.Controls.Add(this.lvwTables);
            this.gbxConnection.Controls.Add(this.lbConnection);
            this.gbxConnection.Controls.Add(this.btnCreateTable);
            this.gbxConnection.Controls.Add(this.btnInsertData);
            this.gbxConnection.Controls.Add(this.btnIndexBuild);
            this.gbxConnection.Controls.Add(this.btnVersionInfo);
            this.gbxConnection.Location = new System.Drawing.Point(12, 12);
            this.gbxConnection.Name = "gbxConnection";
            this.gbxConnection.Size = new System.Drawing.Size(736, 190);
            this.gbxConnection.TabIndex = 0;
            this.gbxConnection.TabStop = false;
            this.gbxConnection.Text = "データベース";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "接続文字列(&N)：";
            // 
            // tbxConnectString
            // 
            this.tbxConnectString.Location = new System.Drawing.Point(110, 19);
            this.tbxConnectString.Name = "tbxConnectString";
            this.tbxConnectString.Size = new System.Drawing.Size(470, 19);
            this.tbxConnectString.TabIndex = 1;
            this.tbxConnectString.TextChanged += new System.EventHandler(this.tbxConnectString_TextChanged);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(594, 17);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(130, 23);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "接続(&C)";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lvwTables
            // 
            this.lvwTables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTableName,
            this.chState,
            this.chCount});
            this.lvwTables.FullRowSelect = true;
            this.lvwTables.HideSelection = false;
            this.lvwTables.Location = new System.Drawing.Point(14, 46);
            this.lvwTables.Name = "lvwTables";
            this.lvwTables.Size = new System.Drawing.Size(470, 132);
            this.lvwTables.TabIndex = 3;
            this.lvwTables.UseCompatibleStateImageBehavior = false;
            this.lvwTables.View = System.Windows.Forms.View.Details;
            // 
            // lbConnection
            // 
            this.lbConnection.AutoSize = true;
            this.lbConnection.Location = new System.Drawing.Point(500, 51);
            this.lbConnection.Name = "lbConnection";
            this.lbConnection.TabIndex = 4;
            this.lbConnection.Text = "未接続";
            // 
            // btnCreateTable
            // 
            this.btnCreateTable.Location = new System.Drawing.Point(594, 46);
            this.btnCreateTable.Name = "btnCreateTable";
            this.btnCreateTable.Size = new System.Drawing.Size(130, 23);
            this.btnCreateTable.TabIndex = 5;
            this.btnCreateTable.Text = "テーブル作成(&T)";
            this.btnCreateTable.UseVisualStyleBackColor = true;
            this.btnCreateTable.Click += new System.EventHandler(this.btnCreateTable_Click);
            // 
            // btnInsertData
            // 
            this.btnInsertData.Location = new System.Drawing.Point(594, 75);
            this.btnInsertData.Name = "btnInsertData";
            this.btnInsertData.Size = new System.Drawing.Size(130, 23);
            this.btnInsertData.TabIndex = 6;
            this.btnInsertData.Text = "データの挿入(&I)...";
            this.btnInsertData.UseVisualStyleBackColor = true;
            this.btnInsertData.Click += new System.EventHandler(this.btnInsertData_Click);
            // 
            // btnIndexBuild
            // 
            this.btnIndexBuild.Location = new System.Drawing.Point(594, 104);
            this.btnIndexBuild.Name = "btnIndexBuild";
            this.btnIndexBuild.Size = new System.Drawing.Size(130, 23);
            this.btnIndexBuild.TabIndex = 7;
            this.btnIndexBuild.Text = "インデックス構築(&B)...";
            this.btnIndexBuild.UseVisualStyleBackColor = true;
            this.btnIndexBuild.Click += new System.EventHandler(this.btnIndexBuild_Click);
            // 
            // btnVersionInfo
            // 
            this.btnVersionInfo.Location = new System.Drawing.Point(594, 155);
            this.btnVersionInfo.Name = "btnVersionInfo";
            this.btnVersionInfo.Size = new System.Drawing.Size(130, 23);
            this.btnVersionInfo.TabIndex = 8;
            this.btnVersionInfo.Text = "バージョン情報(&V)...";
            this.btnVersionInfo.UseVisualStyleBackColor = true;
            this.btnVersionInfo.Click += new System.EventHandler(this.btnVersionInfo_Click);
            // 
            // gbxSearch
            // 
            this.gbxSearch.Controls.Add(this.label2);
            this.gbxSearch.Controls.Add(this.tbxSearch);
            this.gbxSearch.Controls.Add(this.label3);
            this.gbxSearch.Controls.Add(this.ddlMethod);
            this.gbxSearch.Controls.Add(this.btnSearch);
            this.gbxSearch.Controls.Add(this.btnShowSql);
            this.gbxSearch.Controls.Add(this.lbResultCount);
            this.gbxSearch.Controls.Add(this.dgvResult);
            this.gbxSearch.Location = new System.Drawing.Point(12, 208);
            this.gbxSearch.Name = "gbxSearch";
            this.gbxSearch.Size = new System.Drawing.Size(736, 250);
            this.gbxSearch.TabIndex = 1;
            this.gbxSearch.TabStop = false;
            this.gbxSearch.Text = "検索";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 22);
            this.label2.Name = "label2";
            this.label2.TabIndex = 0;
            this.label2.Text = "検索文字列(&W)：";
            // 
            // tbxSearch
            // 
            this.tbxSearch.Location = new System.Drawing.Point(110, 19);
            this.tbxSearch.Name = "tbxSearch";
            this.tbxSearch.Size = new System.Drawing.Size(300, 19);
            this.tbxSearch.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(422, 22);
            this.label3.Name = "label3";
            this.label3.TabIndex = 2;
            this.label3.Text = "方式(&M)：";
            // 
            // ddlMethod
            // 
            this.ddlMethod.Items.AddRange(new object[] {
            "LIKE",
            "Char1",
            "Char2",
            "Char4",
            "Int1",
            "Int2",
            "Int4"});
            this.ddlMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlMethod.FormattingEnabled = true;
            this.ddlMethod.Location = new System.Drawing.Point(484, 19);
            this.ddlMethod.Name = "ddlMethod";
            this.ddlMethod.Size = new System.Drawing.Size(96, 20);
            this.ddlMethod.TabIndex = 3;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(594, 17);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(60, 23);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "検索(&S)";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnShowSql
            // 
            this.btnShowSql.Location = new System.Drawing.Point(664, 17);
            this.btnShowSql.Name = "btnShowSql";
            this.btnShowSql.Size = new System.Drawing.Size(60, 23);
            this.btnShowSql.TabIndex = 5;
            this.btnShowSql.Text = "SQL(&Q)";
            this.btnShowSql.UseVisualStyleBackColor = true;
            this.btnShowSql.Click += new System.EventHandler(this.btnShowSql_Click);
            // 
            // lbResultCount
            // 
            this.lbResultCount.AutoSize = true;
            this.lbResultCount.Location = new System.Drawing.Point(12, 48);
            this.lbResultCount.Name = "lbResultCount";
            this.lbResultCount.TabIndex = 6;
            this.lbResultCount.Text = "0 件";
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvResult.Location = new System.Drawing.Point(14, 66);
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.ReadOnly = true;
            this.dgvResult.RowTemplate.Height = 21;
            this.dgvResult.Size = new System.Drawing.Size(710, 172);
            this.dgvResult.TabIndex = 7;
            // 
            // gbxRecord
            // 
            this.gbxRecord.Controls.Add(this.label4);
            this.gbxRecord.Controls.Add(this.tbxRecordId);
            this.gbxRecord.Controls.Add(this.btnRead);
            this.gbxRecord.Controls.Add(this.btnAdd);
            this.gbxRecord.Controls.Add(this.btnUpdate);
            this.gbxRecord.Controls.Add(this.btnDelete);
            this.gbxRecord.Controls.Add(this.tbxRecordText);
            this.gbxRecord.Location = new System.Drawing.Point(12, 464);
            this.gbxRecord.Name = "gbxRecord";
            this.gbxRecord.Size = new System.Drawing.Size(736, 146);
            this.gbxRecord.TabIndex = 2;
            this.gbxRecord.TabStop = false;
            this.gbxRecord.Text = "レコード";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 22);
            this.label4.Name = "label4";
            this.label4.TabIndex = 0;
            this.label4.Text = "ID(&D)：";
            // 
            // tbxRecordId
            // 
            this.tbxRecordId.Location = new System.Drawing.Point(60, 19);
            this.tbxRecordId.Name = "tbxRecordId";
            this.tbxRecordId.Size = new System.Drawing.Size(100, 19);
            this.tbxRecordId.TabIndex = 1;
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(176, 17);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(80, 23);
            this.btnRead.TabIndex = 2;
            this.btnRead.Text = "読込(&R)";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(262, 17);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(80, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "追加(&A)";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(348, 17);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(80, 23);
            this.btnUpdate.TabIndex = 4;
            this.btnUpdate.Text = "更新(&U)";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(434, 17);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(80, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "削除(&E)";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tbxRecordText
            // 
            this.tbxRecordText.Location = new System.Drawing.Point(14, 46);
            this.tbxRecordText.Multiline = true;
            this.tbxRecordText.Name = "tbxRecordText";
            this.tbxRecordText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxRecordText.Size = new System.Drawing.Size(710, 88);
            this.tbxRecordText.TabIndex = 6;
            // 
            // chTableName
            // 
            this.chTableName.Text = "テーブル";
            this.chTableName.Width = 200;
            // 
            // chState
            // 
            this.chState.Text = "状態";
            this.chState.Width = 100;
            // 
            // chCount
            // 
            this.chCount.Text = "件数";
            this.chCount.Width = 150;
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 622);
            this.Controls.Add(this.gbxRecord);
            this.Controls.Add(this.gbxSearch);
            this.Controls.Add(this.gbxConnection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GramlocTester";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.gbxConnection.ResumeLayout(false);
            this.gbxConnection.PerformLayout();
            this.gbxSearch.ResumeLayout(false);
            this.gbxSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.gbxRecord.ResumeLayout(false);
            this.gbxRecord.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbxConnection;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxConnectString;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.ListView lvwTables;
        private System.Windows.Forms.Label lbConnection;
        private System.Windows.Forms.Button btnCreateTable;
        private System.Windows.Forms.Button btnInsertData;
        private System.Windows.Forms.Button btnIndexBuild;
        private System.Windows.Forms.Button btnVersionInfo;
        private System.Windows.Forms.GroupBox gbxSearch;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxSearch;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ddlMethod;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnShowSql;
        private System.Windows.Forms.Label lbResultCount;
        private System.Windows.Forms.DataGridView dgvResult;
        private System.Windows.Forms.GroupBox gbxRecord;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbxRecordId;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.TextBox tbxRecordText;
        private System.Windows.Forms.ColumnHeader chTableName;
        private System.Windows.Forms.ColumnHeader chState;
        private System.Windows.Forms.ColumnHeader chCount;
    }
}
