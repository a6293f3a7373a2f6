/*
 * Builds WinForms controls from a type name or a dashboard component, links each control to its
 * component in design mode, and copies control trees by turning each control into a record of its
 * type name, namespace and property table. Child controls, list items, columns and tree nodes are
 * kept in that table as nested lists. The clone, clipboard and file paths all write such records
 * and rebuild from them the same way: the stored name and namespace go back into CreateControl,
 * then SetControlProperties replays the table. Reading a file goes through a binder that accepts
 * only listed type families.
 */
namespace Cymevio.Business.App.Win.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Windows.Forms;
    using Cymevio.Business.App.Win.Dialogs;
    using Cymevio.Business.App.Win.Visualizers;
    using Cymevio.Business.Framework;
    using Cymevio.Dashboard.Core;
    using Cymevio.Dashboard.Core.Data;
    using Cymevio.Framework.Services;

    public class ControlFactory
    {
        /// <summary>
        /// Picks a setup dialog from the component's runtime type, testing the branches in this
        /// order, so a subclass matching an earlier branch gets that dialog. Returns null when no
        /// branch matches, TextBoxEditor included, and InitData, which reads ips.Project, runs only
        /// once a dialog exists.
        /// </summary>
        public static Form CreateControl(Control ctrl, BaseDComponent comp, IProjectService ips, IDashboardService ids, IFrameworkServiceProvider ifsp)
        {
            BaseSetupDialog frm = null;
            // canvas is null when ctrl does not implement IDWidget, and the text, pivot and image
            // dialogs then receive null.
            IDWidget canvas = ctrl as IDWidget;
            if (comp is TextDComponent)
            {
                frm = new TextSetupDialog(canvas);
            }
            else if (comp is ReportDComponent)
            {
                frm = new ReportSetupDialog(ips, ids); 
            }
            else if (comp is ChartDComponent)
            {
                frm = new ChartSetupDialog(ips, ids);
            }
            else if (comp is QueryDComponent)
            {
                frm = new QuerySetupDialog();
            }
            else if (comp is PivotTableDComponent)
            {
                frm = new PivotTableSetup(canvas, ips, ids);
            }
            else if (comp is ImageDComponent)
            {
                frm = new ImageSetupDialog(canvas);
            }
            else if (comp is WebDComponent)
            {
                frm = new WebSetupDialog();
            }
            else if (comp is ParameterDComponent)
            {
                frm = new ParameterSetupDialog(ids);
            }
            else if (comp is TextBoxEditor)
            {
            }

            if (frm != null) frm.InitData(comp, ips.Project);
            return frm;
        }

        /// <summary>
        /// Builds a control from a type name, using the switch for known names and otherwise
        /// loading a type through partialName. Any exception is traced and null is returned, so
        /// every caller must expect null.
        /// </summary>
        public static Control CreateControl(BaseDComponent comp, IProjectService ips, IDashboardService ids, IFrameworkServiceProvider ifsp, string ctrlName2,string partialName, bool designMode)
        {
            try
            {
                const string subfix = "DComponent";
                // Removes every "DComponent" and then every "Editor" from the name. For example,
                // "ChartDComponent" becomes "Chart" and "PictureEditor" becomes "Picture", while a
                // name without either part, such as "TreeView", passes through unchanged to the
                // default case.
                string ctrlName = ctrlName2.Replace(subfix, "");
                ctrlName = ctrlName.Replace("Editor", "");
                Control ctrl = null;

				switch (ctrlName)
                {
					case "Label":
					case "LabelEditor":
						// When no component is passed, a default component of the matching kind is
						// created here so that Tag and the design-mode binding below have one.
						// Cases without such a line leave comp null, which skips that binding.
						if (comp == null) comp = new LabelEditor();
						ctrl = new Label();
						ctrl.Text = comp.Text;
						break;
					case "TextBox2":
						ctrl = new TextBox();
						ctrl.DoubleClick += new EventHandler(ctrl_DoubleClick);
						ctrl.MouseDoubleClick += new MouseEventHandler(ctrl_MouseDoubleClick);
						ctrl.Click += new EventHandler(ctrl_Click);

						break;

					case "Numeric":
					case "TextBox":
						if (comp == null) comp = new TextBoxEditor();
						ctrl = new TextBox();

						break;
					case "Picture":
					case "PictureEditor":
						ctrl = new PictureBox();
						if (comp == null) comp = new PictureEditor();
						break;
					case "PictureBox":
						ctrl = new PictureBox();
						if (comp == null) comp = new PictureEditor();
						break;
					case "ListView":
						ctrl = new ListView(); 
						break;
					case "ComboBox":
						ctrl= new ComboBox();
						break;
					case "Button":
						ctrl = new Button();
						break;
					case "CheckBox":
						ctrl = new CheckBox();
						break;
					case "MonthCalender":
						ctrl = new MonthCalendar();
						break;
					case "DateTime":
					case "DateTimePicker":
						ctrl= new DateTimePicker();
						break;
					case "Panel":
						ctrl = new Panel();
						break;
					case "Report":
						if (comp == null) comp = new ReportDComponent();
						ctrl = new ReportComponent(comp, ips, ids, ifsp);
						break;
					case "Chart":
						if (comp == null) comp = new ChartDComponent();
						ctrl = new ChartComponent(comp, ips, ids, ifsp);
						break;
					case "Image":
						if (comp == null) comp = new ImageDComponent();
						ctrl = new ImageComponent();
						break;
					case "PivotTable":
						if (comp == null) comp = new PivotTableDComponent();
						ctrl = new PivotTableVisualizer();
						break;
					case "Parameter":
						if (comp == null) comp = new ParameterDComponent();
						ctrl = new ParameterComponent(comp);
						break;
					case "Text":
						if (comp == null) comp = new TextDComponent();
						ctrl = new TextLabelComponent(comp);
						break;
					case "Query":
						if (comp == null) comp = new QueryDComponent();
						ctrl = new TableViewComponent(comp);
						break;
					case "Web":
						if (comp == null) comp = new WebDComponent();
						ctrl = new WebComponent(comp);
						break;

					default:
						// partialName serves both as the assembly name and as the namespace. With
						// partialName "System.Windows.Forms" and ctrlName "TreeView", for example,
						// the type looked up is "System.Windows.Forms.TreeView". An unknown type
						// name makes CreateInstance throw, and a type that is not a Control makes
						// the cast throw; both end in the catch and return null. An assembly that
						// cannot be found yields a plain Label.
						Assembly speAssembly = Assembly.LoadWithPartialName(partialName);
                        if (speAssembly != null)
                        {
                            Type t = speAssembly.GetType(partialName + "." + ctrlName);
                            ctrl = (Control)Activator.CreateInstance(t);
                        }
                        else ctrl = new Label();
                        break;
                }

                // Tag carries the component, or null, so code holding only the control can reach
                // its model.
                ctrl.Tag = comp;


                //Data binding
                if (designMode && comp != null)
                {
                    // In design mode the sync runs both ways. Any property change on the component
                    // copies its Text, Size and Location onto the control, and a size or location
                    // change on the control writes back to the component. Through these closures
                    // the component's event keeps the control referenced for as long as the
                    // subscription stays.
                    comp.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
                    {
                        ctrl.Text = comp.Text;
                        ctrl.Size = comp.Size;
                        ctrl.Location = comp.Location;
                    };

                    //Size/Position
                    ctrl.SizeChanged += delegate(object sender, EventArgs e)
                    {
                        comp.Size = ctrl.Size;
                    };

                    ctrl.LocationChanged += delegate(object sender, EventArgs e)
                    {
                        comp.Location = ctrl.Location;
                    };

                }

                return ctrl;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("create control failed:" + ex.Message);
                return null;
            }
        }

        static void ctrl_Click(object sender, EventArgs e)
        {
        }

        static void ctrl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        static void ctrl_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clone the Ctrl
        /// </summary>
        public static Control CloneControl(Control ctrl)
        {
            CBFormCtrlItem item = new CBFormCtrlItem(ctrl);
            // All services are null and designMode is true. A component-backed control therefore
            // gets a new default component rather than the original one, because the component in
            // Tag is not part of the record.
            object clonedCtrl = ControlFactory.CreateControl(null, null, null, null, item.CtrlName, item.PartialName, true);
            // Returns null when CreateControl failed, since the as-cast of null gives null.
            SetControlProperties(clonedCtrl, item.PropertyList);
            return clonedCtrl as Control;
        }

        /// <summary>
        /// Walks the target's own property descriptors, not the table, so table entries without a
        /// matching property are ignored and values are applied in descriptor order. Collection
        /// properties are appended to, not replaced, which is why the form loader clears Controls
        /// before calling this. Each property has its own try, so one failing setter is only traced
        /// and the remaining properties still apply.
        /// </summary>
        public static void SetControlProperties(object ctrl, Hashtable propertyList)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(ctrl);
            foreach (PropertyDescriptor prop in props)
            {
                if (propertyList.Contains(prop.Name))
                {
                    object value = propertyList[prop.Name];
                    try
                    {
                        // Child records are rebuilt recursively, and each one is attached by
                        // setting Parent, which appends it to ctrl.Controls in the stored order.
                        // If a child cannot be created, setting Parent on null throws. The catch
                        // then traces it, and the siblings after it in this list are not added.
                        if (ctrl is Control && prop.Name == "Controls")
                        {
                            ArrayList al_items = value as ArrayList;
                            foreach (CBFormCtrlItem item in al_items)
                            {
                                Control cloneCtrl
                                    = ControlFactory.CreateControl(null, null, null, null, item.CtrlName, item.PartialName, true) as Control;
                                ControlFactory.SetControlProperties(cloneCtrl, item.PropertyList);
                                cloneCtrl.Parent = ctrl as Control;
                            }
                        }
                        else if (prop.Name == "Items")
                        {
                            // The record stores null under "Items" for controls other than
                            // ListView, ListBox and ComboBox. Iterating that null throws, and the
                            // catch below only traces it.
                            ArrayList al_items = value as ArrayList;
                            if (ctrl is ListView)
                            {
                                ListView lv = ctrl as ListView;
                                // ListView items are cloned before adding because a ListViewItem
                                // can belong to only one ListView. The stored instances stay in
                                // the table, so the same record can be replayed again.
                                foreach (ListViewItem x in al_items)
                                    lv.Items.Add(x.Clone() as ListViewItem);
                            }
                            else if (ctrl is ListBox)
                            {
                                ListBox lb = ctrl as ListBox;
                                // ListBox and ComboBox entries are added as the same objects held
                                // in the table, without copying.
                                foreach (object x in al_items)
                                {
                                    object y = x;
                                    lb.Items.Add(y);
                                }
                            }
                            else if (ctrl is ComboBox)
                            {
                                ComboBox cb = ctrl as ComboBox;
                                foreach (object x in al_items)
                                {
                                    object y = x;
                                    cb.Items.Add(y);
                                }
                            }


                        }
                        else if (prop.Name == "Columns" && ctrl is ListView)
                        {
                            ArrayList al_items = value as ArrayList;
                            ListView lv = ctrl as ListView;
                            // Columns are stored as CBColumnHeader records, and each one is turned
                            // back into a new ColumnHeader here.
                            foreach (CBColumnHeader x in al_items)
                                lv.Columns.Add(x.GetColumnHeader());

                        }
                        else if (prop.Name == "Nodes" && ctrl is TreeView)
                        {
                            TreeView tv = ctrl as TreeView;
                            ArrayList al_items = value as ArrayList;
                            // Tree nodes are cloned for the same reason as ListView items, since a
                            // TreeNode can have only one owner.
                            foreach (TreeNode node in al_items)
                                tv.Nodes.Add(node.Clone() as TreeNode);
                        }
						else
						{
							// Every other entry is set straight through the descriptor. A
							// read-only property or a value of the wrong type throws, and that
							// exception is traced.
							prop.SetValue(ctrl, value);
						}
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Snapshots each object into one CBFormCtrls and stores it under the registered format
        /// name. Passing true to SetDataObject keeps the data on the clipboard after the
        /// application exits.
        /// </summary>
        public static void CopyCtrls2ClipBoard(object[] ctrls)
        {
            CBFormCtrls cbfc = new CBFormCtrls(ctrls);

            IDataObject data = new DataObject();
            data.SetData(CBFormCtrls.Format.Name, true, cbfc);
            Clipboard.SetDataObject(data, true);
        }

        /// <summary>
        /// Returns an empty array when the clipboard holds no data in this format. An element is
        /// null when CreateControl could not rebuild that control.
        /// </summary>
        public static object[] GetCtrlsFromClipBoard()
        {
            ArrayList al_ctrls = new ArrayList();
            IDataObject data = Clipboard.GetDataObject();
            if (data.GetDataPresent(CBFormCtrls.Format.Name))
            {

                CBFormCtrls cbfc = data.GetData(CBFormCtrls.Format.Name) as CBFormCtrls;
                foreach (CBFormCtrlItem item in cbfc.CtrlItemList)
                {
                    Control ctrl =
                        ControlFactory.CreateControl(null, null, null, null, item.CtrlName, item.PartialName, true) as Control;
                    ControlFactory.SetControlProperties(ctrl, item.PropertyList);
                    al_ctrls.Add(ctrl);
                }
            }
            return al_ctrls.ToArray();
        }


        //Serialize 
        public static void SerializeForm2File(Form frm, string fileName)
        {
            // Snapshots the whole form, with nested records for every child control, and writes it
            // with BinaryFormatter. The stream is closed in finally, and exceptions are traced and
            // then rethrown to the caller.
            CBFormCtrlItem item = new CBFormCtrlItem(frm);
            Stream stream = File.Open(fileName, FileMode.OpenOrCreate);

            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                bf.Serialize(stream, item);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw;
            }
            finally
            {
                stream.Close();
            }
        }

        public static void DeserializeFormFromFile(Form frm, string fileName)
        {
            // This precondition is checked only in debug builds. In release builds a null form
            // fails later, at Controls.Clear.
            Debug.Assert(frm != null);

            Stream stream = File.Open(fileName, FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            // The binder limits which types the stream may create; see FormFileBinder.
            bf.Binder = new FormFileBinder();
            try
            {
                CBFormCtrlItem item = (CBFormCtrlItem)bf.Deserialize(stream);
                // Existing children are removed only after deserialization succeeds, so a read
                // error leaves the form as it was. The clear is needed because the Controls replay
                // appends rather than replaces.
                frm.Controls.Clear();
                ControlFactory.SetControlProperties(frm, item.PropertyList);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Binds only the types SerializeForm2File writes: the form items with their tables and lists, plain values,
        /// and the drawing and WinForms types of control properties, but not an ActiveX control's state, which reads
        /// a stream of its own.
        /// </summary>
        private sealed class FormFileBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the assembly-qualified name without throwing. A name that cannot be
            /// resolved, or a type outside the allowed set, raises SerializationException, which
            /// stops Deserialize; the loader then traces and rethrows it.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsFormValue(type))
                    throw new SerializationException("Type not allowed in a form file: " + typeName);
                return type;
            }

            /// <summary>
            /// An array is judged by its element type, recursively, so string[] and int[][] pass.
            /// Besides the listed value and collection types, this accepts every type from this
            /// control library's assembly, such as CBFormCtrlItem and CBColumnHeader. It also
            /// accepts types from the drawing and WinForms assemblies. The AxHost.State exclusion
            /// applies only to that last group.
            /// </summary>
            private static bool IsFormValue(Type type)
            {
                if (type.IsArray)
                    return IsFormValue(type.GetElementType());
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type == typeof(TimeSpan) || type == typeof(Hashtable) || type == typeof(ArrayList) || type.Assembly == typeof(ControlFactory).Assembly
                    || (type.Assembly == typeof(System.Drawing.Color).Assembly || type.Assembly == typeof(Control).Assembly) && type != typeof(AxHost.State);
            }
        }
    }

    /// <summary>
    /// A serializable copy of a column header's text, alignment and width, stored in the record in
    /// place of the ColumnHeader itself.
    /// </summary>
    [Serializable]
    public class CBColumnHeader
    {
        string _Text;
        HorizontalAlignment _TextAlign;
        int _Width;

        public CBColumnHeader() { }
        public CBColumnHeader(ColumnHeader header)
        {
            this.Text = header.Text;
            this.TextAlign = header.TextAlign;
            this.Width = header.Width;
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return _TextAlign; }
            set { _TextAlign = value; }
        }

        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        public ColumnHeader GetColumnHeader()
        {
            // Each call returns a new header, so one record can fill several ListViews.
            return new ColumnHeader() { Text = this.Text, TextAlign = this.TextAlign, Width = this.Width };
        }
    }

    /// <summary>
    /// One control's snapshot: the type name, the namespace and a table from property name to
    /// value. Child controls appear in the table as nested records.
    /// </summary>
    [Serializable]
    public class CBFormCtrlItem
    {
        string ctrlName;
        readonly Hashtable propertyList = new Hashtable();
        string partialName;

        public CBFormCtrlItem()
        {
            ctrlName = "";
            partialName = "";
        }

        public CBFormCtrlItem(object obj)
        {
            // Stores the simple type name and the namespace. For a System.Windows.Forms.TextBox
            // these are "TextBox" and "System.Windows.Forms", and CreateControl maps "TextBox"
            // through its switch. Other names go to its default case, which uses the namespace as
            // the assembly name.
            this.CtrlName = obj.GetType().Name;
            this.PartialName = obj.GetType().Namespace;

            // A TabPage is made visible on the source object before its properties are read, so
            // the recorded Visible value is true.
            TabPage visibleTab = obj as TabPage;
            if(visibleTab != null)
            visibleTab.Visible = true;

            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);
            foreach (PropertyDescriptor prop in props)
            {
                try
                {
                    // Children are snapshotted recursively in their z-order. The entry is added
                    // even when the list is empty.
                    if (prop.Name == "Controls")
                    {
                        ArrayList al_items = new ArrayList();
                        Control ctrl = obj as Control;
                        foreach (Control x in ctrl.Controls)
                        {
                            CBFormCtrlItem item = new CBFormCtrlItem(x);
                            al_items.Add(item);
                        }
                        this.propertyList.Add(prop.Name, al_items);
                    }
                    else if (prop.Name == "Items")
                    {
                        // For other controls that have an Items property, null is stored. The
                        // lists below hold the control's own item objects, not copies.
                        ArrayList al_items = null;
                        if (obj is ListView)
                        {
                            ListView lv = obj as ListView;
                            al_items = new ArrayList(lv.Items);
                        }
                        else if (obj is ListBox)
                        {
                            ListBox lb = obj as ListBox;
                            al_items = new ArrayList(lb.Items);
                        }
                        else if (obj is ComboBox)
                        {
                            ComboBox cb = obj as ComboBox;
                            al_items = new ArrayList(cb.Items);
                        }
                        this.propertyList.Add(prop.Name, al_items);
                    }
                    else if (prop.Name == "Columns" && obj is ListView)
                    {
                        ListView lv = obj as ListView;
                        ArrayList al_ches = new ArrayList();
                        foreach (ColumnHeader ch in lv.Columns)
                            al_ches.Add(new CBColumnHeader(ch));
                        this.propertyList.Add(prop.Name, al_ches);

                    }
                    else if (prop.Name == "Nodes" && obj is TreeView)
                    {
                        TreeView tv = obj as TreeView;

                        ArrayList al_nodes = new ArrayList(tv.Nodes);
                        this.propertyList.Add(prop.Name, al_nodes);
                    }
                    else if (prop.Name == "MdiChildren" || prop.Name == "OwnedForms")
                    {

                    }
                    else
                    {
                        // Any other property is recorded only when its declared type is
                        // serializable. Tag (object) and Parent (Control) are therefore left out,
                        // while values such as Text, Size, Location and Font are kept. Every
                        // getter is called here, and a throwing getter is only traced.
                        if (prop.PropertyType.IsSerializable)
                            this.propertyList.Add(prop.Name, prop.GetValue(obj));
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
            }
        }
        public string CtrlName
        {
            get { return this.ctrlName; }
            set { this.ctrlName = value; }
        }
        public string PartialName
        {
            get { return this.partialName; }
            set { partialName = value; }
        }
        public Hashtable PropertyList
        {
            get { return this.propertyList; }
        }
    }

    /// <summary>
    /// The records of one clipboard copy, plus the clipboard format, which is registered once per
    /// process in the static constructor.
    /// </summary>
    [Serializable]
    public class CBFormCtrls
    {
        static DataFormats.Format f;
        static CBFormCtrls()
        {
            // GetFormat registers the class's full name on first use and returns the same format
            // for that name afterwards. Copy and paste both key the data by this Name.
            Format = DataFormats.GetFormat(typeof(CBFormCtrls).FullName);
        }

        readonly ArrayList ctrlItemList = new ArrayList();
        public CBFormCtrls() { }
        public CBFormCtrls(object[] objs)
        {
            foreach (object x in objs)
            {
                CBFormCtrlItem ctrlItem = new CBFormCtrlItem(x);
                this.ctrlItemList.Add(ctrlItem);
            }
        }

        public static DataFormats.Format Format  { get { return f; } private set { f = value; }}
        public ArrayList CtrlItemList
        {
            get
            {
                return this.ctrlItemList;
            }
        }
    }
}
