using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using ImportTool.Forms;
using Xunit;

namespace Tests.ImportTool
{
    /// <summary>
    /// Tests that open windows run one at a time, apart from the others, in this collection.
    /// </summary>
    [CollectionDefinition("Windows", DisableParallelization = true)]
    public class Windows { }

    [Collection("Windows")]
    public class WizardTests
    {
        private static T Field<T>(WizardForm wizard, string name)
        {
            return (T)typeof(WizardForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard);
        }

        [Fact]
        public void NewProjectAfterAProjectFileGoesOnToTheOperationPage()
        {
            using (var wizard = new WizardForm())
            {
                var control = Field<WizardControl>(wizard, "wizardControl");
                control.SelectedPage = Field<WizardPage>(wizard, "projectPage");
                // A project file was picked, then the user turned back to "Create new project".
                wizard.project.IsNew = false;
                Field<RadioGroup>(wizard, "projectRadioGroup").EditValue = true;

                control.SelectedPage = Field<WizardPage>(wizard, "actionPage");

                Assert.Same(Field<WizardPage>(wizard, "actionPage"), control.SelectedPage);
                Assert.True(wizard.project.IsNew);
            }
        }
    }
}
