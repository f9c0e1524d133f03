/*
 * Edits a StringFilter with a mode combo box and a value text box. SetFilter loads the filter's
 * modes, mode and value with the write-back handlers detached. After that, each edit is copied
 * straight into the stored filter.
 */
using System;
using System.Windows.Forms;

namespace RalroVo.Filter
{
    public partial class StringFilterControl : UserControl
    {
        /// <summary>
        /// Null until SetFilter runs; the handlers ignore edits while it is null.
        /// </summary>
        private StringFilter currentFilter;

        public StringFilterControl()
        {
            InitializeComponent();
        }

        public void SetFilter(StringFilter filter)
        {
            // Detached so that loading the filter does not write values back into it.
            this.FilterMatchModeComboBox.SelectedValueChanged -= new System.EventHandler(this.FilterMatchModeComboBox_SelectedValueChanged);
            this.FilterValueTextBox.TextChanged -= new System.EventHandler(this.FilterValueTextBox_TextChanged);
            
            try
            {
                this.currentFilter = filter;
                this.FilterMatchModeComboBox.Items.Clear();
                foreach (string option in filter.GetUIValueOption())
                {
                    this.FilterMatchModeComboBox.Items.Add(option);
                }

                // Index 0 is only a default; the filter's own mode string is applied to Text
                // below.
                if (this.FilterMatchModeComboBox.Items.Count > 0)
                {
                    this.FilterMatchModeComboBox.SelectedIndex = 0;
                }

                this.FilterValueTextBox.Text = filter.UIValue;
                this.FilterMatchModeComboBox.Text = filter.UIFilterMatchModeStr;
            }
            finally
            {
                // Reattached in finally, so edits still reach the filter if loading throws.
                this.FilterMatchModeComboBox.SelectedValueChanged += new System.EventHandler(this.FilterMatchModeComboBox_SelectedValueChanged);
                this.FilterValueTextBox.TextChanged += new System.EventHandler(this.FilterValueTextBox_TextChanged);
            }
        }

        private void FilterMatchModeComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if ( this.currentFilter != null )
            {
                this.currentFilter.UIFilterMatchModeStr = this.FilterMatchModeComboBox.Text;
            }
        }

        private void FilterValueTextBox_TextChanged(object sender, EventArgs e)
        {
            if ( this.currentFilter != null )
            {
                this.currentFilter.UIValue = this.FilterValueTextBox.Text;
            }
        }

        private void FilterMatchModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
