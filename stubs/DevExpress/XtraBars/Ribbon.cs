// Stand-in for the DevExpress WinForms ribbon (DevExpress.XtraBars.Ribbon: RibbonForm, RibbonControl, RibbonPage,
// RibbonPageGroup, RibbonStatusBar, BackstageViewControl), built on System.Windows.Forms: the pages are the tabs of a
// TabControl, each group a GroupBox whose ToolStrip shows its item links as buttons; the application button
// opens the backstage menu over the form.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// Imitates the DevExpress ribbon with plain WinForms controls. RibbonControl turns each
    /// visible page into a TabControl tab and each group into a RibbonGroupBox of toolbar buttons
    /// made by the items' CreateView. Once built, it rebuilds everything whenever a page, group or
    /// link list changes outside BeginInit/EndInit. The application button toggles a
    /// BackstageViewControl laid over the form. Many style and layout properties are only stored.
    /// </summary>
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, MacOffice, TabletOffice, OfficeUniversal, Office2019 }
    public enum RibbonControlColorScheme { Default, Yellow, Blue, Orange, Green, Red, Purple, DarkBlue, Teal }

    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public DefaultBoolean AllowFormGlass { get; set; }
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; } = true;
        /// <summary>
        /// These links are kept but never shown in this stub, while DevExpress draws the quick
        /// access toolbar's links beside the application button.
        /// </summary>
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    public class RibbonBarItems : NotifyingList<BarItem> { }
    public class RibbonPageCollection : NotifyingList<RibbonPage> { }
    public class RibbonPageGroupCollection : NotifyingList<RibbonPageGroup> { }

    public class RibbonPageGroupItemLinkCollection : BarItemLinkCollection
    {
        /// <summary>
        /// The key tip arguments are dropped in this stub, whereas DevExpress assigns them so the
        /// link can be reached from the keyboard.
        /// </summary>
        public BarItemLink Add(BarItem item, bool beginGroup, string keyTip, string dropDownKeyTip, bool assignKeyTipToChildren) { return Add(item, beginGroup); }
    }

    /// <summary>A ribbon tab.</summary>
    public class RibbonPage : Component
    {
        string text = "";
        bool visible = true;
        internal RibbonControl ribbon;
        internal TabPage tab;

        public RibbonPage() { Groups.Changed += () => { foreach (RibbonPageGroup g in Groups) g.page = this; ribbon?.StructureChanged(); }; }
        public RibbonPage(string text) : this() { this.text = text; }

        public string Text { get { return text; } set { text = value ?? ""; if (tab != null) RibbonControl.OnUi(tab, () => tab.Text = text); } }
        public bool Visible { get { return visible; } set { visible = value; ribbon?.StructureChanged(); } }
        public string Name { get; set; }
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
        public int ImageIndex { get; set; } = -1;
        public Image Image { get; set; }
        public object Tag { get; set; }
        public RibbonControl Ribbon { get { return ribbon; } }
    }

    /// <summary>A group of buttons on a ribbon tab.</summary>
    public class RibbonPageGroup : Component
    {
        string text = "";
        bool visible = true;
        internal RibbonPage page;
        internal RibbonGroupBox box;

        public RibbonPageGroup() { ItemLinks.Changed += () => page?.ribbon?.StructureChanged(); }
        public RibbonPageGroup(string text) : this() { this.text = text; }

        public string Text { get { return text; } set { text = value ?? ""; if (box != null) RibbonControl.OnUi(box, () => { box.Text = text; box.Fit(); }); } }
        public bool Visible { get { return visible; } set { visible = value; if (box != null) RibbonControl.OnUi(box, () => box.Visible = value); } }
        public string Name { get; set; }
        public RibbonPageGroupItemLinkCollection ItemLinks { get; } = new RibbonPageGroupItemLinkCollection();
        public bool AllowTextClipping { get; set; } = true;
        public bool ShowCaptionButton { get; set; } = true;
        public int ImageIndex { get; set; } = -1;
        public Image Glyph { get; set; }
        public object Tag { get; set; }
        public RibbonPage Page { get { return page; } }
    }

    /// <summary>The box of one ribbon group: its caption and a ToolStrip with a large button per item link.</summary>
    internal class RibbonGroupBox : GroupBox
    {
        readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = false, CanOverflow = false, Location = new Point(4, 18) };

        internal RibbonGroupBox(RibbonPageGroup group, RibbonControl ribbon)
        {
            Text = group.Text;
            Visible = group.Visible;
            Height = 92;
            Margin = new Padding(3, 1, 3, 1);
            foreach (BarItemLink link in group.ItemLinks)
            {
                if (link.BeginGroup) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(link.Item.CreateView(BarItem.ViewKind.Large, ribbon));
            }
            Controls.Add(strip);
            group.box = this;
            Fit();
        }

        internal void Fit()
        {
            int width = 0;
            foreach (ToolStripItem i in strip.Items) if (i.Available) width += i.Width + i.Margin.Horizontal + (i is ToolStripDropDownButton ? 12 : 0);
            // Mono widens a drop-down button by its arrow and moves it to the overflow if the strip is too tight.
            strip.Size = new Size(Math.Max(width + 4, 8), 68);
            strip.PerformLayout();
            Width = Math.Max(TextRenderer.MeasureText(Text, Font).Width + 20, width + 12);
        }

        internal static void FitOwner(ToolStrip strip) { (strip?.Parent as RibbonGroupBox)?.Fit(); }
    }

    /// <summary>
    /// The ribbon: a header row (application button at the left, page header item links at the right) over a
    /// TabControl with a tab per visible page.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        const int RibbonHeight = 150;
        readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 26 };
        readonly Button appButton = new Button { Dock = DockStyle.Left, Width = 64, Text = "File", FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(43, 87, 154), ForeColor = Color.White };
        readonly ToolStrip headerItems = new ToolStrip { Dock = DockStyle.Right, GripStyle = ToolStripGripStyle.Hidden, AutoSize = true, CanOverflow = false };
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        RibbonPage selectedPage;
        int initCount;
        bool dirty = true, built;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            tabs.ForeColor = headerItems.ForeColor = SystemColors.ControlText;
            appButton.FlatAppearance.BorderSize = 0;
            appButton.Font = new Font(appButton.Font, FontStyle.Bold);
            appButton.Click += (s, e) => (ApplicationButtonDropDownControl as BackstageViewControl)?.Toggle();
            header.Controls.Add(headerItems);
            header.Controls.Add(appButton);
            Controls.Add(tabs);
            Controls.Add(header);
            tabs.SelectedIndexChanged += (s, e) => SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            tabs.MouseDown += (s, e) => (ApplicationButtonDropDownControl as BackstageViewControl)?.Close();
            Pages.Changed += () => { foreach (RibbonPage p in Pages) p.ribbon = this; StructureChanged(); };
            PageHeaderItemLinks.Changed += StructureChanged;
        }

        public object ApplicationButtonDropDownControl { get; set; }
        public string ApplicationButtonText { get { return appButton.Text; } set { appButton.Text = value; } }
        public DefaultBoolean ShowApplicationButton { get { return appButton.Visible ? DefaultBoolean.True : DefaultBoolean.False; } set { appButton.Visible = value != DefaultBoolean.False; } }
        public BarAndDockingController Controller { get; set; }
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public RibbonBarItems Items { get; } = new RibbonBarItems();
        public int MaxItemId { get; set; }
        public BarItemLinkCollection PageHeaderItemLinks { get; } = new BarItemLinkCollection();
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        /// <summary>
        /// RibbonStyle is only stored here, whereas DevExpress paints the ribbon in the chosen
        /// style.
        /// </summary>
        public RibbonControlStyle RibbonStyle { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; } = true;
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        /// <summary>
        /// Minimized is only stored in this stub, while DevExpress collapses the page area when it
        /// is true.
        /// </summary>
        public bool Minimized { get; set; }
        public event EventHandler SelectedPageChanged;
        internal int HeaderHeight { get { return header.Height; } }

        /// <summary>The selected tab's page; setting it selects that tab.</summary>
        public RibbonPage SelectedPage
        {
            get { return (tabs.SelectedTab?.Tag as RibbonPage) ?? selectedPage; }
            set
            {
                selectedPage = value;
                if (value?.tab != null && tabs.TabPages.Contains(value.tab)) tabs.SelectedTab = value.tab;
            }
        }

        public void BeginInit() { initCount++; }
        public void EndInit() { if (--initCount <= 0) { initCount = 0; Rebuild(); } }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The height asked for is always replaced by 150 here, while DevExpress works out the
            // ribbon's own height from its style and content.
            base.SetBoundsCore(x, y, width, RibbonHeight, specified);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (dirty) Rebuild();
        }

        internal void StructureChanged()
        {
            dirty = true;
            if (initCount == 0 && built) OnUi(this, Rebuild);
        }

        internal static void OnUi(Control c, Action a)
        {
            if (c.IsHandleCreated && c.InvokeRequired) c.BeginInvoke(a); else a();
        }

        /// <summary>Builds the tabs, groups and buttons from Pages and PageHeaderItemLinks.</summary>
        void Rebuild()
        {
            dirty = false;
            built = true;
            RibbonPage keep = SelectedPage;
            tabs.SuspendLayout();
            var old = new List<TabPage>();
            foreach (TabPage t in tabs.TabPages) old.Add(t);
            tabs.TabPages.Clear();
            foreach (TabPage t in old) { DisposeViews(t); t.Dispose(); }
            foreach (RibbonPage page in Pages)
            {
                page.tab = null;
                if (!page.Visible) continue;
                var tab = new TabPage(page.Text) { Tag = page, UseVisualStyleBackColor = true };
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Padding = new Padding(2, 0, 2, 0) };
                foreach (RibbonPageGroup group in page.Groups) flow.Controls.Add(new RibbonGroupBox(group, this));
                tab.Controls.Add(flow);
                page.tab = tab;
                tabs.TabPages.Add(tab);
            }
            DisposeViews(headerItems);
            foreach (BarItemLink link in PageHeaderItemLinks)
                headerItems.Items.Add(link.Item.CreateView(BarItem.ViewKind.Small, this));
            tabs.ResumeLayout();
            SelectedPage = keep;
        }

        internal static void DisposeViews(Control c)
        {
            if (c is ToolStrip strip)
            {
                var items = new List<ToolStripItem>();
                foreach (ToolStripItem i in strip.Items) items.Add(i);
                strip.Items.Clear();
                foreach (ToolStripItem i in items)
                {
                    if (i is ToolStripDropDownItem dd && dd.DropDown != null) DisposeViews(dd.DropDown);
                    i.Dispose();
                }
            }
            foreach (Control child in c.Controls) DisposeViews(child);
        }
    }

    /// <summary>The status bar under the form; its ItemLinks are shown as small buttons.</summary>
    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar() { ItemLinks.Changed += () => RibbonControl.OnUi(this, RebuildItems); }
        public RibbonControl Ribbon { get; set; }
        public bool ShowSizeGrip { get { return SizingGrip; } set { SizingGrip = value; } }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        void RebuildItems()
        {
            RibbonControl.DisposeViews(this);
            foreach (BarItemLink link in ItemLinks) Items.Add(link.Item.CreateView(BarItem.ViewKind.Small, Ribbon));
        }
    }

    public delegate void BackstageViewItemEventHandler(object sender, BackstageViewItemEventArgs e);

    public class BackstageViewItemEventArgs : EventArgs
    {
        public BackstageViewItemEventArgs(BackstageViewItem item) { Item = item; }
        public BackstageViewItem Item { get; }
    }

    public class BackstageViewItemBase : Component
    {
        public string Name { get; set; }
        public object Tag { get; set; }
    }

    public class BackstageViewItem : BackstageViewItemBase
    {
        public string Caption { get; set; } = "";
        public int ImageIndex { get; set; } = -1;
        public Image Glyph { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
    }

    public class BackstageViewButtonItem : BackstageViewItem
    {
        public bool CloseBackstageViewOnClick { get; set; } = true;
        public event BackstageViewItemEventHandler ItemClick;
        internal void RaiseItemClick(object sender) { ItemClick?.Invoke(sender, new BackstageViewItemEventArgs(this)); }
    }

    public class BackstageViewTabItem : BackstageViewItem
    {
        public bool Selected { get; set; }
    }

    public class BackstageViewItemSeparator : BackstageViewItemBase { }

    public class BackstageViewItemCollection : NotifyingList<BackstageViewItemBase> { }

    /// <summary>
    /// The application menu: hidden until the ribbon's application button is clicked, then it covers the form under
    /// the ribbon header and lists its Items; a click on a button item raises its ItemClick.
    /// </summary>
    public class BackstageViewControl : Control, ISupportInitialize
    {
        readonly FlowLayoutPanel menu = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 184, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(0, 4, 0, 0) };
        readonly Label title = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.TopLeft, Padding = new Padding(24) };

        public BackstageViewControl()
        {
            Visible = false;
            BackColor = Color.White;
            title.Font = new Font(title.Font.FontFamily, 16f);
            Controls.Add(title);
            Controls.Add(menu);
        }

        public RibbonControlColorScheme ColorScheme { get; set; }
        public BarAndDockingController Controller { get; set; }
        public object Images { get; set; }
        public BackstageViewItemCollection Items { get; } = new BackstageViewItemCollection();
        public RibbonControl Ribbon { get; set; }
        public BackstageViewTabItem SelectedTab { get; set; }
        public void Close() { Hide(); }
        internal void Toggle() { if (Visible) Hide(); else Show(); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible && Parent != null)
            {
                int top = Ribbon != null && Ribbon.Parent == Parent ? Ribbon.Top + Ribbon.HeaderHeight : 0;
                Dock = DockStyle.None;
                Bounds = new Rectangle(0, top, Parent.ClientSize.Width, Parent.ClientSize.Height - top);
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                BringToFront();
                BuildMenu();
            }
            base.OnVisibleChanged(e);
        }

        Color SchemeColor
        {
            get
            {
                switch (ColorScheme)
                {
                    case RibbonControlColorScheme.Yellow: return Color.FromArgb(196, 140, 20);
                    case RibbonControlColorScheme.Green: return Color.FromArgb(33, 115, 70);
                    case RibbonControlColorScheme.Orange: return Color.FromArgb(210, 71, 38);
                    case RibbonControlColorScheme.Red: return Color.FromArgb(164, 55, 58);
                    case RibbonControlColorScheme.Purple: return Color.FromArgb(128, 57, 123);
                    default: return Color.FromArgb(43, 87, 154);
                }
            }
        }

        void BuildMenu()
        {
            foreach (Control c in new List<Control>(EnumerateControls(menu))) c.Dispose();
            menu.Controls.Clear();
            menu.BackColor = SchemeColor;
            title.Text = FindForm()?.Text;
            menu.Controls.Add(MakeButton("\u00AB Back", null, Close));
            foreach (BackstageViewItemBase entry in Items)
            {
                if (entry is BackstageViewItemSeparator)
                    menu.Controls.Add(new Panel { Height = 1, Width = menu.Width - 16, Margin = new Padding(8, 6, 8, 6), BackColor = Color.White });
                else if (entry is BackstageViewItem item && item.Visible)
                {
                    Button b = MakeButton(item.Caption, item.Glyph ?? ImageCollection.Get(Images, item.ImageIndex), () => OnItemClick(item));
                    b.Enabled = item.Enabled;
                    menu.Controls.Add(b);
                }
            }
        }

        static IEnumerable<Control> EnumerateControls(Control c) { foreach (Control k in c.Controls) yield return k; }

        Button MakeButton(string text, Image image, Action click)
        {
            var b = new Button
            {
                Text = text, Image = image, Size = new Size(menu.Width, 34), Margin = new Padding(0), FlatStyle = FlatStyle.Flat,
                ForeColor = Color.White, BackColor = SchemeColor, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft,
                TextImageRelation = TextImageRelation.ImageBeforeText, Padding = new Padding(12, 0, 0, 0)
            };
            b.FlatAppearance.BorderSize = 0;
            b.Click += (s, e) => click();
            b.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            return b;
        }

        /// <summary>
        /// Choosing a BackstageViewTabItem in this stub only sets SelectedTab. No tab content is
        /// shown and the item's Selected flag is left unchanged, whereas DevExpress displays the
        /// tab's content pane.
        /// </summary>
        void OnItemClick(BackstageViewItem item)
        {
            if (item is BackstageViewButtonItem button)
            {
                if (button.CloseBackstageViewOnClick) Close();
                button.RaiseItemClick(this);
            }
            else if (item is BackstageViewTabItem tab) SelectedTab = tab;
        }
    }
}
