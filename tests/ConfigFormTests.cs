/*
 * Drives ConfigForm through its private controls, read by reflection, to check what a save writes
 * to Settings and which keys the organisation box takes. Reload reads the stored settings back, so
 * the checks see what was really kept and not just values held in memory.
 */
using System.Reflection;
using System.Windows.Forms;
using com.cyrito.SmartERPDesktop;
using com.cyrito.SmartERPDesktop.Properties;
using Xunit;

namespace SmartERPDesktop.Tests
{
    public class ConfigFormTests
    {
        static T Field<T>(ConfigForm form, string name)
        {
            // The controls are private instance fields, so reflection is the only way to reach
            // them by name.
            return (T)typeof(ConfigForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static DialogResult Save(string url, string org)
        {
            using (var form = new ConfigForm())
            {
                // The form is shown because PerformClick does nothing on a button that cannot be
                // selected.
                form.Show();
                Field<ComboBox>(form, "cbUrl").Text = url;
                Field<TextBox>(form, "textBoxOrg").Text = org;
                Field<Button>(form, "buttonSave").PerformClick();
                // None means the click was refused and the form stayed open.
                return form.DialogResult;
            }
        }

        [Fact]
        public void SaveKeepsUrlAndOrganisation()
        {
            // The spaces around the organisation are expected to be trimmed before it is saved.
            Assert.Equal(DialogResult.OK, Save("http://localhost:8080/erp/", " 1024 "));

            Settings.Default.Reload();
            Assert.Equal("http://localhost:8080/erp/", Settings.Default.app_url);
            Assert.Equal("1024", Settings.Default.app_org);
        }

        [Fact]
        public void EmptyOrRelativeUrlSavesNothing()
        {
            // A first valid save sets known values, so the next two saves can be shown to leave
            // them unchanged.
            Assert.Equal(DialogResult.OK, Save("http://localhost/", "7"));

            Assert.Equal(DialogResult.None, Save("", "8"));
            Assert.Equal(DialogResult.None, Save("erp/index", "9"));

            Settings.Default.Reload();
            Assert.Equal("http://localhost/", Settings.Default.app_url);
            Assert.Equal("7", Settings.Default.app_org);
        }

        [Theory]
        [InlineData('5', false)]
        [InlineData('\b', false)]
        [InlineData('a', true)]
        public void OrganisationTakesDigitsOnly(char key, bool refused)
        {
            using (var form = new ConfigForm())
            {
                var e = new KeyPressEventArgs(key);
                // OnKeyPress is protected, so it is called by reflection to run the form's
                // KeyPress handler. Handled set to true means the key was refused.
                typeof(TextBox).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Field<TextBox>(form, "textBoxOrg"), new object[] { e });
                Assert.Equal(refused, e.Handled);
            }
        }
    }
}
