/*
 * Open-item version of the Julia script command. It inherits NewJuliaScript's OnClick editor
 * setup, changes captions and icons, marks itself OpenItem for FileInfoData, and accepts only
 * names ending in .jl.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Common.Framework.Services;
using System;

namespace Cymevio.Scripting.Julia
{
  public class OpenJuliaScript : NewJuliaScript
  {
    public OpenJuliaScript(BaseModule parentModule)
      : base(parentModule)
    {
      this.Name = "OpenJuliaScript";
      this.Title = "Open Script";
      this.TitleShort = "Open";
      this.Tooltip = "Open Julia Script";
      this.CommandType = AppCommnadType.OpenItem;
      this.FileExtension = ".jl";
      this.ModuleName = "Julia";
      this.DataType = typeof (FileInfoData);
      this.SmallIcon = (System.Drawing.Image) ImageLib.SqlScriptOpen16;
      this.LargeIcon = this.SmallIcon;
    }

    /// <summary>
    /// The match ignores case, so "Model.JL" is accepted and "model.jl.txt" is not. The direct cast
    /// throws unless obj is a ProjectItem.
    /// </summary>
    public override bool CanExecute(object obj) => ((ProjectItem) obj).Name.EndsWith(".jl", StringComparison.OrdinalIgnoreCase);
  }
}
