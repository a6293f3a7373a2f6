/*
 * Open-item version of the Octave editor command. It inherits RScriptNew's OnClick, marks itself
 * OpenItem for FileInfoData, changes captions and icons, and limits itself to .m names.
 * OpenScriptCmd checks CanExecute before forwarding to it.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Data;
using System;

namespace Cymevio.Scripting.Octave
{
  public class OpenRScriptCommand : RScriptNew
  {
    public OpenRScriptCommand(BaseModule parentModule)
      : base(parentModule)
    {
      this.Name = "Open";
      this.Title = "Open Script";
      this.TitleShort = "Open Script";
      this.Tooltip = "Open Octave Script";
      this.CommandType = AppCommnadType.OpenItem;
      this.FileExtension = ".m";
      this.ModuleName = "Octave";
      this.DataType = typeof (FileInfoData);
      this.SmallIcon = (System.Drawing.Image) ImageLib.SqlScriptOpen16;
      this.LargeIcon = this.SmallIcon;
    }

    /// <summary>
    /// The match ignores case, so "solve.M" is accepted and "solve.m.txt" is not. The direct cast
    /// throws unless obj is a ProjectItem.
    /// </summary>
    public override bool CanExecute(object obj) => ((ProjectItem) obj).Name.EndsWith(".m", StringComparison.OrdinalIgnoreCase);
  }
}
