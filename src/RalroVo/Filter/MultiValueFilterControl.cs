/*
 * Edits a MultiValueFilter with a mode combo box and a checked drop-down of the values the filter
 * offers. SetFilter fills both lists with the handlers detached and ticks each value the filter
 * already contains. After that, each mode change and each change of the drop-down's text is copied
 * into the stored filter.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace RalroVo.Filter
{
    public partial class MultiValueFilterControl : UserControl
    {
        /// <summary>
        /// Null until SetFilter runs; both handlers ignore changes while it is null.
        /// </summary>
        private MultiValueFilter currentFilter;

        public MultiValueFilterControl()
        {
            InitializeComponent();
            // Items are added as CCBoxItem objects, and the list shows each one by its Name
            // member.
            this.ValueCheckedComboBox.DisplayMember = "Name";
        }

        public void SetFilter(MultiValueFilter filter)
        {
            // Detached so that clearing and re-ticking the values below does not push intermediate
            // text into the filter.
            this.FilterMatchModeComboBox.SelectedValueChanged -= new System.EventHandler(this.FilterMatchModeComboBox_SelectedValueChanged);
            this.ValueCheckedComboBox.TextChanged -= new System.EventHandler(this.ValueCheckedComboBox_TextChanged);   

            try
            {
                this.currentFilter = filter;
                this.FilterMatchModeComboBox.Items.Clear();
                foreach (string option in filter.GetUIValueOption())
                {
                    this.FilterMatchModeComboBox.Items.Add(option);
                }

                if (this.FilterMatchModeComboBox.Items.Count > 0)
                {
                    this.FilterMatchModeComboBox.SelectedIndex = 0;
                }        

                this.FilterMatchModeComboBox.Text = filter.UIFilterMatchModeStr;

                this.ValueCheckedComboBox.Items.Clear();
                this.ValueCheckedComboBox.Text = "";

                {
                    // i tracks the index of the item just added, which matches its position only
                    // because the list was cleared above; values the filter contains are ticked at
                    // that index.
                    int i = 0;
                    foreach (string value in currentFilter.GetUIValueSelection())
                    {
                        FentaVex.Controls.CCBoxItem ccbi = new FentaVex.Controls.CCBoxItem(value, 0);
                        this.ValueCheckedComboBox.Items.Add(ccbi);
                        if (filter.IsContainValue(value))
                        {
                            this.ValueCheckedComboBox.SetItemChecked(i, true);
                        }
                        i++;
                    }
                }
            }
            finally
            {
                // No handler runs after reattaching, so the filter's UIValue stays as it was until
                // the user changes the ticked items.
                this.FilterMatchModeComboBox.SelectedValueChanged += new System.EventHandler(this.FilterMatchModeComboBox_SelectedValueChanged);
                this.ValueCheckedComboBox.TextChanged += new System.EventHandler(this.ValueCheckedComboBox_TextChanged);   
            }
        }

        private void FilterMatchModeComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this.currentFilter != null)
            {
                this.currentFilter.UIFilterMatchModeStr = this.FilterMatchModeComboBox.Text;
            }
        }

        /// <summary>
        /// Stores the drop-down's text as UIValue; the designer sets its ValueSeparator to ", ".
        /// </summary>
        private void ValueCheckedComboBox_TextChanged(object sender, EventArgs e)
        {
            
            Trace.WriteLine(this.ValueCheckedComboBox.SelectedValue);
            if (this.currentFilter != null)
            {
                this.currentFilter.UIValue = this.ValueCheckedComboBox.Text;
            }
        }
    }
}
