namespace Cymevio.Business.NDataSet.Properties
{
  [System.Diagnostics.DebuggerNonUserCode]
  [System.Runtime.CompilerServices.CompilerGenerated]
  [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
  internal class Resources
  {
    private static System.Resources.ResourceManager resourceMan;
    private static System.Globalization.CultureInfo resourceCulture;

    internal Resources()
    {
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (Cymevio.Business.NDataSet.Properties.Resources.resourceMan == null)
          Cymevio.Business.NDataSet.Properties.Resources.resourceMan = new System.Resources.ResourceManager("Cymevio.Business.NDataSet.Properties.Resources", typeof (Cymevio.Business.NDataSet.Properties.Resources).Assembly);
        return Cymevio.Business.NDataSet.Properties.Resources.resourceMan;
      }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Globalization.CultureInfo Culture
    {
      get
      {
        return Cymevio.Business.NDataSet.Properties.Resources.resourceCulture;
      }
      set
      {
        Cymevio.Business.NDataSet.Properties.Resources.resourceCulture = value;
      }
    }

    internal static System.Drawing.Bitmap Dataset16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Dataset16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap DataSet32
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("DataSet32", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Email16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Email16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Email32
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Email32", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Gear16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Gear16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap new16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("new16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Queries_32
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Queries_32", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Resources16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Resources16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Resources32
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Resources32", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Save16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Save16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap SaveAs16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("SaveAs16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap SQLQuery32
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("SQLQuery32", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Table_Add16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Table_Add16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Table_Delete16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Table_Delete16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Table_New16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Table_New16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Table_Refresh16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Table_Refresh16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Table_Save16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Table_Save16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Table_Settings16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Table_Settings16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Table16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Table16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Table32
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Table32", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Tables16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Tables16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap Tables32
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("Tables32", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }

    internal static System.Drawing.Bitmap viewdata16
    {
      get
      {
        return (System.Drawing.Bitmap) Cymevio.Business.NDataSet.Properties.Resources.ResourceManager.GetObject("viewdata16", Cymevio.Business.NDataSet.Properties.Resources.resourceCulture);
      }
    }
  }
}
