using System;
using System.Windows.Forms;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Properties;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    /// <summary>
    /// Shows one record side by side as Helper.BuildDisplayDetails writes it: the JalmeVo list on
    /// the left, the QuickBooks list on the right. The collapsed parts (every field read) show
    /// only while "Show all details" is ticked.
    /// </summary>
    public partial class frmDisplayDetails : Form
    {
        public string Title { get; set; }
        public string bsHtml { get; set; }
        public string qbHtml { get; set; }
        public string bsCollapsed { get; set; }
        public string qbCollapsed { get; set; }

        public frmDisplayDetails()
        {
            InitializeComponent();
            Icon = Resources.JalmeVo_Icon;
        }

        private void frmDisplayDetails_Load(object sender, EventArgs e)
        {
            Text = Title;
            lblTitle.Text = Title;
            ShowDetails();
        }

        private void ShowDetails()
        {
            var all = chkShowAll.Checked;
            wbJalmeVo.DocumentText = "<h3>JalmeVo</h3>" + bsHtml + (all ? "<hr /><ul>" + bsCollapsed + "</ul>" : "");
            wbQuickBooks.DocumentText = "<h3>QuickBooks</h3>" + qbHtml + (all ? "<hr /><ul>" + qbCollapsed + "</ul>" : "");
        }

        private void chkShowAll_CheckedChanged(object sender, EventArgs e)
        {
            ShowDetails();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
