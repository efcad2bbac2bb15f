/*
 * Holds a list of WizardStep panels and shows one at a time in the body, between a header with the
 * step's title and description and a footer with Back, Next and Cancel. Every change of step goes
 * through the CurrentStepIndex setter, which swaps the step into the body and sets the header
 * texts and button states. Next raises NextButtonClick, which lets the owner redirect or cancel
 * the move, or FinishButtonClick on the last step. Cancel only raises CancelButtonClick and leaves
 * closing to the owner. Steps must be in WizardSteps before an index is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WizardBase
{
    /// <summary>
    /// A wizard: shows one step at a time with its title and description, and Back / Next / Cancel buttons;
    /// Next on the last step is Finish.
    /// </summary>
    public class WizardControl : UserControl
    {
        private readonly List<WizardStep> steps = new List<WizardStep>();
        private readonly Panel header = new Panel();
        private readonly Label lblTitle = new Label();
        private readonly Label lblDescription = new Label();
        private readonly Panel body = new Panel();
        private readonly Panel footer = new Panel();
        private readonly Button btnBack = new Button();
        private readonly Button btnNext = new Button();
        private readonly Button btnCancel = new Button();
        /// <summary>
        /// Stays -1 until the owner sets CurrentStepIndex, and the body is empty until then; Next
        /// from -1 asks for step 0.
        /// </summary>
        private int currentStepIndex = -1;

        public event WizardNextButtonClickEventHandler NextButtonClick;
        public event WizardClickEventHandler CancelButtonClick;
        public event WizardClickEventHandler FinishButtonClick;

        public WizardControl()
        {
            lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            lblTitle.SetBounds(10, 8, 500, 20);
            lblDescription.SetBounds(20, 30, 500, 30);
            header.Height = 64;
            header.Dock = DockStyle.Top;
            header.BackColor = Color.White;
            header.Controls.Add(lblTitle);
            header.Controls.Add(lblDescription);

            footer.Height = 44;
            footer.Dock = DockStyle.Bottom;
            btnBack.Text = "< Back";
            btnNext.Text = "Next >";
            btnCancel.Text = "Cancel";
            foreach (Button b in new Button[] { btnCancel, btnNext, btnBack })
            {
                b.Size = new Size(80, 26);
                b.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
                footer.Controls.Add(b);
            }
            btnBack.Click += delegate { Back(); };
            btnNext.Click += delegate { Next(); };
            btnCancel.Click += delegate { Cancel(); };
            // The buttons get their positions only here, when the footer is resized.
            footer.Resize += delegate { LayoutButtons(); };

            body.Dock = DockStyle.Fill;
            // The body is added first so that docking handles the header and footer before the
            // Fill control; the body then takes only the space between them.
            this.Controls.Add(body);
            this.Controls.Add(footer);
            this.Controls.Add(header);
            this.Dock = DockStyle.Fill;
        }

        public List<WizardStep> WizardSteps
        {
            get { return steps; }
        }

        public int CurrentStepIndex
        {
            get { return currentStepIndex; }
            set
            {
                // An index out of range is ignored without error, so Back on the first step, or a
                // handler's out-of-range NextStepIndex, leaves the current step shown.
                if (value < 0 || value >= steps.Count) return;
                currentStepIndex = value;
                WizardStep step = steps[value];
                body.Controls.Clear();
                body.Controls.Add(step);
                lblTitle.Text = step.Title;
                lblDescription.Text = step.Description;
                // A FinishStep disables Back and Cancel, which leaves only Finish;
                // NextButtonEnabled is not touched here and keeps what the owner last set.
                btnBack.Enabled = value > 0 && !(step is FinishStep);
                btnNext.Text = value == steps.Count - 1 ? "Finish" : "Next >";
                btnCancel.Enabled = !(step is FinishStep);
            }
        }

        public bool NextButtonEnabled
        {
            get { return btnNext.Enabled; }
            set { btnNext.Enabled = value; }
        }

        public void Next()
        {
            // This is also true with no steps at all (-1 == 0 - 1), so Next then raises
            // FinishButtonClick.
            if (currentStepIndex == steps.Count - 1)
            {
                WizardClickEventArgs finish = new WizardClickEventArgs();
                if (FinishButtonClick != null) FinishButtonClick(this, finish);
                return;
            }
            WizardNextButtonClickEventArgs args = new WizardNextButtonClickEventArgs(currentStepIndex + 1);
            if (NextButtonClick != null) NextButtonClick(this, args);
            if (!args.Cancel) CurrentStepIndex = args.NextStepIndex;
        }

        public void Back()
        {
            CurrentStepIndex = currentStepIndex - 1;
        }

        private void Cancel()
        {
            WizardClickEventArgs args = new WizardClickEventArgs();
            if (CancelButtonClick != null) CancelButtonClick(this, args);
        }

        private void LayoutButtons()
        {
            // Buttons are placed from the right edge in the order Cancel, Next, Back. For example,
            // a footer 500 wide with 80-wide buttons puts Cancel at x 404, Next at 318 and Back at
            // 232, each centred vertically.
            int x = footer.Width - 10;
            foreach (Button b in new Button[] { btnCancel, btnNext, btnBack })
            {
                x -= b.Width + 6;
                b.Location = new Point(x, (footer.Height - b.Height) / 2);
            }
        }
    }
}
