/*
 * Implements a clickable row control that paints one instrument's summary inside a rounded box:
 * its image, model, firmware version, serial number, pressure span and custom name. Every repaint
 * reads these values fresh from Instrument. Hovering swaps the private background colour, and each
 * swap forces a repaint. A left click either launches an external wireless program or builds a
 * modal form from the instrument's InstrumentType. For BLE instruments, the click first shows a
 * status message on the label passed to the constructor and hides it before the dialog opens.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using torlaRia.Main.Base;
using Selbera.Comm.Devices;

namespace torlaRia.Main.Instrument
{
    public class iInstrumentItem : Control
    {
        /// <summary>
        /// Holds the form created by the most recent click; each new click replaces it.
        /// </summary>
        private Form appForm = null;
        /// <summary>
        /// Label owned by the host; this control only shows, hides and retitles it.
        /// </summary>
        private Label stateLabel = null;
        private iInstrument instrument = null;
        /// <summary>
        /// Right alignment makes captions end at x=300, next to values that start at x=310.
        /// </summary>
        private StringFormat format = new StringFormat();
        private Pen penBorder = new Pen(Color.LightBlue, 1);
        /// <summary>
        /// OnPaint fills with this colour, not with the inherited Control.BackColor.
        /// </summary>
        private Color backColor = Color.White;
        

        public iInstrumentItem(Label stateLabel)
        {
            this.stateLabel = stateLabel;
            this.Cursor = Cursors.Hand;
            this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;//项适应表身宽度
            // With UserPaint, OnPaint draws everything itself, and double buffering keeps the
            // frequent hover repaints from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.format.Alignment = StringAlignment.Far;
        }
        public Form ApplicationForm
        {
            get { return appForm; }
            set { appForm = value; }
        }

        public iInstrument Instrument
        {
            get { return instrument; }
            set { instrument = value; }
        }

        /// <summary>
        /// Hides the base property, so setting it leaves Control.BackColor unchanged; Refresh
        /// repaints immediately instead of waiting for the next paint.
        /// </summary>
        public new Color BackColor
        {
            get { return this.backColor; }
            set 
            { 
                this.backColor = value;
                this.Refresh(); 
            }
        }
       
        protected override void OnPaint(PaintEventArgs e)
        {
            // In the designer nothing is drawn, not even the box.
            if (this.DesignMode) return;
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            // The fill rectangle is 2 pixels smaller than the border rectangle, so the border
            // covers the fill's edge. For a 400x80 control the border uses (1,1,395,78) and the
            // fill uses (1,1,393,76).
            Rectangle rect = new Rectangle(1, 1, this.Width - 5, this.Height - 2);
            this.FillRoundedRectangle(g, new Rectangle(rect.Left, rect.Top, rect.Width - 2, rect.Height - 2), 20, this.backColor);
            this.DrawRoundedRectangle(g, rect, 20, penBorder);
            // Text colour comes from the parent, so the control must already be placed on a parent
            // before it paints.
            Brush brush = new SolidBrush(this.Parent.ForeColor);
            if (this.Instrument != null)
            {
                // The image is drawn at its native size, 20 pixels from the left and centred
                // vertically.
                g.DrawImage(this.Instrument.Image, 
                            new Rectangle(20, (this.Height - this.Instrument.Image.Height) / 2, this.Instrument.Image.Width, this.Instrument.Image.Height), 
                            0, 0, this.Instrument.Image.Width, this.Instrument.Image.Height, System.Drawing.GraphicsUnit.Pixel);
                int interval = (int)this.Font.GetHeight() + 1;
                // Splits the spare height into four equal gaps around three text rows. Example:
                // height 80 and a 12-pixel font give interval 13 and offset (80-10-39)/4 = 7, so
                // the rows fall at y=7, 27 and 47.
                int offset = (this.Height - 10 - interval * 3) / 4;//垂直视图布局计算
                //字符串多语言获取
                string lbModel = torlaRia.Main.Resource.iResource.GetString("Model");
                string lbSN = torlaRia.Main.Resource.iResource.GetString("SerialNumber");
                string lbVer = torlaRia.Main.Resource.iResource.GetString("FirmwareVersion");
                // Captions are right-aligned inside a 300-wide box on rows one and three; values
                // sit on the same rows at x=310.
                g.DrawString(string.Format("{0}:",lbModel), this.Font, brush, new RectangleF(0, offset, 300, interval), format);
                g.DrawString(string.Format("{0}:",lbVer), this.Font, brush, new RectangleF(0, offset * 3 + interval * 2, 300, interval), format);
                g.DrawString(string.Format("{0}", this.Instrument.Model), this.Font, brush, new PointF(310, offset));
                g.DrawString(string.Format("{0}", this.Instrument.Version), this.Font, brush, new PointF(310, offset * 3 + interval * 2));
                // For iWMD instruments the middle row, which holds the serial number, stays empty.
                if (!(this.Instrument is iWMD))
                {
                    g.DrawString(string.Format("{0}:",lbSN), this.Font, brush, new RectangleF(0, offset * 2 + interval, 300, interval), format);
                    g.DrawString(string.Format("{0}", this.Instrument.SerialNumber), this.Font, brush, new PointF(310, offset * 2 + interval));
                }
                // The pressure span goes in a second column at x=500 on the first row. Its unit
                // name is looked up by UnitIndex, so that index must be valid for PRESUnit.Items.
                if (this.Instrument is iPGC)
                {
                    iPGC inst = this.Instrument as iPGC;
                    string lrv = torlaRia.Main.Resource.iResource.GetString("PressureSpan");
                    g.DrawString(string.Format("{0}:    ({1} ~ {2}) {3}", lrv, inst.LRV, inst.URV, PRESUnit.Items[inst.UnitIndex].Name), this.Font, brush, new PointF(500, offset));
                }
                if (this.Instrument is iPGC2)
                {
                    iPGC2 inst = this.Instrument as iPGC2;
                    string lrv = torlaRia.Main.Resource.iResource.GetString("PressureSpan");
                    g.DrawString(string.Format("{0}:     ({1} ~ {2}) {3}", lrv, inst.LRV, inst.URV, PRESUnit.Items[inst.UnitIndex].Name), this.Font, brush, new PointF(500, offset));
                }
                if (this.Instrument is iDPG)
                {
                    iDPG inst = this.Instrument as iDPG;
                    string lrv = torlaRia.Main.Resource.iResource.GetString("PressureSpan");
                    g.DrawString(string.Format("{0}:    ({1} ~ {2}) {3}", lrv, inst.LRV, inst.URV, PRESUnit.Items[inst.UnitIndex].Name), this.Font, brush, new PointF(500, offset));
                }

                if (this.instrument is iDPG3)
                {
                    iDPG3 inst = this.Instrument as iDPG3;
                    string lrv = torlaRia.Main.Resource.iResource.GetString("PressureSpan");
                    g.DrawString(string.Format("{0}:    ({1} ~ {2}) {3}", lrv, inst.LRV, inst.URV, PRESUnit.Items[inst.UnitIndex].Name), this.Font, brush, new PointF(500, offset));
                }

                if (this.Instrument is iDPG2)
                {
                    iDPG2 inst = this.Instrument as iDPG2;
                    string lrv = torlaRia.Main.Resource.iResource.GetString("PressureSpan");
                    g.DrawString(string.Format("{0}:    ({1} ~ {2}) {3}", lrv, inst.LRV, inst.URV, PRESUnit.Items[inst.UnitIndex].Name), this.Font, brush, new PointF(500, offset));
                }


                // The custom name shares the middle row with the serial number, in the x=500
                // column, and is skipped for iWMD in the same way.
                if (!( this.Instrument is iWMD))
                {
                    string strCus = torlaRia.Main.Resource.iResource.GetString("CustomName");
                    g.DrawString(string.Format("{0}:    {1}", strCus, this.Instrument.CustomName), this.Font, brush, new PointF(500, offset * 2 + interval));
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Right clicks do nothing and never reach base.OnMouseClick, so MouseClick subscribers
        /// never see them.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
            }
            else if (this.instrument != null && this.instrument.InstrumentType != null && this.instrument.InstrumentType == typeof(Instrument.iWMD))
            {//打开无线表的独立程序
                this.OpenZigBeeInstrument();
                base.OnMouseClick(e);
            }
            else
            {
                // This branch reads Instrument without a null check, so a left click before
                // Instrument is set would fail here.
                if (this.Instrument.CommunicationInstance== CommunicationType.BLEType)
                {
                    this.stateLabel.Visible = true;
                    // The message is resolved in the culture stored under Langs/Culture in the
                    // profile file; a missing resource leaves the label empty.
                    string cul = iProfile.GetValue("Langs", "Culture", GlobalParameters.ProfileFilePath);
                    stateLabel.Text = torlaRia.Main.Resource.iResource.GetString("CreateBLEConnect", new System.Globalization.CultureInfo(cul)) ?? "";
                }
                // InstrumentType must be a Form type with a constructor that accepts this
                // instrument.
                this.ApplicationForm = (Form)Activator.CreateInstance(this.Instrument.InstrumentType, this.Instrument);
                // The label is reset before ShowDialog because ShowDialog blocks until the form
                // closes; base.OnMouseClick runs only after that.
                this.Invoke(new Action(() => { 
                    this.stateLabel.Text = "Start";
                    this.stateLabel.Visible = false;
                }));
                this.ApplicationForm.ShowDialog(); 
                base.OnMouseClick(e);
            }
           
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            // Goes through the BackColor property, so the hover colour repaints at once.
            this.BackColor = Color.FromArgb(215, 227, 242);
            // Moves focus to the parent, guarded in case the control is not yet parented.
            if (this.Parent != null) this.Parent.Focus();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.BackColor = Color.White;
            base.OnMouseLeave(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The layout depends on Width and Height, so any resize triggers an immediate repaint.
            this.Refresh();
            base.OnSizeChanged(e);
        }
        

        /// <summary>
        /// Bounds shrink by the pen width on every side so the stroke stays inside them. Radius is
        /// used as the arc's bounding width and height, so 20 gives a 10-pixel corner radius. The
        /// arcs run clockwise from the top-left, and CloseAllFigures joins them with straight
        /// edges. Round caps are set on the passed pen, which is the shared penBorder, on every
        /// paint.
        /// </summary>
        private void DrawRoundedRectangle(Graphics g, Rectangle bounds, int radius, Pen pen)
        {
            int penWidth = System.Convert.ToInt32(Math.Ceiling(pen.Width));
            //确定绘制的范围
            bounds = Rectangle.Inflate(bounds, -1 * penWidth, -1 * penWidth);
            //设置线段两端的样式
            pen.EndCap = pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            //左上角
            path.AddArc(bounds.X, bounds.Y, radius, radius, 180, 90);
            //右上角
            path.AddArc(bounds.X + bounds.Width - radius, bounds.Y, radius, radius, 270, 90);
            //右下角
            path.AddArc(bounds.X + bounds.Width - radius, bounds.Y + bounds.Height - radius, radius, radius, 0, 90);
            //左下角
            path.AddArc(bounds.X, bounds.Y + bounds.Height - radius, radius, radius, 90, 90);
            //结束此路径
            path.CloseAllFigures();
            g.DrawPath(pen, path);
        }
 
        /// <summary>
        /// Builds the same four-arc path as DrawRoundedRectangle but without the pen inset, then
        /// fills it with a new brush each call.
        /// </summary>
        private void FillRoundedRectangle(Graphics g, Rectangle bounds, int radius, Color fillColor)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            //左上角
            path.AddArc(bounds.X, bounds.Y, radius, radius, 180, 90);
            //右上角
            path.AddArc(bounds.X + bounds.Width - radius, bounds.Y, radius, radius, 270, 90);
            //右下角
            path.AddArc(bounds.X + bounds.Width - radius, bounds.Y + bounds.Height - radius, radius, radius, 0, 90);
            //左下角
            path.AddArc(bounds.X, bounds.Y + bounds.Height - radius, radius, radius, 90, 90);
            //结束此路径
            path.CloseAllFigures();
            g.FillPath(new SolidBrush(fillColor), path);
        } 

        /// <summary>
        /// 打开外部程序
        /// </summary>
        private void OpenZigBeeInstrument()
        {
            // Starts the program by bare file name from the LandWireless folder under the startup
            // path. The current directory is switched to that folder first so the bare name can be
            // found there.
            try
            {
                string fileName = "Telveria Land Wireless.exe";
                string dir = Application.StartupPath + @"\LandWireless";
                string path = System.IO.Path.Combine(dir, fileName);
                System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo(path);
                Environment.CurrentDirectory = dir;
                processStartInfo.UseShellExecute = true;
                processStartInfo.WorkingDirectory = path.Substring(0, path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = fileName;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.CreateNoWindow = false;
                process.Start();
            }
            catch (Exception ex)
            {
                // A failed start is logged and shown as a warning, with the exception message as
                // the caption.
                LogWrapper.Exception(ex);
                MessageBox.Show(torlaRia.Main.Resource.iResource.GetString("MSGObtaingCalibratorFailed"), ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs whether or not the start succeeded, restoring the directory the rest of the
                // application expects.
                Environment.CurrentDirectory = Application.StartupPath;
            }
        }

        /// <summary>
        /// Applies the resources stored under "$this" for this type to the control, with layout
        /// suspended while they are applied.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iInstrumentItem));
            this.SuspendLayout();
            // 
            // iInstrumentItem
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.ResumeLayout(false);

        }
        
    }
}
