// Stand-in for the DevExpress WinForms utility types (DevExpress.Utils: appearance, text options, image collection),
// built on System.Windows.Forms; appearance settings are plain values applied as font and colours where the
// stand-in controls can show them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>Font, colours and text options; a control that owns it applies them when they change.</summary>
    public class AppearanceObject
    {
        Font font; Color foreColor, backColor;
        internal event Action Changed;
        public Font Font { get { return font; } set { font = value; Options.UseFont = value != null; Changed?.Invoke(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Changed?.Invoke(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; Changed?.Invoke(); } }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        /// <summary>
        /// ApplyTo ignores Options and TextOptions. A set font or non-empty colour is copied to the
        /// WinForms control whatever its Use flag, whereas in DevExpress a setting applies only
        /// while its Use flag is true.
        /// </summary>
        internal void ApplyTo(Control c)
        {
            if (font != null) c.Font = font;
            if (!foreColor.IsEmpty) c.ForeColor = foreColor;
            if (!backColor.IsEmpty)
            {
                // WinForms throws ArgumentException when a control that does not support
                // transparent back colours gets one; the colour is then dropped.
                try { c.BackColor = backColor; } catch (ArgumentException) { }
            }
        }
    }

    /// <summary>The serialized image list of an ImageCollection (the stand-in keeps no data in it).</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer() { }
        public ImageCollectionStreamer(ImageCollection owner) { }
    }

    /// <summary>The images of an ImageCollection with their keys.</summary>
    public class ImageCollectionImages : IEnumerable
    {
        readonly List<Image> images = new List<Image>();
        readonly List<string> keys = new List<string>();
        public int Count { get { return images.Count; } }
        public Image this[int index] { get { return index >= 0 && index < images.Count ? images[index] : null; } }
        public void Add(Image image) { Add(image, ""); }
        public void Add(Image image, string key) { images.Add(image); SetKeyName(images.Count - 1, key); }
        public void SetKeyName(int index, string name)
        {
            while (keys.Count <= index) keys.Add("");
            keys[index] = name;
        }
        public IEnumerator GetEnumerator() { return images.GetEnumerator(); }
    }

    /// <summary>A list of images that ribbon and backstage items pick by index.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        public ImageCollectionStreamer ImageStream { get; set; }
        public Size ImageSize { get; set; } = new Size(16, 16);
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        internal static Image Get(object images, int index)
        {
            if (images is ImageCollection ic) return ic.Images[index];
            if (images is ImageList il && index >= 0 && index < il.Images.Count) return il.Images[index];
            return null;
        }
    }

    /// <summary>A list that tells its owner when it changes.</summary>
    public class NotifyingList<T> : IEnumerable<T>, IEnumerable
    {
        protected readonly List<T> list = new List<T>();
        internal event Action Changed;
        protected void OnChanged() { Changed?.Invoke(); }
        public int Count { get { return list.Count; } }
        public T this[int index] { get { return list[index]; } set { list[index] = value; OnChanged(); } }
        public void Add(T item) { list.Add(item); OnChanged(); }
        public void AddRange(T[] items) { list.AddRange(items); OnChanged(); }
        public void Insert(int index, T item) { list.Insert(index, item); OnChanged(); }
        public void Remove(T item) { list.Remove(item); OnChanged(); }
        public void RemoveAt(int index) { list.RemoveAt(index); OnChanged(); }
        public void Clear() { list.Clear(); OnChanged(); }
        public int IndexOf(T item) { return list.IndexOf(item); }
        public bool Contains(T item) { return list.Contains(item); }
        public IEnumerator<T> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}
