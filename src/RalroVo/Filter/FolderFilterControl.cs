/*
 * Edits a StringFilter for a folder path with a mode combo box, a path text box, a browse button
 * and an "Include sub folders" check box that is shown only for "is" and "is not". SetFilter loads
 * the filter with the handlers detached, then runs the mode handler once so the height, check box
 * and stored mode agree. After that, each edit is written straight back into the stored filter.
 * With the box checked, "is" and "is not" become "starts with" and "not starts with". Each resize
 * between 21 and 46 pixels is reported through OnHeightChange.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace RalroVo.Filter
{
    public partial class FolderFilterControl : UserControl
    {
        /// <summary>
        /// Filter that the controls write into; it is null until SetFilter runs, and every handler
        /// ignores changes while it is null.
        /// </summary>
        private StringFilter currentFilter;
        /// <summary>
        /// This is a public delegate field, not an event, so any holder can replace or clear it;
        /// DoHeightChange calls it only when it is non-null.
        /// </summary>
        public HeightChangeDelegate OnHeightChange;
        public delegate void HeightChangeDelegate(int oldHeight, int newHeight);

        /// <summary>
        /// Passes the old and new height to the listener; the mode handler raises it even when the
        /// height is already 46, so both values can be equal.
        /// </summary>
        public void DoHeightChange(int oldHeight, int newHeight)
        {
            if ( OnHeightChange != null )
            {
                OnHeightChange(oldHeight, newHeight);
            }
        }

        public FolderFilterControl()
        {
            InitializeComponent();
        }

        public void SetFilter(StringFilter filter)
        {
            bool showSubFolderOption = false;

            // Handlers are detached so that filling the combo box, text box and check box below
            // does not push partial values into the filter.
            this.FilterMatchModeComboBox.SelectedValueChanged -= new System.EventHandler(this.FilterMatchModeComboBox_SelectedValueChanged);
            this.FilterValueTextBox.TextChanged -= new System.EventHandler(this.FilterValueTextBox_TextChanged);
            this.SubFolderCheckBox.CheckedChanged -= new System.EventHandler(this.SubFolderCheckBox_CheckedChanged);

            try
            {
                this.currentFilter = filter;
                this.FilterMatchModeComboBox.Items.Clear();
                // The starts-with modes are left out of the list because they are shown as "is" or
                // "is not" with the sub folder box checked.
                foreach (string option in filter.GetUIValueOption())
                {
                    if (option != "starts with" &&
                        option != "not starts with")
                    {
                        this.FilterMatchModeComboBox.Items.Add(option);
                    }
                }

                // Index 0 is only a default; the filter's own mode is applied to Text below.
                if (this.FilterMatchModeComboBox.Items.Count > 0)
                {
                    this.FilterMatchModeComboBox.SelectedIndex = 0;
                }

                this.FilterValueTextBox.Text = filter.UIValue;
            
                // For example, a filter in StartWith mode shows "is" with the box checked, and any
                // other mode shows its own mode string with the box cleared.
                showSubFolderOption = (filter.FilterMatchMode == StringFilter.MatchMode.StartWith) || 
                                          (filter.FilterMatchMode == StringFilter.MatchMode.NotStartWith);

                if (showSubFolderOption == false)
                {
                    this.SubFolderCheckBox.Checked = false;
                    this.FilterMatchModeComboBox.Text = filter.UIFilterMatchModeStr;
                }
                else
                {
                    this.SubFolderCheckBox.Checked = true;
                    if (filter.FilterMatchMode == StringFilter.MatchMode.StartWith)
                    {
                        this.FilterMatchModeComboBox.Text = "is";
                    }
                    if (filter.FilterMatchMode == StringFilter.MatchMode.NotStartWith)
                    {
                        this.FilterMatchModeComboBox.Text = "is not";
                    }
                    Trace.WriteLine(filter.FilterMatchMode);
                }
            }
            finally
            {
                // Handlers are reattached in finally, so the control keeps writing to the filter
                // even if loading throws; the direct call then applies the height, the check box
                // visibility and the mapped mode string.
                this.FilterMatchModeComboBox.SelectedValueChanged += new System.EventHandler(this.FilterMatchModeComboBox_SelectedValueChanged);
                this.SubFolderCheckBox.CheckedChanged += new System.EventHandler(this.SubFolderCheckBox_CheckedChanged);
                this.FilterValueTextBox.TextChanged += new System.EventHandler(this.FilterValueTextBox_TextChanged);

                this.FilterMatchModeComboBox_SelectedValueChanged(this.FilterMatchModeComboBox, null);
            }
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            // A null or empty result leaves the path unchanged; otherwise setting Text raises
            // TextChanged, which copies the path into the filter.
            string folderPath = FentaVex.Controls.FolderChooser.ChooseFolder(null);
            if ( !String.IsNullOrEmpty(folderPath) )
            {
                this.FilterValueTextBox.Text = folderPath;
            }
        }

        /// <summary>
        /// This hides Control.Show only for calls made through this type; it only resizes to two
        /// rows, and only when "is" or "is not" is selected, then reports the height.
        /// </summary>
        public new void Show()
        {
            // enable sub folder option for specific option
            string option = FilterMatchModeComboBox.Text;
            if (option == "is" || option == "is not")
            {
                int oldHeight = this.Height;
                this.Height = 46;
                this.DoHeightChange(oldHeight, this.Height);
            }
        }

        /// <summary>
        /// This also hides the base member only through this type; it always collapses to the
        /// single 21-pixel row and reports it, leaving Visible and the check box untouched.
        /// </summary>
        public new void Hide()
        {
            int oldHeight = this.Height;
            this.Height = 21;
            this.DoHeightChange(oldHeight, this.Height);
        }

        /// <summary>
        /// For example, "is not" with the box checked grows the control to 46, shows the box and
        /// stores "not starts with". Picking another mode at 46 shrinks it to 21, hides the box and
        /// stores that mode as shown.
        /// </summary>
        private void FilterMatchModeComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if ( this.currentFilter != null )
            {
                string filterMatchModeStr = this.FilterMatchModeComboBox.Text;
                // enable sub folder option for specific option
                if ( filterMatchModeStr == "is" || filterMatchModeStr == "is not" )
                {
                    int oldHeight = this.Height;
                    this.Height = 46;
                    this.DoHeightChange(oldHeight, this.Height);
                    this.SubFolderCheckBox.Visible = true;

                    if ( this.SubFolderCheckBox.Checked )
                    {
                        if ( filterMatchModeStr == "is" )
                        {
                            filterMatchModeStr = "starts with";
                        }
                        if ( filterMatchModeStr == "is not" )
                        {
                            filterMatchModeStr = "not starts with";
                        }
                    }
                }
                // shrink when needed
                else if ( this.Height == 46)
                {
                    int oldHeight = this.Height;
                    this.Height = 21;
                    this.DoHeightChange(oldHeight, this.Height);
                    this.SubFolderCheckBox.Visible = false;
                }

                 this.currentFilter.UIFilterMatchModeStr = filterMatchModeStr;
            }
        }

        /// <summary>
        /// Each keystroke or browse result updates UIValue at once.
        /// </summary>
        private void FilterValueTextBox_TextChanged(object sender, EventArgs e)
        {
            if ( this.currentFilter != null )
            {
                this.currentFilter.UIValue = this.FilterValueTextBox.Text;
            }
        }

        /// <summary>
        /// Re-runs the mode handler so that toggling the box switches the stored mode between "is"
        /// and "starts with", or between their negations.
        /// </summary>
        private void SubFolderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ( this.currentFilter != null )
            {
                this.FilterMatchModeComboBox_SelectedValueChanged(this.FilterMatchModeComboBox, null);
            }
        }
    }
}
