// Stand-in for FarsiLibrary.Win (FATabStrip, FATabStripItem), a tab strip control library that no
// package registry serves: a plain Windows Forms tab control with the members the program calls.
using System;
using System.Windows.Forms;

namespace FarsiLibrary.Win
{
    public class FATabStrip : TabControl
    {
        public FATabStripItem SelectedItem
        {
            get { return SelectedTab as FATabStripItem; }
            set { SelectedTab = value; }
        }
    }

    public class FATabStripItem : TabPage
    {
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        // Raised when the item's title changes.
        public event EventHandler Changed;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (Changed != null) Changed(this, e);
        }
    }
}
