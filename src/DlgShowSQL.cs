/*
 * Shows the given SQL text in a read-only, scrollable, multiline box.
 */
using System.Windows.Forms;

namespace GramLoc {
    public partial class DlgShowSQL : Form {
        public DlgShowSQL(string sql) {
            InitializeComponent();
            this.tbxSql.Text = sql;
        }
    }
}
