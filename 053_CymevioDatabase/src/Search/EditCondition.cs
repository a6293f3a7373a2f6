/*
 * Describes one edit step on a field. It holds the field name and type, an EditOperator, and a
 * search value kept in a separate slot for each value type. GetSearchValue returns the slot that
 * matches FieldType. For string fields, GetEditExpression builds one statement of C# and stores it
 * in ConditionAsText. That statement fetches an EditData from repList under the key FieldName_Id.
 * It then passes the row's current text, with that entry's OldValue and NewValue, to the
 * StringUtil method chosen by EditOperator, and writes the result back into the row. The statement
 * relies on repList and row, which exist inside SearchCodeBuilder's generated DoSearch.
 */
using System;
using System.Xml.Serialization;

using Cymevio.Common.SystemX;
using Cymevio.Database.Objects;
using Cymevio.Database.Search;
namespace Cymevio.Database.Search
{
[Serializable]
public class EditCondition : BaseSearchCondition
{
    #region global variables

    /// <summary>
    /// Id becomes part of the repList key, so it must match the key under which this step's
    /// EditData was stored.
    /// </summary>
    private int id = -1;
    private bool beginGroup = false;
    private bool endGroup = false;
    private string field = string.Empty;
    private Type fieldType = null;
    private string fieldTypeAsString = string.Empty;
    private SearchOperator searchOperator = SearchOperator.Equals;
    private EditOperator editOperator = EditOperator.Replace;
    private string _OldValueAsText = string.Empty;
    private decimal searchValueAsD = 0;
    private double searchValueAsDouble = 0;
    private float searchValueAsFloat = 0;
    private TimeSpan searchValueAsTSpan;
    private DateTime searchValueDate;
    private long searchValueL = 0;
    private string _NewValueAsStr = string.Empty;
    private AndOrOperator groupOperator = AndOrOperator.None;
    #endregion

    #region public variables

    /// <summary>
    /// Not serialized. EditStringValues regenerates this text.
    /// </summary>
    [XmlIgnore]
    public string ConditionAsText = string.Empty;
    #endregion

    #region Properties

    public int Id
    {
        get
        {
            return this.id;
        }
        set
        {
            this.id = value;
        }
    }

    public bool BeginGroup
    {
        get
        {
            return this.beginGroup;
        }
        set
        {
            this.beginGroup = value;
        }
    }

    public bool EndGroup
    {
        get
        {
            return this.endGroup;
        }
        set
        {
            this.endGroup = value;
        }
    }

    public string FieldName
    {
        get
        {
            return this.field;
        }
        set
        {
            this.field = value;
        }
    }

    /// <summary>
    /// A Type is not written to XML. FieldTypeAsString carries it instead, and the setter keeps the
    /// two in step. Setting null throws, because FullName is read on it.
    /// </summary>
    [XmlIgnore]
    public Type FieldType
    {
        get
        {
            return this.fieldType;
        }
        set
        {
            this.fieldType = value;
            this.fieldTypeAsString = this.fieldType.FullName;
        }
    }

    public string FieldTypeAsString
    {
        get
        {
            return this.fieldTypeAsString;
        }
        set
        {
            // Type.GetType returns null for a name it cannot resolve, and FieldType is then null
            // too. Non-string fields then fall through to the text value.
            this.fieldTypeAsString = value;
            this.fieldType = Type.GetType(this.fieldTypeAsString);
        }
    }

    public SearchOperator SearchOperator
    {
        get
        {
            return this.searchOperator;
        }
        set
        {
            this.searchOperator = value;
        }
    }

    public EditOperator EditOperator
    {
        get
        {
            return this.editOperator;
        }
        set
        {
            this.editOperator = value;
        }
    }




    public string SearchValueAsText
    {
        get
        {
            return this._OldValueAsText;
        }
        set
        {
            this._OldValueAsText = value;
        }
    }

    public long SearchValueAsLong
    {
        get
        {
            return this.searchValueL;
        }
        set
        {
            this.searchValueL = value;
        }
    }

    public decimal SearchValueAsDecimal
    {
        get
        {
            return this.searchValueAsD;
        }
        set
        {
            this.searchValueAsD = value;
        }
    }

    public double SearchValueAsDouble
    {
        get
        {
            return this.searchValueAsDouble;
        }
        set
        {
            this.searchValueAsDouble = value;
        }
    }

    public float SearchValueAsFloat
    {
        get
        {
            return this.searchValueAsFloat;
        }
        set
        {
            this.searchValueAsFloat = value;
        }
    }

    public DateTime SearchValueDate
    {
        get
        {
            return this.searchValueDate;
        }
        set
        {
            this.searchValueDate = value;
        }
    }

    public TimeSpan SearchValueAsTimeSpan
    {
        get
        {
            return this.searchValueAsTSpan;
        }
        set
        {
            this.searchValueAsTSpan = value;
        }
    }

    public AndOrOperator GroupOperator
    {
        get
        {
            return this.groupOperator;
        }
        set
        {
            this.groupOperator = value;
        }
    }

    public string NewValueAsStr
    {
        get
        {
            return this._NewValueAsStr;
        }
        set
        {
            _NewValueAsStr = value;
        }
    }

    #endregion

    #region Methods

    public object GetSearchValue()
    {
        // Types are checked in this order. Any type not listed, including a null FieldType, falls
        // back to the text value.
        if (this.FieldType == typeof(string))
            return this.SearchValueAsText;

        // The four listed types all share the long slot, so the caller gets a boxed long for each
        // of them.
        if (this.FieldType == SystemTypeUtil.int16Type || this.FieldType == SystemTypeUtil.int32Type || this.FieldType == SystemTypeUtil.longType
            || this.FieldType == SystemTypeUtil.int64Type)
            return this.SearchValueAsLong;

        if (this.FieldType == SystemTypeUtil.doubleType)
            return this.SearchValueAsDouble;

        if (this.FieldType == SystemTypeUtil.decimalType)
            return this.SearchValueAsDecimal;

        if (this.FieldType == SystemTypeUtil.floatType)
            return this.SearchValueAsFloat;

        if (this.FieldType == SystemTypeUtil.dateTime)
            return this.SearchValueDate;

        if (this.FieldType == SystemTypeUtil.timeSpan)
            return this.SearchValueAsTimeSpan;

        else
            return this.SearchValueAsText;
    }

    /// <summary>
    /// The id names the generated EditData variable. Only string fields rebuild the text; for any
    /// other type, the last stored ConditionAsText is returned, which starts out empty.
    /// </summary>
    public string GetEditExpression(int id)
    {
        if (this.FieldType == typeof(string))
        {
            this.EditStringValues(id);
        }
        return this.ConditionAsText;
    }

    /// <summary>
    /// The return value is false on every path, so callers read the result from ConditionAsText.
    /// </summary>
    public bool EditStringValues(int id)
    {
        bool bRet = false;
        // Example with id 2, FieldName "Name", Id 5 and Replace: EditData editdata2
        // =repList["Name_5"]; row["Name"]=StringUtil.Replace(row["Name"].ToString(),
        // (string)editdata2.OldValue, (string)editdata2.NewValue );
        string _ITextStr = " EditData editdata" + id.ToString() + " =repList[\"" + this.FieldName + "_" + this.Id.ToString() + "\"]; row[\"" + this.FieldName + "\"]={0}(row[\"" + this.FieldName + "\"].ToString(), (string)editdata" + id.ToString() +
        ".OldValue, (string)editdata" + id.ToString() + ".NewValue {1});";

        // Placeholder {0} takes the StringUtil method name. Placeholder {1} takes any extra
        // argument: Remove, InsertAfter and InsertBefore append an OrdinalIgnoreCase comparison,
        // and the other operators add nothing.
        switch (this.EditOperator)
        {

            case EditOperator.Replace:
                _ITextStr = string.Format(_ITextStr, "StringUtil.Replace", "");
                break;
            case EditOperator.ReplaceIgnoreCase:
                _ITextStr = string.Format(_ITextStr, "StringUtil.ReplaceIgnoreCase", "");
                break;
            case EditOperator.ExactWordMatchAndReplace:
                _ITextStr = string.Format(_ITextStr, "StringUtil.ExactWordMatchAndReplace", "");
                break;
            case EditOperator.ExactWordMatchAndReplaceIgnoreCase:
                _ITextStr = string.Format(_ITextStr, "StringUtil.ExactWordMatchAndReplaceIgnoreCase", "");
                break;
            case EditOperator.Trim:
                _ITextStr = string.Format(_ITextStr, "StringUtil.Trim", string.Empty);
                break;
            case EditOperator.TrimStart:
                _ITextStr = string.Format(_ITextStr, "StringUtil.TrimStart", string.Empty);
                break;
            case EditOperator.TrimEnd:
                _ITextStr = string.Format(_ITextStr, "StringUtil.TrimEnd", string.Empty);
                break;
            case EditOperator.Remove:
                _ITextStr = string.Format(_ITextStr, "StringUtil.Remove", ",StringComparison.OrdinalIgnoreCase");
                break;
            case EditOperator.InsertAfter:
                _ITextStr = string.Format(_ITextStr, "StringUtil.InsertAfter", ",StringComparison.OrdinalIgnoreCase");
                break;
            case EditOperator.InsertBefore:
                _ITextStr = string.Format(_ITextStr, "StringUtil.InsertBefore", ",StringComparison.OrdinalIgnoreCase");
                break;
        }

        this.ConditionAsText = _ITextStr;
        return bRet;
    }

    public string GetEditSample()
    {
        return "";
    }

    #endregion
}
}
