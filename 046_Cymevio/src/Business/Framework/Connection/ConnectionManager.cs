/*
 * Opens the connection setup dialog to create or edit a ConnectionData and gives the edited object
 * back to the caller. AddConnection hands the dialog a fresh object and returns it only when the
 * dialog ends with OK. EditConnection edits the caller's object in place and, on cancel, copies
 * its earlier property values back from a deep clone. ProjectPath is copied into each dialog
 * before it is shown.
 */
using Cymevio.Common.Data;
using Cymevio.Common.Controls.Database;
using Cymevio.Database.Objects.Connection;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Controls;
using Cymevio.Database.Provider.Controls.Connection;

namespace Cymevio.Business.Framework.Connection
{
    public class ConnectionManager 
    {
        /// <summary>
        /// Passed to every dialog this class opens, both to the constructor and to the dialog's
        /// ProjectPath property.
        /// </summary>
        public string ProjectPath = String.Empty;

        public ConnectionData AddConnection(Control parent, List<ProviderType> Providers)
        {

            ConnectionData data = ConnectionData.NewConnectionData();
           
            ConnectionSetupFormWpf frm =new ConnectionSetupFormWpf(parent,Providers,ProjectPath,false);
            frm.ProjectPath = ProjectPath;
            // The dialog writes into this same instance when OK succeeds, which is why data itself
            // is returned below. The 0 is the row to preselect when the object has no provider
            // type yet.
            frm.EditData(data, 0);
            frm.ShowDialog();
            // DialogResult is a nullable bool, so any close other than OK counts as not true and
            // the half-filled object is dropped.
            if (frm.DialogResult == true)
                return data;
            else
                return null;
            
        }
        public void EditConnection(Control parent, ConnectionData data, List<ProviderType> Providers)
        {
            ConnectionSetupFormWpf frm = new ConnectionSetupFormWpf(parent, Providers,ProjectPath,true);
            frm.ProjectPath = ProjectPath;
            var oldData = (data.DeepClone()) as ConnectionData;
            frm.EditData(data, 0);
            frm.ShowDialog();
            // The values from before the dialog are copied back into the caller's object, which
            // also undoes what Test Connection wrote into it.
            if (frm.DialogResult == false && oldData!=null) // reset
            {
                // Only writable public properties declared on ConnectionData itself are copied
                // back. DeclaredOnly leaves out inherited properties, which keep whatever the
                // dialog wrote.
                foreach (var p in typeof(ConnectionData).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (p.CanWrite)
                        p.SetValue(data, p.GetValue(oldData));
            }
        }
        private void RemoveConnection()
        {

        }


    }
}
