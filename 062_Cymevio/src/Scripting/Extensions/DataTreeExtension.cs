/*
 * Serializes a DataTree to indented JSON with Json.NET, for scripts that need the tree as text.
 */
using Cymevio.Common.Framework;
using Cymevio.Database.Objects;
using Newtonsoft.Json;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Data", "DataTree Extension")]
    public class DataTreeExtension: BaseExtension
    {
        public string ToJson(DataTree dt)
        {
            return JsonConvert.SerializeObject(dt, new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
            });
        }
      
    }
}
