/*
 * Shows one database object's properties in a property grid. For schema objects it also adds a tab
 * for each child category, holding a workbench control built by the module registered for that
 * category's type. Init stores the services and the object. The Loaded event then runs Load, so
 * Init must be called before the window is shown, or Load dereferences a null object.
 */
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cymevio.App.Shell.Dialogs
{
    /// <summary>
    /// Interaction logic for PropertiesWindow.xaml
    /// </summary>
    public partial class PropertiesWindow : Window
    {
        private Framework.Services.IMainService mainService;
        private ConnectionData cd;
        private Common.Framework.Services.IFrameworkServiceProvider ifsp;
        private DbObject dbo;
        public PropertiesWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the title right away so it is correct before Loaded fires, and keeps the arguments
        /// for Load to use.
        /// </summary>
        public void Init(Framework.Services.IMainService mainService, ConnectionData cd, Common.Framework.Services.IFrameworkServiceProvider ifsp, DbObject dbo)
        {
            this.Title = dbo.DbObjectType.FirstName() + ":" + dbo.DisplayName;
            this.mainService = mainService;
            this.cd = cd;
            this.ifsp = ifsp;
            this.dbo = dbo;
        }

        /// <summary>
        /// Selects the first non-null of Properties, PropertiesData and PropertiesTable for the
        /// grid, and falls back to the object itself when all three are null.
        /// </summary>
        private void Load()
        {
            this.Title = dbo.DbObjectType.FirstName() + ":" + dbo.DisplayName;
            propertyGrid.SelectedObject = dbo.Properties;
            if (propertyGrid.SelectedObject == null)
                propertyGrid.SelectedObject = dbo.PropertiesData;
            if (propertyGrid.SelectedObject == null)
                propertyGrid.SelectedObject = dbo.PropertiesTable;
            if (propertyGrid.SelectedObject == null)
                propertyGrid.SelectedObject = propertyGrid.SelectedObject ?? dbo;
            // Only schema objects get tabs. Any exception in the loop, including a failed cast of
            // a sub-item to DbObjectCategory, shows its message and stops the loop, while tabs
            // added before it stay in place.
            if (dbo is DbSchemaObject dbSchemaObject)
            {
                try
                {
                    ApplicationContainer appContainer = Logic.ApplicationContainer.Instance;
                    // The progress value rises twice per child using integer division over twice
                    // the child count. With 4 children, the first step gives 2*100/8 = 25. An
                    // empty list skips the loop, so the division never sees zero.
                    int count = 1;
                    foreach (DbObjectCategory dboChild in dbSchemaObject.SubItems)
                    {
                        count += 1;
                        pbStatus.Value = (count * 100) / (dbSchemaObject.SubItems.Count * 2);
                        var dbObjectType = dboChild.DbObjectType;
                        Business.Framework.BaseModule baseModule = appContainer.GetModuleByDbObjectType(dbObjectType);
                        // A category with no registered module gets no tab but still advances the
                        // progress bar.
                        if (baseModule != null)
                        {
                            // The control's name joins the parent and child names with a hyphen,
                            // for example "Sales" and "Tables" give "Sales-Tables".
                            IBaseWorkControl tableDesignControl = mainService.AddWorkbenchControl(false, cd, baseModule, dbo.Name + "-" + dboChild.Name, null, dbSchemaObject);
                            TabItem item = new TabItem() { Header = dboChild.Name };
                            item.Content = tableDesignControl;
                            mainTabCtrl.Items.Add(item);
                        }
                        count += 1;
                        pbStatus.Value = (count * 100) / (dbSchemaObject.SubItems.Count * 2);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Load();
        }
    }
}
