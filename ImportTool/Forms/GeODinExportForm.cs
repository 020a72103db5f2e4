/*
 * Builds a fixed-size modal dialog with two drop-down lists and OK and Cancel buttons. Each list
 * is filled from an enum type through ComboBoxItem.GetComboBoxItems and the application's resource
 * manager, and the first entry is preselected. The two public properties read the current
 * selection each time they are called, by casting the selected ComboBoxItem's OValue back to its
 * enum type.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Drametix.GeODin;
using Drametix.Windows.Controls;
using File.Importer;

namespace ImportTool.Forms
{
    /// <summary>
    /// Asks for the soil classification standard and the unit standard of a GeODin export.
    /// </summary>
    public class GeODinExportForm : baseForm
    {
        private ComboBox layerStandardComboBox;
        private ComboBox unitStandardComboBox;

        public GeODinExportForm()
        {
            LabelControl layerStandardLabel = new LabelControl();
            layerStandardLabel.Location = new Point(20, 23);
            layerStandardLabel.Text = "Soil classification:";

            layerStandardComboBox = new ComboBox();
            // DropDownList forbids typed text, so SelectedItem can only be one of the added
            // ComboBoxItems, which the property casts depend on.
            layerStandardComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            layerStandardComboBox.Location = new Point(130, 20);
            layerStandardComboBox.Size = new Size(200, 21);
            layerStandardComboBox.Items.AddRange(ComboBoxItem.GetComboBoxItems(typeof(LayerStandard), ImportTool.Properties.Resources.ResourceManager));
            // Preselects the first entry so the getters do not meet a null SelectedItem; WinForms
            // throws ArgumentOutOfRangeException here if GetComboBoxItems returned no items.
            layerStandardComboBox.SelectedIndex = 0;

            LabelControl unitStandardLabel = new LabelControl();
            unitStandardLabel.Location = new Point(20, 58);
            unitStandardLabel.Text = "Units:";

            unitStandardComboBox = new ComboBox();
            unitStandardComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            unitStandardComboBox.Location = new Point(130, 55);
            unitStandardComboBox.Size = new Size(200, 21);
            unitStandardComboBox.Items.AddRange(ComboBoxItem.GetComboBoxItems(typeof(GeODinHelper.UnitStandard), ImportTool.Properties.Resources.ResourceManager));
            unitStandardComboBox.SelectedIndex = 0;

            SimpleButton okButton = new SimpleButton();
            // A click on a button with a DialogResult closes the modal dialog with that result.
            okButton.DialogResult = DialogResult.OK;
            okButton.Image = ImportTool.Properties.Resources.ok;
            okButton.Location = new Point(150, 95);
            okButton.Size = new Size(85, 30);
            okButton.Text = "OK";

            SimpleButton cancelButton = new SimpleButton();
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Image = ImportTool.Properties.Resources.cancel;
            cancelButton.Location = new Point(245, 95);
            cancelButton.Size = new Size(85, 30);
            cancelButton.Text = "Cancel";

            ClientSize = new Size(350, 140);
            Controls.Add(layerStandardLabel);
            Controls.Add(layerStandardComboBox);
            Controls.Add(unitStandardLabel);
            Controls.Add(unitStandardComboBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            // Enter presses OK and Esc presses Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "GeODin export";
        }

        /// <summary>
        /// Gets the chosen soil classification standard.
        /// </summary>
        public LayerStandard SoilClassificationStandard
        {
            // Works only while the selected ComboBoxItem's OValue holds a boxed LayerStandard; any
            // other value makes the cast throw InvalidCastException.
            get { return (LayerStandard)((ComboBoxItem)layerStandardComboBox.SelectedItem).OValue; }
        }

        /// <summary>
        /// Gets the chosen unit standard.
        /// </summary>
        public GeODinHelper.UnitStandard UnitStandard
        {
            get { return (GeODinHelper.UnitStandard)((ComboBoxItem)unitStandardComboBox.SelectedItem).OValue; }
        }
    }
}
