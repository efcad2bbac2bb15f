/*
 * An intermediate wizard step designer that adds nothing to WizardStepDesigner.
 */
using System.Windows.Controls;
using WizardBase;
namespace WizardBase.Designers
{
   internal class IntermediateStepDesigner : WizardStepDesigner 
    {
       public IntermediateStepDesigner()
       {

       }
    }
    }
