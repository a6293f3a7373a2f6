/*
 * Copies WinForms control state between objects, the clipboard and binary files as property tables
 * keyed by property name. SetControlProperties walks the target's TypeDescriptor properties and
 * applies each matching table entry, rebuilding item, column and node collections rather than
 * assigning them. SerializeForm2File wraps a form in a CBFormCtrlItem and writes it with
 * BinaryFormatter. DeserializeFormFromFile reads that item back through FormFileBinder, clears the
 * form's controls and replays the stored PropertyList onto the form.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;

namespace Cymevio.Dashboard.Controls
{
    public class ControlFactory
    {
        
        private static void ctrl_Click(object sender, EventArgs e)
        {
             
        }
       
        private static void ctrl_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private static void ctrl_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only properties that the target exposes and the table also names are touched; table keys
        /// with no matching property are ignored. Each property is applied inside its own try, so
        /// one failing setter is traced and the remaining properties still apply. For example,
        /// {"Text":"OK","Left":10} on a Button sets both values.
        /// </summary>
        public static void SetControlProperties(Object ctrl, Hashtable propertyList)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(ctrl);
            foreach (PropertyDescriptor pd in pdc)
            {
                if (propertyList.Contains(pd.Name))
                {
                    Object val = propertyList[pd.Name];
                    try
                    {
                        // We can't copy a control group
                        if (!(ctrl is Control && pd.Name == "Controls"))
                        {
                            // These collections cannot be assigned, so their contents are appended
                            // one by one after any existing entries. ListView items and tree nodes
                            // are cloned before adding, because WinForms does not let one item or
                            // node belong to two controls, while ListBox and ComboBox items are
                            // added as they are.
                            if (pd.Name == "Items")
                            {
                                // If the stored value is not an ArrayList, itms is null and the
                                // foreach throws; the catch below traces the error and moves on to
                                // the next property.
                                ArrayList itms = val as ArrayList;
                                if (ctrl is ListView)
                                {
                                    ListView lstv = ctrl as ListView;
                                    foreach (ListViewItem item in itms)
                                    {
                                        lstv.Items.Add((item).Clone() as ListViewItem);
                                    }
                                }
                                else if (ctrl is ListBox)
                                {
                                    ListBox lstv = ctrl as ListBox;
                                    foreach (Object item in itms)
                                    {
                                        lstv.Items.Add(item);
                                    }
                                }
                                else if (ctrl is ComboBox)
                                {
                                    ComboBox lstv = ctrl as ComboBox;
                                    foreach (Object item in itms)
                                    {
                                        lstv.Items.Add(item);
                                    }
                                }
                            }
                            else if (pd.Name == "Columns" && ctrl is ListView)
                            {
                                ArrayList ctrlItms = val as ArrayList;
                                ListView lstv = ctrl as ListView;
                                // Columns are stored as CBColumnHeader entries, and each one is
                                // turned back into a real ColumnHeader before it is added.
                                foreach (CBColumnHeader item in ctrlItms)
                                {
                                    lstv.Columns.Add(item.GetColumnHeader());
                                }
                            }
                            else if (pd.Name == "Nodes" && ctrl is TreeView)
                            {
                                TreeView tv = ctrl as TreeView;
                                foreach (TreeNode item in (val as ArrayList))
                                {
                                    tv.Nodes.Add(item.Clone() as TreeNode);
                                }
                            }
                            else
                                pd.SetValue(ctrl, val);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the message is traced, and the property keeps whatever value it had
                        // before the failed set.
                        Trace.WriteLine(ex.Message);
                    }
                }
            }

        }

        public static void CopyCtrls2ClipBoard(Object[] ctrls)
        {
            CBFormCtrls cbcs = new CBFormCtrls(ctrls);

            DataObject tab = new DataObject();
            // The second argument allows the data to be converted to other formats, and passing
            // true to SetDataObject keeps the data on the clipboard after the application exits.
            tab.SetData(CBFormCtrls.Format.Name, true, cbcs);
            Clipboard.SetDataObject(tab, true);
        }

        public static Object[] GetCtrlsFromClipBoard()
        {
            ArrayList list = new ArrayList();

            Clipboard.GetDataObject().GetDataPresent(CBFormCtrls.Format.Name);

            return list.ToArray();
        }

        public static void SerializeForm2File(Form frm, string fileName)
        {
            CBFormCtrlItem cbcs = new CBFormCtrlItem(frm);

            Stream st = File.Open(fileName, FileMode.OpenOrCreate);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                bf.Serialize(st, cbcs);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                // The exception is rethrown after tracing, so callers still see the failure, and
                // the finally block closes the stream on both paths.
                throw;
            }
            finally
            {
                st.Close();
            }
        }

        public static void DeserializeFormFromFile(Form frm, string fileName)
        {
            Stream st = File.Open(fileName, FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            // The binder is installed before Deserialize runs, so every type name in the stream
            // goes through BindToType first.
            bf.Binder = new FormFileBinder();
            try
            {
                CBFormCtrlItem cbcs = (CBFormCtrlItem)bf.Deserialize(st);
                // The controls are cleared only after Deserialize succeeds, so a rejected or
                // corrupt file leaves the form untouched.
                frm.Controls.Clear();
                SetControlProperties(frm, cbcs.PropertyList);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw;
            }
            finally
            {
                st.Close();
            }
        }

        /// <summary>
        /// Binds only the types SerializeForm2File writes: the form items with their tables and lists, plain values,
        /// and the drawing and WinForms types of control properties, but not an ActiveX control's state, which reads
        /// a stream of its own.
        /// </summary>
        private sealed class FormFileBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false to Type.GetType makes it return null for an unknown name instead
                // of throwing, and that null is reported with the same SerializationException as a
                // type that is not allowed.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsFormValue(type))
                    throw new SerializationException("Type not allowed in a form file: " + typeName);
                return type;
            }

            private static bool IsFormValue(Type type)
            {
                // An array is judged by its element type, so int[][] recurses twice before it
                // reaches int.
                if (type.IsArray)
                    return IsFormValue(type.GetElementType());
                // Because && binds tighter than ||, the AxHost.State exclusion applies only to the
                // drawing and WinForms assemblies clause. Types from this file's own assembly pass
                // without that check.
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type == typeof(TimeSpan) || type == typeof(Hashtable) || type == typeof(ArrayList) || type.Assembly == typeof(ControlFactory).Assembly
                    || (type.Assembly == typeof(System.Drawing.Color).Assembly || type.Assembly == typeof(Control).Assembly) && type != typeof(AxHost.State);
            }
        }
    }
}
