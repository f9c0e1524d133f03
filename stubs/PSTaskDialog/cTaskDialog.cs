// Stand-in for PSTaskDialog, which no registry serves: a small WinForms dialog with the texts, the
// buttons and a verification checkbox, with only the members that RalroVo calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PSTaskDialog
{
    public enum eTaskDialogButtons { YesNoCancel }

    public enum eSysIcons { Question }

    public static class cTaskDialog
    {
        /// <summary>
        /// Whether the verification checkbox was checked when the last dialog closed.
        /// </summary>
        public static bool VerificationChecked { get; private set; }

        public static DialogResult MessageBox(IWin32Window owner, string title, string mainInstruction, string content, string expandedInfo,
            string footer, string verificationText, eTaskDialogButtons buttons, eSysIcons mainIcon, eSysIcons footerIcon)
        {
            using (Form form = new Form())
            {
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Padding = new Padding(12), MaximumSize = new Size(480, 0) };
                form.Controls.Add(panel);
                foreach (string text in new[] { mainInstruction, content, expandedInfo, footer })
                {
                    if (!string.IsNullOrEmpty(text))
                        panel.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(450, 0), Margin = new Padding(3, 3, 3, 9) });
                }
                if (panel.Controls.Count > 0)
                    panel.Controls[0].Font = new Font(form.Font.FontFamily, form.Font.Size * 1.2f, FontStyle.Bold);
                CheckBox verification = null;
                if (!string.IsNullOrEmpty(verificationText))
                {
                    verification = new CheckBox { Text = verificationText, AutoSize = true };
                    panel.Controls.Add(verification);
                }
                FlowLayoutPanel buttonPanel = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
                panel.Controls.Add(buttonPanel);
                // YesNoCancel is the one button set that RalroVo asks for.
                foreach (DialogResult result in new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel })
                {
                    Button button = new Button { Text = result.ToString(), DialogResult = result };
                    buttonPanel.Controls.Add(button);
                    if (form.AcceptButton == null) form.AcceptButton = button;
                    if (result == DialogResult.Cancel || result == DialogResult.No) form.CancelButton = button;
                }
                DialogResult answer = form.ShowDialog(owner);
                VerificationChecked = verification != null && verification.Checked;
                return answer;
            }
        }
    }
}
