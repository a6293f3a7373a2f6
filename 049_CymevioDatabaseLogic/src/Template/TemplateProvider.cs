/*
 * Looks up template text by provider type and template type. The ResourceManager is created on the
 * first call and reused after that.
 */
using System;
using System.Resources;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Template {

    public static class TemplateProvider {
        static bool init = false;
        static ResourceManager resManager;

        public static string GetTemplate( DatabaseProvider provider, TemplateType tempType ) {
            if ( !init ) {
                resManager = new ResourceManager( typeof( Resources ) );
                init = true;
            }
            // For a MySql provider the key starts with "MySql_". If that lookup is null or empty,
            // the key "Default_" plus the template type is used instead.
            string resName = provider.ProviderType + "_" + tempType;
            string retVal = String.Empty;
            retVal = resManager.GetString( resName );
            if ( String.IsNullOrEmpty( retVal ) )
                retVal = resManager.GetString( "Default_" + tempType );
            return retVal;
        }
    }
}
