/*
 * Checks that a setting changed in the settings dialog survives a restart, and that registration
 * refuses an invalid key while the trial stays. Both tests answer modal dialogs from a timer,
 * since each menu click blocks while its dialog is shown. The first test restarts by building a
 * new ApplicationObject on the same data folder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RalroVo.Tests
{
    public class SettingsRegisterTests
    {
        [Fact]
        public void DeletePermanentlyComesBackAfterARestart()
        {
            MainForm form = MainFormTests.Start();
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (s, e) =>
            {
                foreach (SettingsForm dialog in Application.OpenForms.OfType<SettingsForm>().Where(f => f.Modal).ToList())
                {
                    // The checkbox is found by its text among the children of the dialog's first
                    // control.
                    foreach (Control c in dialog.Controls[0].Controls)
                        if (c is CheckBox && c.Text.StartsWith("Delete permanently"))
                            ((CheckBox)c).Checked = true;
                    ((Button)dialog.AcceptButton).PerformClick();
                }
            };
            answer.Start();
            MainFormTests.Get<ToolStripMenuItem>(form, "settingsToolStripMenuItem").PerformClick();
            answer.Stop();
            // The change must be visible in the running application object right after OK.
            Assert.True(MainFormTests.Get<ApplicationObject>(form, "AppObject").appSettings.DeleteSettings.IsDeletePermanently);
            MainFormTests.Close(form);

            // The same data folder, read again as at a start.
            Assert.True(new ApplicationObject().appSettings.DeleteSettings.IsDeletePermanently);
        }

        [Fact]
        public void RegisterRefusesAMadeUpKeyAndTheTrialStays()
        {
            MainForm form = MainFormTests.Start();
            try
            {
                List<string> messages = new List<string>();
                bool submitted = false;
                Timer answer = new Timer { Interval = 50 };
                answer.Tick += (s, e) =>
                {
                    // Each tick handles one thing. Any modal other than RegForm, such as the reply
                    // box, is recorded and closed with OK first. Otherwise the RegForm is filled
                    // and submitted once, and then canceled on a later tick.
                    List<Form> modal = Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal).ToList();
                    RegForm reg = modal.OfType<RegForm>().FirstOrDefault();
                    Form other = modal.FirstOrDefault(f => !(f is RegForm));
                    if (other != null)
                    {
                        messages.Add(MainFormTests.DialogText(other));
                        other.DialogResult = DialogResult.OK;
                    }
                    else if (reg != null && !submitted)
                    {
                        // Set before the click is queued, so that later ticks cancel the form
                        // instead of submitting again.
                        submitted = true;
                        MainFormTests.Get<TextBox>(reg, "UserNameTextBox").Text = "Someone";
                        MainFormTests.Get<TextBox>(reg, "LicenseKeyTextBox").Text = ";( c`e F-1234-ABCD-5678-EF90";
                        // Clicked from the message loop, so this tick ends and answers the reply.
                        Button ok = MainFormTests.Get<Button>(reg, "OkButton");
                        reg.BeginInvoke((System.Action)ok.PerformClick);
                    }
                    else if (reg != null)
                    {
                        reg.DialogResult = DialogResult.Cancel;
                    }
                };
                answer.Start();
                MainFormTests.Get<ToolStripMenuItem>(form, "registerToolStripMenuItem").PerformClick();
                answer.Stop();
                ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
                // The recorded texts must include the invalid registration message.
                Assert.Contains(messages, m => m.Contains("Invalid registration info."));
                // SN passed through intNullMe must not equal trueRes, which is the check that the
                // key was not taken.
                Assert.NotEqual(ao.RgnRec.trueRes, ao.RgnRec.intNullMe(ao.RgnRec.SN));
                // The register item and the Buy button stay, as in the trial start.
                Assert.True(MainFormTests.Get<ToolStripMenuItem>(form, "registerToolStripMenuItem").Available);
                Assert.True(MainFormTests.Get<ToolStripButton>(form, "BuyButton").Visible);
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }
    }
}
