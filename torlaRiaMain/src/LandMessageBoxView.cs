/*
 * Shows a custom message box form with a text body, an icon image loaded from disk and up to three
 * buttons. The main constructor decides which buttons are visible from a MessageBoxButton value.
 * The click handlers turn the clicked button plus the stored _Button into a MessageBoxResult in
 * MbResult. Countdown constructors start a background thread that, after the given number of
 * seconds, sets MbResult to a default and closes the form through Invoke, so the result is
 * whichever comes first, a click or the timeout. The static Show and ShowResult methods build the
 * form, run it modally, close it and read MbResult, while CreateInstance returns a built form
 * without showing it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Threading;

namespace torlaRia.Main
{
    public partial class LandMessageBoxView : Form
    {
        public System.Windows.MessageBoxButton Button
        {
            set { _Button = value; }
            get { return _Button; }
        }

        /// <summary>
        /// Set by the main constructor and read by all three click handlers to choose which
        /// MessageBoxResult a click yields.
        /// </summary>
        private System.Windows.MessageBoxButton _Button;


        public string Title
        {
            set { _Title = value; }
            get { return _Title; }
        }
        private string _Title = string.Empty;


        public System.Windows.MessageBoxResult MbResult
        {
            set { _mbResult = value; }
            get { return _mbResult; }
        }
        /// <summary>
        /// Starts as None, so a dialog closed without any click handler firing and without the
        /// countdown finishing reports None.
        /// </summary>
        private System.Windows.MessageBoxResult _mbResult = System.Windows.MessageBoxResult.None;

        public LandMessageBoxView()
        {
            // The designer controls (rtbMessage, picBoxImg, btnOk, btnNo, btnCancel) exist only
            // after this call, which is why every other constructor chains here through this().
            InitializeComponent();
        }

        /// <summary>
        /// Unmatched image values fall back to Asterisk.png. The images are loaded relative to the
        /// executable's folder, and a missing file throws from the constructor.
        /// </summary>
        public LandMessageBoxView(string title, string content, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage image, System.Windows.MessageBoxResult defaultResult)
            : this()
        {
            _Button = button;

            rtbMessage.Text = content;
            _Title = title;
            this.Text = title;

            if (image == System.Windows.MessageBoxImage.Asterisk)
            {
                // Application.ExecutablePath is the path of the exe file itself, so "\\..\\" steps
                // back from the file name to its folder. For example,
                // C:\App\app.exe\..\Image\Information.png resolves to
                // C:\App\Image\Information.png.
                this.picBoxImg.Image = Image.FromFile(string.Format("{0}\\..\\Image\\Information.png", Application.ExecutablePath));
            }
            else if (image == System.Windows.MessageBoxImage.Exclamation)
            {
                this.picBoxImg.Image = Image.FromFile(string.Format("{0}\\..\\Image\\Warning.png", Application.ExecutablePath));
            }
            else if (image == System.Windows.MessageBoxImage.Hand)
            {
                this.picBoxImg.Image = Image.FromFile(string.Format("{0}\\..\\Image\\Error.png", Application.ExecutablePath));
            }
            else if (image == System.Windows.MessageBoxImage.Question)
            {
                this.picBoxImg.Image = Image.FromFile(string.Format("{0}\\..\\Image\\Query.png", Application.ExecutablePath));
            }
            else
            {
                this.picBoxImg.Image = Image.FromFile(string.Format("{0}\\..\\Image\\Asterisk.png", Application.ExecutablePath));
            }

            // defaultResult is unused here and only matters for the countdown overloads. Each
            // branch only toggles Visible, and layout stays as the designer set it.
            if (button == System.Windows.MessageBoxButton.OKCancel)
            {
                // OKCancel and YesNo set the same visibility and captions here. They differ only
                // in the click handlers, which map btnOk and btnNo to OK and Cancel for OKCancel,
                // and to Yes and No for YesNo.
                btnOk.Visible = btnNo.Visible = true;
                btnCancel.Visible = false;
            }
            else if (button == System.Windows.MessageBoxButton.YesNo)
            {
                btnOk.Visible = btnNo.Visible = true;
                btnCancel.Visible = false;
            }
            else if (button == System.Windows.MessageBoxButton.YesNoCancel)
            {
                btnOk.Visible = btnNo.Visible = true;
                btnCancel.Visible = true;
            }
            else if (button == System.Windows.MessageBoxButton.OK)
            {
                btnOk.Visible = btnNo.Visible = false;
                // For OK, the only button shown is btnCancel, and btnCancel_Click maps it to OK
                // when _Button is OK.
                btnCancel.Visible = true;
            }
            else
            {
                // Any other value hides btnOk and btnNo and leaves btnCancel at whatever
                // visibility the designer gave it.
                btnOk.Visible = btnNo.Visible = false;
            }
        }

        /// <summary>
        /// Up to three custom buttons map in order onto btnOk, btnNo and btnCancel. Extra entries
        /// are ignored, and only Content is copied.
        /// </summary>
        public LandMessageBoxView(string title, string content, System.Windows.MessageBoxImage image, IEnumerable<torlaRia.Main.LandMessageBoxButton> landMessageBoxButtons)
            : this(title, content, System.Windows.MessageBoxButton.YesNoCancel, image, System.Windows.MessageBoxResult.Cancel)
        {
            // Count() and each ElementAt enumerate the sequence again, so a lazily produced
            // sequence must yield the same items every time.
            if (landMessageBoxButtons != null && landMessageBoxButtons.Count() > 0)
            {
                // The chained constructor passed YesNoCancel, so all three buttons are visible.
                // With one or two entries, the remaining buttons keep their default captions and
                // their result handlers.
                int tCountButton = landMessageBoxButtons.Count();

                if (tCountButton > 0)
                {
                    // Only the result handler is removed, so a click leaves MbResult as it is. The
                    // designer's DialogResult.Cancel stays, so any button still closes the dialog.
                    this.btnOk.Click -= new EventHandler(btnOk_Click);
                    torlaRia.Main.LandMessageBoxButton landButton = landMessageBoxButtons.ElementAt(0);
                    SetPropertiesToButton(landButton, ref btnOk);
                }

                if (tCountButton > 1)
                {
                    this.btnNo.Click -= new EventHandler(btnNo_Click);
                    torlaRia.Main.LandMessageBoxButton landButton = landMessageBoxButtons.ElementAt(1);
                    SetPropertiesToButton(landButton, ref btnNo);
                }

                if (tCountButton > 2)
                {
                    this.btnCancel.Click -= new EventHandler(btnCancel_Click);
                    torlaRia.Main.LandMessageBoxButton landButton = landMessageBoxButtons.ElementAt(2);
                    SetPropertiesToButton(landButton, ref btnCancel);
                }
            }
        }

        public LandMessageBoxView(string title, string content, System.Windows.MessageBoxImage image, IEnumerable<torlaRia.Main.LandMessageBoxButton> landMessageBoxButtons, System.Windows.MessageBoxResult defaultResult, int countDownSecond)
            : this(title, content, System.Windows.MessageBoxButton.YesNoCancel, image, System.Windows.MessageBoxResult.Cancel)
        {
            // Same button mapping as the three-button constructor above. The countdown below is
            // the only addition.
            if (landMessageBoxButtons != null && landMessageBoxButtons.Count() > 0)
            {
                int tCountButton = landMessageBoxButtons.Count();

                if (tCountButton > 0)
                {
                    this.btnOk.Click -= new EventHandler(btnOk_Click);
                    torlaRia.Main.LandMessageBoxButton landButton = landMessageBoxButtons.ElementAt(0);
                    SetPropertiesToButton(landButton, ref btnOk);
                }

                if (tCountButton > 1)
                {
                    this.btnNo.Click -= new EventHandler(btnNo_Click);
                    torlaRia.Main.LandMessageBoxButton landButton = landMessageBoxButtons.ElementAt(1);
                    SetPropertiesToButton(landButton, ref btnNo);
                }

                if (tCountButton > 2)
                {
                    this.btnCancel.Click -= new EventHandler(btnCancel_Click);
                    torlaRia.Main.LandMessageBoxButton landButton = landMessageBoxButtons.ElementAt(2);
                    SetPropertiesToButton(landButton, ref btnCancel);
                }
            }

            // Starts a background countdown. When it reaches zero, MbResult becomes defaultResult
            // and the form closes on the UI thread.
            if (countDownSecond > 0)
            {
                //使用线程 进行倒数
                System.Threading.Thread tTh = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    // The delay lets the window handle exist before Invoke. Invoke on a form whose
                    // handle is not created yet throws.
                    System.Threading.Thread.Sleep(100);//等待形成窗口
                    // countDownSecond is captured and decremented by the lambda, so each pass
                    // takes one second plus however long the UI thread takes to run the empty
                    // Invoke. For example, 5 gives five passes and a close after roughly 5.1
                    // seconds.
                    while (countDownSecond > 0)
                    {
                        if (this.IsDisposed)
                            return;
                        // An empty Invoke waits for the UI thread once per tick. A disposal right
                        // after the IsDisposed check can still make it throw, and InvokeIfAlive
                        // swallows that.
                        InvokeIfAlive(new Action(() =>
                        {
                        }));
                        System.Threading.Thread.Sleep(1000);
                        countDownSecond--;
                    }

                    if (this.IsDisposed)
                        return;
                    //倒数结束  默认按钮
                    InvokeIfAlive(new Action(() =>
                    {
                        // This defaultResult is this constructor's parameter, not the Cancel
                        // passed to the chained constructor, so a timeout reports the caller's
                        // value.
                        MbResult = defaultResult;
                        // On a modal form, Close ends ShowDialog, so control returns to the static
                        // caller, which then reads MbResult.
                        Close();
                    }));
                }));

                // As a background thread, it does not keep the process alive if the app exits
                // mid-countdown.
                tTh.IsBackground = true;
                // The apartment state has to be set before Start, because SetApartmentState on a
                // running thread throws.
                tTh.SetApartmentState(System.Threading.ApartmentState.STA);
                tTh.Start();
            }

        }

        /// <summary>
        /// Countdown with standard buttons. defaultResult reaches both the chained constructor and
        /// the timer.
        /// </summary>
        public LandMessageBoxView(string title, string content, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage image, System.Windows.MessageBoxResult defaultResult, int countDownSecond)
            : this(title, content, button, image, defaultResult)
        {
            // Zero or negative seconds means no countdown, so the dialog waits for a click.
            if (countDownSecond <= 0)
                return;

            // The catch only covers creating and starting the thread. Exceptions inside the thread
            // are not caught here.
            try
            {
                //使用线程 进行倒数
                System.Threading.Thread tTh = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    System.Threading.Thread.Sleep(100);//等待形成窗口
                    while (countDownSecond > 0)
                    {
                        if (this.IsDisposed)
                            return;
                        InvokeIfAlive(new Action(() =>
                        {
                        }));
                        System.Threading.Thread.Sleep(1000);
                        countDownSecond--;
                    }

                    if (this.IsDisposed)
                        return;
                    //倒数结束  默认按钮
                    InvokeIfAlive(new Action(() =>
                    {
                        // Same timeout path as the custom-button countdown: the default is stored
                        // first, then Close returns control from ShowDialog.
                        MbResult = defaultResult;
                        Close();
                    }));
                }));

                tTh.IsBackground = true;
                tTh.SetApartmentState(System.Threading.ApartmentState.STA);
                tTh.Start();
            }
            catch (Exception ex)
            {
                // If the thread cannot be created or started, the form is still built and usable,
                // but it never times out.
                LogWrapper.Exception(ex);
            }

        }

        /// <summary>
        /// Invoke runs the action on the UI thread and blocks until it finishes. It throws
        /// InvalidOperationException, or ObjectDisposedException which derives from it, when the
        /// handle is not yet created or is already destroyed. Catching these turns that race into a
        /// no-op, so the countdown thread exits at its next IsDisposed check.
        /// </summary>
        private void InvokeIfAlive(Action action)
        {
            try
            {
                this.Invoke(action);
            }
            catch (InvalidOperationException)
            {
            }
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            // OKCancel gives OK, while YesNo and YesNoCancel give Yes. For OK, btnOk is hidden.
            MbResult = _Button == System.Windows.MessageBoxButton.OKCancel ? System.Windows.MessageBoxResult.OK : System.Windows.MessageBoxResult.Yes;
        }

        void btnNo_Click(object sender, EventArgs e)
        {
            // OKCancel gives Cancel, while YesNo and YesNoCancel give No.
            MbResult = _Button == System.Windows.MessageBoxButton.OKCancel ? System.Windows.MessageBoxResult.Cancel : System.Windows.MessageBoxResult.No;
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            // OK gives OK. Every other value, including YesNoCancel, gives Cancel.
            MbResult = _Button == System.Windows.MessageBoxButton.OK ? System.Windows.MessageBoxResult.OK : System.Windows.MessageBoxResult.Cancel;
        }

        private void SetPropertiesToButton(torlaRia.Main.LandMessageBoxButton landMessageBoxButton, ref System.Windows.Forms.Button button)
        {
            // Content is the only property applied. A null Content keeps the button's existing
            // caption.
            if (landMessageBoxButton.Content != null)
            {
                button.Text = landMessageBoxButton.Content;
            }
        }

        public static void Show(string title, string content, System.Windows.MessageBoxButton button,
                                      System.Windows.MessageBoxImage image)
        {
            // With defaultResult None, no result is read.
            LandMessageBoxView tView = new LandMessageBoxView(title, content, button, image, System.Windows.MessageBoxResult.None);
            // ShowDialog blocks until the form closes, whether from a click or from the countdown
            // thread's Close.
            tView.ShowDialog();
            tView.Close();
        }

        public static void Show(string title, string content, System.Windows.MessageBoxButton button,
                                  System.Windows.MessageBoxImage image, int coundDownSecond)
        {
            // A timeout sets MbResult to None, but this overload returns nothing, so the countdown
            // only limits how long the dialog stays open.
            LandMessageBoxView tView = new LandMessageBoxView(title, content, button, image, System.Windows.MessageBoxResult.None, coundDownSecond);
            tView.ShowDialog();
            tView.Close();
        }

        public static System.Windows.MessageBoxResult ShowResult(string title, string content, System.Windows.MessageBoxButton button,
                                      System.Windows.MessageBoxImage image)
        {
            // Delegates with None, so a dialog closed without a click handler firing returns None.
            return ShowResult(title, content, button, image, System.Windows.MessageBoxResult.None);
        }

        public static System.Windows.MessageBoxResult ShowResult(string title, string content, System.Windows.MessageBoxButton button,
                                       System.Windows.MessageBoxImage image, System.Windows.MessageBoxResult defaultResult)
        {
            LandMessageBoxView tView = new LandMessageBoxView(title, content, button, image, defaultResult);
            tView.ShowDialog();
            // After ShowDialog a modal form is hidden rather than disposed, so MbResult can still
            // be read after Close.
            tView.Close();

            // A button click sets MbResult to that button's answer; the countdown sets defaultResult.
            return tView.MbResult;
        }

        public static System.Windows.MessageBoxResult ShowResult(string title, string content, System.Windows.MessageBoxButton button,
                                       System.Windows.MessageBoxImage image, System.Windows.MessageBoxResult defaultResult, int countDownSecond)
        {
            // With countDownSecond zero or negative, no thread starts and this behaves like the
            // overload above.
            LandMessageBoxView tView = new LandMessageBoxView(title, content, button, image, defaultResult, countDownSecond);
            tView.ShowDialog();
            tView.Close();

            return tView.MbResult;
        }

        
        /// <summary>
        /// 创建非模态消息框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="button"></param>
        /// <param name="image"></param>
        /// <param name="defaultResult"></param>
        public static LandMessageBoxView CreateInstance(string title, string content, System.Windows.MessageBoxButton button,
                                      System.Windows.MessageBoxImage image, System.Windows.MessageBoxResult defaultResult)
        {
            // The constructor runs fully, loading the image and setting up the buttons, but
            // nothing is shown. The caller chooses how to display the form and when to read
            // MbResult.
            return new LandMessageBoxView(title, content, button, image, defaultResult);
        }
    }
}
