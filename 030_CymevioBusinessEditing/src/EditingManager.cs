using Cymevio.Business.Editing.Controls;
using Cymevio.Business.Editing.Data;
using Cymevio.Business.Framework;
using Cymevio.Business.Logic.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Threading;

namespace Cymevio.Business.Editing
{
    /// <summary>
    /// Business Object Editing Manager
    /// </summary>
    public class EditingManager : BaseManager, IProgressService
    {
        /// <summary>
        /// EditingManager (ctor)
        /// </summary>
        public EditingManager(Cymevio.Framework.Services.IMainService mainService, IProjectService ips, IMessageService ims) :
            base(mainService, ips, ims)
        {
            
        }

        /// <summary>
        /// Cancel
        /// </summary>
        public void Cancel()
        {

        }
    }
}
