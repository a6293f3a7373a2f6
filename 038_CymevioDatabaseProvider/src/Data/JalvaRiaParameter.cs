namespace Cymevio.Database.Provider.Data
{
    #region Using Directives

    using System;

    using System.Data;
    using System.Data.Common;
    using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// Database Parameter
    /// </summary>
    [Serializable()]
    public class JalvaRiaParameter : DbParameter
    {
        /// <summary>
        /// Parameter Type.
        /// </summary>
        private string parameterType = string.Empty;

        /// <summary>
        /// The parameter type full name.
        /// </summary>
        private string parameterTypeFullName = string.Empty;

        /// <summary>
        /// The db type.
        /// </summary>
        public DbType dbType = DbType.String;

        /// <summary>
        /// The direction.
        /// </summary>
        private ParameterDirection direction = ParameterDirection.Input;

        /// <summary>
        /// The is nullable.
        /// </summary>
        private bool isNullable;

        /// <summary>
        /// The parameter name.
        /// </summary>
        private string parameterName;

        /// <summary>
        /// The size.
        /// </summary>
        private int size;

        /// <summary>
        /// The source column.
        /// </summary>
        private string sourceColumn = string.Empty;

        /// <summary>
        /// The source column null mapping.
        /// </summary>
        private bool sourceColumnNullMapping;

        /// <summary>
        /// The source version.
        /// </summary>
        private DataRowVersion sourceVersion = DataRowVersion.Default;

        /// <summary>
        /// The myvalue.
        /// </summary>
        private object myvalue;

        /// <summary>
        /// Initializes a new instance of the JalvaRiaParameter class.
        /// </summary>
        public JalvaRiaParameter()
        {
        }

        /// <summary>
        /// Get or set  type.
        /// </summary>
        public string ParameterType
        {
            // Free text, kept separately from DbType. Nothing here converts between the two.
            get
            {
                return this.parameterType;
            }

            set
            {
                this.parameterType = value; 
            }
        }

        /// <summary>
        /// Get or set Parameter Type Full Name.
        /// </summary>
        public string ParameterTypeFullName
        {
            get
            {
                return this.parameterTypeFullName;
            }

            set
            {
                this.parameterTypeFullName = value; 
            }
        }

        /// <summary>
        /// The db type.
        /// </summary>
        [XmlIgnore]
        public override DbType DbType
        {
            // XmlIgnore skips this property, but the public dbType field behind it is still
            // serialized. The value therefore survives an XML round trip through the field.
            get
            {
                return this.dbType;
            }

            set
            {
                this.dbType = value;
            }
        }

        /// <summary>
        /// The direction.
        /// </summary>
        public override ParameterDirection Direction
        {
            // Starts as Input.
            get
            {
                return this.direction;
            }

            set
            {
                this.direction = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is nullable.
        /// </summary>
        public override bool IsNullable
        {
            // Starts as false.
            get
            {
                return this.isNullable; 
            }

            set
            {
                this.isNullable = value; 
            }
        }

        /// <summary>
        /// Gets or sets the parameter name.
        /// </summary>
        public override string ParameterName
        {
            get
            {
                // Starts as null, unlike the string fields that start empty.
                return this.parameterName;
            }

            set
            {
                this.parameterName = value;
            }
        }

        /// <summary>
        /// The reset db type.
        /// </summary>
        public override void ResetDbType()
        {
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public override int Size
        {
            // Starts at 0. The value is stored as given, with no range check.
            get
            {
                return this.size;
            }

            set
            {
                this.size = value;
            }
        }

        /// <summary>
        /// Gets or sets the source column.
        /// </summary>
        [XmlIgnore]
        public override string SourceColumn
        {
            // SourceColumn, SourceColumnNullMapping and SourceVersion are not written to XML.
            // After deserialization they hold their initial values: empty, false and Default.
            get
            {
                return this.sourceColumn;
            }

            set
            {
                this.sourceColumn = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether source column null mapping.
        /// </summary>
        [XmlIgnore]
        public override bool SourceColumnNullMapping
        {
            get
            {
                return this.sourceColumnNullMapping;
            }

            set
            {
                this.sourceColumnNullMapping = value;
            }
        }

        /// <summary>
        /// Gets or sets the source version.
        /// </summary>
        [XmlIgnore]
        public override DataRowVersion SourceVersion
        {
            get
            {
                return this.sourceVersion;
            }

            set
            {
                this.sourceVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public override object Value
        {
            // Stored as given, with null as the initial value. It is not checked or converted
            // against DbType.
            get
            {
                return this.myvalue;
            }

            set
            {
                this.myvalue = value;
            }
        }
    }
}
