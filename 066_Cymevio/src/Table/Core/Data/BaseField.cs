/*
 * Common base for named table fields. It stores the field name and the text shown for it, and
 * reports changes through the inherited OnPropertyChanged. DisplayText falls back to ColumnName,
 * which reads the same stored name as FieldName, so a field shows its name until display text is
 * set explicitly. FieldName and ColumnName both write that name, and ColumnName also copies it to
 * the inherited Name.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Cymevio.Common.Object;

namespace Cymevio.Table.Core.Data
{
    public abstract class BaseField : Cymevio.Common.Style.BaseStyle
    {
        private string _fieldName = string.Empty;

        private string _DisplayText = string.Empty;

        #region Properties
        [Browsable(false)]
        public virtual string FieldName
        {
            get
            {
                return _fieldName;
            }
            set
            {
                _fieldName = value;
                // The getter falls back to the name that was just assigned, so this branch runs
                // only when both the stored display text and the new name are empty.
                if (string.IsNullOrEmpty(DisplayText))
                {
                    this.DisplayText = value;
                }
                OnPropertyChanged("FieldName");
            }
        }

        [Obsolete]
        public virtual string ColumnName
        {
            get
            {
                return _fieldName;
            }
            set
            {
                _fieldName = value;
                this.Name = value;
                if (string.IsNullOrEmpty(DisplayText))
                {
                    this.DisplayText = value;
                }
                OnPropertyChanged("ColumnName");
            }
        }

        public string FieldTypeName { get; set; } = string.Empty;
        /// <summary>
        /// Get or Sets DisplayText.
        /// </summary>
        public string DisplayText
        {
            get
            {
                if (string.IsNullOrEmpty(_DisplayText))
                {
                    return this.ColumnName;
                }

                return _DisplayText;
            }
            set
            {
                _DisplayText = value;
                OnPropertyChanged("DisplayText");
            }
        }



        #endregion
    }

}
