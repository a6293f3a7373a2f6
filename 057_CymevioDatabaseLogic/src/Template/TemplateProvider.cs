using Cymevio.Database.Provider;
using System;
using System.Text;
using System.Resources;

namespace Cymevio.Database.Logic.Template
{
    /// <summary>
    /// Provide SQL template by Provider Type
    /// </summary>
    public static class TemplateProvider
    {
        /// <summary>
        /// Created lazily on the first GetTemplate call and reused after that; the init flag, not a
        /// null check, decides when it is built.
        /// </summary>
        static ResourceManager resManager;
        static bool init = false;

        /// <summary>
        /// Retrun template by provider and template type
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="tempType"></param>
        /// <returns></returns>
        public static string GetTemplate(DatabaseProvider provider, TemplateType tempType)
        {
            if (!init)
            {
                resManager = new ResourceManager(typeof(Localized));
                init = true;
            }

            // The key is the provider type and template type joined by an underscore, for example
            // MySQL and View give "MySQL_View".
            string key = provider.ProviderType.ToString() + "_" + tempType.ToString();
            string value = string.Empty;
            value = resManager.GetString(key);
            // When no engine-specific entry exists, the "Default_" entry for the same template
            // type is used; the result may still be null if that is missing too.
            if (string.IsNullOrEmpty(value))
                value = resManager.GetString("Default_" + tempType.ToString());

            return value;
        }
    }
}
