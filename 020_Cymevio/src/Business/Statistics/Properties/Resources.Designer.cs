namespace Cymevio.Business.Statistics.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Cymevio.Business.Statistics.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap Prism16
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Prism16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Prism256
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Prism256", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Prism32
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Prism32", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Prism48
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Prism48", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap pspp16
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("pspp16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap PSPP32
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PSPP32", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap SPSS16
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SPSS16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap SPSS32
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SPSS32", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap SPSS48
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SPSS48", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap SPSS64
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SPSS64", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Statistics16
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Statistics16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Statistics24
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Statistics24", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Statistics32
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Statistics32", resourceCulture);
            }
        }
    }
}
