/*
 * Base DevExpress form that applies the application's configured skin and loads the application
 * icon from a path resolved against the application path when constructed.
 */
using DevExpress.LookAndFeel;
 using System.ComponentModel;
 using System.Drawing;

namespace ImportTool.Forms
{
    public class baseForm : DevExpress.XtraEditors.XtraForm
    {
        private IContainer components = null;

        public baseForm()
        {
            InitializeComponent();

            // UserLookAndFeel.Default is process-wide, so every form built from this class
            // reapplies the same skin to all default-styled controls.
            UserLookAndFeel.Default.SetSkinStyle(File.Core.Application.Skin);

            string iconPath = Drametix.Common.File.ResolveRelativePath(File.Core.Application.Path, File.Core.Application.Icon);
            // A missing icon file leaves the default form icon instead of throwing. The form's own
            // icon is released with the form.
            if (System.IO.File.Exists(iconPath))
            {
                Icon icon = new Icon(iconPath);
                Icon = icon;
                Disposed += delegate { icon.Dispose(); };
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not from the finalizer, and are
            // skipped if InitializeComponent never assigned the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "baseForm";
        }
    }
}
