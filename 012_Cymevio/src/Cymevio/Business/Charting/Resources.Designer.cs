namespace Cymevio.Business.Charting
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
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
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("Cymevio.Business.Charting.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap _3DPivotTool16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_3DPivotTool16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _3DPivotTool32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_3DPivotTool32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap add16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("add16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Apply_16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Apply_16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Chart16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Chart16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Chart32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Chart32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap delete16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("delete16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap exit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("exit", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Printer16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Printer16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap PrintPreviewHS
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PrintPreviewHS", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Save16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Save16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap viewdata16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("viewdata16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap web16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("web16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Web32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Web32", resourceCulture); }
        }
    }
}
