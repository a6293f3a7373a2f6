/*
 * GetResource fetches a named string from Resources and returns null when the name is absent.
 */
using System.Reflection;

namespace Cymevio.Database.Logic {
    public class ResHelper {
        private static Assembly assembly = typeof( ResHelper ).Assembly;

        public static string GetResource( string resName ) {
            return Resources.ResourceManager.GetString( resName );
        }
    }
}
