/*
 * Edits the application's auto-mark settings: the rule list and the options that say how matches
 * are marked. The constructor builds the layout once. Each time the form is shown, the rule rows
 * and option controls are reloaded from the parameter, and the Mark button copies the options
 * back. Adding or removing a rule changes the parameter's PropertyFilter list at once, so Cancel
 * does not undo it. ShowRules rebuilds every row after such a change, using CreateEditor to pick
 * an editor for each rule type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalroVo.Filter;

namespace RalroVo
{
    /// <summary>
    /// Edits the auto-mark rules (AutomarkParameter.PropertyFilter) and what is kept. OK marks by
    /// the rules, Yes unmarks everything.
    /// </summary>
    public class AutoMarkForm : DialogForm
    {
        private readonly AutomarkParameter parameter;
        private readonly FlowLayoutPanel rulesPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
        private readonly ComboBox newRuleComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly ComboBox actionComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly ComboBox otherComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly ComboBox scopeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private readonly CheckBox allButOneCheckBox = new CheckBox { Text = "Mark all but one image of each group: the one the rules spare", AutoSize = true };
        private readonly CheckBox protectCheckBox = new CheckBox { Text = "Never mark every image of a group", AutoSize = true };
        private readonly CheckBox unmatchedCheckBox = new CheckBox { Text = "Don't mark groups that no rule matches", AutoSize = true };

        public AutoMarkForm(ApplicationObject ao) : base("Auto Mark")
        {
            parameter = ao.autoMarkParameter;
            // An empty list gets a file size rule so the dialog starts with at least one row; the
            // rule string is the filter name and its match mode joined by '>'.
            if (parameter.PropertyFilter.Count == 0)
            {
                parameter.PropertyFilter.Add(BaseFilter.CreateFilterFromFilterStr("FilesizeComparatorFilter>smaller"));
            }
            AddLabel("Images that match all of these rules:");
            Add(rulesPanel);
            FlowLayoutPanel addPanel = Add(new FlowLayoutPanel { AutoSize = true });
            // FilterNameList must not be empty, because index 0 is selected on the next line.
            newRuleComboBox.Items.AddRange(BaseFilter.FilterNameList);
            newRuleComboBox.SelectedIndex = 0;
            Button addButton = new Button { Text = "Add rule", AutoSize = true };
            // Only the filter name is passed as the rule string, so the new rule starts with no
            // value or mode from the string; the rows are rebuilt so it shows up.
            addButton.Click += (s, e) => { parameter.PropertyFilter.Add(BaseFilter.CreateFilterFromFilterStr((string)newRuleComboBox.SelectedItem)); ShowRules(); };
            addPanel.Controls.AddRange(new Control[] { newRuleComboBox, addButton });

            // The item order of these three lists must follow their enums, because Save casts each
            // SelectedIndex to the enum and OnVisibleChanged casts it back.
            actionComboBox.Items.AddRange(new object[] { "Mark the images that match", "Keep the images that match" });
            otherComboBox.Items.AddRange(new object[] { "Leave the other images as they are", "Mark the other images", "Unmark the other images" });
            scopeComboBox.Items.AddRange(new object[] { "In all groups", "In the selected groups only" });
            Add(actionComboBox);
            Add(otherComboBox);
            Add(scopeComboBox);
            Add(allButOneCheckBox);
            Add(protectCheckBox);
            Add(unmatchedCheckBox);
            AddButton("Cancel", DialogResult.Cancel);
            AddButton("Unmark all", DialogResult.Yes);
            // Only Mark runs Save before the dialog closes, so Cancel and Unmark all keep the
            // previous options.
            AddButton("Mark", DialogResult.OK).Click += (s, e) => Save();
        }

        /// <summary>
        /// Replaces the rules with the one in the rule string, such as "FolderFilter>is>C:\Photos",
        /// to mark the images that match it.
        /// </summary>
        public void SetFilterTo(string filterStr)
        {
            // Call this before the form is shown. OnVisibleChanged loads the checkbox from this
            // flag, so if the form is already visible the checkbox keeps its old state and Save
            // writes that back.
            parameter.IsMarkAllButOne = false;
            parameter.PropertyFilter.Clear();
            parameter.PropertyFilter.Add(BaseFilter.CreateFilterFromFilterStr(filterStr));
            ShowRules();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Refreshes the format and extension lists before ShowRules, because CreateEditor
                // offers them as choices for multi-value rules.
                parameter.GetImageFormatAndExtensionSet();
                ShowRules();
                // An enum value beyond the item count would make SelectedIndex throw.
                actionComboBox.SelectedIndex = (int)parameter.AutoMarkActionOption;
                otherComboBox.SelectedIndex = (int)parameter.AutoMarkOtherActionOption;
                scopeComboBox.SelectedIndex = (int)parameter.AutoMarkScopeOption;
                allButOneCheckBox.Checked = parameter.IsMarkAllButOne;
                protectCheckBox.Checked = parameter.IsProtectAnImage;
                unmatchedCheckBox.Checked = parameter.DontMarkUnmatchedGroups;
            }
        }

        private void Save()
        {
            parameter.AutoMarkActionOption = (AutoMarkActionOptionEnum)actionComboBox.SelectedIndex;
            parameter.AutoMarkOtherActionOption = (AutoMarkOtherActionOptionEnum)otherComboBox.SelectedIndex;
            parameter.AutoMarkScopeOption = (AutoMarkScopeOptionEnum)scopeComboBox.SelectedIndex;
            parameter.IsMarkAllButOne = allButOneCheckBox.Checked;
            parameter.IsProtectAnImage = protectCheckBox.Checked;
            parameter.DontMarkUnmatchedGroups = unmatchedCheckBox.Checked;
        }

        /// <summary>
        /// One row a rule: its title, the control that edits it, and a remove button.
        /// </summary>
        private void ShowRules()
        {
            // Rebuilds every row from scratch, so each add or remove shows the list exactly as it
            // now stands.
            rulesPanel.Controls.Clear();
            foreach (BaseFilter filter in parameter.PropertyFilter.ToList())
            {
                FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
                // A rule with no UITitle is labelled with its class name.
                row.Controls.Add(new Label { Text = filter.UITitle ?? filter.GetType().Name, Width = 130, Margin = new Padding(3, 6, 3, 3) });
                row.Controls.Add(CreateEditor(filter));
                Button removeButton = new Button { Text = "Remove", AutoSize = true };
                // The handler captures this row's rule, removes it from the parameter, and then
                // redraws all rows.
                removeButton.Click += (s, e) => { parameter.PropertyFilter.Remove(filter); ShowRules(); };
                row.Controls.Add(removeButton);
                rulesPanel.Controls.Add(row);
            }
        }

        private Control CreateEditor(BaseFilter filter)
        {
            // FolderFilter is tested before StringFilter because it derives from StringFilter and
            // would otherwise get the plain string editor.
            if (filter is FolderFilter)
            {
                FolderFilterControl control = new FolderFilterControl();
                control.SetFilter((StringFilter)filter);
                return control;
            }
            if (filter is StringFilter)
            {
                StringFilterControl control = new StringFilterControl();
                control.SetFilter((StringFilter)filter);
                return control;
            }
            MultiValueFilter multi = filter as MultiValueFilter;
            if (multi != null)
            {
                // Image format rules get the known formats plus "Others", the value
                // ImageFormatFilter gives an unmapped extension; other multi-value rules get the
                // extension list. This is reassigned on each rebuild.
                multi.ValueSelection = filter is ImageFormatFilter ? parameter.ImageFormatList.Concat(new[] { "Others" }).ToList() : parameter.ImageExtensionList.ToList();
                MultiValueFilterControl control = new MultiValueFilterControl();
                control.SetFilter(multi);
                return control;
            }
            // Comparator filters only have a match mode.
            ComboBox modeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
            modeComboBox.Items.AddRange(filter.GetUIValueOption().ToArray());
            modeComboBox.SelectedItem = filter.UIFilterMatchModeStr;
            // Each change writes the mode straight into the rule, so it takes effect without Save.
            modeComboBox.SelectedIndexChanged += (s, e) => filter.UIFilterMatchModeStr = (string)modeComboBox.SelectedItem;
            return modeComboBox;
        }
    }
}
