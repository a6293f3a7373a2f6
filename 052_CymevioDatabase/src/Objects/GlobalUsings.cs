// System.Data.Common.DbColumn (added to .NET after this code was written) must not hide the
// object model's column in the files that import both namespaces.
global using DbColumn = Cymevio.Database.Objects.DbColumn;
// Callers name these from the provider namespaces (Cymevio.Database.Provider, .Data) without
// importing the namespace that holds them.
global using DbObjectType = Cymevio.Database.Objects.DbObjectType;
global using BaseQueryInfo = Cymevio.Database.Objects.BaseQueryInfo;
global using TotalEventArgs = Cymevio.Database.Query.Engine.TotalEventArgs;
global using BaseDbObjectManager = Cymevio.Common.Framework.Base.BaseDbObjectManager;
