// Stand-in for the DevExpress WinForms bar items (DevExpress.XtraBars: BarItem, BarButtonItem, BarSubItem, links,
// ItemClick) and the alert window (DevExpress.XtraBars.Alerter), built on System.Windows.Forms: an item is shown
// as ToolStrip buttons and menu items that follow its Caption, Enabled, Visibility and Down.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum MenuDrawMode { Default, SmallImagesText, LargeImagesText, LargeImagesTextDescription }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8, KeyTip = 16, RibbonStyle = 32 }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }

    public class BarItemLinkCollection : NotifyingList<BarItemLink>
    {
        public BarItemLink Add(BarItem item) { return Add(item, false); }
        public BarItemLink Add(BarItem item, bool beginGroup) { var link = new BarItemLink(item, beginGroup); Add(link); return link; }
        public void AddRange(BarItem[] items) { foreach (BarItem i in items) list.Add(new BarItemLink(i, false)); OnChanged(); }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item) { UserDefine = userDefine; PaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, bool beginGroup, BarItemPaintStyle paintStyle) : this(item, beginGroup) { UserDefine = userDefine; PaintStyle = paintStyle; }
        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
        public BarLinkUserDefines UserDefine { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
    }

    public class LinksInfo : NotifyingList<LinkPersistInfo> { }

    /// <summary>
    /// A command. Each place that shows it (ribbon button, menu entry, page header) is a ToolStripItem kept in step
    /// with Caption, Enabled, Visibility and Down; a click raises ItemClick.
    /// </summary>
    public class BarItem : Component
    {
        internal enum ViewKind { Large, Small, Menu, LargeMenu }

        readonly List<ToolStripItem> views = new List<ToolStripItem>();
        string caption = "";
        bool enabled = true;
        BarItemVisibility visibility;
        Image glyph, largeGlyph;

        public string Caption { get { return caption; } set { caption = value ?? ""; UpdateViews(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; UpdateViews(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; UpdateViews(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; UpdateViews(); } }
        public Image LargeGlyph { get { return largeGlyph; } set { largeGlyph = value; UpdateViews(); } }
        public string Description { get; set; } = "";
        public string Hint { get; set; } = "";
        public string Name { get; set; }
        public int Id { get; set; }
        public int ImageIndex { get; set; } = -1;
        /// <summary>
        /// UpdateView never reads ImageIndexDisabled or LargeImageIndexDisabled, so a disabled item
        /// keeps its normal image as the ToolStrip greys it. DevExpress shows the image at the
        /// disabled index.
        /// </summary>
        public int ImageIndexDisabled { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public int LargeImageIndexDisabled { get; set; } = -1;
        public object Tag { get; set; }
        /// <summary>
        /// UpdateView never applies Appearance, so a BarItem's appearance settings do not change
        /// how the item is drawn here, unlike DevExpress.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public event ItemClickEventHandler ItemClick;

        public void PerformClick() { OnClick(null); }

        internal virtual void OnClick(BarItemLink link) { ItemClick?.Invoke(this, new ItemClickEventArgs(this, link)); }

        internal virtual bool IsContainer { get { return false; } }
        internal virtual IEnumerable<BarItem> ChildItems { get { yield break; } }
        internal virtual bool LargeMenuImages { get { return false; } }

        /// <summary>Makes a ToolStripItem that shows this item; it follows the item's state until it is disposed.</summary>
        internal ToolStripItem CreateView(ViewKind kind, RibbonControl ribbon)
        {
            ToolStripItem v;
            bool menu = kind == ViewKind.Menu || kind == ViewKind.LargeMenu;
            if (IsContainer)
            {
                ToolStripDropDownItem dd = menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
                dd.DropDown = new ContextMenuStrip();
                FillMenu(dd.DropDown, ribbon);
                dd.DropDownOpening += (s, e) => FillMenu(dd.DropDown, ribbon);
                v = dd;
            }
            else
            {
                v = menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
                v.Click += (s, e) => OnClick(null);
            }
            if (kind == ViewKind.Large)
            {
                v.TextImageRelation = TextImageRelation.ImageAboveText;
                v.ImageScaling = ToolStripItemImageScaling.None;
                v.AutoSize = false;
            }
            v.Tag = Tuple.Create(kind, ribbon);
            lock (views) views.Add(v);
            v.Disposed += (s, e) => { lock (views) views.Remove(v); };
            UpdateView(v);
            return v;
        }

        void FillMenu(ToolStripDropDown menu, RibbonControl ribbon)
        {
            foreach (ToolStripItem old in new List<ToolStripItem>(EnumerateItems(menu))) old.Dispose();
            menu.Items.Clear();
            foreach (BarItem child in ChildItems)
                menu.Items.Add(child.CreateView(LargeMenuImages ? ViewKind.LargeMenu : ViewKind.Menu, ribbon));
        }

        static IEnumerable<ToolStripItem> EnumerateItems(ToolStripDropDown menu) { foreach (ToolStripItem i in menu.Items) yield return i; }

        internal void UpdateViews()
        {
            ToolStripItem[] copy;
            lock (views) copy = views.ToArray();
            foreach (ToolStripItem v in copy)
            {
                ToolStrip owner = v.Owner;
                if (owner != null && owner.IsHandleCreated && owner.InvokeRequired) owner.BeginInvoke((Action)(() => UpdateView(v)));
                else UpdateView(v);
            }
        }

        void UpdateView(ToolStripItem v)
        {
            var info = (Tuple<ViewKind, RibbonControl>)v.Tag;
            object images = info.Item2?.Images, largeImages = info.Item2?.LargeImages;
            bool large = info.Item1 == ViewKind.Large || info.Item1 == ViewKind.LargeMenu;
            v.Text = caption;
            v.ToolTipText = string.IsNullOrEmpty(Hint) ? Description : Hint;
            v.Enabled = enabled;
            // The stub has no customization mode, so an OnlyInCustomizing item is never shown; in
            // DevExpress it appears while the bars are being customized.
            v.Available = visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing;
            v.Image = (large ? largeGlyph ?? ImageCollection.Get(largeImages, LargeImageIndex) : null) ?? glyph ?? ImageCollection.Get(images, ImageIndex);
            if (v is ToolStripButton b) b.Checked = IsDown;
            else if (v is ToolStripMenuItem m && !IsContainer) m.Checked = IsDown;
            if (info.Item1 == ViewKind.Large)
            {
                Size text = TextRenderer.MeasureText(caption, v.Font);
                v.Size = new Size(Math.Max(56, Math.Max(text.Width, v.Image?.Width ?? 0) + 16), 64);
            }
            RibbonGroupBox.FitOwner(v.Owner);
        }

        internal virtual bool IsDown { get { return false; } }
    }

    public class BarButtonItem : BarItem
    {
        bool down;
        /// <summary>
        /// Only the Check and CheckDropDown styles have an effect, by toggling Down on a click.
        /// DropDown and CheckDropDown get no drop-down arrow, which DevExpress shows for them.
        /// </summary>
        public BarButtonStyle ButtonStyle { get; set; }
        public event EventHandler DownChanged;

        /// <summary>Whether a Check-style button is pressed; a click toggles it before ItemClick.</summary>
        public bool Down
        {
            get { return down; }
            set { if (down == value) return; down = value; UpdateViews(); DownChanged?.Invoke(this, EventArgs.Empty); }
        }

        internal override bool IsDown { get { return down; } }

        internal override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown) Down = !Down;
            base.OnClick(link);
        }
    }

    /// <summary>An item that opens a menu of its LinksPersistInfo and ItemLinks items.</summary>
    public class BarSubItem : BarItem
    {
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public MenuDrawMode MenuDrawMode { get; set; }
        internal override bool IsContainer { get { return true; } }
        internal override bool LargeMenuImages { get { return MenuDrawMode == MenuDrawMode.LargeImagesText || MenuDrawMode == MenuDrawMode.LargeImagesTextDescription; } }

        internal override IEnumerable<BarItem> ChildItems
        {
            get
            {
                foreach (LinkPersistInfo info in LinksPersistInfo) if (info.Item != null) yield return info.Item;
                foreach (BarItemLink link in ItemLinks) yield return link.Item;
            }
        }
    }

    /// <summary>A group of links; shown as a menu like BarSubItem.</summary>
    public class BarLinkContainerItem : BarSubItem { }

    /// <summary>A list of strings (shown as a plain button).</summary>
    public class BarListItem : BarItem
    {
        public StringCollection Strings { get; } = new StringCollection();
    }

    public class BarManagerProperties
    {
        public bool AllowLinkLighting { get; set; } = true;
    }

    /// <summary>Shared look settings of bars and ribbons (kept as plain settings).</summary>
    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container?.Add(this); }
        public BarManagerProperties PropertiesBar { get; } = new BarManagerProperties();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public enum AlertFormControlBoxPosition { Top, Right }

    public delegate void AlertFormEventHandler(object sender, AlertFormEventArgs e);

    public class AlertFormEventArgs : EventArgs
    {
        public AlertFormEventArgs(AlertForm alertForm) { AlertForm = alertForm; Location = alertForm.Location; }
        public AlertForm AlertForm { get; }
        /// <summary>Where the alert window appears; a handler may change it.</summary>
        public Point Location { get; set; }
    }

    /// <summary>The small window of an alert: caption and text, closed by a click or by its AlertControl's timer.</summary>
    public class AlertForm : Form
    {
        internal AlertForm(AlertControl control, string caption, string text, Image image)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(250, 250, 240);
            Size = new Size(260, 110);
            Padding = new Padding(8);
            var textLabel = new Label { Dock = DockStyle.Fill, Text = text, TextAlign = ContentAlignment.MiddleCenter, Image = image, ImageAlign = ContentAlignment.MiddleLeft };
            var captionLabel = new Label { Dock = DockStyle.Top, Height = 22, Text = caption, Font = new Font(Font, FontStyle.Bold), TextAlign = ContentAlignment.MiddleCenter };
            control.AppearanceText.ApplyTo(textLabel);
            control.AppearanceCaption.ApplyTo(captionLabel);
            Controls.Add(textLabel);
            Controls.Add(captionLabel);
            foreach (Control c in Controls) c.Click += (s, e) => Close();
            Click += (s, e) => Close();
        }

        protected override bool ShowWithoutActivation { get { return true; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }
    }

    /// <summary>Shows alert windows that close themselves after AutoFormDelay milliseconds.</summary>
    public class AlertControl : Component
    {
        readonly List<AlertForm> openForms = new List<AlertForm>();

        public AlertControl() { }
        public AlertControl(IContainer container) { container?.Add(this); }

        /// <summary>
        /// AllowHotTrack, ShowPinButton, ShowToolTips and ControlBoxPosition are kept but never
        /// read, and the alert window has no pin or close button. DevExpress alert windows show
        /// these buttons.
        /// </summary>
        public bool AllowHotTrack { get; set; } = true;
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceText { get; } = new AppearanceObject();
        public int AutoFormDelay { get; set; } = 7000;
        public AlertFormControlBoxPosition ControlBoxPosition { get; set; }
        public int FormMaxCount { get; set; }
        public bool ShowPinButton { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public event AlertFormEventHandler BeforeFormShow;

        public void Show(Form owner, string caption, string text) { Show(owner, caption, text, null); }

        /// <summary>
        /// The alert window appears at once in the bottom-right corner of the screen, without the
        /// animated appearance that DevExpress gives it.
        /// </summary>
        public void Show(Form owner, string caption, string text, Image image)
        {
            while (FormMaxCount > 0 && openForms.Count >= FormMaxCount) openForms[0].Close();
            var form = new AlertForm(this, caption, text, image);
            Rectangle area = owner != null ? Screen.FromControl(owner).WorkingArea : Screen.PrimaryScreen.WorkingArea;
            form.Location = new Point(area.Right - form.Width - 10, area.Bottom - form.Height - 10);
            var e = new AlertFormEventArgs(form);
            BeforeFormShow?.Invoke(this, e);
            form.Location = e.Location;
            openForms.Add(form);
            var timer = new Timer { Interval = Math.Max(1, AutoFormDelay) };
            timer.Tick += (s, a) => { timer.Stop(); if (!form.IsDisposed) form.Close(); };
            form.FormClosed += (s, a) => { openForms.Remove(form); timer.Dispose(); form.Dispose(); };
            if (owner != null) form.Show(owner); else form.Show();
            form.Location = e.Location;
            timer.Start();
        }
    }
}
