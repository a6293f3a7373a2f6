/*
 * Represents one node of a search expression tree: each side can hold either a nested group or a
 * single clause, and the sides are joined by a group operator. The class only stores these values;
 * nothing here checks which slot on a side is filled or whether both are.
 */
namespace Cymevio.Database.Enterprise.Search
{
  public class GroupClause : BaseSearchClause
  {
    #region Private Member Variables

    private SingleClause singlerightClause;
    private GroupClause rightClause;
    private GroupClause leftClause;
    private SingleClause singleleftClause;
    /// <summary>
    /// With no initializer this starts at the enum's zero value, unlike SingleClause, which sets
    /// And explicitly.
    /// </summary>
    private GroupOperator groupOperator;

    #endregion


    public GroupClause()
		{
		}


    #region Public Properties

    public SingleClause SingleRightClause
    {
      set
      {
        singlerightClause = value;
      }
      get
      {
        return singlerightClause;
      }
    }

    public GroupClause GroupRightClause
    {
      set
      {
        rightClause = value;
      }
      get
      {
        return rightClause;
      }
    }

    public GroupClause GroupLeftClause
    {
      set
      {
        leftClause = value;
      }
      get
      {
        return leftClause;
      }
    }

    public SingleClause SingleLeftClause
    {
      set
      {
        singleleftClause = value;
      }
      get
      {
        return singleleftClause;
      }
    }

    public GroupOperator GroupOperator
    {
      set
      {
        groupOperator = value;
      }
      get
      {
        return groupOperator;
      }
    }
    #endregion
  }
}
