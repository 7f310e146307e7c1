/*
 * On a form that was never shown, the app-exit helpers call neither handler, and the closing
 * helper returns false even though its handler would cancel.
 */
using System.Windows.Forms;
using Xunit;

namespace ZALRELIN.Addins.Tests
{
    public class FormHelperTests
    {
        [Fact]
        public void WithoutTheFormMethodsNoEventIsRaised()
        {
            using (Form form = new Form())
            {
                bool raised = false;
                form.FormClosing += (sender, e) => { raised = true; e.Cancel = true; };
                form.FormClosed += (sender, e) => raised = true;

                Assert.False(form.RaiseFormClosingOnAppExit());
                form.RaiseFormClosedOnAppExit();
                Assert.False(raised);
            }
        }
    }
}
