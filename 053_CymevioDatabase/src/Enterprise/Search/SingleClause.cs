/*
 * Describes one search condition: a field name, the field's type, a comparison operator and the
 * search text, plus a group operator that defaults to And. The field type is kept in two synced
 * forms, a Type for code and its full name as a string, because the Type property is skipped by
 * XML serialization.
 */
using System;

namespace Cymevio.Database.Enterprise.Search
{
  [Serializable]
  public class SingleClause:BaseSearchClause
	{
    #region Private Members Variable

    private string field = string.Empty;
    private Type fieldType = null;
    private string fieldTypeAsString;

    private ClauseOperator searchOperator;
    private string value = string.Empty;
    private GroupOperator groupOperator = GroupOperator.And;

    #endregion

	  public SingleClause()
	  {
	  }

    #region Public Properties


    public string FieldName
    {
      set { field = value;}
      get { return field; }
    }

    [System.Xml.Serialization.XmlIgnore] //Done to prevent errors being thrown and ignoring the prop when Serializing.
    public Type FieldType
    {
      set {
        fieldType = value;
        // The value must be non-null, since FullName is read from it.
        fieldTypeAsString = fieldType.FullName;
      }
      get { return fieldType; }
    }

    public string FieldTypeAsString
    {
      set {
        fieldTypeAsString = value;
        // Type.GetType returns null when the name cannot be resolved; a full name like
        // System.Int32 resolves, but the FullName stored above lacks the assembly, so types from
        // other assemblies come back null.
        fieldType = Type.GetType(fieldTypeAsString);
      }
      get { return fieldTypeAsString; }
    }

    
    public ClauseOperator QueryOperator
    {
      set { searchOperator = value; }
      get { return searchOperator; }
    }

    public string SearchText
    {
      // Input must be non-null; surrounding whitespace is dropped, so "  abc " is stored as "abc".
      set { this.value = value.Trim(); }
      get { return value; }
    }

    public GroupOperator GroupOperator
    {
      set { groupOperator = value; }
      get { return groupOperator; }
    }

    #endregion

  }
}
