// System.Data.Common.DbColumn (added to .NET after this code was written) must not hide the
// object model's column in the files that import both namespaces.
global using DbColumn = Cymevio.Database.Objects.DbColumn;
// Callers name these from the provider namespaces (Cymevio.Database.Provider, .Data) without
// importing the namespace that holds them.
global using DbObjectType = Cymevio.Database.Objects.DbObjectType;
global using BaseQueryInfo = Cymevio.Database.Objects.BaseQueryInfo;
global using TotalEventArgs = Cymevio.Database.Query.Engine.TotalEventArgs;
global using BaseDbObjectManager = Cymevio.Common.Framework.Base.BaseDbObjectManager;
global using DbObject = Cymevio.Database.Objects.DbObject;
global using RelationData = Cymevio.Database.Provider.Data.Database.RelationData;
global using ObjecToDataSetConverterFactory = Cymevio.Database.Objects.Logic.ObjecToDataSetConverterFactory;
// The .NET script builder of 061 (Cymevio.Database.Query.Engine.Linq), named by the script
// engine without that namespace.
global using CSharpCommonQueryBuilder = Cymevio.Database.Query.Engine.Linq.CSharpCommonQueryBuilder;
