/*
 * Scrollable white panel that stacks its child controls as rows of fixed height, each filling the
 * panel's width, and tracks single selection among iListBoxItem rows. Rows are placed as they are
 * added and restacked when one is removed. Mouse-down on an unselected row clears every other
 * selection and selects it, and a row click is passed on through OnListBoxItemClick.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using torlaRia.Main.Instrument;
using System.Drawing;

namespace torlaRia.Main.ListBox
{
    public delegate void OnItemClickEventHandler(object sender, EventArgs e);

    public class iListBox : Panel
    {
        #region Members
        private iInstrument instrument = null;
        /// <summary>
        /// Row height in pixels, used both when placing new rows and when restacking after a
        /// removal.
        /// </summary>
        private int itemHeight = 30;
        #endregion

        #region Properties
        public iInstrument Instrument
        {
            get { return instrument; }
            set { instrument = value; }
        }

        
        private ContextMenuStrip itemContextMenu = null;

        public iListBoxItem this[int index]
        {
            // Indexes all child controls; a child that is not an iListBoxItem yields null.
            get { return Controls[index] as iListBoxItem; }
        }

        public List<iListBoxItem> Items
        {
            get
            {
                // A fresh list is built on every read, holding only iListBoxItem children in
                // control order.
                List<iListBoxItem> items = new List<iListBoxItem>();
                for (int i = 0; i < Controls.Count; i++)
                {
                    if (Controls[i] is iListBoxItem) items.Add(Controls[i] as iListBoxItem);
                }
                return items;
            }
        }

        public iListBoxItem SelectedItem
        {
            get
            {
                // Returns the first selected row, or null when none is selected.
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Selected)return Items[i];
                }
                return null;
            }
        }

        public ContextMenuStrip ItemContextMenu
        {
            get
            {
                return itemContextMenu;
            }
            set
            {
                itemContextMenu = value;
            }
        }
        #endregion

        #region Methods
        public iListBox()
        {
            BackColor = Color.White;
            AutoScroll = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            Control control = e.Control;
            control.Left = 0;
            // Called after the control is already in Controls, so Count - 1 is its own slot; the
            // third item (Count 3) lands at Top = 2 * 30 = 60 when the list is not scrolled.
            control.Top = (Controls.Count - 1) * itemHeight + AutoScrollPosition.Y;
            control.Width = this.Width;
            control.Height = itemHeight;
            // Anchoring to both left and right keeps each row as wide as the panel when the panel
            // resizes.
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            base.OnControlAdded(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            // Rows below the removed one move up: each remaining control is placed at i * 30, with
            // AutoScroll off during the pass and switched back on after the base handler runs.
            AutoScroll = false;
            for (int i = 0; i < Controls.Count; i++)
            {
                Controls[i].Top = i * itemHeight;
            }
            base.OnControlRemoved(e);
            AutoScroll = true;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Taking focus when the pointer enters lets the panel receive mouse-wheel scrolling.
            Focus();

            base.OnMouseEnter(e);
        }

        public void AddFiles(string[] fileNames)
        {

        }
        #endregion

        #region Event

        private void item_MouseDown(object sender, MouseEventArgs e)
        {
            //check if multi item selected
            iListBoxItem item = sender as iListBoxItem;
            // Pressing a row that is already selected leaves the selection unchanged.
            if (!item.Selected)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Selected) Items[i].Selected = false;
                }
                 (sender as iListBoxItem).Selected = true;
            }
        }

        private void item_Click(object sender, EventArgs e)
        {
            // Forwards the row as sender, with a new empty EventArgs.
            if (OnListBoxItemClick != null)OnListBoxItemClick(sender, new EventArgs());
        }

        public event OnItemClickEventHandler OnListBoxItemClick = null;
        #endregion

    }
}
