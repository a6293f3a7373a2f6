/*
 * Persisted console settings holding a list of shell paths keyed by provider name; the fixed Guid
 * Id makes every instance address one stored record.
 */
using Cymevio.Common.Framework.Data;
using System;
using System.Collections.Generic;

namespace Cymevio.Database.Shared.Win
{
    public class ConsoleSettings : BaseStorageData
    {
        private List<ShellSetting> items = new List<ShellSetting>();

        public ConsoleSettings() : base()
        {
            Id = new Guid("9b81d7e8-cf13-4f94-a6f0-e87c21b417a6");
        }

        public List<ShellSetting> Items { get => items; set => items = value; }
    }
    public class ShellSetting
    {
        /// <summary>
        /// Both values start empty rather than null, so a fresh entry reads as having no shell
        /// path.
        /// </summary>
        private string providerName = string.Empty;
        private string shellPath = string.Empty;

        public string ProviderName { get => providerName; set => providerName = value; }
        public string ShellPath { get => shellPath; set => shellPath = value; }
    }
}
