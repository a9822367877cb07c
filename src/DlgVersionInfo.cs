using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace GramLoc {
    public partial class DlgVersionInfo : Form {
        public DlgVersionInfo() {
            InitializeComponent();

            // Application reads these values from the assembly attributes of the running program,
            // so they change with its build settings and not with this form.
            string sProductVersion = Application.ProductVersion;
            string sProductName = Application.ProductName;
            string sCompanyName = Application.CompanyName;
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            var myAttribute = (System.Reflection.AssemblyCopyrightAttribute)System.Attribute.GetCustomAttribute(myAssembly, typeof(System.Reflection.AssemblyCopyrightAttribute));
             
            this.lbProductVersion.Text = sProductName + "  " + sProductVersion;
            this.lbCompanyName.Text = sCompanyName;
            this.lbCopyright.Text = myAttribute.Copyright;
        }

        /// <summary>
        /// ウェブページへのリンク
        /// </summary>
        private void llbTalnozoTokyo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                // Opens the text shown on the label itself, so changing that text also changes
                // where the link goes.
                System.Diagnostics.Process.Start(llbTalnozoTokyo.Text);                
            } catch(Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 解説ページへのリンク
        /// </summary>
        private void llbEssay_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                // The target address is fixed here, unlike the other link, which uses its label
                // text.
                Process.Start("http://talnozo.tokyo/lib/Essay.aspx?id=ngramdb5");
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
