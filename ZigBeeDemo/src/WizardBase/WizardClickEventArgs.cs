using System;

namespace WizardBase
{
    /// <summary>
    /// A click on the cancel or finish button of a wizard.
    /// </summary>
    public class WizardClickEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The data of a click on the next button: the step it goes to, which the handler may change; Cancel keeps
    /// the wizard on the current step.
    /// </summary>
    public class WizardNextButtonClickEventArgs : EventArgs
    {
        public WizardNextButtonClickEventArgs(int nextStepIndex)
        {
            NextStepIndex = nextStepIndex;
        }

        public int NextStepIndex { get; set; }

        public bool Cancel { get; set; }
    }
}
