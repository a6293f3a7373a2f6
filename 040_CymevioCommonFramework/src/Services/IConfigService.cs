/*
 * Stores and reads string configuration values by string key.
 */
namespace Cymevio.Common.Framework.Services
{
    public interface IConfigService
    {
        void SetValue(string key, string value);

        string GetValue(string key);
    }
}
