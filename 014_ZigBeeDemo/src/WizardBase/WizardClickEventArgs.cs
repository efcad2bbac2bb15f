using System;

namespace WizardBase
{
    /// <summary>
    /// The data of a click on a wizard button: Cancel keeps the wizard where it is.
    /// </summary>
    public class WizardClickEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// The data of a click on the next button: the step it leaves and the step it goes to, which the handler
    /// may change; Cancel keeps the wizard on the current step.
    /// </summary>
    public class WizardNextButtonClickEventArgs : EventArgs
    {
        public WizardNextButtonClickEventArgs(int currentStepIndex, int nextStepIndex)
        {
            CurrentStepIndex = currentStepIndex;
            NextStepIndex = nextStepIndex;
        }

        public int CurrentStepIndex { get; private set; }

        public int NextStepIndex { get; set; }

        public bool Cancel { get; set; }
    }
}
