namespace GramLoc {
    partial class DlgVersionInfo {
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
            this.btnOK = new System.Windows.Forms.Button();
            this.lbProductVersion = new System.Windows.Forms.Label();
            this.lbCompanyName = new System.Windows.Forms.Label();
            this.lbCopyright = new System.Windows.Forms.Label();
            this.llbTalnozoTokyo = new System.Windows.Forms.LinkLabel();
            this.llbEssay = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(115, 177);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // lbProductVersion
            // 
            this.lbProductVersion.AutoSize = true;
            this.lbProductVersion.Location = new System.Drawing.Point(42, 88);
            this.lbProductVersion.Name = "lbProductVersion";
            this.lbProductVersion.Size = new System.Drawing.Size(83, 12);
            this.lbProductVersion.TabIndex = 3;
            this.lbProductVersion.Text = "ProductVersion";
            // 
            // lbCompanyName
            // 
            this.lbCompanyName.AutoSize = true;
            this.lbCompanyName.Location = new System.Drawing.Point(42, 20);
            this.lbCompanyName.Name = "lbCompanyName";
            this.lbCompanyName.Size = new System.Drawing.Size(81, 12);
            this.lbCompanyName.TabIndex = 0;
            this.lbCompanyName.Text = "CompanyName";
            // 
            // lbCopyright
            // 
            this.lbCopyright.AutoSize = true;
            this.lbCopyright.Location = new System.Drawing.Point(42, 135);
            this.lbCopyright.Name = "lbCopyright";
            this.lbCopyright.Size = new System.Drawing.Size(54, 12);
            this.lbCopyright.TabIndex = 5;
            this.lbCopyright.Text = "Copyright";
            // 
            // llbTalnozoTokyo
            // 
            this.llbTalnozoTokyo.AutoSize = true;
            this.llbTalnozoTokyo.Location = new System.Drawing.Point(161, 20);
            this.llbTalnozoTokyo.Name = "llbTalnozoTokyo";
            this.llbTalnozoTokyo.Size = new System.Drawing.Size(100, 12);
            this.llbTalnozoTokyo.TabIndex = 1;
            this.llbTalnozoTokyo.TabStop = true;
            this.llbTalnozoTokyo.Text = "http://talnozo.tokyo";
            this.llbTalnozoTokyo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbTalnozoTokyo_LinkClicked);
            // 
            // llbEssay
            // 
            this.llbEssay.AutoSize = true;
            this.llbEssay.Location = new System.Drawing.Point(192, 88);
            this.llbEssay.Name = "llbEssay";
            this.llbEssay.Size = new System.Drawing.Size(69, 12);
            this.llbEssay.TabIndex = 4;
            this.llbEssay.TabStop = true;
            this.llbEssay.Text = "解説ページへ";
            this.llbEssay.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbEssay_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(42, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "フルテキスト検索 テスト アプリケーション";
            // 
            // DlgVersionInfo
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 223);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.llbEssay);
            this.Controls.Add(this.llbTalnozoTokyo);
            this.Controls.Add(this.lbCopyright);
            this.Controls.Add(this.lbCompanyName);
            this.Controls.Add(this.lbProductVersion);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgVersionInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GramlocTester バージョン情報";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lbProductVersion;
        private System.Windows.Forms.Label lbCompanyName;
        private System.Windows.Forms.Label lbCopyright;
        private System.Windows.Forms.LinkLabel llbTalnozoTokyo;
        private System.Windows.Forms.LinkLabel llbEssay;
        private System.Windows.Forms.Label label1;
    }
}
