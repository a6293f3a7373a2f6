/*
 * Derives SQL script entries from FileData without adding any members.
 */
using System;
using Cymevio.Common.Framework.Data;

namespace Cymevio.Database.Core.Data.Project.SQL {
    [Serializable]
    public class SQLFileData : FileData {
        public SQLFileData() {
        }
    }
}
