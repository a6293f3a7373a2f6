using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.Versioning;

namespace Cymevio.Database.Main.Controls
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class Localized
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Localized()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("Cymevio.Database.Main.Controls.Localized", typeof(Localized).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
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

        internal static string Connected
        {
            get
            {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }

        internal static string ConnectionFailed
        {
            get
            {
                return ResourceManager.GetString("ConnectionFailed", resourceCulture);
            }
        }

        internal static string Connections
        {
            get
            {
                return ResourceManager.GetString("Connections", resourceCulture);
            }
        }

        internal static string DeleteData
        {
            get
            {
                return ResourceManager.GetString("DeleteData", resourceCulture);
            }
        }

        internal static string DeleteProcedure
        {
            get
            {
                return ResourceManager.GetString("DeleteProcedure", resourceCulture);
            }
        }

        internal static string DeleteTable
        {
            get
            {
                return ResourceManager.GetString("DeleteTable", resourceCulture);
            }
        }

        internal static string DeleteView
        {
            get
            {
                return ResourceManager.GetString("DeleteView", resourceCulture);
            }
        }

        internal static string DropCollection
        {
            get
            {
                return ResourceManager.GetString("DropCollection", resourceCulture);
            }
        }

        internal static string No
        {
            get
            {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        internal static string Project
        {
            get
            {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }

        internal static string Question
        {
            get
            {
                return ResourceManager.GetString("Question", resourceCulture);
            }
        }

        internal static string ResultStr
        {
            get
            {
                return ResourceManager.GetString("ResultStr", resourceCulture);
            }
        }

        internal static string SQLFiles
        {
            get
            {
                return ResourceManager.GetString("SQLFiles", resourceCulture);
            }
        }

        internal static string TableEdit
        {
            get
            {
                return ResourceManager.GetString("TableEdit", resourceCulture);
            }
        }

        internal static string TableNew
        {
            get
            {
                return ResourceManager.GetString("TableNew", resourceCulture);
            }
        }

        internal static string Yes
        {
            get
            {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }

        internal static string Information
        {
            get
            {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }

        internal static string Maintenance
        {
            get
            {
                return ResourceManager.GetString("Maintenance", resourceCulture);
            }
        }

        internal static string NoReportFileMsg
        {
            get
            {
                return ResourceManager.GetString("NoReportFileMsg", resourceCulture);
            }
        }
    }
}
