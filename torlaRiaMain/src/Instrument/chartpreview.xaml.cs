/*
 * Hosts a WPF plotter in a user control and turns its rendered image into a GDI+ Bitmap for code
 * that works with System.Drawing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Drawing.Imaging;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// Interaction logic for ChartPreview.xaml
    /// </summary>
    public partial class ChartPreview : UserControl
    {
        #region Method

        public ChartPreview()
        {
            InitializeComponent();
        }

        public Bitmap GetScreenShot()
        {
            // Flushes pending layout so the capture reflects the current size and content.
            this.UpdateLayout();

            BitmapSource bitmapSource = plotter.CreateScreenshot();
            Bitmap ret = new Bitmap(bitmapSource.PixelWidth, bitmapSource.PixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            BitmapData data = ret.LockBits(new System.Drawing.Rectangle(System.Drawing.Point.Empty, ret.Size), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            // Int32Rect.Empty copies the whole image. The byte count of height × stride fills the
            // locked buffer: a 400×200 image has a stride of 1600, so 320000 bytes are copied.
            bitmapSource.CopyPixels(Int32Rect.Empty, data.Scan0, data.Height * data.Stride, data.Stride);
            // The bits must be unlocked before the returned Bitmap can be used. The caller owns
            // the Bitmap.
            ret.UnlockBits(data);

            return ret;
        }

        #endregion
    }
}
