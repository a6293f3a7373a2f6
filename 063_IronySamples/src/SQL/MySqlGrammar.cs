/*
 * Extends the base SQL grammar with six nonterminals for BEGIN/END and BEGIN TRY/END TRY/BEGIN
 * CATCH/END CATCH markers; the constructor gives each one its rule.
 */
using Irony.Parsing;

namespace Irony.Samples.SQL {
    [Language("MySQL", "89", "SQL 89 grammar")]
    public class MySqlGrammar : SqlGrammar {
        internal NonTerminal beginTryStmt = new NonTerminal("beginTryStmt");
        internal NonTerminal endTryStmt = new NonTerminal(" endTryStmt");
        internal NonTerminal beginCatchStmt = new NonTerminal("beginCatchStmt");
        internal NonTerminal endCatchStmt = new NonTerminal("endCatchStmt");
        internal NonTerminal beginStmt = new NonTerminal("beginStmt");
        internal NonTerminal endStmt = new NonTerminal("endStmt");


        public MySqlGrammar() {

            // Each rule has an Empty branch, so the marker may be left out. BEGIN and END come
            // from the base grammar, and "TRY" or "CATCH" must follow them as a literal word.
            beginTryStmt.Rule = Empty | BEGIN + "TRY";
            endTryStmt.Rule = Empty | END + "TRY";
            beginCatchStmt.Rule = Empty | BEGIN + "CATCH";
            endCatchStmt.Rule = Empty | END + "CATCH";
            beginStmt.Rule = Empty | BEGIN;
            endStmt.Rule = Empty | END;
        }
    }
}
