/*
 * Open-item version of the Kotlin script command. It inherits NewKotlinScript's editor setup,
 * marks itself OpenItem for FileInfoData, changes captions and icons, and accepts only .kts names.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Data;
using Cymevio.Common.Framework.Services;
using System;

namespace Cymevio.Scripting.Kotlin
{
  public class OpenKotlinScript : NewKotlinScript
  {
    public OpenKotlinScript(BaseModule parentModule)
      : base(parentModule)
    {
      this.Name = "OpenKotlinScript";
      this.Title = "Open Script";
      this.TitleShort = "Open";
      this.Tooltip = "Open Kotlin Script";
      this.CommandType = AppCommnadType.OpenItem;
      this.FileExtension = ".kts";
      this.ModuleName = "Kotlin";
      this.DataType = typeof (FileInfoData);
      this.SmallIcon = (System.Drawing.Image) ImageLib.SqlScriptOpen16;
      this.LargeIcon = this.SmallIcon;
    }

    /// <summary>
    /// The match ignores case, so "build.KTS" is accepted and "build.kts.bak" is not. The direct
    /// cast throws unless obj is a ProjectItem.
    /// </summary>
    public override bool CanExecute(object obj) => ((ProjectItem) obj).Name.EndsWith(".kts", StringComparison.OrdinalIgnoreCase);
  }
}
