using System.Windows.Forms.Design;

namespace WizardBase.Designers
{
    /// <summary>
    /// Design-time support of a wizard step: controls can be dropped on it.
    /// </summary>
    internal class WizardStepDesigner : ParentControlDesigner
    {
    }
}
