/*
 * Rebuilds, in the constructor, the control tree a console designer produces and shows it on a
 * form. Each test then drives it through PerformClick. The tests check that the TabStrip keeps one
 * selected tab, that the TabPageSwitcher shows only that tab's page, and that RibbonButtons raise
 * Click only while enabled and visible. xUnit makes a new instance per test, so every test starts
 * from this layout, and Dispose tears the form down.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace RibbonStyle.Tests
{
    /// <summary>
    /// A console laid out the way the 006 designers do it (e.g. DPG2InstrumentConsole.Designer.cs): a TabStrip with
    /// tabs, a TabPageSwitcher holding a TabStripPage per tab, TabPanels with RibbonButtons on the pages.
    /// </summary>
    public class ConsoleLayoutTests : IDisposable
    {
        readonly Form form = new Form();
        readonly TabPageSwitcher tabPageSwitcher1 = new TabPageSwitcher();
        readonly TabStripPage tabStripPage1 = new TabStripPage();
        readonly TabStripPage tabStripPage2 = new TabStripPage();
        readonly TabPanel tabPanelTask = new TabPanel();
        readonly RibbonButton btnTaskRefresh = new RibbonButton();
        readonly TabStrip tabInstrument = new TabStrip();
        readonly Tab tabTask = new Tab();
        readonly Tab tabSnapshot = new Tab();
        /// <summary>
        /// These counters are bumped by the handlers the constructor attaches: the button's Click,
        /// and the Snapshot tab's Click and CheckedChanged. The asserts read them to see whether an
        /// event was really raised.
        /// </summary>
        int clicks, tabClicks, checkedChanges;

        public ConsoleLayoutTests()
        {
            tabPageSwitcher1.Controls.Add(tabStripPage1);
            tabPageSwitcher1.Controls.Add(tabStripPage2);
            tabPageSwitcher1.SelectedTabStripPage = tabStripPage1;
            tabPageSwitcher1.TabStrip = tabInstrument;
            tabStripPage1.Controls.Add(tabPanelTask);
            tabPanelTask.Controls.Add(btnTaskRefresh);
            btnTaskRefresh.Click += (s, e) => clicks++;
            tabInstrument.Items.AddRange(new ToolStripItem[] { tabTask, tabSnapshot });
            tabInstrument.SelectedTab = null;
            tabTask.Checked = true;
            tabTask.CheckState = CheckState.Checked;
            tabTask.TabStripPage = tabStripPage1;
            tabTask.Text = "Task";
            tabSnapshot.Checked = true;
            tabSnapshot.CheckState = CheckState.Checked;
            tabSnapshot.TabStripPage = tabStripPage2;
            tabSnapshot.Text = "Snapshot";
            tabSnapshot.Click += (s, e) => tabClicks++;
            tabSnapshot.CheckedChanged += (s, e) => checkedChanges++;
            form.Controls.Add(tabPageSwitcher1);
            form.Controls.Add(tabInstrument);
            // Showing the form is required because a WinForms control reports Visible as true only
            // when every parent is shown too. On an unshown form, each page visibility check would
            // read false.
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        [Fact]
        public void ClickingATabShowsItsPageAndOnlyThatPage()
        {
            Assert.Same(tabTask, tabInstrument.SelectedTab);
            Assert.True(tabStripPage1.Visible);
            Assert.False(tabStripPage2.Visible);

            // The click should move the selection and swap the Checked flags of both tabs. It
            // should also make the switcher show page 2 and hide page 1, raising Click exactly
            // once.
            tabSnapshot.PerformClick();

            Assert.Same(tabSnapshot, tabInstrument.SelectedTab);
            Assert.True(tabInstrument.SelectedTab.Equals(tabSnapshot));
            Assert.True(tabSnapshot.Checked);
            Assert.False(tabTask.Checked);
            Assert.Same(tabStripPage2, tabPageSwitcher1.SelectedTabStripPage);
            Assert.True(tabStripPage2.Visible);
            Assert.False(tabStripPage1.Visible);
            Assert.Equal(1, tabClicks);

            tabTask.PerformClick();
            Assert.True(tabStripPage1.Visible);
            Assert.False(tabStripPage2.Visible);
            Assert.False(tabSnapshot.Checked);
            // Snapshot lost its Checked state when Task was clicked back, so CheckedChanged must
            // have fired at least once.
            Assert.True(checkedChanges >= 1);
        }

        [Fact]
        public void ClickingTheSelectedTabShowsItsPageWhenAnotherPageShows()
        {
            // As DPC2Instrument opens: its designer checks the Task tab before naming the page, and shows another page.
            tabPageSwitcher1.SelectedTabStripPage = tabStripPage2;
            // Task is already the selected tab, so this checks that clicking the selected tab
            // still brings its page forward rather than being ignored.
            tabTask.PerformClick();
            Assert.True(tabStripPage1.Visible);
            Assert.False(tabStripPage2.Visible);
        }

        [Fact]
        public void DisabledTabDoesNotSwitch()
        {
            tabSnapshot.Enabled = false;
            // A disabled tab's click must leave the selection and the shown page unchanged and
            // raise no Click.
            tabSnapshot.PerformClick();
            Assert.Same(tabTask, tabInstrument.SelectedTab);
            Assert.True(tabStripPage1.Visible);
            Assert.Equal(0, tabClicks);
        }

        [Fact]
        public void ButtonRaisesClickOnlyWhileEnabledAndVisible()
        {
            btnTaskRefresh.PerformClick();
            Assert.Equal(1, clicks);

            btnTaskRefresh.Enabled = false;
            btnTaskRefresh.PerformClick();
            Assert.Equal(1, clicks);

            btnTaskRefresh.Enabled = true;
            btnTaskRefresh.Visible = false;
            Assert.False(btnTaskRefresh.Visible);
            btnTaskRefresh.PerformClick();
            Assert.Equal(1, clicks);

            btnTaskRefresh.Visible = true;
            btnTaskRefresh.PerformClick();
            Assert.Equal(2, clicks);

            // A disabled panel disables its buttons.
            tabPanelTask.Enabled = false;
            Assert.False(btnTaskRefresh.Enabled);
            btnTaskRefresh.PerformClick();
            Assert.Equal(2, clicks);
            tabPanelTask.Enabled = true;
            // The button's own Enabled flag was left true, so re-enabling the panel is enough to
            // enable it again.
            Assert.True(btnTaskRefresh.Enabled);
        }
    }
}
