#region

using Cymevio.Common.Framework.Services;
using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Framework.Services;
using System;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace Cymevio.Dashboard.Designer
{
	/// <summary>
	/// Base Widget via XAML, as it contains the Visualizer control, the BaseDashboard datasource
	/// </summary>
	public class BaseWidgetView : UserControl
	{
        /// <summary>
        /// private field to ensure Init content context happens only once.  We USE init so this
        /// whole datacontext context has to be
        /// properly managed,  we use Init when swapping out contextes during copy and paste
        /// </summary>
        private bool _isInit;

        /// <summary>
        /// The visualizer
        /// </summary>
        public BaseComponentWpf BaseComponentWpf { get; set; }

        public Border ContentBarBorder { get; set; }

        public ComponentVisualizerWpf BaseCompVis { get; set; }

		#region IBaseDashboardComponentHolder Members

		/// <summary>
		/// Initialize DataContext Control
		/// </summary>
		public void InitControl()
		{
			// Reading ComponentData never finds it unset here: when nothing was assigned, the
			// getter creates a component with a fresh id through CreateComponentData.
			if (ComponentData != null)
			{
				// Init Visualizer Control
				this.BaseComponentWpf.InitControl(
					ICSharpCode.XamlDesigner.Shell.Instance.DashboardService,
                    ICSharpCode.XamlDesigner.Shell.Instance.ProjectService,
                    (IMainService)null, (IFrameworkServiceProvider)null, ComponentData);
				// The visualizer is loaded and drawn before the frame takes it, because
				// InitVisualizer adds it to the frame's grid.
				this.BaseComponentWpf.LoadVisualizer();
				this.BaseComponentWpf.VisualizeItem();
				this.BaseCompVis.InitVisualizer(this.BaseComponentWpf,
						   ComponentData);

				//if event raised from IN PLACE component data edit
				this.ComponentData.PropertyChanged -= ComponentData_PropertyChanged;
				// The removal just above keeps a single subscription if InitControl runs again, so
				// one change triggers one refresh, not several.
				this.ComponentData.PropertyChanged += ComponentData_PropertyChanged;
			}
		}

        /// <summary>
        /// Property Changed event gets visualizer control to refresh itself
        /// Visualization for XAML 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pce"></param>
        void ComponentData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs pce)
        {
            // Change events can arrive while no visualizer is set.
            if (BaseComponentWpf == null)
            {
                return;
            }
            BaseComponentWpf.VisualizeItem();
        }

        /// <summary>
        /// Refreshes the visualizer
        /// </summary>
        public virtual void VisualizeComponent()
        {
            if (BaseComponentWpf == null)
            {
                return;
            }
            BaseComponentWpf.VisualizeItem();
        }

		#endregion

        /// <summary>
        /// Defaults to Guid.Empty and binds two-way by default, so a bound source receives the id
        /// generated in the callback.
        /// </summary>
        public static readonly DependencyProperty CompIdProperty = DependencyProperty.Register("CompId",
                                                                                  typeof(Guid),
                                                                                  typeof(BaseWidgetView),
                                                                                  new FrameworkPropertyMetadata(new Guid(),
                                                                                  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                  PropertyChangedCallback));
        /// <summary>
        /// An empty id (template insert) is replaced with a new Guid, which re-enters this callback
        /// with that non-empty id. In that second pass, reading CompId calls Init, which loads the
        /// component for the id on first use.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            var id = (Guid)e.NewValue;
            var widget = dp as BaseWidgetView;
            // template insert
            if (id == Guid.Empty)
            {
                // assign a valid new Id
                widget.CompId = Guid.NewGuid();
            }
            else
            {
                // existing
                var val = (dp as BaseWidgetView).CompId;
                dp.SetCurrentValue(CompIdProperty, val);
            }
        }

        /// <summary>
        /// Gets or sets the component id.
        /// </summary>
        /// <value>The component id.</value>
        public Guid CompId
        {
            get
            {
                // Even reading the id runs Init, so the first read of a non-empty id loads the
                // component. Later reads do nothing extra.
                var id = (Guid)GetValue(CompIdProperty);
                Init(id);
                return id;
            }
            set
            {
                SetValue(CompIdProperty, value);
                Init(value);
            }
        }

		/// <summary>
		/// Loads the component data for the id once and initializes the control.
		/// </summary>
        public virtual void Init(Guid id)
		{
			// The body runs once per instance. _isInit is set even for an empty id, so only the
			// first call decides what gets loaded.
			if (!_isInit)
			{
				if (id != Guid.Empty)
				{
					_Init(id);
					InitControl();
				}
				_isInit = true;
			}
		}
		/// <summary>
		/// Subclasses look up the existing component for the id here and assign ComponentData.
		/// </summary>
		protected virtual void _Init(Guid id)
	    {
	    }
	    /// <summary>
	    /// Subclasses create a new component here. The ComponentData getter expects this to assign
	    /// ComponentData.
	    /// </summary>
	    public virtual void CreateComponentData(Guid id)
		{
		}

        private BaseDComponent _ComponentData;
        /// <summary>
        /// With nothing set, this creates a component through CreateComponentData, then stamps the
        /// fresh id on it, replacing any id the override gave it.
        /// </summary>
        public virtual BaseDComponent ComponentData { get { 
                if (_ComponentData == null)
                {
                    Guid id = Guid.NewGuid();
                    this.CreateComponentData(id);
                    _ComponentData.Id = id;
                }
                return _ComponentData;}
		    set 
            {
                // Null is ignored, so the field keeps its previous component.
                if (value != null) {
                    _ComponentData = value;
                }
            }
	    }

    }
}
