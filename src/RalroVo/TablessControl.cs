/*
 * A TabControl whose tab strip is hidden at run time. Outside the designer, WndProc answers the
 * page-area sizing message itself instead of passing it on, while the designer still shows tabs.
 * The components container is kept only so Dispose can free it.
 */
using System;
using System.Windows.Forms;

namespace RalroVo
{
    public class TablessControl: TabControl
    {
        private System.ComponentModel.IContainer components;

        public TablessControl()
        {
            InitializeComponent();
        }

        protected override void WndProc(ref Message m)
        {
            // Hide tabs by trapping the TCM_ADJUSTRECT message 
            if (m.Msg == 0x1328 && !this.DesignMode)
                m.Result = (IntPtr)1; 
            else
                base.WndProc(ref m);
        }

        /// <summary>
        /// Frees the components container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
