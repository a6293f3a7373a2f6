// System.Data.Common.DbColumn (added to .NET after this code was written) must not hide the
// object model's column in the files that import both namespaces.
global using DbColumn = Cymevio.Database.Objects.DbColumn;
