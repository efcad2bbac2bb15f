using System;
using System.Drawing;
using System.Windows.Forms;

namespace RibbonStyle
{
    /// <summary>
    /// A strip of tabs. One tab at a time is the selected one (checked); a TabPageSwitcher linked to the strip
    /// shows the selected tab's page.
    /// </summary>
    public class TabStrip : ToolStrip
    {
        private Tab _selectedTab;
        private bool _selecting;

        internal event EventHandler SelectedTabChanged;

        public TabStrip()
        {
            Renderer = new TabStripProfessionalRenderer();
            GripStyle = ToolStripGripStyle.Hidden;
        }

        /// <summary>
        /// The selected tab; selecting one checks it and unchecks the others. Selecting the selected tab again shows
        /// its page too (a designer may check a tab before it names the tab's page).
        /// </summary>
        public Tab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (_selecting)
                {
                    return;
                }
                _selecting = true;
                try
                {
                    _selectedTab = value;
                    foreach (ToolStripItem item in Items)
                    {
                        Tab tab = item as Tab;
                        if (tab != null && value != null)
                        {
                            tab.Checked = ReferenceEquals(tab, value);
                        }
                    }
                }
                finally
                {
                    _selecting = false;
                }
                EventHandler handler = SelectedTabChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>Pixels by which neighbouring tabs overlap.</summary>
        public int TabOverlap { get; set; }
    }

    /// <summary>A tab of a TabStrip: clicking it selects it, and with it the page named by TabStripPage.</summary>
    public class Tab : ToolStripButton
    {
        public Tab()
        {
            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }

        public TabStripPage TabStripPage { get; set; }

        protected override void OnClick(EventArgs e)
        {
            // A disabled tab neither switches nor raises Click (Mono's PerformClick calls OnClick regardless).
            if (!Enabled)
            {
                return;
            }
            TabStrip strip = Owner as TabStrip;
            if (strip != null)
            {
                strip.SelectedTab = this;
            }
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // The designers check the first tab after the strip's SelectedTab was cleared: that tab is the selected one.
            TabStrip strip = Owner as TabStrip;
            if (Checked && strip != null && strip.SelectedTab == null)
            {
                strip.SelectedTab = this;
            }
            base.OnCheckedChanged(e);
        }
    }

    /// <summary>Draws the checked tab in BaseColor and the tab under the mouse in HaloColor.</summary>
    public class TabStripProfessionalRenderer : ToolStripProfessionalRenderer
    {
        public TabStripProfessionalRenderer()
        {
            BaseColor = Color.FromArgb(215, 227, 242);
            HaloColor = Color.FromArgb(254, 209, 94);
            RoundedEdges = false;
        }

        public Color BaseColor { get; set; }

        public Color HaloColor { get; set; }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            Tab tab = e.Item as Tab;
            if (tab == null)
            {
                base.OnRenderButtonBackground(e);
                return;
            }
            Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
            if (tab.Checked)
            {
                using (SolidBrush brush = new SolidBrush(BaseColor))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
            }
            else if (tab.Selected)
            {
                using (SolidBrush brush = new SolidBrush(HaloColor))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
            }
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }

    /// <summary>Holds the TabStripPages and shows only the selected one, following the linked TabStrip.</summary>
    public class TabPageSwitcher : Panel
    {
        private TabStrip _tabStrip;
        private TabStripPage _selectedTabStripPage;

        public TabStrip TabStrip
        {
            get { return _tabStrip; }
            set
            {
                if (_tabStrip != null)
                {
                    _tabStrip.SelectedTabChanged -= TabStrip_SelectedTabChanged;
                }
                _tabStrip = value;
                if (_tabStrip != null)
                {
                    _tabStrip.SelectedTabChanged += TabStrip_SelectedTabChanged;
                }
            }
        }

        public TabStripPage SelectedTabStripPage
        {
            get { return _selectedTabStripPage; }
            set
            {
                _selectedTabStripPage = value;
                SuspendLayout();
                foreach (Control control in Controls)
                {
                    if (control is TabStripPage)
                    {
                        control.Visible = ReferenceEquals(control, value);
                    }
                }
                if (value != null)
                {
                    value.BringToFront();
                }
                ResumeLayout();
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            TabStripPage page = e.Control as TabStripPage;
            if (page != null)
            {
                page.Dock = DockStyle.Fill;
                page.Visible = ReferenceEquals(page, _selectedTabStripPage);
            }
            base.OnControlAdded(e);
        }

        private void TabStrip_SelectedTabChanged(object sender, EventArgs e)
        {
            Tab tab = _tabStrip.SelectedTab;
            if (tab != null && tab.TabStripPage != null)
            {
                SelectedTabStripPage = tab.TabStripPage;
            }
        }
    }
}
