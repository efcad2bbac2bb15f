/*
 * Declares the wizard click handler signature, taking the WizardControl sender and
 * WizardClickEventArgs.
 */
namespace WizardBase
{
    using WizardBase;

    public delegate void WizardClickEventHandler(WizardControl sender, WizardClickEventArgs args);
}
