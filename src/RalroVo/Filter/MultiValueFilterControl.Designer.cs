namespace RalroVo.Filter
{
    partial class MultiValueFilterControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.FilterMatchModeComboBox = new System.Windows.Forms.ComboBox();
            this.ValueCheckedComboBox = new CheckComboBoxTest.CheckedComboBox();
            this.SuspendLayout();
            // 
            // FilterMatchModeComboBox
            // 
            this.FilterMatchModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FilterMatchModeComboBox.FormattingEnabled = true;
            this.FilterMatchModeComboBox.Location = new System.Drawing.Point(0, 0);
            this.FilterMatchModeComboBox.Name = "FilterMatchModeComboBox";
            this.FilterMatchModeComboBox.Size = new System.Drawing.Size(90, 21);
            this.FilterMatchModeComboBox.TabIndex = 1;
            this.FilterMatchModeComboBox.SelectedValueChanged += new System.EventHandler(this.FilterMatchModeComboBox_SelectedValueChanged);
            // 
            // ValueCheckedComboBox
            // 
            this.ValueCheckedComboBox.CheckOnClick = true;
            this.ValueCheckedComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.ValueCheckedComboBox.DropDownHeight = 1;
            this.ValueCheckedComboBox.FormattingEnabled = true;
            this.ValueCheckedComboBox.IntegralHeight = false;
            this.ValueCheckedComboBox.Location = new System.Drawing.Point(96, 0);
            this.ValueCheckedComboBox.Name = "ValueCheckedComboBox";
            this.ValueCheckedComboBox.Size = new System.Drawing.Size(141, 21);
            this.ValueCheckedComboBox.TabIndex = 2;
            this.ValueCheckedComboBox.ValueSeparator = ", ";
            this.ValueCheckedComboBox.TextChanged += new System.EventHandler(this.ValueCheckedComboBox_TextChanged);
            // 
            // MultiValueFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ValueCheckedComboBox);
            this.Controls.Add(this.FilterMatchModeComboBox);
            this.Name = "MultiValueFilterControl";
            this.Size = new System.Drawing.Size(237, 23);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox FilterMatchModeComboBox;
        private CheckComboBoxTest.CheckedComboBox ValueCheckedComboBox;
    }
}
