/*
 * Tracks the current page, page size and total rows for a paged list. The previous and next
 * buttons keep Page between 1 and PageCount, update the page labels, then raise PageChanged.
 * Refresh redraws the labels from the current values.
 */
using System;
using System.Windows.Forms;
namespace torlaRia.Main.Instrument
{
    public delegate void PageChangedHandler();
    public delegate void RefreshDataHandler();

    public partial class PagerControl : UserControl
    {
        public int Page { set; get; }
        public int Rows { set; get; }
        public int TotalRows { set; get; }
        public event PageChangedHandler PageChanged = null;
        public event RefreshDataHandler RefreshData = null;
        public int PrePage
        {
            get
            {
                // Never goes below 1: Page 1 gives 1.
                if (Page - 1 > 0)
                {
                    return Page - 1;
                }
                else return 1;
            }
        }
        public int PageCount
        {
            get
            {
                if (Rows != 0)
                {
                    // Ceiling division: 25 rows at 10 per page gives 24/10+1 = 3. With zero rows,
                    // -1/10 truncates to 0, giving 1 page.
                    return (TotalRows - 1) / Rows + 1;
                }
                else
                {
                    return 0;
                }
            }
        }
        public int NextPage
        {
            get
            {
                // Capped at PageCount; with Rows 0, PageCount is 0 and so is the result.
                if (Page + 1 < PageCount)
                {
                    return Page + 1;
                }
                else return PageCount;
            }
        }

        public PagerControl()
        {
            InitializeComponent();
        }

        private void PagerControl_Load(object sender, EventArgs e)
        {

        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            Page = PrePage;
            label1.Text = Page.ToString();
            label3.Text = PageCount.ToString();
            if (PageChanged != null)
            {
                PageChanged();
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Page = NextPage;
            label1.Text = Page.ToString();
            label3.Text = PageCount.ToString();
            if (PageChanged != null)
            {
                PageChanged();
            }
        }
        public override void Refresh()
        {
            // Skips the labels if they have not been created yet.
            if (label1 != null && label3 != null)
            {
                label1.Text = Page.ToString();
                label3.Text = PageCount.ToString();
            }
            base.Refresh();
        }
    }
}
