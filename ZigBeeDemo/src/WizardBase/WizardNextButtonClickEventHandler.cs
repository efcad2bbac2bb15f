/*
 * Declares the handler signature for the wizard's next button, taking WizardControl and
 * WizardNextButtonClickEventArgs.
 */
namespace WizardBase
{
    using WizardBase;

    public delegate void WizardNextButtonClickEventHandler(WizardControl sender, WizardNextButtonClickEventArgs args);
}
