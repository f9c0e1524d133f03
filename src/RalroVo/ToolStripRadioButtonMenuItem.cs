using System;
using System.Windows.Forms;

namespace RalroVo
{
    /// <summary>
    /// A menu item that acts as a radio button: checking it unchecks the other radio items beside
    /// it in the same menu.
    /// </summary>
    public class ToolStripRadioButtonMenuItem : ToolStripMenuItem
    {
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (!Checked || Owner == null)
            {
                return;
            }
            foreach (ToolStripItem item in Owner.Items)
            {
                ToolStripRadioButtonMenuItem radio = item as ToolStripRadioButtonMenuItem;
                if (radio != null && radio != this && radio.Checked)
                {
                    radio.Checked = false;
                }
            }
        }
    }

    /// <summary>
    /// The toolbar's renderer on Windows 7 and later: square edges.
    /// </summary>
    public class CustomToolStripProfessionalRenderer : ToolStripProfessionalRenderer
    {
        public CustomToolStripProfessionalRenderer()
        {
            RoundedEdges = false;
        }
    }
}
