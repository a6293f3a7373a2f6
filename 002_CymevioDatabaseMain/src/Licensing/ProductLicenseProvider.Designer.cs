using System.Resources;
using System.ComponentModel;

namespace Licensing
{
   [DesignTimeVisible(false)]
   internal partial class ProductLicenseProvider : LicenseProvider
   {
   }
}
