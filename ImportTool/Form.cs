/*
 * Loads ground-investigation files into a shared static Project, shows their tables in a tree and
 * a grid, and exports, merges, saves and opens that project from a ribbon window. Most long
 * operations follow one path: a click handler on the UI thread picks a path, shows a splash form
 * and often clears the view, then starts an STA worker thread that runs the importer and finishes
 * with NotifyForErrors, LoadData and ExitSplash. Code on a worker reaches the controls through
 * helper methods that re-enter themselves through Control.Invoke, so the worker waits until each
 * UI change is done. Importer messages arrive through static FileImporter events hooked in
 * Form_Shown, and problems collect in the static errorList until NotifyForErrors reports and
 * clears them. NewProject replaces the project object and moves the ProjectChange and ProjectLoad
 * handlers onto the new instance.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Deployment.Application;

using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Drametix;
using Drametix.Common;
using Drametix.Logger;
using Drametix.Windows;
using Drametix.Windows.Forms;
using Drametix.GeODin;
using Drametix.Excel;
using Drametix.Access;

using File.Core;
using File.Importer;
using File.Importer.Import;
using ImportTool.Forms;
using ImportTool.Properties;

using Application = File.Core.Application;
using OpenFileDialog = Drametix.Windows.OpenFileDialog;
using SaveFileDialog = Drametix.Windows.SaveFileDialog;

namespace ImportTool
{
    /// <summary>
    /// The class is named Form, so inside this namespace the bare name means this class; code that
    /// needs the WinForms base type, such as ShowWindow and its delegate, spells out
    /// System.Windows.Forms.Form. The splash, project, error list and thread fields are static, so
    /// they belong to the type and are shared by any instance of the window.
    /// </summary>
    public class Form : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Holds only the components created with it as their container in InitializeComponent: the
        /// docking controller, the three image collections and the alert control. Dispose releases
        /// them; the visible controls are released by the base class through the Controls
        /// collection.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set by each click handler just before its worker starts and set back to null by
        /// ExitSplash. LogProgress and NotifyForErrors check for null, so messages that arrive
        /// while no operation runs are not written anywhere but the log.
        /// </summary>
        private static SplashFrame splashForm = null;
        /// <summary>
        /// Created when the type is first used, so the field is never null; the first NewProject
        /// call from Form_Shown disposes this initial instance, which has no handlers attached, and
        /// installs a fresh one with handlers.
        /// </summary>
        private static Project project = new Project();
        /// <summary>
        /// Receives warnings, errors and exceptions from FileImporter_FileImportMessage on whatever
        /// thread raises the event. NotifyForErrors reads it to decide which alert or dialog to
        /// show and empties it after showing one.
        /// </summary>
        private static List<Error> errorList = new List<Error>();
        private static Thread workingThread;

        #region Controls
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        private DevExpress.XtraBars.Ribbon.RibbonPage HomePage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.BarSubItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.Utils.ImageCollection imageCollection24;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem importAGS31BarButtonItem;
        private DevExpress.XtraBars.BarListItem barListItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem importAGS4BarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage aboutRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup aboutRibbonPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup updateRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem aboutBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPage dataRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup exportRibbonPageGroup;
        private DevExpress.Utils.ImageCollection imageCollection32;
        private DevExpress.Utils.ImageCollection imageCollection16;
        private DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem updateBarButtonItem;
        private DevExpress.XtraBars.Ribbon.BackstageViewControl backstageViewControl;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem closeBackstageViewButtonItem;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem optionsBackstageViewButtonItem;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem helpBackstageViewButtonItem;
        private DevExpress.XtraBars.BarButtonItem excelExportbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem accessExportBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem geodinExportBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem10;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup dataToolsRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem validateBarButtonItem;
        private DevExpress.XtraBars.BarSubItem mergeBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem wizzardBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem barButtonItem14;
        private DevExpress.XtraBars.BarButtonItem barButtonItem15;
        private DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator backstageViewItemSeparator1;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem updateBackstageViewButtonItem;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem backstageViewButtonItem4;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem saveBackstageViewButtonItem;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem saveAsBackstageViewButtonItem;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        /// <summary>
        /// Shows the table picked in the tree. treeList_MouseClick binds it and ClearData unbinds
        /// and hides it, so it is visible only while a table is selected.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Holds one root node for the importer's project id and one child per source table. Each
        /// child's tag is the bare table name that treeList_MouseClick uses as the key into
        /// SourceTables.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tableColumn;
        private DevExpress.XtraBars.BarButtonItem agsExportBarButtonItem;
        /// <summary>
        /// A check-style ribbon button; its pressed state is kept in step with the grid's Editable
        /// flag by enableEditDataBarButtonItem_ItemClick.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem enableEditDataBarButtonItem;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem aboutBackstageViewButtonItem;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem backstageViewButtonItem8;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem newBackstageViewButtonItem;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem openBackstageViewButtonItem;
        private DevExpress.XtraBars.Ribbon.BackstageViewButtonItem backstageViewButtonItem9;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem mergeSelectionBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem mergeFolderBarButtonItem;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        /// <summary>
        /// Shows at most one alert at a time for 2000 ms; alertControl_BeforeFormShow moves each
        /// alert to the corner of this window before it appears.
        /// </summary>
        private DevExpress.XtraBars.Alerter.AlertControl alertControl;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem helpBarButtonItem;
        #endregion

        /// <summary>
        /// InitializeComponent has to run first, because the icon assignment below acts on the form
        /// that it has built.
        /// </summary>
        public Form()
        {
            InitializeComponent();

            // Application here is File.Core.Application through the using alias, not the WinForms
            // Application class. The skin, the icon and base path, the cultures and the update and
            // proxy settings read throughout this class all come from it. SetSkinStyle changes the
            // default look and feel, so every library control left on default styling follows the
            // configured skin.
            UserLookAndFeel.Default.SetSkinStyle(Application.Skin);
            // Worker threads pass data to grid-bound sources outside the UI thread, and this turns
            // off the library's cross-thread detection for those data controllers.
            DevExpress.Data.CurrencyDataController.DisableThreadingProblemsDetection = true;

            // The icon path is resolved against the application folder; a missing file leaves the
            // default form icon.
            string icon = Drametix.Common.File.ResolveRelativePath(Application.Path, Application.Icon);
            if (System.IO.File.Exists(icon))
                Icon = new System.Drawing.Icon(icon);
        }

        #region Destructor

        /// <summary>
        /// Standard designer disposal. The project is not disposed here; Form_FormClosing disposes
        /// it once the user confirms the exit.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Layout

        /// <summary>
        /// Designer-built layout. Captions, sizes and positions come from the form's resource file
        /// through ApplyResources, so they do not appear in code. BeginInit and SuspendLayout
        /// bracket the setup so controls are not laid out while half-configured. Every ribbon,
        /// backstage, tree, grid, alert and form event handler in this class is wired here, so
        /// renaming a handler means changing its hookup here as well. Item Ids run up to 80 and
        /// MaxItemId is set to 81.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form));
            splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            treeList = new DevExpress.XtraTreeList.TreeList();
            tableColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            gridControl = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            backstageViewControl = new DevExpress.XtraBars.Ribbon.BackstageViewControl();
            barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(components);
            imageCollection16 = new DevExpress.Utils.ImageCollection(components);
            newBackstageViewButtonItem = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            openBackstageViewButtonItem = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            saveBackstageViewButtonItem = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            saveAsBackstageViewButtonItem = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            optionsBackstageViewButtonItem = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            helpBackstageViewButtonItem = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            updateBackstageViewButtonItem = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            aboutBackstageViewButtonItem = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            backstageViewItemSeparator1 = new DevExpress.XtraBars.Ribbon.BackstageViewItemSeparator();
            closeBackstageViewButtonItem = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            imageCollection24 = new DevExpress.Utils.ImageCollection(components);
            barButtonItem1 = new DevExpress.XtraBars.BarSubItem();
            importAGS31BarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            importAGS4BarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            barListItem1 = new DevExpress.XtraBars.BarListItem();
            barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            aboutBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            updateBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            excelExportbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            accessExportBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            geodinExportBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
            validateBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            mergeBarButtonItem = new DevExpress.XtraBars.BarSubItem();
            mergeSelectionBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            mergeFolderBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            wizzardBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem14 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem15 = new DevExpress.XtraBars.BarButtonItem();
            agsExportBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            enableEditDataBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            barLinkContainerItem2 = new DevExpress.XtraBars.BarLinkContainerItem();
            barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            helpBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            imageCollection32 = new DevExpress.Utils.ImageCollection(components);
            HomePage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            dataRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            dataToolsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            exportRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            aboutRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            updateRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            aboutRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            backstageViewButtonItem4 = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            backstageViewButtonItem8 = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            backstageViewButtonItem9 = new DevExpress.XtraBars.Ribbon.BackstageViewButtonItem();
            barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            alertControl = new DevExpress.XtraBars.Alerter.AlertControl(components);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl).BeginInit();
            splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)treeList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ribbon).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barAndDockingController).BeginInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection24).BeginInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection32).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemProgressBar1).BeginInit();
            SuspendLayout();
            // splitContainerControl
            resources.ApplyResources(splitContainerControl, "splitContainerControl");
            splitContainerControl.Name = "splitContainerControl";
            splitContainerControl.Panel1.Controls.Add(treeList);
            resources.ApplyResources(splitContainerControl.Panel1, "splitContainerControl.Panel1");
            splitContainerControl.Panel2.Controls.Add(gridControl);
            resources.ApplyResources(splitContainerControl.Panel2, "splitContainerControl.Panel2");
            splitContainerControl.SplitterPosition = 308;
            // treeList
            treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { tableColumn });
            resources.ApplyResources(treeList, "treeList");
            treeList.Name = "treeList";
            treeList.OptionsBehavior.EnableFiltering = true;
            treeList.OptionsView.EnableAppearanceOddRow = true;
            treeList.MouseClick += new MouseEventHandler(treeList_MouseClick);
            // tableColumn
            resources.ApplyResources(tableColumn, "tableColumn");
            tableColumn.FieldName = "tableName";
            tableColumn.Name = "tableColumn";
            tableColumn.OptionsColumn.AllowEdit = false;
            tableColumn.OptionsColumn.AllowMove = false;
            // gridControl
            resources.ApplyResources(gridControl, "gridControl");
            gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
            gridControl.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            gridControl.EmbeddedNavigator.Buttons.Edit.Visible = false;
            gridControl.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
            gridControl.MainView = gridView1;
            gridControl.MenuManager = ribbon;
            gridControl.Name = "gridControl";
            gridControl.UseEmbeddedNavigator = true;
            gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // gridView1
            gridView1.GridControl = gridControl;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsView.EnableAppearanceOddRow = true;
            gridView1.OptionsView.ShowAutoFilterRow = true;
            gridView1.OptionsView.ShowViewCaption = true;
            gridView1.OptionsView.WaitAnimationOptions = DevExpress.XtraEditors.WaitAnimationOptions.Indicator;
            resources.ApplyResources(gridView1, "gridView1");
            gridView1.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(gridView1_RowUpdated);
            // ribbon
            ribbon.ApplicationButtonDropDownControl = backstageViewControl;
            ribbon.Controller = barAndDockingController;
            ribbon.ExpandCollapseItem.Id = 0;
            ribbon.ExpandCollapseItem.Name = "";
            resources.ApplyResources(ribbon, "ribbon");
            ribbon.ForeColor = System.Drawing.Color.Wheat;
            ribbon.Images = imageCollection24;
            ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                ribbon.ExpandCollapseItem,
                barButtonItem1,
                barButtonItem2,
                barSubItem1,
                importAGS31BarButtonItem,
                barListItem1,
                barButtonItem4,
                importAGS4BarButtonItem,
                aboutBarButtonItem,
                closeBarButtonItem,
                updateBarButtonItem,
                excelExportbarButtonItem,
                accessExportBarButtonItem,
                geodinExportBarButtonItem,
                barButtonItem10,
                validateBarButtonItem,
                mergeBarButtonItem,
                wizzardBarButtonItem,
                barButtonItem14,
                barButtonItem15,
                agsExportBarButtonItem,
                enableEditDataBarButtonItem,
                barLinkContainerItem2,
                barButtonItem3,
                mergeSelectionBarButtonItem,
                mergeFolderBarButtonItem,
                barButtonItem5,
                barButtonItem6,
                helpBarButtonItem});
            ribbon.LargeImages = imageCollection32;
            ribbon.MaxItemId = 81;
            ribbon.Name = "ribbon";
            ribbon.PageHeaderItemLinks.Add(helpBarButtonItem);
            ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { HomePage, dataRibbonPage, aboutRibbonPage });
            ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemProgressBar1 });
            ribbon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2010;
            ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
            ribbon.ShowToolbarCustomizeItem = false;
            ribbon.StatusBar = ribbonStatusBar;
            ribbon.Toolbar.ShowCustomizeItem = false;
            // backstageViewControl
            backstageViewControl.ColorScheme = DevExpress.XtraBars.Ribbon.RibbonControlColorScheme.Yellow;
            backstageViewControl.Controller = barAndDockingController;
            backstageViewControl.Images = imageCollection16;
            backstageViewControl.Items.Add(newBackstageViewButtonItem);
            backstageViewControl.Items.Add(openBackstageViewButtonItem);
            backstageViewControl.Items.Add(saveBackstageViewButtonItem);
            backstageViewControl.Items.Add(saveAsBackstageViewButtonItem);
            backstageViewControl.Items.Add(optionsBackstageViewButtonItem);
            backstageViewControl.Items.Add(helpBackstageViewButtonItem);
            backstageViewControl.Items.Add(updateBackstageViewButtonItem);
            backstageViewControl.Items.Add(aboutBackstageViewButtonItem);
            backstageViewControl.Items.Add(backstageViewItemSeparator1);
            backstageViewControl.Items.Add(closeBackstageViewButtonItem);
            resources.ApplyResources(backstageViewControl, "backstageViewControl");
            backstageViewControl.Name = "backstageViewControl";
            backstageViewControl.Ribbon = ribbon;
            backstageViewControl.SelectedTab = null;
            // barAndDockingController
            barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            // imageCollection16
            imageCollection16.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject("imageCollection16.ImageStream");
            imageCollection16.Images.SetKeyName(0, "close_b.png");
            imageCollection16.Images.SetKeyName(1, "help.png");
            imageCollection16.Images.SetKeyName(2, "diskette.png");
            imageCollection16.Images.SetKeyName(3, "down.png");
            imageCollection16.Images.SetKeyName(4, "info.png");
            imageCollection16.Images.SetKeyName(5, "options.png");
            imageCollection16.Images.SetKeyName(6, "table_edit.png");
            imageCollection16.Images.SetKeyName(7, "files.png");
            imageCollection16.Images.SetKeyName(8, "document.png");
            // newBackstageViewButtonItem
            resources.ApplyResources(newBackstageViewButtonItem, "newBackstageViewButtonItem");
            newBackstageViewButtonItem.ImageIndex = 8;
            newBackstageViewButtonItem.Name = "newBackstageViewButtonItem";
            newBackstageViewButtonItem.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(newBackstageViewButtonItem_ItemClick);
            // openBackstageViewButtonItem
            resources.ApplyResources(openBackstageViewButtonItem, "openBackstageViewButtonItem");
            openBackstageViewButtonItem.ImageIndex = 7;
            openBackstageViewButtonItem.Name = "openBackstageViewButtonItem";
            openBackstageViewButtonItem.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(openBackstageViewButtonItem_ItemClick);
            // saveBackstageViewButtonItem
            resources.ApplyResources(saveBackstageViewButtonItem, "saveBackstageViewButtonItem");
            saveBackstageViewButtonItem.ImageIndex = 2;
            saveBackstageViewButtonItem.Name = "saveBackstageViewButtonItem";
            saveBackstageViewButtonItem.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(saveBackstageViewButtonItem_ItemClick);
            // saveAsBackstageViewButtonItem
            resources.ApplyResources(saveAsBackstageViewButtonItem, "saveAsBackstageViewButtonItem");
            saveAsBackstageViewButtonItem.ImageIndex = 2;
            saveAsBackstageViewButtonItem.Name = "saveAsBackstageViewButtonItem";
            saveAsBackstageViewButtonItem.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(saveAsBackstageViewButtonItem_ItemClick);
            // optionsBackstageViewButtonItem
            resources.ApplyResources(optionsBackstageViewButtonItem, "optionsBackstageViewButtonItem");
            optionsBackstageViewButtonItem.CloseBackstageViewOnClick = false;
            optionsBackstageViewButtonItem.ImageIndex = 5;
            optionsBackstageViewButtonItem.Name = "optionsBackstageViewButtonItem";
            optionsBackstageViewButtonItem.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(optionsBackstageViewButtonItem_ItemClick);
            // helpBackstageViewButtonItem
            resources.ApplyResources(helpBackstageViewButtonItem, "helpBackstageViewButtonItem");
            helpBackstageViewButtonItem.CloseBackstageViewOnClick = false;
            helpBackstageViewButtonItem.ImageIndex = 1;
            helpBackstageViewButtonItem.Name = "helpBackstageViewButtonItem";
            helpBackstageViewButtonItem.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(helpBackstageViewButtonItem_ItemClick);
            // updateBackstageViewButtonItem
            resources.ApplyResources(updateBackstageViewButtonItem, "updateBackstageViewButtonItem");
            updateBackstageViewButtonItem.CloseBackstageViewOnClick = false;
            updateBackstageViewButtonItem.ImageIndex = 3;
            updateBackstageViewButtonItem.Name = "updateBackstageViewButtonItem";
            updateBackstageViewButtonItem.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(updateBackstageViewButtonItem_ItemClick);
            // aboutBackstageViewButtonItem
            resources.ApplyResources(aboutBackstageViewButtonItem, "aboutBackstageViewButtonItem");
            aboutBackstageViewButtonItem.CloseBackstageViewOnClick = false;
            aboutBackstageViewButtonItem.ImageIndex = 4;
            aboutBackstageViewButtonItem.Name = "aboutBackstageViewButtonItem";
            aboutBackstageViewButtonItem.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(aboutBackstageViewButtonItem_ItemClick);
            // backstageViewItemSeparator1
            backstageViewItemSeparator1.Name = "backstageViewItemSeparator1";
            // closeBackstageViewButtonItem
            resources.ApplyResources(closeBackstageViewButtonItem, "closeBackstageViewButtonItem");
            closeBackstageViewButtonItem.CloseBackstageViewOnClick = false;
            closeBackstageViewButtonItem.ImageIndex = 0;
            closeBackstageViewButtonItem.Name = "closeBackstageViewButtonItem";
            closeBackstageViewButtonItem.ItemClick += new DevExpress.XtraBars.Ribbon.BackstageViewItemEventHandler(closeBackstageViewButtonItem_ItemClick);
            // imageCollection24
            resources.ApplyResources(imageCollection24, "imageCollection24");
            imageCollection24.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject("imageCollection24.ImageStream");
            imageCollection24.Images.SetKeyName(0, "cancel.png");
            imageCollection24.Images.SetKeyName(1, "files.png");
            imageCollection24.Images.SetKeyName(2, "folder.png");
            imageCollection24.Images.SetKeyName(3, "ok.png");
            imageCollection24.Images.SetKeyName(4, "close_b.png");
            imageCollection24.Images.SetKeyName(5, "help.png");
            // barButtonItem1
            resources.ApplyResources(barButtonItem1, "barButtonItem1");
            barButtonItem1.Id = 7;
            barButtonItem1.LargeImageIndex = 3;
            barButtonItem1.LargeImageIndexDisabled = 3;
            barButtonItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, importAGS31BarButtonItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
                new DevExpress.XtraBars.LinkPersistInfo(importAGS4BarButtonItem)});
            barButtonItem1.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesTextDescription;
            barButtonItem1.Name = "barButtonItem1";
            // importAGS31BarButtonItem
            resources.ApplyResources(importAGS31BarButtonItem, "importAGS31BarButtonItem");
            importAGS31BarButtonItem.Id = 42;
            importAGS31BarButtonItem.ImageIndex = 0;
            importAGS31BarButtonItem.LargeImageIndex = 3;
            importAGS31BarButtonItem.Name = "importAGS31BarButtonItem";
            importAGS31BarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(importAGS31BarButtonItem_ItemClick);
            // importAGS4BarButtonItem
            resources.ApplyResources(importAGS4BarButtonItem, "importAGS4BarButtonItem");
            importAGS4BarButtonItem.Id = 46;
            importAGS4BarButtonItem.LargeImageIndex = 3;
            importAGS4BarButtonItem.Name = "importAGS4BarButtonItem";
            importAGS4BarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(importAGS4BarButtonItem_ItemClick);
            // barButtonItem2
            resources.ApplyResources(barButtonItem2, "barButtonItem2");
            barButtonItem2.Id = 8;
            barButtonItem2.ImageIndex = 1;
            barButtonItem2.ImageIndexDisabled = 1;
            barButtonItem2.LargeImageIndex = 4;
            barButtonItem2.LargeImageIndexDisabled = 4;
            barButtonItem2.Name = "barButtonItem2";
            barButtonItem2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // barSubItem1
            resources.ApplyResources(barSubItem1, "barSubItem1");
            barSubItem1.Id = 40;
            barSubItem1.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesTextDescription;
            barSubItem1.Name = "barSubItem1";
            // barListItem1
            resources.ApplyResources(barListItem1, "barListItem1");
            barListItem1.Id = 43;
            barListItem1.Name = "barListItem1";
            // barButtonItem4
            resources.ApplyResources(barButtonItem4, "barButtonItem4");
            barButtonItem4.Id = 45;
            barButtonItem4.Name = "barButtonItem4";
            // aboutBarButtonItem
            resources.ApplyResources(aboutBarButtonItem, "aboutBarButtonItem");
            aboutBarButtonItem.Id = 47;
            aboutBarButtonItem.LargeImageIndex = 1;
            aboutBarButtonItem.Name = "aboutBarButtonItem";
            aboutBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(aboutBarButtonItem_ItemClick);
            // closeBarButtonItem
            resources.ApplyResources(closeBarButtonItem, "closeBarButtonItem");
            closeBarButtonItem.Id = 50;
            closeBarButtonItem.LargeImageIndex = 0;
            closeBarButtonItem.Name = "closeBarButtonItem";
            closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(closeBarButtonItem_ItemClick);
            // updateBarButtonItem
            resources.ApplyResources(updateBarButtonItem, "updateBarButtonItem");
            updateBarButtonItem.Id = 51;
            updateBarButtonItem.LargeImageIndex = 2;
            updateBarButtonItem.Name = "updateBarButtonItem";
            updateBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(updateBarButtonItem_ItemClick);
            // excelExportbarButtonItem
            resources.ApplyResources(excelExportbarButtonItem, "excelExportbarButtonItem");
            excelExportbarButtonItem.Id = 53;
            excelExportbarButtonItem.LargeImageIndex = 6;
            excelExportbarButtonItem.Name = "excelExportbarButtonItem";
            excelExportbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(excelExportbarButtonItem_ItemClick);
            // accessExportBarButtonItem
            resources.ApplyResources(accessExportBarButtonItem, "accessExportBarButtonItem");
            accessExportBarButtonItem.Id = 54;
            accessExportBarButtonItem.LargeImageIndex = 7;
            accessExportBarButtonItem.Name = "accessExportBarButtonItem";
            accessExportBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(accessExportBarButtonItem_ItemClick);
            // geodinExportBarButtonItem
            resources.ApplyResources(geodinExportBarButtonItem, "geodinExportBarButtonItem");
            geodinExportBarButtonItem.Id = 55;
            geodinExportBarButtonItem.LargeImageIndex = 11;
            geodinExportBarButtonItem.Name = "geodinExportBarButtonItem";
            geodinExportBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(geodinExportBarButtonItem_ItemClick);
            // barButtonItem10
            resources.ApplyResources(barButtonItem10, "barButtonItem10");
            barButtonItem10.Id = 56;
            barButtonItem10.LargeImageIndex = 5;
            barButtonItem10.Name = "barButtonItem10";
            barButtonItem10.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // validateBarButtonItem
            validateBarButtonItem.Appearance.Options.UseTextOptions = true;
            validateBarButtonItem.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(validateBarButtonItem, "validateBarButtonItem");
            validateBarButtonItem.Id = 57;
            validateBarButtonItem.ImageIndex = 3;
            validateBarButtonItem.LargeImageIndex = 9;
            validateBarButtonItem.Name = "validateBarButtonItem";
            validateBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            validateBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(validateBarButtonItem_ItemClick);
            // mergeBarButtonItem
            resources.ApplyResources(mergeBarButtonItem, "mergeBarButtonItem");
            mergeBarButtonItem.Id = 58;
            mergeBarButtonItem.LargeImageIndex = 10;
            mergeBarButtonItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, mergeSelectionBarButtonItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
                new DevExpress.XtraBars.LinkPersistInfo(mergeFolderBarButtonItem)});
            mergeBarButtonItem.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesTextDescription;
            mergeBarButtonItem.Name = "mergeBarButtonItem";
            // mergeSelectionBarButtonItem
            resources.ApplyResources(mergeSelectionBarButtonItem, "mergeSelectionBarButtonItem");
            mergeSelectionBarButtonItem.Id = 76;
            mergeSelectionBarButtonItem.LargeImageIndex = 3;
            mergeSelectionBarButtonItem.Name = "mergeSelectionBarButtonItem";
            mergeSelectionBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mergeSelectionBarButtonItem_ItemClick);
            // mergeFolderBarButtonItem
            resources.ApplyResources(mergeFolderBarButtonItem, "mergeFolderBarButtonItem");
            mergeFolderBarButtonItem.Id = 77;
            mergeFolderBarButtonItem.LargeImageIndex = 4;
            mergeFolderBarButtonItem.Name = "mergeFolderBarButtonItem";
            mergeFolderBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mergeFolderBarButtonItem_ItemClick);
            // wizzardBarButtonItem
            wizzardBarButtonItem.Appearance.Options.UseTextOptions = true;
            wizzardBarButtonItem.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(wizzardBarButtonItem, "wizzardBarButtonItem");
            wizzardBarButtonItem.Id = 59;
            wizzardBarButtonItem.LargeImageIndex = 8;
            wizzardBarButtonItem.Name = "wizzardBarButtonItem";
            wizzardBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(wizzardBarButtonItem_ItemClick);
            // barButtonItem14
            resources.ApplyResources(barButtonItem14, "barButtonItem14");
            barButtonItem14.Id = 60;
            barButtonItem14.LargeImageIndex = 12;
            barButtonItem14.Name = "barButtonItem14";
            // barButtonItem15
            resources.ApplyResources(barButtonItem15, "barButtonItem15");
            barButtonItem15.Id = 61;
            barButtonItem15.LargeImageIndex = 13;
            barButtonItem15.Name = "barButtonItem15";
            // agsExportBarButtonItem
            resources.ApplyResources(agsExportBarButtonItem, "agsExportBarButtonItem");
            agsExportBarButtonItem.Id = 62;
            agsExportBarButtonItem.LargeImageIndex = 5;
            agsExportBarButtonItem.Name = "agsExportBarButtonItem";
            agsExportBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(agsExportBarButtonItem_ItemClick);
            // enableEditDataBarButtonItem
            enableEditDataBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(enableEditDataBarButtonItem, "enableEditDataBarButtonItem");
            enableEditDataBarButtonItem.Id = 63;
            enableEditDataBarButtonItem.LargeImageIndex = 15;
            enableEditDataBarButtonItem.Name = "enableEditDataBarButtonItem";
            enableEditDataBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(enableEditDataBarButtonItem_ItemClick);
            // barLinkContainerItem2
            resources.ApplyResources(barLinkContainerItem2, "barLinkContainerItem2");
            barLinkContainerItem2.Id = 66;
            barLinkContainerItem2.Name = "barLinkContainerItem2";
            // barButtonItem3
            resources.ApplyResources(barButtonItem3, "barButtonItem3");
            barButtonItem3.Id = 75;
            barButtonItem3.Name = "barButtonItem3";
            // barButtonItem5
            resources.ApplyResources(barButtonItem5, "barButtonItem5");
            barButtonItem5.Id = 78;
            barButtonItem5.ImageIndex = 5;
            barButtonItem5.Name = "barButtonItem5";
            // barButtonItem6
            resources.ApplyResources(barButtonItem6, "barButtonItem6");
            barButtonItem6.Id = 79;
            barButtonItem6.Name = "barButtonItem6";
            // helpBarButtonItem
            resources.ApplyResources(helpBarButtonItem, "helpBarButtonItem");
            helpBarButtonItem.Id = 80;
            helpBarButtonItem.ImageIndex = 5;
            helpBarButtonItem.Name = "helpBarButtonItem";
            helpBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(helpBarButtonItem_ItemClick);
            // imageCollection32
            resources.ApplyResources(imageCollection32, "imageCollection32");
            imageCollection32.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject("imageCollection32.ImageStream");
            imageCollection32.Images.SetKeyName(0, "close_b.png");
            imageCollection32.Images.SetKeyName(1, "info.png");
            imageCollection32.Images.SetKeyName(2, "down.png");
            imageCollection32.Images.SetKeyName(3, "files.png");
            imageCollection32.Images.SetKeyName(4, "folder.png");
            imageCollection32.Images.SetKeyName(5, "notepad.png");
            imageCollection32.Images.SetKeyName(6, "excel.png");
            imageCollection32.Images.SetKeyName(7, "access.png");
            imageCollection32.Images.SetKeyName(8, "wizard.png");
            imageCollection32.Images.SetKeyName(9, "ok.png");
            imageCollection32.Images.SetKeyName(10, "merge.png");
            imageCollection32.Images.SetKeyName(11, "geodin.png");
            imageCollection32.Images.SetKeyName(12, "sort.png");
            imageCollection32.Images.SetKeyName(13, "filter.png");
            imageCollection32.Images.SetKeyName(14, "options.png");
            imageCollection32.Images.SetKeyName(15, "table_edit.png");
            imageCollection32.Images.SetKeyName(16, "help.png");
            // HomePage
            HomePage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { ribbonPageGroup2, ribbonPageGroup1 });
            HomePage.Name = "HomePage";
            resources.ApplyResources(HomePage, "HomePage");
            // ribbonPageGroup2
            ribbonPageGroup2.AllowTextClipping = false;
            ribbonPageGroup2.ItemLinks.Add(wizzardBarButtonItem);
            ribbonPageGroup2.Name = "ribbonPageGroup2";
            ribbonPageGroup2.ShowCaptionButton = false;
            resources.ApplyResources(ribbonPageGroup2, "ribbonPageGroup2");
            // ribbonPageGroup1
            ribbonPageGroup1.ItemLinks.Add(closeBarButtonItem);
            ribbonPageGroup1.Name = "ribbonPageGroup1";
            ribbonPageGroup1.ShowCaptionButton = false;
            resources.ApplyResources(ribbonPageGroup1, "ribbonPageGroup1");
            ribbonPageGroup1.Visible = false;
            // dataRibbonPage
            dataRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { ribbonPageGroup3, dataToolsRibbonPageGroup, exportRibbonPageGroup });
            dataRibbonPage.Name = "dataRibbonPage";
            resources.ApplyResources(dataRibbonPage, "dataRibbonPage");
            // ribbonPageGroup3
            ribbonPageGroup3.AllowTextClipping = false;
            ribbonPageGroup3.ImageIndex = 1;
            ribbonPageGroup3.ItemLinks.Add(barButtonItem1);
            ribbonPageGroup3.ItemLinks.Add(barButtonItem2);
            ribbonPageGroup3.ItemLinks.Add(barButtonItem10);
            ribbonPageGroup3.Name = "ribbonPageGroup3";
            ribbonPageGroup3.ShowCaptionButton = false;
            resources.ApplyResources(ribbonPageGroup3, "ribbonPageGroup3");
            // dataToolsRibbonPageGroup
            dataToolsRibbonPageGroup.ItemLinks.Add(enableEditDataBarButtonItem);
            dataToolsRibbonPageGroup.ItemLinks.Add(validateBarButtonItem);
            dataToolsRibbonPageGroup.ItemLinks.Add(mergeBarButtonItem, false, "", "", true);
            dataToolsRibbonPageGroup.Name = "dataToolsRibbonPageGroup";
            dataToolsRibbonPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(dataToolsRibbonPageGroup, "dataToolsRibbonPageGroup");
            // exportRibbonPageGroup
            exportRibbonPageGroup.AllowTextClipping = false;
            exportRibbonPageGroup.ItemLinks.Add(excelExportbarButtonItem);
            exportRibbonPageGroup.ItemLinks.Add(accessExportBarButtonItem);
            exportRibbonPageGroup.ItemLinks.Add(geodinExportBarButtonItem);
            exportRibbonPageGroup.ItemLinks.Add(agsExportBarButtonItem);
            exportRibbonPageGroup.Name = "exportRibbonPageGroup";
            exportRibbonPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(exportRibbonPageGroup, "exportRibbonPageGroup");
            // aboutRibbonPage
            aboutRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { updateRibbonPageGroup, aboutRibbonPageGroup });
            aboutRibbonPage.Name = "aboutRibbonPage";
            resources.ApplyResources(aboutRibbonPage, "aboutRibbonPage");
            // updateRibbonPageGroup
            updateRibbonPageGroup.ItemLinks.Add(updateBarButtonItem);
            updateRibbonPageGroup.Name = "updateRibbonPageGroup";
            updateRibbonPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(updateRibbonPageGroup, "updateRibbonPageGroup");
            // aboutRibbonPageGroup
            aboutRibbonPageGroup.AllowTextClipping = false;
            aboutRibbonPageGroup.ItemLinks.Add(aboutBarButtonItem);
            aboutRibbonPageGroup.Name = "aboutRibbonPageGroup";
            aboutRibbonPageGroup.ShowCaptionButton = false;
            resources.ApplyResources(aboutRibbonPageGroup, "aboutRibbonPageGroup");
            // repositoryItemProgressBar1
            repositoryItemProgressBar1.LookAndFeel.SkinName = "Caramel";
            repositoryItemProgressBar1.LookAndFeel.UseDefaultLookAndFeel = false;
            repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // ribbonStatusBar
            resources.ApplyResources(ribbonStatusBar, "ribbonStatusBar");
            ribbonStatusBar.Name = "ribbonStatusBar";
            ribbonStatusBar.Ribbon = ribbon;
            ribbonStatusBar.ShowSizeGrip = false;
            // backstageViewButtonItem4
            resources.ApplyResources(backstageViewButtonItem4, "backstageViewButtonItem4");
            backstageViewButtonItem4.Name = "backstageViewButtonItem4";
            // backstageViewButtonItem8
            resources.ApplyResources(backstageViewButtonItem8, "backstageViewButtonItem8");
            backstageViewButtonItem8.ImageIndex = 2;
            backstageViewButtonItem8.Name = "backstageViewButtonItem8";
            // backstageViewButtonItem9
            resources.ApplyResources(backstageViewButtonItem9, "backstageViewButtonItem9");
            backstageViewButtonItem9.ImageIndex = 2;
            backstageViewButtonItem9.Name = "backstageViewButtonItem9";
            // barSubItem2
            barSubItem2.Id = 58;
            barSubItem2.LargeImageIndex = 10;
            barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, mergeSelectionBarButtonItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
                new DevExpress.XtraBars.LinkPersistInfo(mergeFolderBarButtonItem)});
            barSubItem2.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesTextDescription;
            barSubItem2.Name = "barSubItem2";
            // alertControl
            alertControl.AllowHotTrack = false;
            alertControl.AppearanceCaption.Options.UseTextOptions = true;
            alertControl.AppearanceCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            alertControl.AppearanceCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            alertControl.AppearanceText.Options.UseTextOptions = true;
            alertControl.AppearanceText.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            alertControl.AppearanceText.TextOptions.Trimming = DevExpress.Utils.Trimming.Word;
            alertControl.AppearanceText.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            alertControl.AutoFormDelay = 2000;
            alertControl.ControlBoxPosition = DevExpress.XtraBars.Alerter.AlertFormControlBoxPosition.Right;
            alertControl.FormMaxCount = 1;
            alertControl.ShowPinButton = false;
            alertControl.ShowToolTips = false;
            alertControl.BeforeFormShow += new DevExpress.XtraBars.Alerter.AlertFormEventHandler(alertControl_BeforeFormShow);
            // Form
            AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainerControl);
            Controls.Add(backstageViewControl);
            Controls.Add(ribbonStatusBar);
            Controls.Add(ribbon);
            Name = "Form";
            Ribbon = ribbon;
            StatusBar = ribbonStatusBar;
            FormClosing += new FormClosingEventHandler(Form_FormClosing);
            Shown += new EventHandler(Form_Shown);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl).EndInit();
            splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)treeList).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)ribbon).EndInit();
            ((System.ComponentModel.ISupportInitialize)barAndDockingController).EndInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection16).EndInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection24).EndInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection32).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemProgressBar1).EndInit();
            ResumeLayout(false);
        }
        #endregion

        #region Events

        #region Form Events
        /// <summary>
        /// Runs when the window is first displayed. The order is: close the startup splash, hook
        /// the importer events, create a blank project, run the optional update check, then open
        /// the optional wizard.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            // The startup splash closes first, before the importer events are hooked.
            // NewProject(false) then sets up a blank project without asking.
            SplashFormController.Close(this);

            // These events are static on FileImporter, so the handlers receive messages from every
            // importer instance, including those created later on worker threads for imports,
            // exports and merges.
            FileImporter.FileImportMessage += FileImporter_FileImportMessage;
            FileImporter.ContinueProcessing += FileImporter_ContinueProcessing;

            NewProject(false);

            // Update application automatic at startup
            if (Application.UpdateSettings.UpdateAtStartUp)
            {
                try
                {
                    // Applies the proxy settings to the updater first, so the update request made
                    // below uses them.
                    PrepeareAutoUpdater();

                    // A ClickOnce-deployed copy updates through its deployment; any other install
                    // checks the configured URL. Failures are only logged so startup continues.
                    if (ApplicationDeployment.IsNetworkDeployed)
                        AutoUpdater.Update(this, true, Application.ProxySettings.UseProxy, ApplicationDeployment.CurrentDeployment);
                    else
                        AutoUpdater.Update(this, Application.UpdateSettings.Url, true, Application.ProxySettings.UseProxy);
                }
                catch (Exception ex)
                {
                    Log.Error(ex.Message);
                }
            }

            // The wizard handler is called directly with null event arguments; it does not read
            // them.
            if(Application.WizardAtStartUp)
                wizzardBarButtonItem_ItemClick(this, null);
        }

        /// <summary>
        /// Every close request goes through this handler, including the ribbon and backstage close
        /// buttons, because both end in Close.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any answer other than Yes cancels closing. The project is disposed only when the
            // user confirms.
            if (DialogResult.Yes != ShowMessageBox(Resources.application_exit, Resources.application_exit_message, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                e.Cancel = true;
            }
            else
                project.Dispose();
        }
        #endregion

        /// <summary>
        /// Called by the importer when it needs a yes/no decision mid-process. It may be raised on
        /// a worker thread, and ShowMessageBox marshals to the UI thread and blocks until the user
        /// answers.
        /// </summary>
        private bool FileImporter_ContinueProcessing(
           string title,
           string message)
        {
            // Returns true only for a Yes answer; any other result tells the importer to stop.
            if (DialogResult.Yes == ShowMessageBox(title, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Info messages go both to the splash status and to the log. Warnings, errors and
        /// exceptions are only collected for NotifyForErrors, and success messages are only logged.
        /// </summary>
        private void FileImporter_FileImportMessage(Error error)
        {
            // A message whose type is not named in one of these cases is neither logged nor
            // collected.
            switch (error.Type)
            {
                case ErrorType.Progress:
                    // LogProgress moves to the UI thread before it writes to the splash, so this
                    // works while the importer runs on a worker.
                    LogProgress(error.Message);
                    Log.Info(error.Message);
                    break;
                case ErrorType.Warning:
                case ErrorType.Error:
                case ErrorType.Exception:
                    // Warnings are collected along with errors, so a run that produces only
                    // warnings still ends with the warnings dialog from NotifyForErrors.
                    errorList.Add(error);
                    Log.Error(string.Format("Error: {0}; SubError: {1}", error.Message, error.SubMessage));
                    break;
                case ErrorType.Informational:
                    Log.Info(error.Message);
                    break;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Unhooks the handlers before disposing the old project so a late event from it cannot
        /// touch the new state. OnProjectChange is raised at the end to refresh the window title.
        /// </summary>
        private void NewProject(bool askUser)
        {
            // With askUser false, as at startup and in the wizard, the check short-circuits and no
            // dialog appears; with true, any answer other than Yes leaves the current project and
            // view untouched.
            if (askUser && DialogResult.Yes != ShowMessageBox(Resources.project_newProject, Resources.project_newProject_message, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return;

            // Clear data
            ClearData();

            // Dispose current project
            if (project != null)
            {
                // The view is already cleared at this point, so the grid is unbound from any table
                // of the project about to be disposed.
                project.ProjectChange -= project_ProjectChange;
                project.ProjectLoad -= project_ProjectLoad;

                project.Dispose();
            }

            // On the first call the null check passes because the field initializer already
            // created a Project; that handlerless instance is the one disposed above.
            project = new Project();
            project.ProjectChange += project_ProjectChange;
            project.ProjectLoad += project_ProjectLoad;

            project.OnProjectChange();
        }

        /// <summary>
        /// Works from any thread, because LoadData and its helpers marshal their control work. A
        /// project without an importer leaves the view unchanged.
        /// </summary>
        private void project_ProjectLoad()
        {
            if (project.FileImporter != null)
                LoadData();
        }

        private void project_ProjectChange()
        {
            // ProjectChange can be raised from the worker threads that load or save a project, so
            // the title update is marshalled to the UI thread.
            if (InvokeRequired)
            {
                // The delegate points back at this method, and Invoke blocks the raising thread
                // until the title has been set on the UI thread.
                SetFormTitleDelegate s = new SetFormTitleDelegate(project_ProjectChange);
                Invoke(s);
            }
            else
            {
                // For example, an application title of "Import" and a project title of "Site A"
                // give the window caption "Import - Site A".
                Text = string.Format("{0} - {1}", Application.Title, project.Title);
            }
        }

        /// <summary>
        /// Writes only to the log, unlike LogProgress, which also updates the splash form.
        /// </summary>
        private void LogStatus(string status)
        {
            Log.Info(status);
        }

        /// <summary>
        /// Print progress to the current splash form.
        /// </summary>
        private void LogProgress(string progress)
        {
            // Invoke is synchronous, so the importer thread waits until the splash label shows the
            // new text.
            if (InvokeRequired)
            {
                StatusLabelDelegate d = new StatusLabelDelegate(LogProgress);
                Invoke(d, new object[] { progress });
            }
            else
            {
                // Messages that arrive after ExitSplash has cleared the field are still logged by
                // the caller but are not shown.
                if (splashForm != null)
                    splashForm.Status_Text(progress);
            }
        }

        /// <summary>
        /// Used by LoadData and treeList_MouseClick to unhide the split container and the grid that
        /// ClearData hides.
        /// </summary>
        private void ShowControl(Control control)
        {
            if (InvokeRequired)
            {
                ShowControlDelegate d = new ShowControlDelegate(ShowControl);
                Invoke(d, new object[] { control });
            }
            else
            {
                control.Show();
            }
        }

        /// <summary>
        /// Because the result comes back through Invoke, a worker thread that asks a question waits
        /// until the user answers before it continues.
        /// </summary>
        private DialogResult ShowMessageBox(
            string title,
            string message,
            MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            if (InvokeRequired)
            {
                MessageBoxDelegate d = new MessageBoxDelegate(ShowMessageBox);
                return (DialogResult)Invoke(d, new object[] { title, message, buttons, icon });
            }
            else
            {
                // XtraMessageBox.Show takes the text before the caption, so message and title swap
                // places in this call. The form's LookAndFeel makes the box follow the current
                // skin, and the first button is the default.
                return XtraMessageBox.Show(LookAndFeel, this, message, title, buttons, icon, MessageBoxDefaultButton.Button1);
            }
        }

        private void ShowAlertMessage(string title, string message)
        {
            if (InvokeRequired)
            {
                ShowAlertDelegate d = new ShowAlertDelegate(ShowAlertMessage);
                Invoke(d, new object[] { title, message });
            }
            else
            {
                // The message is wrapped in line breaks, so "Operation completed!" is sent as
                // "\nOperation completed!\n" and appears with a blank line above and below it.
                alertControl.Show(this, title, string.Format("\n{0}\n", message));
            }
        }

        /// <summary>
        /// The dialog is modal and owned by this window. A worker that reaches it through Invoke
        /// stays blocked until the user closes it, so ExitSplash after NotifyForErrors runs only
        /// once the dialog is dismissed. The using block disposes the dialog after it closes.
        /// </summary>
        private void ShowErrorMessage(
           string title,
           string errorMessage,
           string errorDetails,
           ErrorForm.Type type)
        {
            if (InvokeRequired)
            {
                ShowErrorDelegate d = new ShowErrorDelegate(ShowErrorMessage);
                Invoke(d, new object[] { title, errorMessage, errorDetails, type });
            }
            else
            {
                using (ErrorForm errorForm = new ErrorForm(title, errorMessage, errorDetails, type, Application.Skin, Icon))
                {
                    errorForm.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Every tree and grid helper follows the same pattern: on a worker thread it re-enters
        /// itself through Invoke, which is synchronous. LoadData depends on this, because it uses
        /// the returned root node straight away to add children.
        /// </summary>
        private TreeListNode AddTreeListNode(object nodeData, TreeListNode node, object tag)
        {
            if (InvokeRequired)
            {
                AddTreeListNodeDelegate d = new AddTreeListNodeDelegate(AddTreeListNode);
                return (TreeListNode)Invoke(d, new object[] { nodeData, node, tag });
            }
            else
            {
                // Each element of nodeData fills one tree column; only tableColumn exists, so
                // callers pass one-element arrays. A null parent makes the node a root.
                return treeList.AppendNode(nodeData, node, tag);
            }
        }

        /// <summary>
        /// Called at the end of LoadData so the table nodes are visible under the root without the
        /// user expanding it.
        /// </summary>
        private void ExpandTreeList()
        {
            if (InvokeRequired)
            {
                ExpandTreeListDelegate d = new ExpandTreeListDelegate(ExpandTreeList);
                Invoke(d);
			}
			else
			{
				treeList.ExpandAll();
			}
		}	

        /// <summary>
        /// ShowDialog does not dispose the form when it closes, so it is disposed explicitly after
        /// the dialog returns.
        /// </summary>
        private void aboutBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog(this);
            aboutBox.Dispose();
        }

        /// <summary>
        /// Forwards with null event arguments; the close handler does not read them.
        /// </summary>
        private void closeBackstageViewButtonItem_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {
            closeBarButtonItem_ItemClick(sender, null);
        }

        private void importAGS31BarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // OpenFileDialog is the aliased wrapper type, not the WinForms dialog; GetFile returns
            // the chosen path.
            string filePath = OpenFileDialog.GetFile(Resources.fileBrowser_ags3fileFilter);

            // File.Exists returns false for a null or empty path, so this check also ends the
            // handler when the dialog is cancelled.
            if (!System.IO.File.Exists(filePath))
                return;


            // The splash is created and shown on the UI thread before the worker starts, so
            // LogProgress already has a target for the first progress message.
            splashForm = new SplashFrame(false);
            ShowWindow(splashForm);


            // The view is cleared before the worker starts, so the grid no longer binds to a table
            // of the importer that is about to be replaced.
            ClearData();

            #region Thread
            // Each operation runs on its own STA thread, with the application's culture copied
            // over so parsing and messages match the UI thread. workingThread keeps only the
            // latest thread; earlier ones are not joined or tracked.
            workingThread = new Thread(delegate()
            {
                // The importer is stored in the project before validation. An invalid file
                // therefore still replaces the previous importer even though the tree is not
                // reloaded.
                project.FileImporter = new AGS3(filePath);
                // Validate decides IsValid; only a valid file goes on to Process, which builds the
                // tables that LoadData reads.
                project.FileImporter.Validate();
                if (project.FileImporter.IsValid)
                {
                    project.FileImporter.Process();
                    // The report comes before LoadData, so any alert or dialog appears while the
                    // tree is still empty. A warnings dialog blocks the worker until it is closed.
                    NotifyForErrors(true);
                    LoadData();
                }
                else
                {
                    // An invalid file that recorded no errors ends with no message, only the
                    // closing splash.
                    NotifyForErrors(false);
                }
                // Called from the worker; ExitSplash closes the splash on this thread and resets
                // the shared field.
                ExitSplash();
            });
            workingThread.CurrentCulture = Application.CurrentCulture;
            workingThread.CurrentUICulture = Application.CurrentUICulture;
            workingThread.SetApartmentState(ApartmentState.STA);
            workingThread.Start();
            #endregion
        }

        /// <summary>
        /// Runs on worker threads after import and merge. Every control access goes through the
        /// Invoke-wrapped helpers, and ClearData also resets the export buttons before
        /// EnableDataGroups sets them again.
        /// </summary>
        private void LoadData()
        {
            // The merge and project-load paths reach this method without clearing first, so the
            // old tree and grid are removed here before the new ones are built.
            ClearData();

            if (project.FileImporter == null)
                return;

            TreeListNode root;

            // The project id is both the displayed text and the tag of the root node, which is why
            // treeList_MouseClick finds no table for a click on the root.
            root = AddTreeListNode(new object[] { project.FileImporter.ProjectID }, null, project.FileImporter.ProjectID);

            foreach (File.Core.Data.Table table in project.FileImporter.SourceTables.Values)
            {
                // Each table must carry a "TableDescription" extended property; without one,
                // ToString on the missing value throws on the worker thread. The node tag is the
                // bare table name, which treeList_MouseClick uses as the key into SourceTables.
                AddTreeListNode(new object[] { string.Format("{0} ({1})", table.TableName, table.ExtendedProperties["TableDescription"].ToString()) }, root, table.TableName);
            }

            // Makes the tree visible again; the grid stays hidden until the user picks a table.
            ShowControl(splitContainerControl);
            // Called directly and not through Invoke; it only sets bar item properties. It needs
            // project.FileImporter to be non-null, which the check above guarantees.
            EnableDataGroups(true);
            ExpandTreeList();
        }

        /// <summary>
        /// Resets the view to its no-data state: no tree nodes, no grid source or columns, the tree
        /// and grid hidden and the data buttons disabled.
        /// </summary>
        private void ClearData()
        {
            if (InvokeRequired)
            {
                ClearDataDelegate d = new ClearDataDelegate(ClearData);
                Invoke(d);
            }
            else
            {
                treeList.ClearNodes();
                gridControl.DataSource = null;
                gridView1.ViewCaption = " ";
                gridView1.Columns.Clear();
                // Both the grid and its container are hidden, so LoadData and treeList_MouseClick
                // have to show them again.
                gridControl.Visible = false;

                splitContainerControl.Visible = false;

                // Trace: these two lines set AGS export and merge to true, then
                // EnableDataGroups(false) turns AGS export off again with the other export and
                // tool buttons. Merge ends enabled, so a merge can start with no data loaded.
                agsExportBarButtonItem.Enabled = true;
                mergeBarButtonItem.Enabled = true;
                EnableDataGroups(false);
            }
        }

        /// <summary>
        /// Worked cases: two warnings, no errors, showOKMessageBox true gives the "Operation
        /// completed!" alert, then the warnings dialog. One error with showOKMessageBox false gives
        /// the errors dialog. An empty list with false shows nothing at all. Every dialog is
        /// reached through Invoke, so the calling worker waits until it is closed.
        /// </summary>
        private void NotifyForErrors(bool showOKMessageBox)
        {
            // A run with only warnings or info still counts as success here, so the "Operation
            // completed!" alert can be shown and then followed by the warnings dialog below.
            if (errorList.Where(x => x.Type == ErrorType.Error || x.Type == ErrorType.Exception).Count() == 0 && showOKMessageBox)
                ShowAlertMessage(Application.Title, "Operation completed!");
            // Nothing else to report, so the list is left as is and the splash status is not
            // changed.
            if (errorList.Count == 0)
                return;

            // The status is written before the dialog opens, so the splash behind it reads the
            // error text while the user reads the details.
            if (splashForm != null)
                splashForm.Status_Text(Resources.error_occurred);

            // With showOKMessageBox true, errors fall through to the else branch and are shown
            // under the warning title and type. The errors dialog is used only when the caller
            // reported failure.
            if (errorList.Where(x => x.Type == ErrorType.Error || x.Type == ErrorType.Exception).Count() != 0 && !showOKMessageBox)
            {
                string message = "Some errors occurred during last process!";
                // Grouping on type, message and sub-message turns repeated identical errors into
                // one line. For example, 40 rows with the same missing-unit warning show up once.
                var grouped = from er in errorList group er by new { er.Type, er.Message, er.SubMessage };
                string detailes = "";

                // Each group becomes one line of the form "Type: Message SubMessage" plus a
                // newline. For example, an Error with message "Missing unit" and an empty
                // sub-message gives "Error: Missing unit  " with two trailing spaces. A null
                // sub-message differs from "" but formats as empty text.
                foreach (var group in grouped)
                    detailes += string.Format("{0}: {1} {2} {3}", group.Key.Type, group.Key.Message, (group.Key.SubMessage != "" ? string.Format("{0}", group.Key.SubMessage) : ""), Environment.NewLine);

                ShowErrorMessage(Resources.import_error, message, detailes, ErrorForm.Type.Error);
            }
            else
            {
                string message = "Some warnings occurred during last process!";
                // Uses the same grouping and line format as the errors branch, shown under the
                // warning title and dialog type.
                var grouped = from er in errorList group er by new { er.Type, er.Message, er.SubMessage };
                string detailes = "";

                foreach (var group in grouped)
                    detailes += string.Format("{0}: {1} {2} {3}", group.Key.Type, group.Key.Message, (group.Key.SubMessage != "" ? string.Format("{0}", group.Key.SubMessage) : ""), Environment.NewLine);

                ShowErrorMessage(Resources.import_warning, message, detailes, ErrorForm.Type.Warning);
            }

            // The list is static and shared by every import, export and merge. Clearing it here is
            // the only reset, so a call that returns early above keeps the entries for the next
            // run.
            errorList.Clear();
        }

        /// <summary>
        /// When enabling, the newer-format export and merging stay on only for AGS4 data. Merge is
        /// never disabled when enable is false, so after ClearData it stays enabled.
        /// </summary>
        private void EnableDataGroups(bool enable)
        {
            // The chained assignment sets all four export buttons to the same value in one
            // statement.
            accessExportBarButtonItem.Enabled = agsExportBarButtonItem.Enabled = geodinExportBarButtonItem.Enabled = excelExportbarButtonItem.Enabled = enable;

            // Grid editing and validation are offered only while data is loaded.
            enableEditDataBarButtonItem.Enabled = validateBarButtonItem.Enabled = enable;

            // enable is checked first, so FileImporter is read only when data is present;
            // ClearData calls this with false even when no importer exists.
            if (enable && project.FileImporter.Type != ImportType.AGS4)
            {
                // Trace: with AGS3 data loaded, the Excel, Access and GeODin exports stay on,
                // while AGS export and merge are turned off.
                agsExportBarButtonItem.Enabled = false;
                mergeBarButtonItem.Enabled = false;
            }
        }

        /// <summary>
        /// Same flow as the AGS3 import, with the AGS4 file filter and importer. Data loaded this
        /// way leaves AGS export and merge enabled.
        /// </summary>
        private void importAGS4BarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string filePath = OpenFileDialog.GetFile(Resources.fileBrowser_ags4fileFilter);

            if (!System.IO.File.Exists(filePath))
                return;

            splashForm = new SplashFrame(false);
            ShowWindow(splashForm);

            ClearData();

            #region Thread
            workingThread = new Thread(delegate()
            {
                // As in the AGS3 path, the new importer replaces the project's importer before
                // validation runs.
                project.FileImporter = new AGS4(filePath);
                project.FileImporter.Validate();
                if (project.FileImporter.IsValid)
                {
                    project.FileImporter.Process();
                    NotifyForErrors(true);
                    LoadData();
                }
                else
                {
                    NotifyForErrors(false);
                }
                ExitSplash();
            });
            workingThread.CurrentCulture = Application.CurrentCulture;
            workingThread.CurrentUICulture = Application.CurrentUICulture;
            workingThread.SetApartmentState(ApartmentState.STA);
            workingThread.Start();
            #endregion
        }

        /// <summary>
        /// Runs on the UI thread, so it sets the grid directly without the Invoke helpers.
        /// </summary>
        private void treeList_MouseClick(object sender, MouseEventArgs e)
        {
            if (project.FileImporter == null)
                return;

            // A click on the root node or on empty space also lands here. The root's tag is the
            // project id and is not a key in SourceTables, so nothing changes. FocusedNode is
            // assumed non-null once data is loaded.
            if (!project.FileImporter.SourceTables.ContainsKey(treeList.FocusedNode.Tag.ToString()))
                return;

            // The table object itself becomes the grid's data source, so edits made in the grid
            // change the same table held in SourceTables.
            gridControl.DataSource = project.FileImporter.SourceTables[treeList.FocusedNode.Tag.ToString()];
            // The caption copies the node text, so a table named X with description Y is captioned
            // "X (Y)".
            gridView1.ViewCaption = treeList.FocusedNode.GetDisplayText(0);
            // PopulateColumns rebuilds the grid columns from the new source; without it the grid
            // would keep the columns of the previously shown table, or none after ClearData.
            gridControl.RefreshDataSource();
            gridView1.PopulateColumns();

            // Columns whose "Export" extended property parses to false are hidden in the grid but
            // stay in the table. bool.Parse throws if the value is anything other than "True" or
            // "False", ignoring case.
            string[] hideColumns = project.FileImporter.SourceTables[treeList.FocusedNode.Tag.ToString()].Columns.Cast<System.Data.DataColumn>().Where(x => x.ExtendedProperties.ContainsKey("Export") && !bool.Parse(x.ExtendedProperties["Export"].ToString())).Select(x => x.ColumnName).ToArray();

            // The column indexer looks columns up by field name, which PopulateColumns set from
            // the data column names, so each hidden name is found.
            foreach (string column in hideColumns)
                gridView1.Columns[column].Visible = false;

            // The grid was hidden by ClearData; it is shown only once a table is bound.
            ShowControl(gridControl);
        }

        /// <summary>
        /// The button is enabled only while data is loaded, so project.FileImporter is set whenever
        /// this runs.
        /// </summary>
        private void excelExportbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // SaveFileDialog is the aliased wrapper type; a cancelled dialog returns a null or
            // empty path, which ends the handler.
            string filePath = SaveFileDialog.SaveFile(Resources.fileBrowser_excelfileFilter);

            if (string.IsNullOrEmpty(filePath))
                return;

            // An existing file is never overwritten here; the user is told and asked for another
            // name.
            if (System.IO.File.Exists(filePath))
            {
                ShowMessageBox(Resources.file_exists, Resources.file_exists_message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // If the chosen file exists, the dialog is shown again through recursion. Each
                // rejection adds a stack frame until the user picks a new name or cancels.
                excelExportbarButtonItem_ItemClick(sender, e);
            }
            else
            {
                splashForm = new SplashFrame(false);
                ShowWindow(splashForm);

                // The first status is set on the UI thread before the worker starts; later status
                // lines come from the worker.
                splashForm.Status_Text("Exporting data ...");

                #region Thread
                workingThread = new Thread(delegate()
                {
                    // The worker writes to the splash form directly, not through Invoke.
                    // splashForm is static and can be replaced if another operation starts before
                    // this one ends.
                    bool success = project.FileImporter.Export(ExportType.Excel, filePath);

                    if (success)
                        splashForm.Status_Text("Data successfully exported!");

                    // A failed export that recorded no errors ends silently, since NotifyForErrors
                    // shows nothing for false with an empty list.
                    NotifyForErrors(success);
                    ExitSplash();
                });
                workingThread.CurrentCulture = Application.CurrentCulture;
                workingThread.CurrentUICulture = Application.CurrentUICulture;
                workingThread.SetApartmentState(ApartmentState.STA);
                workingThread.Start();
                #endregion
            }
        }

        private void ShowWindow(System.Windows.Forms.Form form)
        {
            if (InvokeRequired)
            {
                ShowWindowDelegate d = new ShowWindowDelegate(ShowWindow);
                // d.Invoke runs the delegate on the calling thread, not through Control.Invoke, so
                // a call from a worker thread would recurse with InvokeRequired still true. All
                // calls shown are made on the UI thread.
                d.Invoke(form);
            }
            else
            {
                // Show with an owner keeps the splash above the main window without making it
                // modal, so the window still repaints while the worker runs.
                form.StartPosition = FormStartPosition.CenterScreen;
                form.Show(this);
            }
        }

        /// <summary>
        /// Static because it works only on the static splash field; callers on worker threads reach
        /// the splash form directly, so CloseSplash runs on whatever thread calls it. Nulling the
        /// field afterwards lets LogProgress and NotifyForErrors skip writing to a closed splash.
        /// </summary>
        private static void ExitSplash()
        {
            if (splashForm != null)
            {
                // CloseSplash is called before the field is cleared, so a splash that is already
                // closing is not touched again.
                splashForm.CloseSplash();
                splashForm = null;
            }
        }

        /// <summary>
        /// Same flow as the Excel export, except that the worker body is wrapped in a try block. An
        /// exception from Export becomes an error box, and the splash still closes afterwards.
        /// </summary>
        private void accessExportBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string filePath = SaveFileDialog.SaveFile(Resources.fileBrowser_accessfileFilter);

            if (string.IsNullOrEmpty(filePath))
                return;

            if (System.IO.File.Exists(filePath))
            {
                ShowMessageBox(Resources.file_exists, Resources.file_exists_message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                accessExportBarButtonItem_ItemClick(sender, e);
            }
            else
            {
                splashForm = new SplashFrame(false);
                ShowWindow(splashForm);

                splashForm.Status_Text("Exporting data ...");

                #region Thread
                workingThread = new Thread(delegate()
                {
                    try
                    {
                        bool success = project.FileImporter.Export(ExportType.Access, filePath);

                        if (success)
                            splashForm.Status_Text("Data successfully exported!");

                        NotifyForErrors(success);
                    }
                    catch (Exception ex)
                    {
                        // In this case NotifyForErrors is skipped, so anything already collected
                        // stays in errorList until the next report.
                        ShowMessageBox("Microsoft Access export",
                            string.Format("Unhandled exception occurred during export!\n\nException:\n{0}", ex.Message),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    ExitSplash();
                });
                workingThread.CurrentCulture = Application.CurrentCulture;
                workingThread.CurrentUICulture = Application.CurrentUICulture;
                workingThread.SetApartmentState(ApartmentState.STA);
                workingThread.Start();
                #endregion
            }
        }

        /// <summary>
        /// Before the worker starts, a modal dialog collects the soil classification and unit
        /// standards; cancelling it disposes the dialog and shows an alert in place of an export.
        /// </summary>
        private void geodinExportBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string filePath = SaveFileDialog.SaveFile(Resources.fileBrowser_accessfileFilter);

            if (string.IsNullOrEmpty(filePath))
                return;

            if (System.IO.File.Exists(filePath))
            {
                ShowMessageBox(Resources.file_exists, Resources.file_exists_message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                geodinExportBarButtonItem_ItemClick(sender, e);
            }
            else
            {
                // The dialog is not disposed here on the OK path, because the worker still reads
                // its two standard values.
                var standardForm = new GeODinExportForm();
                if (DialogResult.OK != standardForm.ShowDialog(this))
                {
                    standardForm.Dispose();
                    ShowAlertMessage("Export aborted", "Export to GeODin database aborted by user!");
                }
                else
                {
                    splashForm = new SplashFrame(false);
                    ShowWindow(splashForm);

                    splashForm.Status_Text("Exporting data ...");

                    #region Thread
                    workingThread = new Thread(delegate()
                    {
                        // Only AGS importers take a layer and unit standard.
                        if (project.FileImporter.Type == ImportType.AGS3 || project.FileImporter.Type == ImportType.AGS4)
                        {
                            ((AGSFileImporter)project.FileImporter).LayerStandard = standardForm.SoilClassificationStandard;
                            ((AGSFileImporter)project.FileImporter).UnitStandard = standardForm.UnitStandard;
                        }
                        // The dialog is released on the window's thread once its values are read.
                        BeginInvoke(new MethodInvoker(standardForm.Dispose));

                        // Success needs both the export result and IsValid, so an importer made
                        // invalid during export is reported as failed even if a file was written.
                        if (project.FileImporter.Export(ExportType.GeODin, filePath) && project.FileImporter.IsValid)
                        {
                            splashForm.Status_Text("Data successfully exported!");
                            NotifyForErrors(true);
                        }
                        else
                            NotifyForErrors(false);

                        ExitSplash();
                    });
                    workingThread.CurrentCulture = Application.CurrentCulture;
                    workingThread.CurrentUICulture = Application.CurrentUICulture;
                    workingThread.SetApartmentState(ApartmentState.STA);
                    workingThread.Start();
                    #endregion
                }
            }
        }

        /// <summary>
        /// Adds one or more AGS4 files, chosen in a multi-select dialog, either into the loaded
        /// data or, with no data, into a new merged importer.
        /// </summary>
        private void mergeSelectionBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Merging is allowed only into nothing or into AGS4 data. Returning silently also
            // covers a click on the sub-item when the ribbon state is out of date.
            if (project.FileImporter != null && project.FileImporter.Type != ImportType.AGS4)
                return;

            string[] filePaths = OpenFileDialog.GetFiles(Resources.fileBrowser_ags4fileFilter, true);

            // An empty selection, including a cancelled dialog, ends the handler without a
            // message.
            if (filePaths.Length == 0)
                return;

            // With no project loaded, a merge needs at least two files to produce something. One
            // file is enough to merge into existing data.
            if (project.FileImporter == null && filePaths.Length < 2)
            {
                // Example: with no data loaded and one file picked, only this message appears and
                // no worker starts.
                ShowMessageBox(Resources.file_merging, "At least 2 files needs to be selected!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                splashForm = new SplashFrame(false);
                ShowWindow(splashForm);

                #region Thread
                workingThread = new Thread(delegate()
                {
                    bool success = true;
                    if (project.FileImporter == null)
                    {
                        // The AGS4 created here is replaced, because Merge must assign its out
                        // parameter before it returns normally.
                        AGS4 fileImporter = new AGS4();
                        // This is an assignment, not a comparison: success takes the result of the
                        // static Merge, and the importer is stored only on success.
                        if (success = AGS4.Merge(filePaths, out fileImporter))
                            project.FileImporter = fileImporter;
                    }
                    else
                    {
                        // Each merge overwrites success, so only the outcome of the last file is
                        // passed to NotifyForErrors. Per-file failures still show up through
                        // errorList.
                        foreach (string path in filePaths)
                            success = ((AGSFileImporter)project.FileImporter).Merge(path);
                    }

                    // LoadData runs even after a failed merge: it shows whatever importer the
                    // project holds, or leaves the view cleared when there is none.
                    NotifyForErrors(success);
                    LoadData();
                    ExitSplash();
                });
                workingThread.CurrentCulture = Application.CurrentCulture;
                workingThread.CurrentUICulture = Application.CurrentUICulture;
                workingThread.SetApartmentState(ApartmentState.STA);
                workingThread.Start();
                #endregion
            }
        }

        /// <summary>
        /// Same flow as merging a selection, but the file list comes from one folder.
        /// </summary>
        private void mergeFolderBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (project.FileImporter != null && project.FileImporter.Type != ImportType.AGS4)
                return;

            string folder = Drametix.Windows.OpenFolderDialog.GetFolder();

            // Directory.Exists returns false for a null or empty path, so a cancelled folder
            // dialog ends the handler here.
            if (!System.IO.Directory.Exists(folder))
                return;

            // Only *.ags files directly in the folder are taken; subfolders are not searched.
            string[] folderFiles = System.IO.Directory.GetFiles(folder, "*.ags", SearchOption.TopDirectoryOnly);

            if (folderFiles.Length == 0)
            {
                ShowMessageBox(Resources.file_merging, "No file(s) found on specified location!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (project.FileImporter == null && folderFiles.Length < 2)
            {
                ShowMessageBox(Resources.file_merging, "At least 2 files needs to be selected!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                splashForm = new SplashFrame(false);
                ShowWindow(splashForm);

                #region Thread
                workingThread = new Thread(delegate()
                {
                    bool success = true;
                    if (project.FileImporter == null)
                    {
                        AGS4 fileImporter = new AGS4();
                        if (success = AGS4.Merge(folderFiles, out fileImporter))
                            project.FileImporter = fileImporter;
                    }
                    else
                    {
                        // Files are merged in the order Directory.GetFiles returns them, which is
                        // not guaranteed to be sorted by name.
                        foreach (string path in folderFiles)
                            success = ((AGSFileImporter)project.FileImporter).Merge(path);
                    }

                    NotifyForErrors(success);
                    LoadData();
                    ExitSplash();
                });
                workingThread.CurrentCulture = Application.CurrentCulture;
                workingThread.CurrentUICulture = Application.CurrentUICulture;
                workingThread.SetApartmentState(ApartmentState.STA);
                workingThread.Start();
                #endregion
            }
        }

        /// <summary>
        /// Enabled only while AGS4 data is loaded, as set by EnableDataGroups, so the importer is
        /// present and of that type when this runs.
        /// </summary>
        private void agsExportBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string filePath = SaveFileDialog.SaveFile(Resources.fileBrowser_ags4fileFilter);

            if (string.IsNullOrEmpty(filePath))
                return;

            if (System.IO.File.Exists(filePath))
            {
                ShowMessageBox(Resources.file_exists, Resources.file_exists_message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                agsExportBarButtonItem_ItemClick(sender, e);
            }
            else
            {
                splashForm = new SplashFrame(false);
                ShowWindow(splashForm);

                splashForm.Status_Text("Exporting data ...");

                #region Thread
                workingThread = new Thread(delegate()
                {
                    bool success =  true;
                    // This is an assignment. The initial true is always overwritten by the export
                    // result.
                    if (success = project.FileImporter.Export(ExportType.AGS4, filePath))
                        splashForm.Status_Text("Data successfully exported!");

                    NotifyForErrors(success);
                    ExitSplash();
                });
                workingThread.CurrentCulture = Application.CurrentCulture;
                workingThread.CurrentUICulture = Application.CurrentUICulture;
                workingThread.SetApartmentState(ApartmentState.STA);
                workingThread.Start();
                #endregion
            }
        }

        /// <summary>
        /// Shows the project wizard modally. Only an OK result changes anything, and the wizard
        /// form is disposed whichever way it closes.
        /// </summary>
        private void wizzardBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Forms.WizardForm wizardForm;
            wizardForm = new Forms.WizardForm();
            if (DialogResult.OK == wizardForm.ShowDialog(this))
            {
                // A new project from the wizard is rebuilt and processed here. An existing project
                // file is loaded synchronously, and ProjectLoad then fills the tree.
                if (wizardForm.project.IsNew)
                {
                    // Disposes the current project and clears the view before the wizard's
                    // importer and file list are adopted.
                    NewProject(false);

                    // The first project file is expected to be the one the wizard importer was
                    // built from, so only the files after it are merged.
                    project.FileImporter = wizardForm.project.FileImporter;
                    project.ProjectFiles = wizardForm.project.ProjectFiles;

                    splashForm = new SplashFrame(false);
                    ShowWindow(splashForm);

                    // The worker body is built as a ThreadStart lambda here and started below with
                    // the same culture and apartment settings as the other operations.
                    var process = new ThreadStart(() =>
                    {
                        project.FileImporter.Validate();

                        if (project.FileImporter.IsValid)
                        {
                            project.FileImporter.Process();
                            bool success = true;

                            // A file list of zero or one entries skips merging; success then stays
                            // true and reflects only the processing.
                            if (project.ProjectFiles != null && project.ProjectFiles.Length > 1)
                            {

                                foreach (string agsFile in project.ProjectFiles.Skip(1))
                                {
                                    success = ((AGSFileImporter)project.FileImporter).Merge(agsFile);
                                }
                            }

                            NotifyForErrors(success);

                            // Unlike the menu imports, the tree is loaded only when the last merge
                            // succeeded.
                            if (success)
                                LoadData();
                        }
                        else
                        {
                            NotifyForErrors(false);
                        }

                        ExitSplash();
                    });

                    #region Thread
                    workingThread = new Thread(process);
                    workingThread.CurrentCulture = Application.CurrentCulture;
                    workingThread.CurrentUICulture = Application.CurrentUICulture;
                    workingThread.SetApartmentState(ApartmentState.STA);
                    workingThread.Start();
                    #endregion
                }
                else
                {
                    // An existing project file is loaded on the UI thread, and the change and load
                    // notifications are raised right after, so the title and tree update at once.
                    project.Load(wizardForm.project.ProjectFilePath);
                    project.OnProjectChange();
                    project.OnProjectLoad();
                }
                // Switches pages right away, while an import started above may still be running on
                // its worker thread.
                ribbon.SelectedPage = dataRibbonPage;
            }
            wizardForm.Dispose();
        }  

        /// <summary>
        /// The manual check runs whatever UpdateAtStartUp says and passes false in the place where
        /// the startup check passes true. Failures are only logged, so the user sees no message
        /// when the check throws.
        /// </summary>
        private void updateBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                PrepeareAutoUpdater();

                if (ApplicationDeployment.IsNetworkDeployed)
                {
                    AutoUpdater.Update(this, false, Application.ProxySettings.UseProxy, ApplicationDeployment.CurrentDeployment);
                }
                else
                    AutoUpdater.Update(this, Application.UpdateSettings.Url, false, Application.ProxySettings.UseProxy);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
        }

        private void validateBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowMessageBox("Not implemented", "This function is not implemented yet.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void enableEditDataBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Down is set from the old value before the toggle, so after both lines Down matches
            // the new Editable state.
            enableEditDataBarButtonItem.Down = !gridView1.OptionsBehavior.Editable;
            // With editing on, each finished row edit raises RowUpdated, which writes the bound
            // table back into SourceTables.
            gridView1.OptionsBehavior.Editable = !gridView1.OptionsBehavior.Editable;
        }

        /// <summary>
        /// Saves on a worker thread behind a splash. The project's own path is reused when that
        /// file exists; otherwise the user chooses one.
        /// </summary>
        private void saveBackstageViewButtonItem_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {
            string savePath = project.ProjectFilePath;
            // Save reuses the project's path only when that file already exists; otherwise it
            // asks, suggesting the project title.
            if (!System.IO.File.Exists(savePath))
                savePath = SaveFileDialog.SaveFile(Resources.fileBrowser_projectfileFilter, project.Title);

            if (string.IsNullOrEmpty(savePath))
            {
                // Reached when the dialog was cancelled; the project stays unsaved and no worker
                // starts.
                ShowMessageBox("Saving project", "Project was not saved!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                splashForm = new SplashFrame(false);
                ShowWindow(splashForm);

                splashForm.Status_Text("Saving project");

                #region Thread
                workingThread = new Thread(delegate()
                {
                    // The save runs on the worker, and the title refresh from ProjectChange
                    // reaches the UI thread through project_ProjectChange.
                    project.Save(savePath);
                    ExitSplash();
                });
                workingThread.CurrentCulture = Application.CurrentCulture;
                workingThread.CurrentUICulture = Application.CurrentUICulture;
                workingThread.SetApartmentState(ApartmentState.STA);
                workingThread.Start();
                #endregion
            }
        }

        /// <summary>
        /// Unlike Save, this always asks for a path and saves on the UI thread without a splash, so
        /// the window is unresponsive until the save returns.
        /// </summary>
        private void saveAsBackstageViewButtonItem_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {
            string savePath = SaveFileDialog.SaveFile(Resources.fileBrowser_projectfileFilter, project.Title);

            if (!string.IsNullOrEmpty(savePath))
                project.Save(savePath);
        }

        /// <summary>
        /// Asks for confirmation before the current project is discarded.
        /// </summary>
        private void newBackstageViewButtonItem_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {
            NewProject(true);
        }

        /// <summary>
        /// Loads a project file on a worker behind a splash; a cancelled dialog returns before
        /// anything is shown.
        /// </summary>
        private void openBackstageViewButtonItem_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {
            string filePath = OpenFileDialog.GetFile(Resources.fileBrowser_projectfileFilter);

            if (string.IsNullOrEmpty(filePath))
                return;

            splashForm = new SplashFrame(false);
            ShowWindow(splashForm);

            splashForm.Status_Text("Opening project");

            #region Thread
            workingThread = new Thread(delegate()
            {
                // Any ProjectChange or ProjectLoad raised during Load runs its handler on this
                // worker, and those handlers marshal their control work to the UI thread.
                project.Load(filePath);
                ExitSplash();
            });
            workingThread.CurrentCulture = Application.CurrentCulture;
            workingThread.CurrentUICulture = Application.CurrentUICulture;
            workingThread.SetApartmentState(ApartmentState.STA);
            workingThread.Start();
            #endregion
        }

        /// <summary>
        /// The options dialog is modal and disposed explicitly after it closes.
        /// </summary>
        private void optionsBackstageViewButtonItem_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {
            OptionsForm options = new OptionsForm();
            options.ShowDialog(this);
            options.Dispose();
        }

        /// <summary>
        /// Same as the ribbon About button.
        /// </summary>
        private void aboutBackstageViewButtonItem_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog(this); ;
            aboutBox.Dispose();
        }

        /// <summary>
        /// Forwards with null event arguments; the update handler does not read them.
        /// </summary>
        private void updateBackstageViewButtonItem_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {
            updateBarButtonItem_ItemClick(sender, null);
        }

        private void helpBackstageViewButtonItem_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {
            // The help file path is resolved with the one-argument ResolveRelativePath overload,
            // not against Application.Path as the icon path in the constructor is.
            Help.ShowHelp(this, Drametix.Common.File.ResolveRelativePath("Help\\GeODin Import Tool.chm"));
        }

        /// <summary>
        /// Forwards with null event arguments; the backstage help handler does not read them.
        /// </summary>
        private void helpBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            helpBackstageViewButtonItem_ItemClick(this, null);
        }

        private void closeBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Close raises FormClosing, so the exit confirmation still appears.
            Close();
        }
        #endregion

        #region Delegates
         /// <summary>
         /// Each delegate matches the signature of one helper above, so that helper can pass itself
         /// to Invoke. Changing a helper's parameters means changing its delegate too.
         /// </summary>
         public delegate void SetFormTitleDelegate();
        /// <summary>
        /// Set delegate for logging status messages.
        /// </summary>
        public delegate void StatusLabelDelegate(string progress);
        public delegate void ShowControlDelegate(Control control);
        /// <summary>
        /// Returns DialogResult so the object that Invoke returns can be cast back to the user's
        /// answer.
        /// </summary>
        public delegate System.Windows.Forms.DialogResult MessageBoxDelegate(string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon);
        public delegate void ShowAlertDelegate(string title, string message);
        public delegate void ShowErrorDelegate(string title, string errorMessage, string errorDetails, ErrorForm.Type type);
        public delegate TreeListNode AddTreeListNodeDelegate(object nodeData, TreeListNode node, object tag);
        public delegate void ExpandTreeListDelegate();
        public delegate void ClearDataDelegate();
        public delegate void ShowWindowDelegate(System.Windows.Forms.Form form);
        #endregion

        private void gridView1_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            // RowUpdated only fires when editing is enabled. The bound source is always a Table
            // set in treeList_MouseClick, and writing it back under its own name keeps
            // SourceTables pointing at the edited instance.
            File.Core.Data.Table table =(File.Core.Data.Table)gridControl.DataSource;
            // Writing the table back under its TableName keeps SourceTables pointing at the edited
            // instance for later exports and saves.
            project.FileImporter.SourceTables[table.TableName] = table;
        }

        private void PrepeareAutoUpdater()
        {
            // Set some important properties when web proxy is used
            if (Application.ProxySettings.UseProxy)
            {
                // Credentials are applied to the updater's proxy only when a proxy is enabled.
                // Otherwise any proxy settings from an earlier call stay in place.
                AutoUpdater.ProxySettings = new CustomWebProxy(Application.ProxySettings.Url, Application.ProxySettings.Port);
                // UseCredential is passed along, so the proxy object decides whether the user name
                // and password are sent at all.
                AutoUpdater.ProxySettings.SetProxyCredential(Application.ProxySettings.Username, Application.ProxySettings.Password, Application.ProxySettings.UseCredential);
            }
        }

        /// <summary>
        /// Worked numbers: with the window at (100, 50), sized 800 by 600, and an alert 250 by 100,
        /// the alert opens at x = 100 + 800 - 250 - 10 = 640 and y = 50 + 600 - 100 - 35 = 515.
        /// </summary>
        private void alertControl_BeforeFormShow(object sender, DevExpress.XtraBars.Alerter.AlertFormEventArgs e)
        {
            // Places the alert at the bottom-right of the main window and not the screen. 10 and
            // 35 pixels keep it inside the border and clear of the status bar.
            e.Location = new System.Drawing.Point(this.Location.X + this.Width - e.AlertForm.Width - 10, this.Location.Y + this.Height - e.AlertForm.Height - 35);
        }
    }
}
