using System.ComponentModel;
using System.Windows.Forms;
using WizardBase.Designers;

namespace WizardBase
{
    /// <summary>
    /// One page of a wizard: a panel with a title and a description above its controls.
    /// </summary>
    [Designer(typeof(WizardStepDesigner))]
    public class WizardStep : Panel
    {
        public WizardStep()
        {
            this.Dock = DockStyle.Fill;
        }

        public string Title { get; set; }

        public string Description { get; set; }
    }

    public class StartStep : WizardStep
    {
    }

    [Designer(typeof(IntermediateStepDesigner))]
    public class IntermediateStep : WizardStep
    {
    }

    public class FinishStep : WizardStep
    {
    }
}
