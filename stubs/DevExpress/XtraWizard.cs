// Stand-in for the DevExpress WinForms wizard (DevExpress.XtraWizard: WizardControl, WelcomeWizardPage, WizardPage,
// CompletionWizardPage), built on System.Windows.Forms: Back, Next (Finish on the last page) and Cancel buttons
// step through Pages in order, raising SelectedPageChanging, FinishClick and CancelClick.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
    public enum Direction { Forward, Backward }

    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage PrevPage { get; }
        public BaseWizardPage Page { get; protected set; }
        public Direction Direction { get; }
    }

    /// <summary>Raised before a page change; the handler may cancel it or pick another Page.</summary>
    public class WizardPageChangingEventArgs : WizardPageChangedEventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) : base(prevPage, page, direction) { }
        public new BaseWizardPage Page { get { return base.Page; } set { base.Page = value; } }
        public bool Cancel { get; set; }
    }

    public class WizardCommandButtonClickEventArgs : EventArgs
    {
        public WizardCommandButtonClickEventArgs(BaseWizardPage page) { Page = page; }
        public BaseWizardPage Page { get; }
        public bool Handled { get; set; }
    }

    public class WizardPageCollection : NotifyingList<BaseWizardPage> { }

    public class BaseWizardPage : Panel
    {
        bool allowNext = true, allowBack = true, allowCancel = true, allowFinish = true;
        internal WizardControl owner;
        public bool AllowNext { get { return allowNext; } set { allowNext = value; owner?.UpdateChrome(); } }
        public bool AllowBack { get { return allowBack; } set { allowBack = value; owner?.UpdateChrome(); } }
        public bool AllowCancel { get { return allowCancel; } set { allowCancel = value; owner?.UpdateChrome(); } }
        public bool AllowFinish { get { return allowFinish; } set { allowFinish = value; owner?.UpdateChrome(); } }
        internal virtual bool Exterior { get { return false; } }
        internal virtual string Description { get { return ""; } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            owner?.UpdateChrome();
        }
    }

    /// <summary>An interior page: title and DescriptionText in the header above it.</summary>
    public class WizardPage : BaseWizardPage
    {
        string descriptionText = "";
        public string DescriptionText { get { return descriptionText; } set { descriptionText = value ?? ""; owner?.UpdateChrome(); } }
        internal override string Description { get { return descriptionText; } }
    }

    /// <summary>A welcome or completion page: large title beside the wizard image, its texts at the top and bottom of the page.</summary>
    public abstract class ExteriorWizardPage : BaseWizardPage
    {
        internal readonly Label topLabel = new Label { Dock = DockStyle.Top, Height = 80, Padding = new Padding(4) };
        readonly Label proceedLabel = new Label { Dock = DockStyle.Bottom, Height = 24, Padding = new Padding(4) };

        protected ExteriorWizardPage()
        {
            BackColor = Color.White;
            Controls.Add(topLabel);
            Controls.Add(proceedLabel);
        }

        public string ProceedText { get { return proceedLabel.Text; } set { proceedLabel.Text = value; } }
        internal override bool Exterior { get { return true; } }
    }

    public class WelcomeWizardPage : ExteriorWizardPage
    {
        public WelcomeWizardPage() { Text = "Welcome to the Wizard"; ProceedText = "To continue, click Next"; IntroductionText = "This wizard will guide you through the steps."; }
        public string IntroductionText { get { return topLabel.Text; } set { topLabel.Text = value; } }
    }

    public class CompletionWizardPage : ExteriorWizardPage
    {
        public CompletionWizardPage() { Text = "Completing the Wizard"; ProceedText = "To close this wizard, click Finish"; FinishText = "You have successfully completed the wizard"; }
        public string FinishText { get { return topLabel.Text; } set { topLabel.Text = value; } }
    }

    /// <summary>
    /// Shows one page of Pages at a time with a header (title and description), an image strip beside welcome and
    /// completion pages, and the Back / Next (Finish) / Cancel buttons. Finish and Cancel close the form with
    /// DialogResult OK or Cancel.
    /// </summary>
    public class WizardControl : Control, ISupportInitialize
    {
        readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 58, BackColor = Color.White };
        readonly Label title = new Label { Dock = DockStyle.Top, Height = 24, Padding = new Padding(12, 6, 0, 0) };
        readonly Label description = new Label { Dock = DockStyle.Fill, Padding = new Padding(24, 2, 0, 0) };
        readonly Panel side = new Panel { Dock = DockStyle.Left, Width = 164, BackColor = Color.FromArgb(43, 87, 154) };
        readonly Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 44 };
        readonly Button back = new Button { Text = "< Back", Size = new Size(80, 26) };
        readonly Button next = new Button { Text = "Next >", Size = new Size(80, 26) };
        readonly Button cancel = new Button { Text = "Cancel", Size = new Size(80, 26) };
        BaseWizardPage selected;

        public WizardControl()
        {
            Dock = DockStyle.Fill;
            header.Controls.Add(description);
            header.Controls.Add(title);
            header.Controls.Add(new Label { Dock = DockStyle.Bottom, Height = 2, BorderStyle = BorderStyle.Fixed3D });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6, 8, 6, 0) };
            buttons.Controls.AddRange(new Control[] { cancel, next, back });
            cancel.Margin = new Padding(12, 3, 3, 3);
            bottom.Controls.Add(buttons);
            bottom.Controls.Add(new Label { Dock = DockStyle.Top, Height = 2, BorderStyle = BorderStyle.Fixed3D });
            Controls.Add(header);
            Controls.Add(side);
            Controls.Add(bottom);
            back.Click += (s, e) => Step(Direction.Backward);
            next.Click += (s, e) => { if (IsLastPage) Finish(); else Step(Direction.Forward); };
            cancel.Click += (s, e) => CancelWizard();
            Pages.Changed += OnPagesChanged;
        }

        public WizardPageCollection Pages { get; } = new WizardPageCollection();
        public Image Image { get { return side.BackgroundImage; } set { side.BackgroundImage = value; } }
        public ImageLayout ImageLayout { get { return side.BackgroundImageLayout; } set { side.BackgroundImageLayout = value; } }
        public string NextText { get; set; } = "Next >";
        public string FinishText { get; set; } = "Finish";

        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event WizardCommandButtonClickEventHandler NextClick;
        public event WizardCommandButtonClickEventHandler PrevClick;
        public event CancelEventHandler FinishClick;
        public event CancelEventHandler CancelClick;

        /// <summary>The page shown; setting it moves there as Next or Back would (SelectedPageChanging may refuse).</summary>
        public BaseWizardPage SelectedPage
        {
            get { return selected; }
            set
            {
                if (value == selected) return;
                if (selected == null) ShowPage(value);
                else ChangePage(value, Pages.IndexOf(value) < Pages.IndexOf(selected) ? Direction.Backward : Direction.Forward);
            }
        }

        bool IsLastPage { get { return selected is CompletionWizardPage || Pages.IndexOf(selected) == Pages.Count - 1; } }

        void OnPagesChanged()
        {
            foreach (BaseWizardPage page in Pages)
            {
                page.owner = this;
                page.Dock = DockStyle.None;
                if (page.Parent != this) Controls.Add(page);
                page.Visible = page == selected;
            }
            if (selected == null || !Pages.Contains(selected)) ShowPage(Pages.Count > 0 ? Pages[0] : null);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is BaseWizardPage page) { page.owner = this; page.Visible = page == selected; }
        }

        public void BeginInit() { }
        public void EndInit() { OnPagesChanged(); }

        void Step(Direction direction)
        {
            int index = Pages.IndexOf(selected) + (direction == Direction.Forward ? 1 : -1);
            var click = new WizardCommandButtonClickEventArgs(selected);
            if (direction == Direction.Forward) NextClick?.Invoke(this, click); else PrevClick?.Invoke(this, click);
            if (click.Handled || index < 0 || index >= Pages.Count) return;
            ChangePage(Pages[index], direction);
        }

        void ChangePage(BaseWizardPage target, Direction direction)
        {
            var e = new WizardPageChangingEventArgs(selected, target, direction);
            SelectedPageChanging?.Invoke(this, e);
            if (e.Cancel || e.Page == null || e.Page == selected) { UpdateChrome(); return; }
            BaseWizardPage prev = selected;
            ShowPage(e.Page);
            SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prev, e.Page, direction));
        }

        void ShowPage(BaseWizardPage page)
        {
            selected = page;
            foreach (BaseWizardPage p in Pages) p.Visible = p == page;
            UpdateChrome();
            PerformLayout();
        }

        void Finish()
        {
            var e = new CancelEventArgs();
            FinishClick?.Invoke(this, e);
            if (!e.Cancel) CloseForm(DialogResult.OK);
        }

        void CancelWizard()
        {
            var e = new CancelEventArgs();
            CancelClick?.Invoke(this, e);
            if (!e.Cancel) CloseForm(DialogResult.Cancel);
        }

        void CloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form == null) return;
            form.DialogResult = result;
            if (!form.Modal) form.Close();
        }

        /// <summary>Shows the selected page's title, description and the buttons it allows.</summary>
        internal void UpdateChrome()
        {
            bool exterior = selected != null && selected.Exterior;
            side.Visible = exterior;
            title.Text = selected?.Text ?? "";
            title.Font = new Font(Font.FontFamily, exterior ? 14f : Font.Size, FontStyle.Bold);
            title.Height = exterior ? 50 : 24;
            description.Text = selected?.Description ?? "";
            description.Visible = !exterior;
            header.Height = exterior ? 60 : 58;
            back.Enabled = selected != null && Pages.IndexOf(selected) > 0 && selected.AllowBack;
            next.Text = IsLastPage ? FinishText : NextText;
            next.Enabled = selected != null && (IsLastPage ? selected.AllowFinish : selected.AllowNext);
            cancel.Enabled = selected == null || selected.AllowCancel;
        }

        // Docked parts first, then the selected page fills what is left.
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (selected == null) return;
            int left = selected.Exterior ? side.Width : 0, top = header.Height;
            selected.Bounds = new Rectangle(left, top, Math.Max(0, ClientSize.Width - left), Math.Max(0, bottom.Top - top));
        }
    }
}
