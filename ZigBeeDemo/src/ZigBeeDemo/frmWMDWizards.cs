/*
 * Builds in code a three-step wizard (start, driver install, finish) around a WizardControl, and
 * closes with a DialogResult for the caller to read. Moving on from the start step runs
 * WirelessMasterDriver.InstallDriver on the install step, which writes its progress into
 * txtMessage while Next is disabled. The later moves and Finish are left to WizardControl.
 * IsNeedConfiguration can be called without showing the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WizardBase;

namespace ZigBeeDemo
{
    /// <summary>
    /// The set-up wizard shown at start when the wireless master (serial mode) is plugged in but its driver is
    /// not installed: it installs the driver (WirelessMasterDriver.InstallDriver) and shows the steps taken.
    /// </summary>
    public class frmWMDWizards : Form
    {
        private readonly WizardControl wizardControl1 = new WizardControl();
        private readonly StartStep startStep1 = new StartStep();
        private readonly IntermediateStep installStep = new IntermediateStep();
        private readonly FinishStep finishStep1 = new FinishStep();
        private readonly TextBox txtMessage = new TextBox();

        public frmWMDWizards()
        {
            this.Text = "Wireless Master";
            this.ClientSize = new Size(560, 360);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            startStep1.Title = "Wireless Master";
            startStep1.Description = "The driver of the wireless master is not installed. Next installs it.";
            installStep.Title = Properties.Resources.InstallDriver_Installing;
            installStep.Description = Properties.Resources.InstallDriver_SearchDriverFiles;
            txtMessage.Multiline = true;
            txtMessage.ReadOnly = true;
            txtMessage.ScrollBars = ScrollBars.Vertical;
            txtMessage.Dock = DockStyle.Fill;
            installStep.Controls.Add(txtMessage);
            finishStep1.Title = "Wireless Master";
            finishStep1.Description = "Finish";

            wizardControl1.WizardSteps.Add(startStep1);
            wizardControl1.WizardSteps.Add(installStep);
            wizardControl1.WizardSteps.Add(finishStep1);
            wizardControl1.NextButtonClick += new WizardNextButtonClickEventHandler(wizardControl1_NextButtonClick);
            wizardControl1.CancelButtonClick += new WizardClickEventHandler(wizardControl1_CancelButtonClick);
            wizardControl1.FinishButtonClick += new WizardClickEventHandler(wizardControl1_FinishButtonClick);
            this.Controls.Add(wizardControl1);
            // Shows the start step; until an index is set, the wizard body is empty.
            wizardControl1.CurrentStepIndex = 0;
        }

        /// <summary>
        /// True when a wireless master is on the bus but Windows reports its driver missing.
        /// </summary>
        public bool IsNeedConfiguration()
        {
            try
            {
                WirelessMasterDriver master = WirelessMasterDriver.GetWirelessMaster();
                return master != null && master.IsUnknown;
            }
            catch (Exception ex)
            {
                ErrorLog.Exception(ex);
                // A failure while looking for the master is logged and reported as false, so this
                // check does not throw.
                return false;
            }
        }

        private void wizardControl1_NextButtonClick(WizardControl sender, WizardNextButtonClickEventArgs args)
        {
            // NextStepIndex is 1 only on Next from the start step. Next from the install step
            // gives 2, which passes through to the finish step.
            if (args.NextStepIndex == 1)
            {
                // The install step is shown first, then the driver is installed while its messages appear.
                sender.CurrentStepIndex = 1;
                // The step is set above so that the install step shows before the install runs;
                // Cancel stops WizardControl from setting it again afterwards.
                args.Cancel = true;
                sender.NextButtonEnabled = false;
                // The install runs on the UI thread inside this click, so the wait cursor and the
                // disabled Next last for its whole run.
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    WirelessMasterDriver.InstallDriver(txtMessage);
                }
                catch (Exception ex)
                {
                    ErrorLog.Exception(ex);
                    // The error joins the progress text and the wizard stays on the install step.
                    // Next is re-enabled below and still leads on to Finish.
                    txtMessage.Text += ex.Message;
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                    sender.NextButtonEnabled = true;
                }
            }
        }

        private void wizardControl1_CancelButtonClick(WizardControl sender, WizardClickEventArgs args)
        {
            // WizardControl disables Cancel on the finish step, so this can only happen earlier;
            // the caller sees DialogResult.Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void wizardControl1_FinishButtonClick(WizardControl sender, WizardClickEventArgs args)
        {
            // OK is returned whether or not the install succeeded.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
