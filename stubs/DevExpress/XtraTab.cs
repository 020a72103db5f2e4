// Stand-in for the DevExpress WinForms tab control (DevExpress.XtraTab: XtraTabControl, XtraTabPage),
// built on System.Windows.Forms.TabControl and TabPage.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
        public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }
        public event EventHandler SelectedPageChanged;
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { UseVisualStyleBackColor = true; }
        /// <summary>
        /// Stored only: setting it to false leaves the tab shown, whereas DevExpress hides the
        /// page.
        /// </summary>
        public bool PageVisible { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
