using System;
using System.Data;
using System.Data.Common;

using System.Xml.Serialization;
using Cymevio.Framework;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// Every override here only stores and returns a field. Nothing on this class talks to a
    /// provider.
    /// </summary>
    [Serializable()]
    public class DbParameterEx : DbParameter
    {
        #region private fields
        bool isNullable;
        string parameterName;
        int size;
        /// <summary>
        /// Starts empty, matching the default the base docs describe. parameterName starts null.
        /// </summary>
        string sourceColumn = string.Empty;
        bool sourceColumnNullMapping;
        object myvalue;
        string parameterTypeName = string.Empty;
        string parameterTypeFullName = string.Empty;
        string dbTypeName = string.Empty;
        /// <summary>
        /// XmlSerializer writes public fields. This field is serialized even though the DbType
        /// property carries XmlIgnore, so the type survives a round trip through the field.
        /// </summary>
        public DbType dbType = DbType.String;
        ParameterDirection direction = ParameterDirection.Input;
        DataRowVersion sourceVersion = DataRowVersion.Default;

        string name;
        string providerType;
        Type parameterType;
        bool isOutput;

        #endregion

        public void Init(string name)
        {

        }

        

        #region public properties

        /// <summary>
        /// This holds a type name as text. It is kept apart from ParameterDataType and
        /// ParameterTypeFullName, and setting one never updates the others.
        /// </summary>
        public string ParameterType
        {
            get { return parameterTypeName; }
            set
            {

                parameterTypeName = value;
            }
        }

        public string ParameterTypeFullName
        {
            get { return parameterTypeFullName; }
            set { parameterTypeFullName = value; }
        }

        public string DbTypeName
        {
            get { return dbTypeName; }
            set
            {
                dbTypeName = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="T:System.Data.DbType"></see> of the parameter.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// One of the <see cref="T:System.Data.DbType"></see> values. The default is <see cref="F:System.Data.DbType.String"></see>.
        /// </returns>
        [XmlIgnore()]
        public override DbType DbType
        {
            get { return dbType; }
            set { dbType = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter is input-only, output-only, bidirectional, or a stored procedure return value parameter.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// One of the <see cref="T:System.Data.ParameterDirection"></see> values. The default is Input.
        /// </returns>
        public override ParameterDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter accepts null values.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// true if null values are accepted; otherwise false. The default is false.
        /// </returns>
        public override bool IsNullable
        {
            get { return isNullable; }
            set { isNullable = value; }
        }

        /// <summary>
        /// Gets or sets the name of the <see cref="T:System.Data.Common.DbParameter"></see>.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// The name of the <see cref="T:System.Data.Common.DbParameter"></see>.
        /// </returns>
        public override string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value; }
        }

        /// <summary>
        /// Resets the <see cref="P:System.Data.IDbDataParameter.DbType"></see> property to its original settings.
        /// </summary>
        public override void ResetDbType()
        {

        }

        /// <summary>
        /// Gets or sets the maximum size, in bytes, of the data within the column.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// The maximum size, in bytes, of the data within the column.
        /// </returns>
        public override int Size
        {
            // No range check, so zero or negative sizes are stored as given.
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Gets or sets the name of the source column that is mapped to the <see cref="T:System.Data.DataSet"></see> and used for loading or returning the <see cref="P:System.Data.Common.DbParameter.Value"></see>.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// The name of the source column that is mapped to the <see cref="T:System.Data.DataSet"></see>. The default is an empty string.
        /// </returns>
        [XmlIgnore()]
        public override string SourceColumn
        {
            get { return sourceColumn; }
            set { sourceColumn = value; }
        }

        /// <summary>
        /// Sets or gets a value which indicates whether the source column is nullable. This allows <see cref="T:System.Data.Common.DbCommandBuilder"></see> to correctly generate Update statements for nullable columns.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// true if the source column is nullable; false if it is not.
        /// </returns>
        [XmlIgnore()]
        public override bool SourceColumnNullMapping
        {
            get { return sourceColumnNullMapping; }
            set { sourceColumnNullMapping = value; }
        }

        /// <summary>
        /// Together with SourceColumn and SourceColumnNullMapping, this is skipped by
        /// XmlSerializer. After deserializing it returns to its field default.
        /// </summary>
        [XmlIgnore()]
        public override DataRowVersion SourceVersion
        {
            get { return sourceVersion; }
            set { sourceVersion = value; }
        }

        /// <summary>
        /// Gets or sets the value of the parameter.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that is the value of the parameter. The default value is null.
        /// </returns>
        public override object Value
        {
            get { return myvalue; }
            set { myvalue = value; }
        }



        /// <summary>
        /// Name is separate from ParameterName. Setting one leaves the other unchanged.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ProviderType
        {
            get { return providerType; }
            set { providerType = value; }
        }

        public Type ParameterDataType
        {
            get { return parameterType; }
            set { parameterType = value; }
        }

        /// <summary>
        /// IsOutput is separate from Direction. Setting it leaves Direction at its own value, Input
        /// by default.
        /// </summary>
        public bool IsOutput
        {
            get { return isOutput; }
            set { isOutput = value; }
        }

        #endregion


    }
}
