/*
 * Custom-painted list row showing an icon and a file name without its extension inside a rounded
 * rectangle. Hover and leave swap the fill color through the shadowing BackColor property.
 * Selected switches the row to a dark blue fill with white text, and both setters repaint at once
 * through Refresh. Drawing uses two helpers that build the same four-arc rounded path, one to fill
 * it and one to outline it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Resources;
using System.Threading;
using System.Globalization;

using System.IO;
using torlaRia.Main.ListBox;
using torlaRia.Properties;

namespace torlaRia.Main.ListBox
{
    public class iListBoxItem : Control
    {
        ResourceManager res = new ResourceManager(typeof(iListBoxItem));
        CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;
        #region Members
        private int index = 0;
        private string fileName = string.Empty;
        /// <summary>
        /// Picks which of two resource icons is drawn: the image icon when true, the font icon when
        /// false.
        /// </summary>
        private bool bIsImage = true;
        private Pen pBorder = new Pen(Color.LightBlue, 1f);
        private Color backColor = Color.White;
        private bool selected = false;
        /// <summary>
        /// Centers text horizontally; used for the name text in OnPaint.
        /// </summary>
        private StringFormat format = new StringFormat();
        #endregion

        #region Properties
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public string FullName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string FileName
        {
            get 
            { 
                FileInfo fi = new FileInfo(FullName); 
                // Strips the extension text from the name, so "C:\pics\photo.png" shows as
                // "photo"; a name with no extension is returned as is. FileInfo rejects an empty
                // path, so FullName must be set before this is read.
                return string.IsNullOrEmpty(fi.Extension) ? fi.Name : fi.Name.Replace(fi.Extension, string.Empty); 
            }
        }

        public bool IsImage
        {
            get { return bIsImage; }
            set { bIsImage = value; }
        }

        /// <summary>
        /// Hides Control.BackColor; only this field is painted, and setting it repaints
        /// immediately.
        /// </summary>
        public new Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Refresh(); }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; Refresh(); }
        }
        #endregion

        #region Methods
        public iListBoxItem()
        {
            BackColor = Color.White;
            Cursor = Cursors.Hand;
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);

            format.Alignment = StringAlignment.Center;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is drawn at design time.
            if (DesignMode)return;
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.CompositingQuality = CompositingQuality.HighQuality;

            // Outer box for the border; for a 200 by 30 row it is 1,1,196,29, and the fill inside
            // it is 2,2,194,27.
            Rectangle rect = new Rectangle(1, 1, Width - 4, Height - 1);

            if (Selected)
            {
                FillRoundedRectangle(graphics, new Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2), 5, Color.DarkBlue);
            }
            else
            {
                FillRoundedRectangle(graphics, new Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2), 5, backColor);
            }

            if (IsImage)
            {
                Image icon = Resources.Image_icon;
                // The icon sits 20 px from the left edge and is centered vertically using integer
                // division.
                graphics.DrawImage(icon, new RectangleF(20, (Height - icon.Height) / 2, icon.Width, icon.Height));
            }
            else
            {
                Image icon = Resources.font_type_3_icon;
                graphics.DrawImage(icon, new RectangleF(20, (Height - icon.Height) / 2, icon.Width, icon.Height));
            }

            if (Selected)
            {
                // The name is drawn in an 80 px wide box starting at x 60, centered horizontally
                // by format and vertically by the font height.
                graphics.DrawString(FileName, Font, Brushes.White, new RectangleF(60, (Height - Font.GetHeight()) / 2, 80, Font.GetHeight() + 1), format);
            }
            else
            {
                graphics.DrawString(FileName, Font, Brushes.Black, new RectangleF(60, (Height - Font.GetHeight()) / 2, 80, Font.GetHeight() + 1), format);
            }

            // The border is drawn last so that it lies over the fill.
            DrawRoundedRectangle(graphics, rect, 5, pBorder);

            base.OnPaint(e);
        }

        ///<summary>
        ///Change color when mouse enter
        ///</summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Hover color; giving the parent focus lets the list take mouse-wheel input while the
            // pointer is over a row.
            BackColor = Color.FromArgb(215, 227, 242);
            if (Parent != null)
                Parent.Focus();

            base.OnMouseEnter(e);
        }

        ///<summary>
        ///Change color when mouse leave
        ///</summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            BackColor = Color.White;
            base.OnMouseLeave(e);
        }

        ///<summary>
        ///Refresh when size changed
        ///</summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            Refresh();
        }
        #endregion

        #region Draw Helper
        private void DrawRoundedRectangle(Graphics g, Rectangle bounds, int radius, Pen pen)
        {
            // Shrinks the bounds by the pen width rounded up, which is 1 px for the 1 px border
            // pen, so 1,1,196,29 becomes 2,2,194,27.
            int width = Convert.ToInt32(Math.Ceiling(pen.Width));
            bounds = Rectangle.Inflate(bounds, -width, -width);

            // Round caps are set on the pen that is passed in, so they stay on pBorder after the
            // call.
            pen.EndCap = pen.StartCap = LineCap.Round;
            var path = new GraphicsPath();
            // Each corner arc's bounding box is radius by radius, so 5 gives a 5 px arc box. The
            // arcs run clockwise from the top left, and CloseAllFigures joins them with straight
            // edges.
            path.AddArc(bounds.X, bounds.Y, radius, radius, 180, 90);
            path.AddArc(bounds.X + bounds.Width - radius, bounds.Y, radius, radius, 270, 90);
            path.AddArc(bounds.X + bounds.Width - radius, bounds.Y + bounds.Height - radius, radius, radius, 0, 90);
            path.AddArc(bounds.X, bounds.Y + bounds.Height - radius, radius, radius, 90, 90);
            path.CloseAllFigures();
            g.DrawPath(pen, path);
        }

        private void FillRoundedRectangle(Graphics g, Rectangle bounds, int radius, Color fillColor)
        {
            var path = new GraphicsPath();
            path.AddArc(bounds.X, bounds.Y, radius, radius, 180, 90);
            path.AddArc(bounds.X + bounds.Width - radius, bounds.Y, radius, radius, 270, 90);
            path.AddArc(bounds.X + bounds.Width - radius, bounds.Y + bounds.Height - radius, radius, radius, 0, 90);
            path.AddArc(bounds.X, bounds.Y + bounds.Height - radius, radius, radius, 90, 90);
            path.CloseAllFigures();
            // Fills the same four-arc path as the outline, but without the inset.
            g.FillPath(new SolidBrush(fillColor), path);
        }
        #endregion

        #region 元件設計工具所產生的程式碼

        /// <summary> 
        /// 設計工具支援所需的方法 - 不要使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(torlaRia.Main.ListBox.iListBoxItem));
            this.SuspendLayout();

            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.ResumeLayout(false);
        }
        #endregion  
    }
}
