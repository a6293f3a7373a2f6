/*
 * A node in a condition tree: an AndOrOperator joins a left side and a right side. Each side can
 * be a nested group or a single SearchCondition.
 */
namespace Cymevio.Database.Search
{
    public class ConditionGroup : BaseSearchCondition
    {
        public ConditionGroup GroupLeftClause { get; set; }
        public AndOrOperator GroupOperator { get; set; }
        public ConditionGroup GroupRightClause { get; set; }
        public SearchCondition SingleLeftClause { get; set; }
        public SearchCondition SingleRightClause { get; set; }
    }
}
