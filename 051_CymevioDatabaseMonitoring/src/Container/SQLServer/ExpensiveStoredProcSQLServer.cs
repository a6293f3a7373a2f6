/*
 * Reports cached plans used more than ten times that contain a predicated table scan and cost more
 * than 1, with one row per distinct scan predicate. GetMonitorData sends a single batch and
 * returns the provider's table directly. The constructor sets only the title and table display.
 */
using System;
using System.Data;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class ExpensiveStoredProcSQLServer : MonitorSubData
    {
        DataTable result = new DataTable("CPU");

        public ExpensiveStoredProcSQLServer()
        {           
            this.Title = "Expensive Stored Procedures";
            this.Visualize = VisualizeStyle.Table;
        }

        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            // EstimatedRows and SubTreeCost go through ISNULL(CAST(... as float), 0). A missing
            // attribute therefore counts as 0, and the SubTreeCost > 1 filter drops it. The RelOp
            // path keeps operators whose EstimateCPU equals the plan's largest, so ties add rows.
            // The estimate columns are nvarchar(30), so max() compares them as text. GrossCost
            // multiplies the group's largest cost and use count, rounded to three places: 3.1234 ×
            // 12 = 37.481.
            string commandText = @"

SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED ;
declare @result table 
(
		--QueryPlan xml,
		ExpensivePredicate nvarchar(max),			
		EstimateCPU nvarchar(30),				
		EstimatedRows float,
		PhysicalOp nvarchar(30),
		LogicalOp nvarchar(30),
		EstimateIO nvarchar(30),		
        PlanHandle varbinary(100),
        [Statement] nvarchar(max),
        OptimizationLevel nvarchar(30),
        SubTreeCost float,
        UseCounts int, 
        SizeInBytes int
);

WITH XMLNAMESPACES (DEFAULT 'http://schemas.microsoft.com/sqlserver/2004/07/showplan'),
core AS (
        SELECT
                --eqp.query_plan AS [QueryPlan],				
                ecp.plan_handle [PlanHandle],
                q.[Text] AS [Statement],				
				t.value('(@ScalarString)[1]', 'nvarchar(1024)') ExpensivePredicate,
				ISNULL(CAST(r.value('(@EstimateRows)[1]', 'VARCHAR(128)') as float),0) as EstimatedRows,				
				r.value('(@PhysicalOp)[1]', 'nvarchar(30)') PhysicalOp,
				r.value('(@LogicalOp)[1]', 'nvarchar(30)') LogicalOp,
				r.value('(@EstimateIO)[1]', 'nvarchar(30)') EstimateIO,
				r.value('(@EstimateCPU)[1]', 'nvarchar(30)') EstimateCPU,
				n.value('(@StatementOptmLevel)[1]', 'VARCHAR(25)') AS OptimizationLevel ,
                ISNULL(CAST(n.value('(@StatementSubTreeCost)[1]', 'VARCHAR(128)') as float),0) AS SubTreeCost ,
                ecp.usecounts [UseCounts],
                ecp.size_in_bytes [SizeInBytes]
        FROM
                sys.dm_exec_cached_plans AS ecp
                CROSS APPLY sys.dm_exec_query_plan(ecp.plan_handle) AS eqp
                CROSS APPLY sys.dm_exec_sql_text(ecp.plan_handle) AS q
                CROSS APPLY query_plan.nodes ('/ShowPlanXML/BatchSequence/Batch/Statements/StmtSimple') AS qn ( n )
				CROSS APPLY query_plan.nodes ('/ShowPlanXML/BatchSequence/Batch/Statements/StmtSimple/QueryPlan//RelOp[@PhysicalOp=""Table Scan""]/TableScan/Predicate/ScalarOperator') AS qt ( t )
				CROSS APPLY query_plan.nodes ('/ShowPlanXML/BatchSequence/Batch/Statements/StmtSimple/QueryPlan//RelOp[@EstimateCPU = max(/ShowPlanXML/BatchSequence/Batch/Statements/StmtSimple/QueryPlan//RelOp/@EstimateCPU)]') AS qr ( r )
		WHERE 
			UseCounts > 10
)
insert @result
SELECT TOP 50        
		--QueryPlan,
		ExpensivePredicate,				
		EstimateCPU,				
		EstimatedRows,
		PhysicalOp,
		LogicalOp,
		EstimateIO,		
        PlanHandle,
        [Statement],
        OptimizationLevel,
        SubTreeCost,
        UseCounts,        
        SizeInBytes
FROM
        core
WHERE SubTreeCost > 1
order by EstimatedRows DESC

SELECT 
		ExpensivePredicate,				
		max(EstimateCPU) as EstimateCPU,				
		max(EstimatedRows) as EstimatedRows,
		max(PhysicalOp) as PhysicalOp,
		max(LogicalOp) as LogicalOp,
		max(EstimateIO) as EstimateIO,		
        max(PlanHandle) as PlanHandle,
        max([Statement]) as [Statement],
        max(OptimizationLevel) as OptimizationLevel,
        max(SubTreeCost) as SubTreeCost,
        max(UseCounts) as UseCounts,
        round(max(SubTreeCost) * max(UseCounts),3) [GrossCost],
        max(SizeInBytes) as SizeInBytes
	FROM @result
	group by ExpensivePredicate
	order by EstimatedRows DESC
";
            // The returned table has the columns of the final SELECT, with GrossCost just before
            // SizeInBytes.
            return provider.ExecuteQuery(commandText);
        }
    }
}
