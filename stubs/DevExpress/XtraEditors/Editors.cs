// Stand-in for the DevExpress WinForms editors (DevExpress.XtraEditors: TextEdit, MemoEdit, CheckEdit, RadioGroup,
// ComboBoxEdit, LabelControl, SimpleButton, PanelControl, ProgressBarControl, SplitContainerControl),
// built on System.Windows.Forms: each editor hosts the matching System.Windows.Forms control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Imitates DevExpress editors by hosting a WinForms TextBox, ComboBox, CheckBox, radio buttons
    /// or ProgressBar inside a BaseEdit. BaseEdit turns their value changes into EditValueChanged
    /// and shows ErrorText through an ErrorProvider, and changes to Properties reach each editor
    /// through OnPropertiesChanged. The label, button, panel and split container derive straight
    /// from their WinForms counterparts.
    /// </summary>
    public enum WaitAnimationOptions { Default, Panel, Indicator }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    /// <summary>An editor: a value (EditValue), its settings (Properties) and an error text shown beside it.</summary>
    public abstract class BaseEdit : Control
    {
        readonly RepositoryItem properties;
        ErrorProvider errorProvider;
        string errorText = "";
        ErrorIconAlignment errorIconAlignment = ErrorIconAlignment.MiddleRight;

        protected BaseEdit(RepositoryItem properties)
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.properties = properties;
            properties.Changed += () => OnPropertiesChanged();
            properties.Appearance.Changed += () => properties.Appearance.ApplyTo(this);
        }

        public RepositoryItem Properties { get { return properties; } }
        public virtual object EditValue { get; set; }
        public event EventHandler EditValueChanged;
        public event InvalidValueExceptionEventHandler InvalidValue;
        public UserLookAndFeel LookAndFeel { get { return properties.LookAndFeel; } }
        public bool IsModified { get; set; }

        /// <summary>The error shown beside the editor (an error icon with this text as its tip); empty hides it.</summary>
        public string ErrorText
        {
            get { return errorText; }
            set
            {
                errorText = value ?? "";
                if (errorProvider == null && errorText.Length == 0) return;
                if (errorProvider == null) errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
                errorProvider.SetIconAlignment(this, errorIconAlignment);
                errorProvider.SetError(this, errorText);
            }
        }

        public ErrorIconAlignment ErrorIconAlignment
        {
            get { return errorIconAlignment; }
            set { errorIconAlignment = value; errorProvider?.SetIconAlignment(this, value); }
        }

        protected virtual void OnPropertiesChanged() { }

        protected void RaiseEditValueChanged()
        {
            IsModified = true;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raises InvalidValue and shows the message its handlers leave.</summary>
        protected void RaiseInvalidValue(string message, object value)
        {
            var e = new InvalidValueExceptionEventArgs(message, value);
            InvalidValue?.Invoke(this, e);
            if (e.ExceptionMode == ExceptionMode.DisplayError) ErrorText = e.ErrorText;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (Controls.Count > 0) Controls[0].Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) errorProvider?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class TextEdit : BaseEdit
    {
        protected readonly TextBox box = new TextBox { Dock = DockStyle.Fill };
        bool maskError;

        public TextEdit() : this(new RepositoryItemTextEdit()) { }

        protected TextEdit(RepositoryItemTextEdit properties) : base(properties)
        {
            Size = new Size(100, 20);
            Controls.Add(box);
            box.TextChanged += (s, e) => { OnTextChanged(e); RaiseEditValueChanged(); };
            box.KeyPress += Box_KeyPress;
            box.Validating += (s, e) => CheckMask();
            box.KeyDown += (s, e) => OnKeyDown(e);
        }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        public override string Text { get { return box == null ? base.Text : box.Text; } set { if (box == null) base.Text = value; else box.Text = value ?? ""; } }
        public override object EditValue { get { return box.Text; } set { box.Text = value == null ? "" : value.ToString(); } }

        protected override void OnPropertiesChanged()
        {
            box.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
            box.PasswordChar = Properties.PasswordChar;
            box.ReadOnly = Properties.ReadOnly;
            if (Properties.MaxLength > 0) box.MaxLength = Properties.MaxLength;
        }

        // A numeric mask takes digits only (and a sign or separator unless the mask is the integer "d").
        void Box_KeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
            if (Properties.Mask.MaskType != MaskType.Numeric || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)) return;
            string mask = Properties.Mask.EditMask ?? "";
            if (mask.StartsWith("d", StringComparison.OrdinalIgnoreCase) || "-.,".IndexOf(e.KeyChar) < 0) e.Handled = true;
        }

        // A regular-expression mask must match the whole text when the editor is left; otherwise InvalidValue is raised.
        void CheckMask()
        {
            if (Properties.Mask.MaskType != MaskType.RegEx && Properties.Mask.MaskType != MaskType.Regular) return;
            bool valid = box.Text.Length == 0 || Regex.IsMatch(box.Text, "^(?:" + Properties.Mask.EditMask + ")$");
            if (!valid) { maskError = true; RaiseInvalidValue("Invalid value", box.Text); }
            else if (maskError) { maskError = false; ErrorText = ""; }
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() : base(new RepositoryItemMemoEdit())
        {
            box.Multiline = true;
            box.AutoSize = false;
            box.AcceptsReturn = true;
            box.ScrollBars = ScrollBars.Vertical;
        }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        public string[] Lines { get { return box.Lines; } set { box.Lines = value; } }

        // Mono keeps a docked TextBox at its single-line height.
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            box.Bounds = ClientRectangle;
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            box.ScrollBars = Properties.ScrollBars;
            box.WordWrap = Properties.WordWrap;
        }
    }

    public class ComboBoxEdit : BaseEdit
    {
        readonly ComboBox box = new ComboBox { Dock = DockStyle.Fill };

        public ComboBoxEdit() : base(new RepositoryItemComboBox())
        {
            Size = new Size(100, 20);
            Controls.Add(box);
            Properties.Items.Changed += SyncItems;
            box.SelectedIndexChanged += (s, e) => { SelectedIndexChanged?.Invoke(this, e); SelectedValueChanged?.Invoke(this, e); RaiseEditValueChanged(); };
            box.TextChanged += (s, e) => OnTextChanged(e);
        }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public int SelectedIndex { get { return box.SelectedIndex; } set { box.SelectedIndex = value; } }
        public object SelectedItem { get { return box.SelectedItem; } set { box.SelectedItem = value; } }
        public override string Text { get { return box == null ? base.Text : box.Text; } set { if (box == null) base.Text = value; else box.Text = value; } }

        public override object EditValue
        {
            get { return box.SelectedItem ?? (box.Text.Length == 0 ? null : box.Text); }
            set
            {
                int i = value == null ? -1 : Properties.Items.IndexOf(value);
                if (i < 0 && value != null) for (int k = 0; k < Properties.Items.Count && i < 0; k++) if (Equals(Properties.Items[k]?.ToString(), value.ToString())) i = k;
                if (i >= 0 || box.DropDownStyle == ComboBoxStyle.DropDownList) box.SelectedIndex = i;
                else box.Text = value == null ? "" : value.ToString();
            }
        }

        void SyncItems()
        {
            object selected = EditValue;
            box.Items.Clear();
            foreach (object o in Properties.Items) box.Items.Add(o);
            if (selected != null) EditValue = selected;
        }

        protected override void OnPropertiesChanged()
        {
            box.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            box.Enabled = !Properties.ReadOnly;
        }
    }

    public class CheckEdit : BaseEdit
    {
        readonly CheckBox box = new CheckBox { Dock = DockStyle.Fill, Text = "Check" };

        public CheckEdit() : base(new RepositoryItemCheckEdit())
        {
            Size = new Size(75, 19);
            Controls.Add(box);
            box.CheckedChanged += (s, e) => { CheckedChanged?.Invoke(this, e); RaiseEditValueChanged(); };
        }

        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public event EventHandler CheckedChanged;
        public bool Checked { get { return box.Checked; } set { box.Checked = value; } }
        public override object EditValue { get { return box.Checked; } set { box.Checked = value is bool b ? b : value != null && value != DBNull.Value && Convert.ToBoolean(value); } }
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }

        protected override void OnPropertiesChanged()
        {
            box.Text = Properties.Caption;
            box.AutoCheck = !Properties.ReadOnly;
        }
    }

    /// <summary>Radio buttons for Properties.Items; EditValue is the value of the selected item.</summary>
    public class RadioGroup : BaseEdit
    {
        readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        object editValue;
        int selectedIndex = -1;
        bool updating;

        public RadioGroup() : base(new RepositoryItemRadioGroup())
        {
            Size = new Size(100, 96);
            Controls.Add(panel);
            Properties.Items.Changed += Rebuild;
        }

        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { Select(value, value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null); }
        }

        public override object EditValue
        {
            get { return editValue; }
            set { Select(Properties.Items.GetItemIndexByValue(value), value); }
        }

        void Select(int index, object value)
        {
            bool indexChanged = index != selectedIndex, valueChanged = !Equals(value, editValue);
            selectedIndex = index;
            editValue = value;
            UpdateChecks();
            if (indexChanged) SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            if (valueChanged) RaiseEditValueChanged();
        }

        void Rebuild()
        {
            panel.Controls.Clear();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                RadioGroupItem item = Properties.Items[i];
                var rb = new RadioButton { Text = item.Description, AutoSize = true, Enabled = item.Enabled, Tag = i, Margin = new Padding(3, 6, 3, 6) };
                rb.CheckedChanged += (s, e) => { if (!updating && rb.Checked) SelectedIndex = (int)rb.Tag; };
                panel.Controls.Add(rb);
            }
            selectedIndex = Properties.Items.GetItemIndexByValue(editValue);
            UpdateChecks();
        }

        void UpdateChecks()
        {
            updating = true;
            foreach (RadioButton rb in panel.Controls) rb.Checked = (int)rb.Tag == selectedIndex;
            updating = false;
        }

        protected override void OnPropertiesChanged()
        {
            foreach (RadioButton rb in panel.Controls) rb.AutoCheck = !Properties.ReadOnly;
        }
    }

    public class ProgressBarControl : BaseEdit
    {
        readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill };

        public ProgressBarControl() : base(new RepositoryItemProgressBar())
        {
            Size = new Size(100, 18);
            Controls.Add(bar);
        }

        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }
        public int Position { get { return bar.Value; } set { bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value)); RaiseEditValueChanged(); } }
        public override object EditValue { get { return Position; } set { Position = value == null ? 0 : Convert.ToInt32(value); } }
        public void PerformStep() { Position += Properties.Step; }

        protected override void OnPropertiesChanged()
        {
            bar.Minimum = Properties.Minimum;
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.Step = Properties.Step;
        }
    }

    /// <summary>A label; Appearance font, colours and horizontal alignment are shown.</summary>
    public class LabelControl : Label
    {
        LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += ApplyAppearance;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// AllowHtmlString is only stored here, so tags show as plain text, while DevExpress
        /// renders its supported HTML tags when this is true.
        /// </summary>
        public bool AllowHtmlString { get; set; }
        /// <summary>
        /// LineVisible is ignored in this stub, whereas DevExpress draws a line next to the text
        /// when it is true.
        /// </summary>
        public bool LineVisible { get; set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }

        void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            HorzAlignment h = Appearance.TextOptions.HAlignment;
            VertAlignment v = Appearance.TextOptions.VAlignment;
            int col = h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : 0;
            int row = v == VertAlignment.Center ? 1 : v == VertAlignment.Bottom ? 2 : 0;
            TextAlign = (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            TextImageRelation = TextImageRelation.ImageBeforeText;
            Appearance.Changed += () => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        /// <summary>
        /// AllowFocus is ignored here, so the button still takes focus, unlike DevExpress, where
        /// false keeps it from getting focus.
        /// </summary>
        public bool AllowFocus { get; set; } = true;
    }

    public class PanelControl : Panel
    {
        public PanelControl() { Appearance.Changed += () => Appearance.ApplyTo(this); }
        /// <summary>
        /// This BorderStyle hides Panel.BorderStyle and is only stored, so no border is drawn from
        /// it, while DevExpress PanelControl draws the chosen border.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    /// <summary>Two panels with a movable splitter between them; SplitterPosition is the width (or height) of Panel1.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        int pendingPosition = -1;

        public int SplitterPosition
        {
            get { return pendingPosition >= 0 ? pendingPosition : SplitterDistance; }
            set { pendingPosition = value; ApplyPosition(); }
        }

        /// <summary>True (the default) places the panels side by side.</summary>
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        // The position waits until the control is large enough to hold it.
        void ApplyPosition()
        {
            if (pendingPosition < 0) return;
            int size = Horizontal ? Width : Height;
            if (pendingPosition < Panel1MinSize || pendingPosition > size - SplitterWidth - Panel2MinSize) return;
            SplitterDistance = pendingPosition;
            pendingPosition = -1;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyPosition();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { ApplyPosition(); }
    }
}
