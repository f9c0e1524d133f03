// Stand-in for CheckComboBoxTest.CheckedComboBox, which no registry serves: a ComboBox whose drop-down
// is a checked list; its Text is the checked items joined by ValueSeparator.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CheckComboBoxTest
{
    public class CheckedComboBox : ComboBox
    {
        private readonly CheckedListBox list = new CheckedListBox();
        private readonly ToolStripDropDown dropDown = new ToolStripDropDown();

        public string ValueSeparator { get; set; }

        public bool CheckOnClick
        {
            get { return list.CheckOnClick; }
            set { list.CheckOnClick = value; }
        }

        public CheckedComboBox()
        {
            ValueSeparator = ", ";
            list.BorderStyle = BorderStyle.None;
            list.ItemCheck += (s, e) => { if (IsHandleCreated) BeginInvoke((Action)UpdateText); };
            ToolStripControlHost host = new ToolStripControlHost(list) { Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = false };
            dropDown.Padding = Padding.Empty;
            dropDown.Items.Add(host);
            dropDown.Opening += (s, e) =>
            {
                SyncItems();
                host.Size = new Size(Width, Math.Min(200, Math.Max(20, list.ItemHeight * Items.Count + 6)));
            };
        }

        /// <summary>
        /// The checked list mirrors the combo box's items, keeping the checks of those it held.
        /// </summary>
        private void SyncItems()
        {
            if (list.Items.Count == Items.Count && Enumerable.Range(0, Items.Count).All(i => ReferenceEquals(list.Items[i], Items[i])))
                return;
            bool[] checks = Enumerable.Range(0, Items.Count).Select(i => i < list.Items.Count && ReferenceEquals(list.Items[i], Items[i]) && list.GetItemChecked(i)).ToArray();
            list.DisplayMember = DisplayMember;
            list.Items.Clear();
            for (int i = 0; i < Items.Count; i++)
                list.Items.Add(Items[i], checks[i]);
        }

        public void SetItemChecked(int index, bool isChecked)
        {
            SyncItems();
            list.SetItemChecked(index, isChecked);
            UpdateText();
        }

        private void UpdateText()
        {
            Text = string.Join(ValueSeparator, list.CheckedItems.Cast<object>().Select(o => list.GetItemText(o)));
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            BeginInvoke((Action)(() =>
            {
                DroppedDown = false;
                dropDown.Show(this, 0, Height);
            }));
        }
    }
}
