using System;
using System.Collections.Generic;
using System.Text;

namespace Drametix.Windows.Controls
{
    /// <summary>
    /// Item for combobox with display and value that is long number.
    /// </summary>
    public class ComboBoxItem
    {
        private string display;
        private long value;
        private object oValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxItem"/> class.
        /// </summary>
        /// <param name="Display">Display text.</param>
        /// <param name="Value">Value.</param>
        public ComboBoxItem(string Display, long Value)
        {
            this.display = Display;
            this.value = Value;
        }

        /// <summary>
        /// Gets the display.
        /// </summary>
        /// <value>The display.</value>
        public string Display
        {
            get
            {
                return this.display;
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public long Value
        {
            get
            {
                return this.value;
            }
        }

        /// <summary>
        /// Gets or sets the object value.
        /// </summary>
        /// <value>The object value.</value>
        public object OValue
        {
            get { return this.oValue; }
            set { this.oValue = value; }
        }

        /// <summary>
        /// Compares the display texts of two items.
        /// </summary>
        /// <param name="a">The first item.</param>
        /// <param name="b">The second item.</param>
        /// <returns></returns>
        public static int Compare(ComboBoxItem a, ComboBoxItem b)
        {
            // Throws when either item or a's display is null; a null display in b sorts first.
            // Usable as a Comparison delegate for List.Sort.
            return a.Display.CompareTo(b.Display);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxItem"/> class.
        /// </summary>
        /// <param name="Display">The display.</param>
        /// <param name="oValue">The value.</param>
        public ComboBoxItem(string Display, object oValue)
        {
            // This constructor leaves Value at 0, so callers reading Value must have used the long
            // constructor.
            this.display = Display;
            this.oValue = oValue;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The combo box shows this text, so items render their display without a DisplayMember
            // setting.
            return this.display;
        }

        /// <summary>
        /// Gets the combo box items.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="resMng">The res MNG.</param>
        /// <returns></returns>
        public static ComboBoxItem[] GetComboBoxItems(Type type, System.Resources.ResourceManager resMng)
        {
            List<ComboBoxItem> list = new List<ComboBoxItem>();
            // Enum.GetValues yields one entry per defined value, so aliases sharing a number
            // appear more than once; each item keeps the enum itself in OValue while Value stays
            // 0.
            foreach (Enum enumItem in Enum.GetValues(type))
            {
                // The enum member name is the resource key; ToString gives that name, or the
                // number when the value has no name.
                string display = resMng.GetString(enumItem.ToString());
                // A missing or empty resource falls back to the raw member name, so every item
                // always has display text.
                if (string.IsNullOrEmpty(display))
                    display = enumItem.ToString();

                list.Add(new ComboBoxItem(display, enumItem));
            }

            return list.ToArray();
        }
    }
}
