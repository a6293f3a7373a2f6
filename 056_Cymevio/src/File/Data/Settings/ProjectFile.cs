/*
 * A serializable record pairing a file path with the local time it was added; setters store values
 * unchecked, so a null path is accepted.
 */
using System;

namespace Cymevio.File.Data.Settings
{
  [Serializable]
  public class ProjectFile
  {
    /// <summary>
    /// Defaults to the local time at construction, not UTC.
    /// </summary>
    private DateTime  addTime  = DateTime.Now;
    private String filePath = string.Empty;

    public ProjectFile()
    {
    }

    #region Properties

    public DateTime AddTime
    {
      get
      {
        return addTime;
      }
      set
      {
        addTime = value;
      }
    }

    public String FilePath
    {
      get
      {
        return filePath;
      }
      set
      {
        filePath = value;
      }
    }

    #endregion

  }
}
