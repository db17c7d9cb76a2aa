/*
 * Builds a form with a text box two panels deep and a button at top level, then checks that
 * GetControlByName and GetControlByTag search nested controls and return null on no match.
 */
using System.Windows.Forms;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    [Collection("Windows Forms")]
    public class WinFormExtensionsTests
    {
        [Fact]
        public void FindsNestedControlsByNameAndTag()
        {
            using (var form = new Form())
            {
                var panel = new Panel { Name = "panel", Tag = 5 };
                var inner = new Panel { Name = "inner" };
                var box = new TextBox { Name = "box", Tag = "wanted" };
                var later = new Button { Name = "later", Tag = "" };
                inner.Controls.Add(box);
                panel.Controls.Add(inner);
                form.Controls.Add(panel);
                form.Controls.Add(later);

                Assert.Same(box, form.GetControlByName("box"));
                Assert.Same(later, form.GetControlByName("later"));
                Assert.Same(box, form.GetControlByTag("wanted"));
                Assert.Null(form.GetControlByName("missing"));
                // The panel's Tag is the int 5, so the string "5" does not match it; "" matches
                // nothing even though the button's Tag is empty.
                Assert.Null(form.GetControlByTag("5"));
                Assert.Null(form.GetControlByTag(""));
            }
        }
    }
}
