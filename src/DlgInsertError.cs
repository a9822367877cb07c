/*
 * Shows failed inserts in a read-only grid. InsertError pairs a number with its message, and the
 * dialog's constructor adds one row per item, in list order, with the number in the No column and
 * the message in the message column.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using GramLoc;

namespace GramLoc
{
    /// <summary>
    /// エラー情報を記録するクラス
    /// </summary>
    public class InsertError
    {
        public InsertError(int n, string mss)
        {
            this.Number = n;
            this.Message = mss;
        }

        /// <summary>
        /// データベースへの登録番号
        /// </summary>
        public int Number { get; set; }
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string Message { get; set; }
    }

    public partial class DlgInsertError : Form
    {
        public DlgInsertError(List<InsertError> list)
        {
            InitializeComponent();
            // The list must not be null, since foreach over null throws; an empty list leaves the
            // grid with no rows.
            foreach (InsertError ie in list)
            {
                this.dgvErrorList.Rows.Add(
                    new object[] { ie.Number, ie.Message }
                    );
            }
        }
    }



}
