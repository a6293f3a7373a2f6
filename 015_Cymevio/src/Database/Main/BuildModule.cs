/*
 * Adds a toolbar module that is exported through MEF as an IModule and carries a single command,
 * ToolExecute. Init runs base initialization and then copies the connection and the service
 * references onto every command in Commands. Commands must therefore not be used before Init, and
 * any command added later gets none of these references. Both Execute and the command's OnClick
 * read the current project from ips.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main
{
	[System.ComponentModel.Composition.Export( typeof( IModule ) )]
	public class BuildModule : BaseModule
	{
		public BuildModule()
		{
			Name = "BuilderX";
			ModuleName = "BuilderX";
			Tooltip = "BuilderX";
			AddToToolBar = true;
			Priority = 0;
			ItemIcon = Common.ImageLib.Toolbox16;
			SmallIcon = Common.ImageLib.Toolbox16;
			LargeIcon = Common.ImageLib.Toolbox16;
			Priority = 20;
			ConnectionRequired = false;
			ViewPreview = false;

			Commands.Add( new ToolExecute() );
		}

		public override void Init( ConnectionData cd , IFrameworkServiceProvider ifsp )
		{
			base.Init( cd , ifsp );

			foreach( var cmd in Commands )
			{
				cmd.Connection = cd;
				cmd.ims = ims;
				cmd.iapp = iapp;
				cmd.mainService = mainService;
				cmd.ips = ips;
			}
		}

		public override void Execute( Cymevio.Business.Data.Base.ProjectItem item )
		{
			Cymevio.Business.Data.Project.NProjectDefinition proj = ips.Project;

		}
	}

	public class ToolExecute : BaseAppCommand
	{
		public ToolExecute()
		{
			Name = "DbToolExecute";
			Title = "Execute";
			Tooltip = "Execute Tool";
			SmallIcon = Common.ImageLib.ArrowLeft16;
			BeginGroup = true;
		}

		/// <summary>
		/// Reports the click as handled by always returning true.
		/// </summary>
		public override bool OnClick( object sender , object obj )
		{
			Cymevio.Business.Data.Project.NProjectDefinition proj = ips.Project;

			return true;
		}
	}
}
