/*
 * Hosts a search control that fills the visualizer and owns an SQL query worker; the constructor
 * hooks the worker's progress and finish events, which feed the inherited info and progress
 * display.
 */
using System.ComponentModel;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Components;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Logic;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;

namespace Cymevio.Business.App.Win.Visualizers
{
	/// <summary>
	/// Search component
	/// </summary>
	public partial class SearchComponent : BaseVisualizer
	{
        private Cymevio.Database.Shared.Win.Search.SearchControl searchControl;

        #region Private Fields
        //Contains methods for SQL queryies
        private readonly SQLQueryWorker sqlWorker = new SQLQueryWorker();

        private System.ComponentModel.IContainer components = null;

        #endregion Private Fields

        #region Override

        /// <summary>
        /// Adds nothing beyond the base setup; the worker wiring lives in the constructor.
        /// </summary>
        public override void InitControl(IDashboardService dbService, IProjectService ips, IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, ifsp, item);
        }
    
        #endregion Override
    
    }
}
