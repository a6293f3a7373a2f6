/*
 * Turns the current token stream into schema-definition work: each entry point reads the tokens
 * that follow a statement's leading token and either builds a StatementSchema or StatementCommand,
 * or applies the change straight away. The process* methods resolve the live table, domain or
 * column, commit the session and hand the change to TableWorks or the schema manager. The compile*
 * methods only parse, validate and pack their results into an object array with an integer
 * statement code and read/write table names, for later execution. All of them share the scanner
 * position through this.token, read(), readThis(), getPosition() and rewind(), and take SQL text
 * with getLastPart() or getStatement(). Each method expects the current token to be the one its
 * caller dispatched on, and leaves the token after its own clause current. Table creation collects
 * constraints in a list whose slot 0 is reserved for the primary key;
 * addTableConstraintDefinitions and addForeignKey later apply that list to the table.
 */
using System;
using MicroDb.Core.Rights;
using MicroDb.Core.Lib;
using MicroDb.Core.Errors;
using MicroDb.Core.DataTypes;
using MicroDb.Core.Indexes;

namespace MicroDb.Core;

/// <summary>
/// Parser for schema-changing statements, built on the routine parser so that expressions, queries
/// and DML bodies (used by views, checks and triggers) can be read with the same token stream and
/// compile context.
/// </summary>
public class ParserDDL : ParserRoutine
{
    /// <summary>
    /// Holds no state of its own; session and scanner go to the base parser, which owns the token
    /// cursor used by every method below.
    /// </summary>
    public ParserDDL(Session session, Scanner scanner) : base(session, scanner)
    {
    }

    /// <summary>
    /// Only the base parser state needs resetting, since this class adds no fields besides the
    /// static token tables at the end.
    /// </summary>
    public override void reset(string sql)
    {
        base.reset(sql);
    }

    /// <summary>
    /// Reads the token after the statement's first token and picks a branch. Six prefix tokens
    /// (521, 557, 582, 595, 596, 119) each require token 276 after them and fix the table type
    /// code: 521, 595 and the 119 form give 2, 557 gives 4, 596 gives 6 and 582 keeps the starting
    /// 3. Example: tokens 119, 521, 582, 276 give objectType 2. A bare 276 takes the schema
    /// manager's default table type. Every other object kind is handed on with its kind token still
    /// current.
    /// </summary>
    public StatementSchema compileCreate()
    {
        // Starting value 3 survives only through the 582 branch; the 276 branch overwrites it with
        // the default type.
        int objectType = 3;
        bool bTable = false;
        read();
        switch (this.token.tokenType)
        {
            case 521:
            {
                read();
                readThis(276);
                bTable = true;
                objectType = 2;
                break;
            }
            case 557:
            {
                read();
                readThis(276);
                bTable = true;
                objectType = 4;
                break;
            }
            case 582:
            {
                read();
                readThis(276);
                bTable = true;
                break;
            }
            case 595:
            {
                read();
                readThis(276);
                bTable = true;
                objectType = 2;
                break;
            }
            case 596:
            {
                read();
                readThis(276);
                bTable = true;
                objectType = 6;
                break;
            }
            case 119:
            {
                read();
                readThis(521);
                // In the 119 form token 521 is required but 582 is optional, so both the
                // 119-521-276 and 119-521-582-276 sequences are accepted.
                readIfThis(582);
                readThis(276);
                bTable = true;
                objectType = 2;
                break;
            }
            case 276:
            {
                read();
                bTable = true;
                objectType = database.schemaManager.getDefaultTableType();
                break;
            }
        }
        // Only the table branches consume tokens past the kind token; for every other kind the
        // token read at the top is still current, which the called compile methods rely on because
        // each begins with its own read().
        if (bTable)
        {
            return compileCreateTable(objectType);
        }
        switch (this.token.tokenType)
        {
            case 551:
                return compileCreateAlias();
            case 504:
                return compileCreateSequence();
            case 496:
                return compileCreateSchema();
            case 289:
                return compileCreateTrigger();
            case 303:
                return compileCreateUser();
            case 489:
                return compileCreateRole();
            case 543:
                return compileCreateView();
            case 393:
                return compileCreateDomain();
            case 533:
                return compileCreateType();
            case 34:
                return compileCreateCharacterSet();
            // Token 297 must be followed by 576, but checkIsThis only tests it; compileCreateIndex
            // consumes 576 with its first read().
            case 297:
                read();
                checkIsThis(576);
                return compileCreateIndex(unique: true);
            case 576:
                return compileCreateIndex(unique: false);
            case 116:
            case 213:
                return compileCreateProcedureOrFunction();
            default:
                throw unexpectedToken();
        }
    }

    /// <summary>
    /// Applies an alteration at once instead of building a statement; only the 276 and 393 targets
    /// are supported on this path.
    /// </summary>
    public void processAlter()
    {
        this.session.setScripting(scripting: true);
        // Token 4 must be the current token on entry; readThis throws otherwise and moves on to
        // the object kind.
        readThis(4);
        switch (this.token.tokenType)
        {
            case 276:
                read();
                processAlterTable();
                break;
            case 393:
                read();
                processAlterDomain();
                break;
            default:
                throw unexpectedToken();
        }
    }

    /// <summary>
    /// Builds, without executing, the statement for the object kind after the leading token. Rename
    /// forms read token 591 then 283 and pass the existing name plus an object type code to
    /// compileRenameObject.
    /// </summary>
    public Statement compileAlter()
    {
        read();
        switch (this.token.tokenType)
        {
            case 348:
            {
                read();
                checkIsSimpleName();
                string s = this.token.tokenString;
                // The name read here is only validated; the rename uses the database's own catalog
                // name as the old name, so the spelled name has to pass checkValidCatalogName but
                // is not used to look anything up.
                checkValidCatalogName(s);
                read();
                readThis(591);
                readThis(283);
                return compileRenameObject(database.getCatalogName(), 1);
            }
            case 504:
                read();
                return compileAlterSequence();
            case 303:
                read();
                return compileAlterUser();
            case 393:
                read();
                return compileAlterDomain();
            case 496:
            {
                read();
                QNameManager.QName schemaName = readSchemaName();
                readThis(591);
                readThis(283);
                return compileRenameObject(schemaName, 2);
            }
            case 576:
            {
                read();
                // An index rename reads the index name as a schema object name of type 20 with
                // qualification allowed, so a schema-qualified index name is accepted.
                QNameManager.QName name = readNewSchemaObjectName(20, true);
                readThis(591);
                readThis(283);
                return compileRenameObject(name, 20);
            }
            case 276:
                read();
                return compileAlterTable();
            default:
                throw unexpectedToken();
        }
    }

    /// <summary>
    /// Maps the object-kind token to two codes: objectType is the statement code stored in the
    /// StatementSchema, schemaObjectType the kind of object to drop. bFull allows a trailing 347 or
    /// 484, and verifyExists allows the 412 100 pair before or after the name. Example: token 276
    /// gives codes 32 and 3 with both flags set; token 289 gives 34 and 8 with neither.
    /// </summary>
    public Statement compileDrop()
    {
        bool bFull = false;
        bool bIfExists = false;
        bool bCascade = false;
        bool verifyExists = false;
        read();
        int tok = this.token.tokenType;
        int objectType;
        int schemaObjectType;
        switch (tok)
        {
            case 576:
            {
                read();
                objectType = 1058;
                schemaObjectType = 20;
                verifyExists = true;
                break;
            }
            case 339:
            {
                read();
                objectType = 24;
                schemaObjectType = 6;
                bFull = true;
                break;
            }
            case 257:
            {
                read();
                // After 257 one of 116, 213 or 490 must follow; all three lead to the same codes
                // 30 and 24.
                switch (this.token.tokenType)
                {
                    case 116:
                    case 213:
                    case 490:
                        read();
                        break;
                    default:
                        throw unexpectedToken();
                }

                objectType = 30;
                schemaObjectType = 24;
                bFull = true;
                break;
            }
            case 213:
            {
                read();
                objectType = 30;
                schemaObjectType = 17;
                bFull = true;
                break;
            }
            case 116:
            {
                read();
                objectType = 30;
                schemaObjectType = 16;
                bFull = true;
                break;
            }
            case 496:
            {
                read();
                objectType = 31;
                schemaObjectType = 2;
                bFull = true;
                verifyExists = true;
                break;
            }
            case 504:
            {
                read();
                objectType = 135;
                schemaObjectType = 7;
                bFull = true;
                verifyExists = true;
                break;
            }
            case 289:
            {
                read();
                objectType = 34;
                schemaObjectType = 8;
                bFull = false;
                break;
            }
            case 303:
            {
                read();
                objectType = 1062;
                schemaObjectType = 11;
                bFull = true;
                break;
            }
            case 489:
            {
                read();
                objectType = 29;
                schemaObjectType = 11;
                bFull = true;
                break;
            }
            case 393:
            {
                read();
                objectType = 27;
                schemaObjectType = 13;
                bFull = true;
                break;
            }
            case 533:
            {
                read();
                objectType = 35;
                schemaObjectType = 12;
                bFull = true;
                break;
            }
            case 34:
            {
                read();
                // Token 34 must be followed by 252 before the name.
                readThis(252);
                objectType = 25;
                schemaObjectType = 14;
                bFull = false;
                break;
            }
            case 543:
            {
                read();
                objectType = 36;
                schemaObjectType = 4;
                bFull = true;
                verifyExists = true;
                break;
            }
            case 276:
            {
                read();
                objectType = 32;
                schemaObjectType = 3;
                bFull = true;
                verifyExists = true;
                break;
            }
            default:
                throw unexpectedToken();
        }

        // One-token lookahead: 412 counts as the leading form only when 100 follows it. Otherwise
        // rewind returns to the 412 token so checkIsIdentifier treats it as the object's name.
        if (verifyExists && this.token.tokenType == 412)
        {
            int position = getPosition();
            read();
            if (this.token.tokenType == 100)
            {
                read();
                bIfExists = true;
            }
            else
            {
                rewind(position);
            }
        }

        checkIsIdentifier();
        QNameManager.QName name = null;
        // Users and roles are looked up at parse time through the user and grantee managers, and
        // the admin check runs first; schemas and all other objects are read as names only, with
        // no lookup here.
        switch (tok)
        {
            case 303:
            {
                checkIsSimpleName();
                checkDatabaseUpdateAuthorisation();
                name = database.getUserManager().get(this.token.tokenString).getName();
                read();
                break;
            }
            case 489:
            {
                checkIsSimpleName();
                checkDatabaseUpdateAuthorisation();
                name = database.getGranteeManager().getRole(this.token.tokenString).getName();
                read();
                break;
            }
            case 496:
                name = readNewSchemaName();
                break;
            default:
                name = readNewSchemaObjectName(schemaObjectType, false);
                break;
        }

        // The trailing 412 100 form is checked only if the leading form was not used; once 412 is
        // seen here, 100 is mandatory and readThis throws without it.
        if (!bIfExists && verifyExists && this.token.tokenType == 412)
        {
            read();
            readThis(100);
            bIfExists = true;
        }

        // Neither 347 nor 484 is required; only 347 changes the result, and 484 is consumed so it
        // is not left as a stray token.
        if (bFull)
        {
            if (this.token.tokenType == 347)
            {
                bCascade = true;
                read();
            }
            else if (this.token.tokenType == 484)
            {
                read();
            }
        }

        // Four-slot argument layout (name, object kind, cascade flag, if-exists flag), the same
        // shape compileAlterTableDropConstraint and compileAlterTableDropColumn build.
        object[] append = new object[] { name, schemaObjectType, bCascade, bIfExists };
        return new StatementSchema(getLastPart(), objectType, append, null, null);
    }

    /// <summary>
    /// Resolves the table from the current token and its prefix, checks schema update rights before
    /// the lookup, rejects views with X_42501, then dispatches on rename (591), add (334), drop
    /// (87) or column alteration (4) and applies the change immediately.
    /// </summary>
    private void processAlterTable()
    {
        string tableName = this.token.tokenString;
        QNameManager.QName schemaName = this.session.getSchemaQName(this.token.namePrefix);
        checkSchemaUpdateAuthorisation(schemaName);
        Table table = this.database.schemaManager.getUserTable(this.session, tableName, schemaName.name);
        if (table.isView())
        {
            throw Error.error(ErrorCode.X_42501, tableName);
        }
        read();
        switch (this.token.tokenType)
        {
            case 591:
                read();
                readThis(283);
                processAlterTableRename(table);
                break;
            case 334:
            {
                read();
                QNameManager.QName nameArg = null;
                // An optional 47 prefix names the new constraint; on this path the name is checked
                // against existing schema objects straight away, which the compile path does not
                // do.
                if (this.token.tokenType == 47)
                {
                    read();
                    nameArg = readNewDependentSchemaObjectName(table.getName(), 5);
                    this.database.schemaManager.checkSchemaObjectNotExists(nameArg);
                }

                switch (this.token.tokenType)
                {
                    case 112:
                        read();
                        readThis(427);
                        processAlterTableAddForeignKeyConstraint(table, nameArg);
                        break;
                    case 297:
                        read();
                        processAlterTableAddUniqueConstraint(table, nameArg);
                        break;
                    case 36:
                        read();
                        processAlterTableAddCheckConstraint(table, nameArg);
                        break;
                    case 212:
                        read();
                        readThis(427);
                        processAlterTableAddPrimaryKey(table, nameArg);
                        break;
                    // Token 42 before a column definition is optional: both this case and the
                    // default case add a column. A constraint name followed by a column definition
                    // is rejected.
                    case 42:
                        if (nameArg != null)
                        {
                            throw unexpectedToken();
                        }

                        read();
                        checkIsSimpleName();
                        processAlterTableAddColumn(table);
                        break;
                    default:
                        if (nameArg != null)
                        {
                            throw unexpectedToken();
                        }

                        checkIsSimpleName();
                        processAlterTableAddColumn(table);
                        break;
                }

                break;
            }
            case 87:
            {
                read();
                switch (this.token.tokenType)
                {
                    case 47:
                    {
                        bool cascade = false;
                        read();
                        // The constraint is looked up as an existing schema object of type 5 in
                        // the table's schema, and only its simple name goes to
                        // processAlterTableDropConstraint.
                        SchemaObject sObject = readSchemaObjectName(table.getSchemaName(), 5);
                        if (this.token.tokenType == 484)
                        {
                            read();
                        }
                        else if (this.token.tokenType == 347)
                        {
                            read();
                            cascade = true;
                        }

                        processAlterTableDropConstraint(table, sObject.getName().name, cascade);
                        break;
                    }
                    case 212:
                    {
                        bool bCascade = false;
                        read();
                        readThis(427);
                        if (this.token.tokenType == 347)
                        {
                            read();
                            bCascade = true;
                        }

                        // A primary key can only be dropped by its constraint name taken from the
                        // table; a table without one fails with X_42501 after the 347 token has
                        // already been read.
                        if (table.hasPrimaryKey())
                        {
                            processAlterTableDropConstraint(table, table.getPrimaryConstraint().getName().name, bCascade);
                        }
                        else
                        {
                            throw Error.error(ErrorCode.X_42501);
                        }

                        break;
                    }
                    default:
                    {
                        // Column drop: token 42 is optional, the column name must be simple, and
                        // 484 or 347 may follow, with only 347 turning on cascade.
                        if (this.token.tokenType == 42)
                        {
                            read();
                        }

                        checkIsSimpleName();
                        string columnName = this.token.tokenString;
                        bool bCascade = false;
                        read();
                        if (this.token.tokenType == 484)
                        {
                            read();
                        }
                        else if (this.token.tokenType == 347)
                        {
                            read();
                            bCascade = true;
                        }

                        processAlterTableDropColumn(table, columnName, bCascade);
                        break;
                    }
                }

                break;
            }
            case 4:
            {
                read();
                if (this.token.tokenType == 42)
                {
                    read();
                }

                // The column index comes straight from the token text; nothing here rejects an
                // unknown name before getColumn is called with the index.
                int colIndex = table.getColumnIndex(this.token.tokenString);
                ColumnSchema column = table.getColumn(colIndex);
                read();
                processAlterColumn(table, column, colIndex);
                break;
            }
            default:
                throw unexpectedToken();
        }
    }

    /// <summary>
    /// Same grammar as processAlterTable, but every branch returns a statement instead of applying
    /// the change. There is no schema authorisation check on this path, and a constraint name given
    /// after 47 is not checked for existence.
    /// </summary>
    private Statement compileAlterTable()
    {
        string tableName = this.token.tokenString;
        QNameManager.QName schemaName = this.session.getSchemaQName(this.token.namePrefix);
        Table table = this.database.schemaManager.getUserTable(this.session, tableName, schemaName.name);
        if (table.isView())
        {
            throw Error.error(ErrorCode.X_42501, tableName);
        }
        read();
        switch (this.token.tokenType)
        {
            case 591:
                read();
                readThis(283);
                return compileRenameObject(table.getName(), 3);
            case 334:
            {
                read();
                QNameManager.QName nameArg = null;
                if (this.token.tokenType == 47)
                {
                    read();
                    nameArg = readNewDependentSchemaObjectName(table.getName(), 5);
                }

                switch (this.token.tokenType)
                {
                    case 112:
                        read();
                        readThis(427);
                        return compileAlterTableAddForeignKeyConstraint(table, nameArg);
                    case 297:
                        read();
                        return compileAlterTableAddUniqueConstraint(table, nameArg);
                    case 36:
                        read();
                        return compileAlterTableAddCheckConstraint(table, nameArg);
                    case 212:
                        read();
                        readThis(427);
                        return compileAlterTableAddPrimaryKey(table, nameArg);
                    case 42:
                        if (nameArg != null)
                        {
                            throw unexpectedToken();
                        }

                        read();
                        checkIsSimpleName();
                        return compileAlterTableAddColumn(table);
                    default:
                        if (nameArg != null)
                        {
                            throw unexpectedToken();
                        }

                        checkIsSimpleName();
                        return compileAlterTableAddColumn(table);
                }
            }
            case 87:
            {
                read();
                switch (this.token.tokenType)
                {
                    case 47:
                        read();
                        return compileAlterTableDropConstraint(table);
                    case 212:
                        read();
                        readThis(427);
                        return compileAlterTableDropPrimaryKey(table);
                    default:
                        if (this.token.tokenType == 42)
                        {
                            read();
                        }

                        checkIsSimpleName();
                        string columnName = this.token.tokenString;
                        bool cascade = false;
                        read();
                        if (this.token.tokenType == 484)
                        {
                            read();
                        }
                        else if (this.token.tokenType == 347)
                        {
                            read();
                            cascade = true;
                        }

                        return compileAlterTableDropColumn(table, columnName, cascade);
                }
            }
            case 4:
            {
                read();
                if (this.token.tokenType == 42)
                {
                    read();
                }

                int colIndex = table.getColumnIndex(this.token.tokenString);
                ColumnSchema oldCol = table.getColumn(colIndex);
                read();
                return compileAlterColumn(table, oldCol, colIndex);
            }
            default:
                throw unexpectedToken();
        }
    }

    /// <summary>
    /// Expects the constraint name as the current token, since the caller has already consumed 47.
    /// The written-table list comes from getReferenceArray, so with cascade the statement also
    /// lists every table that references this one.
    /// </summary>
    private Statement compileAlterTableDropConstraint(Table t)
    {
        bool cascade = false;
        SchemaObject sObject = readSchemaObjectName(t.getSchemaName(), 5);
        if (this.token.tokenType == 484)
        {
            read();
        }
        else if (this.token.tokenType == 347)
        {
            read();
            cascade = true;
        }

        object[] append = new object[] { sObject.getName(), 5, cascade, false };
        return new StatementSchema(getLastPart(), 1059, append, null, null)
        {
            writeTableNames = getReferenceArray(t.getName(), cascade)
        };
    }

    /// <summary>
    /// Expects the 347 or 484 option as the current token. The constraint is taken from the table
    /// itself, so the statement carries the primary constraint's real name, even if that name was
    /// generated.
    /// </summary>
    private Statement compileAlterTableDropPrimaryKey(Table t)
    {
        bool cascade = false;
        if (this.token.tokenType == 484)
        {
            read();
        }
        else if (this.token.tokenType == 347)
        {
            read();
            cascade = true;
        }

        if (!t.hasPrimaryKey())
        {
            throw Error.error(ErrorCode.X_42501);
        }

        SchemaObject sObject = t.getPrimaryConstraint();
        object[] append = new object[] { sObject.getName(), 5, cascade, false };
        return new StatementSchema(getLastPart(), 1059, append, null, null)
        {
            writeTableNames = getReferenceArray(t.getName(), cascade)
        };
    }

    /// <summary>
    /// Without cascade only the object itself is written. With cascade the schema manager fills the
    /// set with cascading references; every entry whose name type is not 3 is removed and the
    /// object itself is appended. Example: references {T2 of type 3, C1 of type 5} on T give [T2,
    /// T].
    /// </summary>
    private QNameManager.QName[] getReferenceArray(QNameManager.QName objectName, bool cascade)
    {
        if (cascade)
        {
            OrderedHashSet set = new OrderedHashSet();
            database.schemaManager.getCascadingReferences(objectName, set);
            Iterator it = set.iterator();
            while (it.hasNext())
            {
                if (((QNameManager.QName)it.next()).type != 3)
                {
                    it.remove();
                }
            }

            set.add(objectName);
            QNameManager.QName[] names = new QNameManager.QName[set.size()];
            set.toArray(names);
            return names;
        }

        return new QNameManager.QName[] { objectName };
    }

    /// <summary>
    /// Reads the new table name, defaults its schema to the current one and creates an empty table
    /// of the given type. A following 9 means a definition from a query. Otherwise a parenthesised
    /// list of columns, table constraints and 152 clauses is read, followed by an optional 192
    /// clause for temporary tables.
    /// </summary>
    private StatementSchema compileCreateTable(int type)
    {
        QNameManager.QName name = readNewSchemaObjectName(3, false);
        MicroDbArrayList tempConstraints = new MicroDbArrayList();
        name.setSchemaIfNull(this.session.getCurrentSchemaHsqlName());
        Table table = TableUtil.newTable(this.database, type, name);
        if (this.token.tokenType == 9)
        {
            return readTableAsSubqueryDefinition(table);
        }

        // Saved so that a bare column-name list can be re-parsed from the opening 695 as a
        // query-based definition.
        int checkPos = getPosition();
        readThis(695);
        // isColumn is true only until the first element is read. isTableConstraint is true when a
        // new element may start: at the beginning and after each 684 separator. An element right
        // after another element, or two separators in a row, throws.
        bool isColumn = true;
        bool isTableConstraint = true;
        bool end = false;

        // Slot 0 holds a placeholder of type 5 until a primary key definition replaces it with
        // constraintList.set(0, ...); addTableConstraintDefinitions always reads slot 0 as the
        // primary key entry.
        Constraint c = new Constraint(null, null, 5);
        tempConstraints.add(c);
        while (!end)
        {
            switch (this.token.tokenType)
            {
                case 152:
                {
                    // A 152 element copies the columns of another table, subject to its own
                    // including/excluding options, into the new table in the source's order.
                    ColumnSchema[] columns = readLikeTable(table);
                    for (int j = 0; j < columns.Length; j++)
                    {
                        table.addColumn(columns[j]);
                    }

                    isColumn = false;
                    isTableConstraint = false;
                    break;
                }
                // Tokens 36, 47, 112, 212 and 297 start a table-level constraint, which is added
                // to tempConstraints and applied only later by addTableConstraintDefinitions.
                case 36:
                case 47:
                case 112:
                case 212:
                case 297:
                    if (!isTableConstraint)
                    {
                        throw unexpectedToken();
                    }

                    readConstraint(table, tempConstraints);
                    isColumn = false;
                    isTableConstraint = false;
                    break;
                case 684:
                    if (isTableConstraint)
                    {
                        throw unexpectedToken();
                    }

                    read();
                    isTableConstraint = true;
                    break;
                case 682:
                    read();
                    end = true;
                    break;
                default:
                {
                    if (!isTableConstraint)
                    {
                        throw unexpectedToken();
                    }

                    // Any other token is taken as a column name. Its original spelling is kept as
                    // well as the normalised name.
                    checkIsSchemaObjectName();
                    QNameManager.QName hsqlName =
                        this.database.nameManager.newColumnHsqlName(name, this.token.tokenString,
                            isDelimitedIdentifier());
                    hsqlName.originalName = this.token.tokenStringOrginal;
                    read();
                    ColumnSchema column = readColumnDefinitionOrNull(table, hsqlName, tempConstraints);
                    // A null column means the name was followed straight by 684 with no type. As
                    // the first element this means a bare list of names, so parsing restarts at
                    // checkPos as a query-based definition. Example: tokens 695 a 684 b 682 9 go
                    // that way. Anywhere else it is X_42000.
                    if (column == null)
                    {
                        if (isColumn)
                        {
                            rewind(checkPos);
                            return readTableAsSubqueryDefinition(table);
                        }

                        throw Error.error(ErrorCode.X_42000);
                    }

                    table.addColumn(column);
                    isColumn = false;
                    isTableConstraint = false;
                    break;
                }
            }
        }

        // Token 192 is allowed only for temporary tables. After 43 the persistence scope becomes
        // 13 only when the next token is 475; that token is consumed either way and 243 must
        // follow.
        if (this.token.tokenType == 192)
        {
            if (!table.isTemp())
            {
                throw unexpectedToken();
            }

            read();
            readThis(43);
            if (this.token.tokenType != 78 && this.token.tokenType == 475)
            {
                table.persistenceScope = 13;
            }

            read();
            readThis(243);
        }

        // Slot 2, the fill statement, stays null here because only readTableAsSubqueryDefinition
        // builds one.
        object[] args = new object[] { table, tempConstraints, null };
        return new StatementSchema(getLastPart(), 77, args, null, null);
    }

    /// <summary>
    /// Called with token 152 current. Reads the source table, then any number of 416 (include) or
    /// 399 (exclude) tokens, each followed by 127, 407 or 381. Each option kind may appear only
    /// once: the second set.add fails and throws. Anything not included is removed from the copied
    /// columns.
    /// </summary>
    private ColumnSchema[] readLikeTable(Table table)
    {
        read();

        bool includingDefaults = false;
        bool includingIdentity = false;
        bool includingGenerated = false;

        Table likeTable = readTableName();
        OrderedIntHashSet set = new OrderedIntHashSet();
        for (int exprType = this.token.tokenType;
             exprType == 416 || exprType == 399;
             exprType = this.token.tokenType)
        {
            bool including = exprType == 416;
            read();
            switch (this.token.tokenType)
            {
                case 127:
                {
                    if (!set.add(this.token.tokenType))
                    {
                        throw unexpectedToken();
                    }

                    includingIdentity = including;
                    break;
                }
                case 407:
                    if (!set.add(this.token.tokenType))
                    {
                        throw unexpectedToken();
                    }

                    includingGenerated = including;
                    break;
                case 381:
                {
                    if (!set.add(this.token.tokenType))
                    {
                        throw unexpectedToken();
                    }

                    includingDefaults = including;
                    break;
                }
                default:
                    throw unexpectedToken();
            }

            read();
        }

        // Columns are copied in source order, so the copies' positions match those of the source
        // table.
        ColumnSchema[] resultColumns = new ColumnSchema[likeTable.getColumnCount()];
        for (int i = 0; i < resultColumns.Length; i++)
        {
            ColumnSchema sourceColumn = likeTable.getColumn(i);
            ColumnSchema newColumn = sourceColumn.duplicate();
            // Each duplicate gets a fresh name object under the new table's name, so the copy does
            // not keep a name bound to the source table.
            QNameManager.QName colName =
                this.database.nameManager.newColumnSchemaHsqlName(table.getName(), newColumn.getName());
            newColumn.setName(colName);
            if (includingIdentity)
            {
                if (newColumn.isIdentity())
                {
                    // The identity sequence is duplicated as well, so source and copy keep
                    // separate sequence objects and do not advance each other's values.
                    newColumn.setIdentity(newColumn.getIdentitySequence().duplicate());
                }
            }
            else
            {
                newColumn.setIdentity(null);
            }

            if (!includingDefaults)
            {
                newColumn.setDefaultExpression(null);
            }

            if (!includingGenerated)
            {
                newColumn.setGeneratingExpression(null);
            }

            resultColumns[i] = newColumn;
        }

        return resultColumns;
    }

    /// <summary>
    /// Optional column-name list, then 9 695, a query, 682 and 317. Token 178 means the table is
    /// created empty; for tables of type 6 it is mandatory. Column names and types come from the
    /// query and can be overridden by the name list. A fill statement is built only when data is
    /// wanted.
    /// </summary>
    public StatementSchema readTableAsSubqueryDefinition(Table table)
    {
        bool hasData = true;
        QNameManager.QName[] columnNames = null;
        Statement statement = null;
        if (this.token.tokenType == 695)
        {
            columnNames = readColumnNames(table.getName());
        }

        readThis(9);
        readThis(695);
        QueryExpression queryExpression = XreadQueryExpression();
        // The query is resolved now, so its result column names and types are known before the
        // table's columns are created from them.
        queryExpression.setAsTopLevel();
        queryExpression.resolve(this.session);
        readThis(682);
        readThis(317);
        if (this.token.tokenType == 178)
        {
            read();
            hasData = false;
        }
        else if (table.getTableType() == 6)
        {
            throw unexpectedTokenRequire("NO");
        }

        readThis(378);
        if (this.token.tokenType == 192)
        {
            if (!table.isTemp())
            {
                throw unexpectedToken();
            }

            read();
            readThis(43);
            if (this.token.tokenType != 78 && this.token.tokenType == 475)
            {
                table.persistenceScope = 13;
            }

            read();
            readThis(243);
        }

        // Creates the columns from the query result first; the optional name list is then applied
        // by renaming in place, so it must match the query's column count. Example: two names
        // against a three-column query fail with X_42593.
        TableUtil.setColumnsInSchemaTable(table, queryExpression.getResultColumnNames(),
            queryExpression.getColumnTypes(), null);
        if (columnNames != null)
        {
            if (columnNames.Length != queryExpression.getColumnCount())
            {
                throw Error.error(ErrorCode.X_42593);
            }

            for (int i = 0; i < columnNames.Length; i++)
            {
                table.getColumn(i).getName().rename(columnNames[i]);
            }
        }

        // A primary key is created with no key columns, since a query-based definition cannot
        // declare constraints.
        table.createPrimaryKey();
        if (hasData)
        {
            statement = new StatementQuery(this.session, queryExpression, this.compileContext);
        }

        object[] args = new object[3] { table, null, statement };
        StatementSchema cs = new StatementSchema(getLastPart(), 77, args, null, null);
        // Tables read by the fill query are recorded on the statement, so execution knows what the
        // copy reads.
        if (statement != null)
        {
            cs.readTableNames = statement.getTableNamesForRead();
        }

        return cs;
    }

    /// <summary>
    /// Applies the constraints gathered while parsing a table definition. Slot 0 is the primary key
    /// entry, or the placeholder when none was declared; the rest are unique (2), foreign (0) or
    /// check (3) constraints, applied in the order written. constraintList may be null, and it
    /// receives foreign keys whose referenced table does not exist yet.
    /// </summary>
    public static Table addTableConstraintDefinitions(Session session, Table table, MicroDbArrayList tempConstraints,
        MicroDbArrayList constraintList)
    {
        Constraint c = (Constraint)tempConstraints.get(0);
        // The placeholder constraint has no name, so the primary index gets a generated IDX name
        // in that case.
        string name = ((c.getName() == null) ? null : c.getName().name);
        QNameManager.QName hsqlName =
            session.database.nameManager.newAutoName("IDX", name, table.getSchemaName(), table.getName(),
                20);
        // Column names collected during parsing are resolved to indexes only now, after all
        // columns have been added to the table.
        if (c.mainColSet != null)
        {
            c.core.mainCols = table.getColumnIndexes(c.mainColSet);
        }

        // A primary key index is created even when mainCols is null; a constraint object is
        // registered only when key columns were actually given.
        table.createPrimaryKey(hsqlName, c.core.mainCols, true);
        if (c.core.mainCols != null)
        {
            Constraint tempConstraint = new Constraint(c.getName(), table, table.getPrimaryIndex(), 4);
            table.addConstraint(tempConstraint);
            session.database.schemaManager.addSchemaObject(tempConstraint);
        }

        for (int i = 1; i < tempConstraints.size(); i++)
        {
            c = (Constraint)tempConstraints.get(i);
            switch (c.constType)
            {
                case 2:
                {
                    c.setColumnsIndexes(table);
                    // A unique constraint on exactly the same columns as an existing unique or
                    // primary constraint is rejected with X_42522.
                    if (table.getUniqueConstraintForColumns(c.core.mainCols) != null)
                    {
                        throw Error.error(ErrorCode.X_42522);
                    }

                    hsqlName =
                        session.database.nameManager.newAutoName("IDX", c.getName().name, table.getSchemaName(),
                            table.getName(), 20);
                    Index index = table.createAndAddIndexStructure(hsqlName, c.core.mainCols, null, null, true,
                        true, false);
                    Constraint tempConstraint2 = new Constraint(c.getName(), table, index, 2);
                    table.addConstraint(tempConstraint2);
                    session.database.schemaManager.addSchemaObject(tempConstraint2);
                    break;
                }
                case 0:
                    addForeignKey(session, table, c, constraintList);
                    break;
                case 3:
                    // Check constraints are prepared against the finished table so their column
                    // references resolve. A not-null check also clears the column's nullable flag
                    // and refreshes its type data.
                    c.prepareCheckConstraint(session, table, false);
                    table.addConstraint(c);
                    if (c.isNotNull())
                    {
                        table.getColumn(c.notNullColumnIndex).setNullable(false);
                        table.setColumnTypeVars(c.notNullColumnIndex);
                    }

                    session.database.schemaManager.addSchemaObject(c);
                    break;
            }
        }

        return table;
    }

    /// <summary>
    /// Binds a foreign key constraint to its tables. A self-reference uses the table being built. A
    /// referenced table that cannot be found is an error when constraintList is null; otherwise the
    /// constraint is appended there and the method returns without changing anything, leaving the
    /// caller to apply it later. The referenced columns must match a unique constraint on the main
    /// table, otherwise X_42523.
    /// </summary>
    public static void addForeignKey(Session session, Table table, Constraint c, MicroDbArrayList constraintList)
    {
        QNameManager.QName name = c.getMainTableName();
        // Reference comparison of name objects: a self-reference is detected only when
        // readFKReferences handed over the table's own name object.
        if (name == table.getName())
        {
            c.core.mainTable = table;
        }
        else
        {
            Table mainTable = session.database.schemaManager.findUserTable(session, name.name, name.schema.name);
            if (mainTable == null)
            {
                if (constraintList == null)
                {
                    throw Error.error(ErrorCode.X_42501, name.name);
                }

                constraintList.add(c);
                return;
            }

            c.core.mainTable = mainTable;
        }

        c.setColumnsIndexes(table);
        Constraint uniqueConstraint = c.core.mainTable.getUniqueConstraintForColumns(c.core.mainCols, c.core.refCols);
        if (uniqueConstraint == null)
        {
            throw Error.error(ErrorCode.X_42523);
        }

        Index mainIndex = uniqueConstraint.getMainIndex();
        TableWorks tableWorks = new TableWorks(session, table);
        tableWorks.checkCreateForeignKey(c);
        // The constraint is marked forward when the main table lives in another schema, or when
        // both tables are registered and the referencing table has the lower table index. A table
        // not yet registered yields -1 and keeps the schema-based value.
        bool isForward = c.core.mainTable.getSchemaName() != table.getSchemaName();
        int tableIndex1 = session.database.schemaManager.getTableIndex(table);
        if (tableIndex1 != -1 && tableIndex1 < session.database.schemaManager.getTableIndex(c.core.mainTable))
        {
            isForward = true;
        }

        QNameManager.QName hsqlName =
            session.database.nameManager.newAutoName("IDX", table.getSchemaName(), table.getName(), 20);
        // The referencing side gets a new non-unique index on the referencing columns; the main
        // side reuses the index of the matched unique constraint.
        Index refIndex = table.createAndAddIndexStructure(hsqlName, c.core.refCols, null, null, false,
            true, isForward);
        hsqlName = session.database.nameManager.newAutoName("REF", c.getName().name, table.getSchemaName(),
            table.getName(), 20);
        c.core.uniqueName = uniqueConstraint.getName();
        c.core.mainName = hsqlName;
        c.core.mainIndex = mainIndex;
        c.core.refTable = table;
        c.core.refName = c.getName();
        c.core.refIndex = refIndex;
        c.isForward = isForward;
        table.addConstraint(c);
        // Besides the constraint on the referencing table, a second Constraint built from c under
        // the generated REF name is added to the main table, so both tables hold an entry for the
        // link.
        c.core.mainTable.addConstraint(new Constraint(hsqlName, c));
        session.database.schemaManager.addSchemaObject(c);
    }

    /// <summary>
    /// Reads the referenced table (token 220 first), an optional column list, an optional clause
    /// after 160, and any number of actions introduced by 192, each starting with 78 or 301. Both
    /// action codes start at 3; 252 77 gives 4, 252 184 gives 2, 347 gives 0, and 484 or 178 332
    /// leave 3. A missing constraint name is generated with the FK prefix.
    /// </summary>
    private Constraint readFKReferences(Table refTable, QNameManager.QName constraintName,
        OrderedHashSet refColSet)
    {
        QNameManager.QName refSchemaName;
        QNameManager.QName refName;
        OrderedHashSet mainColSet = null;
        readThis(220);
        // An unqualified referenced table is assumed to be in the referencing table's schema.
        if (this.token.namePrefix == null)
        {
            refSchemaName = refTable.getSchemaName();
        }
        else
        {
            refSchemaName = this.database.schemaManager.getSchemaHsqlName(this.token.namePrefix);
        }

        // A reference back to the table being defined is matched by name and uses the table's own
        // name object, so addForeignKey can see the self-reference; any other name goes through
        // readFKTableName.
        if (refTable.getSchemaName() == refSchemaName && (refTable.getName().name).Equals(this.token.tokenString))
        {
            refName = refTable.getName();
            read();
        }
        else
        {
            refName = readFKTableName(refSchemaName);
        }

        if (this.token.tokenType == 695)
        {
            mainColSet = readColumnNames(false);
        }

        // Change action code 59 is the default; after 160, token 115 sets 61, token 509 keeps 59
        // and token 469 is reported as unsupported.
        int changeAction = 59;
        int tok;
        if (this.token.tokenType == 160)
        {
            read();
            tok = this.token.tokenType;
            switch (tok)
            {
                case 469:
                    throw unsupportedFeature();
                case 115:
                    read();
                    changeAction = 61;
                    break;
                case 509:
                    read();
                    break;
                default:
                    throw unexpectedToken();
            }
        }

        int deleteAction = 3;
        int updateAction = 3;
        OrderedIntHashSet set = new OrderedIntHashSet();
        while (this.token.tokenType == 192)
        {
            read();
            // The set records whether 78 or 301 followed 192, so each of the two action kinds can
            // be given only once; a repeat throws.
            if (!set.add(this.token.tokenType))
            {
                throw unexpectedToken();
            }

            if (this.token.tokenType == 78)
            {
                read();
                if (this.token.tokenType == 252)
                {
                    read();
                    tok = this.token.tokenType;
                    switch (tok)
                    {
                        case 77:
                            read();
                            deleteAction = 4;
                            continue;
                        case 184:
                            read();
                            deleteAction = 2;
                            continue;
                        default:
                            throw unexpectedToken();
                    }
                }

                if (this.token.tokenType == 347)
                {
                    read();
                    deleteAction = 0;
                }
                else if (this.token.tokenType == 484)
                {
                    read();
                }
                else
                {
                    readThis(178);
                    readThis(332);
                }

                continue;
            }

            if (this.token.tokenType == 301)
            {
                read();
                if (this.token.tokenType == 252)
                {
                    read();
                    tok = this.token.tokenType;
                    switch (tok)
                    {
                        case 77:
                            read();
                            updateAction = 4;
                            continue;
                        case 184:
                            read();
                            updateAction = 2;
                            continue;
                        default:
                            throw unexpectedToken();
                    }
                }

                if (this.token.tokenType == 347)
                {
                    read();
                    updateAction = 0;
                }
                else if (this.token.tokenType == 484)
                {
                    read();
                }
                else
                {
                    readThis(178);
                    readThis(332);
                }

                continue;
            }

            throw unexpectedToken();
        }

        if (constraintName == null)
        {
            constraintName = this.database.nameManager.newAutoName("FK", refTable.getSchemaName(),
                refTable.getName(), 5);
        }

        return new Constraint(constraintName, refTable.getName(), refColSet, refName, mainColSet, 0, deleteAction,
            updateAction, changeAction);
    }

    /// <summary>
    /// An unknown table name does not fail: a new name of type 3 is made in the given schema, so a
    /// definition may reference a table that does not exist yet. addForeignKey then defers or
    /// rejects the constraint.
    /// </summary>
    private QNameManager.QName readFKTableName(QNameManager.QName schema)
    {
        checkIsSchemaObjectName();
        QNameManager.QName name;

        Table table = this.database.schemaManager.findUserTable(this.session, this.token.tokenString, schema.name);
        if (table == null)
        {
            name = this.database.nameManager.newHsqlName(schema, this.token.tokenString, isDelimitedIdentifier(),
                3);
            name.originalName = this.token.tokenStringOrginal;
        }
        else
        {
            name = table.getName();
        }

        read();
        return name;
    }

    /// <summary>
    /// Compiles the view and registers it at once. Authorisation and name uniqueness are checked
    /// again here, against the state at registration time.
    /// </summary>
    public void processCreateView()
    {
        View view = (View)compileCreateView().arguments[0];
        checkSchemaUpdateAuthorisation(view.getSchemaName());
        database.schemaManager.checkSchemaObjectNotExists(view.getName());
        database.schemaManager.addSchemaObject(view);
    }

    /// <summary>
    /// Reads the view name, an optional column list and 9, then records every token of the query so
    /// the stored view text is the exact SQL. If parsing as a query expression throws a
    /// CoreException, the text is read as a joined table instead. An optional check option clause
    /// follows.
    /// </summary>
    public StatementSchema compileCreateView()
    {
        read();
        QNameManager.QName name = this.readNewSchemaObjectName(4, true);
        name.setSchemaIfNull(this.session.getCurrentSchemaHsqlName());
        QNameManager.QName[] columnNames = null;
        if (this.token.tokenType == 695)
        {
            columnNames = this.readColumnNames(name);
        }

        this.readThis(9);
        startRecording();
        int subqueryPosition = getPosition();
        QueryExpression queryExpression;
        try
        {
            queryExpression = this.XreadQueryExpression();
        }
        catch (CoreException)
        {
            queryExpression = this.XreadJoinedTable();
        }

        Token[] viewTokens = getRecordedStatement();
        string subQuery = getLastPart(subqueryPosition);
        int checkOption = 0;
        // After 317, check option code 2 is the default; token 155 changes it to 1 and token 27
        // keeps 2. Tokens 36 and 454 must come last.
        if (this.token.tokenType == 317)
        {
            read();
            checkOption = 2;
            if (readIfThis(155))
            {
                checkOption = 1;
            }
            else
            {
                readIfThis(27);
            }

            readThis(36);
            readThis(454);
        }

        // The view is created before the query is resolved, so the query can be attached to it
        // with setView before resolution and compilation.
        View view = new View(session, database, name, columnNames, subQuery, checkOption);
        queryExpression.setAsTopLevel();
        queryExpression.setView(view);
        queryExpression.resolve(session);
        view.compile(session, null);
        checkSchemaUpdateAuthorisation(name.schema);
        database.schemaManager.checkSchemaObjectNotExists(name);
        string s = Token.getSQL(viewTokens);
        view.statement = s;

        string sql = getLastPart();

        object[] args = new object[] { view };

        StatementSchema cs = new StatementSchema(sql, 84, args, null, null);
        // Base tables used by the query become the statement's read tables.
        OrderedHashSet set = new OrderedHashSet();
        queryExpression.getBaseTableNames(set);
        QNameManager.QName[] names = new QNameManager.QName[set.size()];
        set.toArray(names);
        cs.readTableNames = names;
        return cs;
    }

    /// <summary>
    /// The sequence type starts as SQL_INTEGER; withType lets a 9 option in readSequenceOptions
    /// replace it, and the option values are checked before the statement is built.
    /// </summary>
    public StatementSchema compileCreateSequence()
    {
        read();

        NumberSequence sequence = new NumberSequence(readNewSchemaObjectName(7, false),
            SqlType.SQL_INTEGER);
        readSequenceOptions(sequence, withType: true, isAlter: false);
        string sql = getLastPart();

        object[] args = new object[] { sequence };

        return new StatementSchema(sql, 133, args, null, null);
    }

    /// <summary>
    /// Reads the domain name, an optional 9 and a base type. The type is duplicated so the domain's
    /// modifier sits on its own copy and not on the shared type object. An optional 77 default
    /// follows, then any number of constraints starting with 36 or 47.
    /// </summary>
    public StatementSchema compileCreateDomain()
    {
        UserTypeModifier typeObject = null;
        read();

        QNameManager.QName domainName = this.readNewSchemaObjectName(13, false);
        readIfThis(9);
        SqlType type = readTypeDefinition(false).duplicate();
        Expression defaultExpr = null;
        if (readIfThis(77))
        {
            defaultExpr = readDefaultClause(type);
        }

        typeObject = new UserTypeModifier(domainName, 13, type);
        typeObject.setDefaultClause(defaultExpr);
        type.userTypeModifier = typeObject;

        MicroDbArrayList constraintList = new MicroDbArrayList();

        // currentDomain is set only while the constraint conditions are parsed and cleared right
        // after, so it does not affect later parsing.
        compileContext.currentDomain = type;
        bool end;
        do
        {
            end = false;
            int tok = this.token.tokenType;
            switch (tok)
            {
                case 36:
                case 47:
                    readConstraint(type, constraintList);
                    break;
                default:
                    end = true;
                    break;
            }
        } while (!end);

        compileContext.currentDomain = null;

        for (int i = 0; i < constraintList.size(); i++)
        {
            Constraint c = (Constraint)constraintList.get(i);
            // Domain checks are prepared with a null table because they apply to a type, not to
            // table columns.
            c.prepareCheckConstraint(session, null, false);
            typeObject.addConstraint(c);
        }

        StatementSchema cs = new StatementSchema(getLastPart(), 23, new object[] { type }, null, null);
        return cs;
    }

    public StatementSchema compileCreateType()
    {
        read();
        QNameManager.QName name = this.readNewSchemaObjectName(12, false);
        readThis(9);
        SqlType type = readTypeDefinition(false).duplicate();
        // A trailing 400 token is optional and is only consumed.
        if (this.token.tokenType == 400)
        {
            read();
        }

        UserTypeModifier typeObject = new UserTypeModifier(name, 12, type);
        type.userTypeModifier = typeObject;
        string sql = getLastPart();

        object[] args = new object[] { type };

        StatementSchema cs = new StatementSchema(sql, 83, args, null, null);
        return cs;
    }

    /// <summary>
    /// The new character set is linked to an existing one by name, read after 118. That set must
    /// exist as a schema object of type 14; an optional 358 114 77 clause after it is consumed
    /// without effect.
    /// </summary>
    public StatementSchema compileCreateCharacterSet()
    {
        QNameManager.QName name;

        read();
        readThis(252);
        name = this.readNewSchemaObjectName(14, false);
        readIfThis(9);
        readThis(118);
        string schema = this.session.getSchemaName(this.token.namePrefix);
        Charset charset = (Charset)this.database.schemaManager.getSchemaObject(this.token.tokenString, schema, 14);
        read();
        if (this.token.tokenType == 358)
        {
            read();
            readThis(114);
            readThis(77);
        }

        Charset newCharset = new Charset(name);
        newCharset._base = charset.getName();
        string sql = getLastPart();

        object[] args = new object[] { newCharset };

        StatementSchema cs = new StatementSchema(sql, 8, args, null, null);
        return cs;
    }

    /// <summary>
    /// Accepted only while the session is processing a script. The alias name, token 111 and the
    /// target name are read inside a try; a CoreException sets aliasName to null, and the statement
    /// is then built with a null name and null methods.
    /// </summary>
    public StatementSchema compileCreateAlias()
    {
        QNameManager.QName name = null;
        Routine[] methods = null;

        if (!this.session.isProcessingScript())
        {
            throw unsupportedFeature();
        }

        read();

        string aliasName;
        string java_name = null;
        try
        {
            aliasName = token.tokenString;
            read();
            readThis(111);
            java_name = token.tokenString;
            read();
        }
        catch (CoreException)
        {
            aliasName = null;
        }

        if (aliasName != null)
        {
            QNameManager.QName schema = database.schemaManager.getDefaultSchemaHsqlName();
            name = database.nameManager.newHsqlName(schema, aliasName, 16);
            methods = Routine.newRoutines(Routine.getMethods(java_name));
        }

        string sql = getLastPart();

        object[] args = new object[] { name, methods };

        StatementSchema cs = new StatementSchema(sql, 1051, args, null, null);
        return cs;
    }

    /// <summary>
    /// Reads the trigger name, timing token (336, 343, or 422 followed by 189), event token (78,
    /// 133 or 301 with an optional column list), token 192 and the table. Optional parts follow: a
    /// 343 filter name, 221 transition names, a 111 89 granularity clause, QUEUE/NOWAIT words and a
    /// 312 condition. The body is either a 24 method name or SQL statements.
    /// </summary>
    public StatementSchema compileCreateTrigger()
    {
        Table table;
        bool isForEachRow = false;
        bool noWait = false;
        bool hasQueue = false;
        int queueSize = 0;
        string beforeOrAfter;
        int beforeOrAfterType;
        string operation;
        int operationType;
        string methodName;
        TriggerDef td;
        QNameManager.QName name;
        QNameManager.QName filterName = null;
        OrderedHashSet columnNames = null;
        int[] columns = null;
        read();
        name = readNewSchemaObjectName(8, true);
        switch (this.token.tokenType)
        {
            case 336:
            case 343:
                beforeOrAfter = this.token.tokenString;
                beforeOrAfterType = this.token.tokenType;
                read();
                break;
            case 422:
                beforeOrAfter = this.token.tokenString;
                beforeOrAfterType = this.token.tokenType;
                read();
                readThis(189);
                break;
            default:
                throw unexpectedToken();
        }

        switch (this.token.tokenType)
        {
            case 78:
            case 133:
                operation = this.token.tokenString;
                operationType = this.token.tokenType;
                read();
                break;
            case 301:
                operation = this.token.tokenString;
                operationType = this.token.tokenType;
                read();
                // A column list after event 301 is accepted only when the timing is not 422;
                // otherwise the 189 token is left for the clauses that follow.
                if (this.token.tokenType == 189 && beforeOrAfterType != 422)
                {
                    read();
                    columnNames = readColumnNameList(null, false, null);
                }

                break;
            default:
                throw unexpectedToken();
        }

        readThis(192);
        table = readTableName();

        if (this.token.tokenType == 343)
        {
            read();
            checkIsSimpleName();
            filterName = readNewSchemaObjectName(8, true);
        }

        name.setSchemaIfNull(table.getSchemaName());
        checkSchemaUpdateAuthorisation(name.schema);
        // Timing 422 needs a view whose check option is not 2; every other timing rejects views.
        // Both failures report X_42538 with the trigger's schema name.
        if (beforeOrAfterType == 422)
        {
            if (!table.isView() || ((View)table).getCheckOption() == 2)
            {
                throw Error.error(ErrorCode.X_42538, name.schema.name);
            }
        }
        else if (table.isView())
        {
            throw Error.error(ErrorCode.X_42538, name.schema.name);
        }

        // The trigger's schema, defaulted from the table, must equal the table's schema; an
        // explicit other schema gives X_42505.
        if (name.schema != table.getSchemaName())
        {
            throw Error.error(ErrorCode.X_42505, name.schema.name);
        }

        name.parent = table.getName();
        this.database.schemaManager.checkSchemaObjectNotExists(name);
        // Column names from the event clause are turned into indexes; a name not found yields -1
        // and fails with X_42544 naming that column.
        if (columnNames != null)
        {
            columns = table.getColumnIndexes(columnNames);
            for (int i = 0; i < columns.Length; i++)
            {
                if (columns[i] == -1)
                {
                    throw Error.error(ErrorCode.X_42544, (string)columnNames.get(i));
                }
            }
        }

        Expression condition = null;
        string oldTableName = null;
        string newTableName = null;
        string oldRowName = null;
        string newRowName = null;
        // Fixed slots for transition data: 0 old row, 1 new row, 2 old table, 3 new table.
        // Condition and body statements are resolved against triggerRangeVars in this order.
        Table[] transitionTables = new Table[4];
        RangeVariable[] triggerRangeVars = new RangeVariable[4];
        MicroDbArrayList statements = new MicroDbArrayList();
        string conditionSQL = null;
        string procedureSQL = null;
        if (this.token.tokenType == 221)
        {
            read();
            if (this.token.tokenType != 191 && this.token.tokenType != 177)
            {
                throw unexpectedToken();
            }

            while (true)
            {
                if (this.token.tokenType == 191)
                {
                    // Event 133 cannot have old values (191) and event 78 cannot have new values
                    // (177).
                    if (operationType == 133)
                    {
                        throw unexpectedToken();
                    }

                    read();
                    if (this.token.tokenType == 276)
                    {
                        // Table-level transitions (276) are rejected for timing 343. Each
                        // transition name may be given once and must differ from the other three,
                        // so no two slots share a name.
                        if (oldTableName != null || beforeOrAfterType == 343)
                        {
                            throw unexpectedToken();
                        }

                        read();
                        readIfThis(9);
                        checkIsSimpleName();
                        oldTableName = this.token.tokenString;
                        if (oldTableName.Equals(newTableName) || oldTableName.Equals(oldRowName) ||
                            oldTableName.Equals(newRowName))
                        {
                            throw unexpectedToken();
                        }

                        QNameManager.QName tableName =
                            this.database.nameManager.newHsqlName(table.getSchemaName(), oldTableName,
                                isDelimitedIdentifier(), 10);
                        Table tempTable = new Table(table, tableName);
                        RangeVariable r = new RangeVariable(tempTable, null, null, null, this.compileContext);
                        transitionTables[2] = tempTable;
                        triggerRangeVars[2] = r;
                    }
                    else if (this.token.tokenType == 241)
                    {
                        if (oldRowName != null)
                        {
                            throw unexpectedToken();
                        }

                        read();
                        readIfThis(9);
                        checkIsSimpleName();
                        oldRowName = this.token.tokenString;
                        if (oldRowName.Equals(newTableName) || oldRowName.Equals(oldTableName) ||
                            oldRowName.Equals(newRowName))
                        {
                            throw unexpectedToken();
                        }

                        // Naming an old or new row forces row-level firing, which the granularity
                        // clause below must then spell out.
                        isForEachRow = true;
                        QNameManager.QName tableName =
                            this.database.nameManager.newHsqlName(table.getSchemaName(), oldRowName,
                                isDelimitedIdentifier(), 10);
                        Table tempTable = new Table(table, tableName);
                        RangeVariable r = new RangeVariable(tempTable, null, null, null, this.compileContext);
                        transitionTables[0] = tempTable;
                        triggerRangeVars[0] = r;
                    }
                    else
                    {
                        throw unexpectedToken();
                    }
                }
                else
                {
                    if (this.token.tokenType != 177)
                    {
                        break;
                    }

                    if (operationType == 78)
                    {
                        throw unexpectedToken();
                    }

                    read();
                    if (this.token.tokenType == 276)
                    {
                        if (newTableName != null || beforeOrAfterType == 343)
                        {
                            throw unexpectedToken();
                        }

                        read();
                        readIfThis(9);
                        checkIsSimpleName();
                        newTableName = this.token.tokenString;
                        if (newTableName.Equals(oldTableName) || newTableName.Equals(oldRowName) ||
                            newTableName.Equals(newRowName))
                        {
                            throw unexpectedToken();
                        }

                        QNameManager.QName tableName =
                            this.database.nameManager.newHsqlName(table.getSchemaName(), newTableName,
                                isDelimitedIdentifier(), 10);
                        Table tempTable = new Table(table, tableName);
                        RangeVariable r = new RangeVariable(tempTable, null, null, null, this.compileContext);
                        transitionTables[3] = tempTable;
                        triggerRangeVars[3] = r;
                    }
                    else if (this.token.tokenType == 241)
                    {
                        if (newRowName != null)
                        {
                            throw unexpectedToken();
                        }

                        read();
                        readIfThis(9);
                        checkIsSimpleName();
                        newRowName = this.token.tokenString;
                        isForEachRow = true;
                        if (newRowName.Equals(oldTableName) || newRowName.Equals(newTableName) ||
                            newRowName.Equals(oldRowName))
                        {
                            throw unexpectedToken();
                        }

                        QNameManager.QName tableName =
                            this.database.nameManager.newHsqlName(table.getSchemaName(), newRowName,
                                isDelimitedIdentifier(), 10);
                        Table tempTable = new Table(table, tableName);
                        RangeVariable r = new RangeVariable(tempTable, null, null, null, this.compileContext);
                        transitionTables[1] = tempTable;
                        triggerRangeVars[1] = r;
                    }
                    else
                    {
                        throw unexpectedToken();
                    }
                }

                read();
            }
        }

        // If a row transition name was given, the 111 granularity clause is mandatory.
        if (isForEachRow && this.token.tokenType != 111)
        {
            throw unexpectedToken();
        }

        if (this.token.tokenType == 111)
        {
            read();
            readThis(89);
            if (this.token.tokenType == 241)
            {
                isForEachRow = true;
            }
            else if (this.token.tokenType == 515)
            {
                // Token 515 is refused when row names were given or the timing is 343.
                if (isForEachRow || beforeOrAfterType == 343)
                {
                    throw unexpectedToken();
                }
            }
            else
            {
                throw unexpectedToken();
            }

            read();
        }

        // QUEUE and NOWAIT are matched by token text, not token type. They are only valid with the
        // 24 method form; the SQL body path throws if either was read.
        if ("QUEUE".Equals(this.token.tokenString))
        {
            read();
            queueSize = readInteger();
            hasQueue = true;
        }

        if ("NOWAIT".Equals(this.token.tokenString))
        {
            read();
            noWait = true;
        }

        // The condition is parsed in check/trigger mode and resolved only against the transition
        // range variables; a result type other than SQL_BOOLEAN fails with X_42568.
        if (this.token.tokenType == 312 && beforeOrAfterType != 422)
        {
            read();
            readThis(695);
            int conditionStart = getPosition();
            this.isCheckOrTriggerCondition = true;
            condition = this.XreadBooleanValueExpression();
            conditionSQL = getLastPart(conditionStart);
            this.isCheckOrTriggerCondition = false;

            readThis(682);
            ExpressionColumn.checkColumnsResolved(condition.resolveColumnReferences(triggerRangeVars, null));
            condition.resolveTypes(this.session, null);
            if (condition.getDataType() != SqlType.SQL_BOOLEAN)
            {
                throw Error.error(ErrorCode.X_42568);
            }
        }

        // The 24 form names a method through a delimited identifier and builds a TriggerDef with
        // no SQL body; the filter name travels with it in the arguments.
        if (this.token.tokenType == 24)
        {
            read();
            checkIsSimpleName();
            checkIsDelimitedIdentifier();
            methodName = this.token.tokenString;
            read();
            td = new TriggerDef(name, beforeOrAfter, operation, isForEachRow, table,
                transitionTables, triggerRangeVars, condition, conditionSQL, columns, methodName, noWait,
                queueSize);
            string triggerSQL = getLastPart();
            object[] args = new object[] { td, filterName };
            return new StatementSchema(triggerSQL, 80, args, null, table.getName());
        }

        if (hasQueue)
        {
            throw unexpectedToken("QUEUE");
        }

        if (noWait)
        {
            throw unexpectedToken("NOWAIT");
        }

        bool atomic = false;
        // Tokens 16 13 open an atomic block. Each statement must then end with 699 and the block
        // closes at 93; without them exactly one statement is read.
        if (readIfThis(16))
        {
            readThis(13);
            atomic = true;
        }

        int startNameInd = getPosition();
        while (true)
        {
            StatementDMQL cs = null;
            // The compile context is reset before each body statement, so names gathered while
            // compiling one statement do not carry into the next.
            this.compileContext.reset();
            switch (this.token.tokenType)
            {
                // Timing 343 allows only the 252 set form, and not for event 78; the other timings
                // allow insert, update, delete and merge statements but not 252.
                case 133:
                    if (beforeOrAfterType == 343)
                    {
                        throw unexpectedToken();
                    }

                    cs = this.compileInsertStatement(triggerRangeVars);
                    break;
                case 301:
                    if (beforeOrAfterType == 343)
                    {
                        throw unexpectedToken();
                    }

                    cs = this.compileUpdateStatement(triggerRangeVars);
                    break;
                case 78:
                    if (beforeOrAfterType == 343)
                    {
                        throw unexpectedToken();
                    }

                    cs = this.compileDeleteStatement(triggerRangeVars);
                    break;
                case 164:
                    if (beforeOrAfterType == 343)
                    {
                        throw unexpectedToken();
                    }

                    cs = this.compileMergeStatement(triggerRangeVars);
                    break;
                case 252:
                    if (beforeOrAfterType != 343 || operationType == 78)
                    {
                        throw unexpectedToken();
                    }

                    cs = this.compileTriggerSetStatement(table, triggerRangeVars);
                    break;
                // Token 93 adds no statement, and the check below ends the loop when it is
                // current.
                case 93:
                    break;
                default:
                    throw unexpectedToken();
            }

            if (cs != null)
            {
                statements.add(cs);
                if (atomic)
                {
                    readThis(699);
                }
            }

            if (!atomic || this.token.tokenType == 93)
            {
                break;
            }
        }

        procedureSQL = getLastPart(startNameInd);
        if (atomic)
        {
            readThis(93);
        }

        StatementDMQL[] statementArray = new StatementDMQL[statements.size()];
        statements.toArray(statementArray);
        // colRef collects schema objects named during compilation plus every column that an insert
        // or update in the body writes; the trigger's own table name is then removed from the set.
        OrderedHashSet colRef = this.compileContext.getSchemaObjectNames();
        for (int i = 0; i < statementArray.Length; i++)
        {
            Table targetTable = statementArray[i].targetTable;
            bool[] checkList = statementArray[i].getInsertOrUpdateColumnCheckList();
            if (checkList != null)
            {
                targetTable.getColumnNames(checkList, colRef);
            }
        }

        colRef.remove(table.getName());
        td = new TriggerDefSQL(name, beforeOrAfter, operation, isForEachRow, table, transitionTables,
            triggerRangeVars, condition, conditionSQL, columns, statementArray, procedureSQL, colRef);
        string triggerSQL2 = getLastPart();
        object[] args2 = new object[] { td, filterName };
        return new StatementSchema(triggerSQL2, 80, args2, null, table.getName());
    }

    /// <summary>
    /// Compiles a 252 assignment inside a trigger body. The assignment targets only the new-row
    /// range variable in slot 1, and expressions are resolved against all four transition slots.
    /// </summary>
    private StatementDMQL compileTriggerSetStatement(Table table, RangeVariable[] rangeVars)
    {
        read();

        Expression[] updateExpressions;
        OrderedHashSet colNames = new OrderedHashSet();
        MicroDbArrayList updateExpressionList = new MicroDbArrayList();
        RangeVariable[] targetRangeVars = { rangeVars[1] };
        readSetClauseList(targetRangeVars, colNames, updateExpressionList);
        int[] updateColumnMap = table.getColumnIndexes(colNames);
        updateExpressions = new Expression[updateExpressionList.size()];
        updateExpressionList.toArray(updateExpressions);
        resolveUpdateExpressions(table, rangeVars, updateColumnMap, updateExpressions, RangeVariable.emptyArray);
        return new StatementSet(this.session, table, rangeVars, updateColumnMap, updateExpressions,
            this.compileContext);
    }

    /// <summary>
    /// Returns null only when the token after the column name is 684, i.e. no type was given. Token
    /// 127 in place of a type makes an SQL_INTEGER identity starting at 0 with increment 1. A typed
    /// column may carry a 77 default or a 407 clause (23 77 or 337, then 9 and either 127 or a
    /// parenthesised expression), then column constraints and a late 127.
    /// </summary>
    private ColumnSchema readColumnDefinitionOrNull(Table table, QNameManager.QName hsqlName,
        MicroDbArrayList constraintList)
    {
        bool isIdentity = false;
        bool isPKIdentity = false;
        bool generatedAlways = false;
        Expression generatingExpression = null;
        bool nullable = true;
        Expression defaultExpr = null;
        NumberSequence sequence = null;
        SqlType typeObject;
        if (this.token.tokenType == 127)
        {
            read();
            isIdentity = true;
            isPKIdentity = true;
            typeObject = SqlType.SQL_INTEGER;
            sequence = new NumberSequence(null, 0L, 1L, typeObject);
        }
        else
        {
            if (this.token.tokenType == 684)
            {
                return null;
            }

            typeObject = readTypeDefinition(true);
        }

        if (!isIdentity)
        {
            if (this.token.tokenType == 77)
            {
                read();
                defaultExpr = readDefaultClause(typeObject);
            }
            else if (this.token.tokenType == 407 && !isIdentity)
            {
                read();
                // After 407, the tokens 23 77 mean generated by default; otherwise 337 must follow
                // and means generated always.
                if (this.token.tokenType == 23)
                {
                    read();
                    readThis(77);
                }
                else
                {
                    readThis(337);
                    generatedAlways = true;
                }

                readThis(9);
                if (this.token.tokenType == 127)
                {
                    read();
                    sequence = new NumberSequence(null, typeObject);
                    sequence.setAlways(generatedAlways);
                    if (this.token.tokenType == 695)
                    {
                        read();
                        readSequenceOptions(sequence, withType: false, isAlter: false);
                        readThis(682);
                    }

                    isIdentity = true;
                }
                else if (this.token.tokenType == 695)
                {
                    // A generating expression is accepted only in the 337 form; the 23 77 form
                    // followed by 695 fails with unexpectedTokenRequire.
                    if (!generatedAlways)
                    {
                        throw unexpectedTokenRequire("ALWAYS");
                    }

                    read();
                    generatingExpression = XreadValueExpression();
                    readThis(682);
                }
            }
            else if (this.token.tokenType == 127 && !isIdentity)
            {
                read();
                isIdentity = true;
                isPKIdentity = true;
                sequence = new NumberSequence(null, 0L, 1L, typeObject);
            }
        }

        // The column is always created nullable; a 181 184 constraint only becomes a check entry
        // in constraintList and changes nullability when the constraints are applied.
        ColumnSchema column = new ColumnSchema(hsqlName, typeObject, nullable, false, defaultExpr);
        column.setGeneratingExpression(generatingExpression);
        readColumnConstraints(table, column, constraintList);
        if (this.token.tokenType == 127 && !isIdentity)
        {
            read();
            isIdentity = true;
            isPKIdentity = true;
            sequence = new NumberSequence(null, 0L, 1L, typeObject);
        }

        if (isIdentity)
        {
            column.setIdentity(sequence);
        }

        // An identity from the bare 127 forms makes the column the primary key unless a constraint
        // already did, by replacing slot 0 of constraintList. Example: id followed by 127 gives an
        // integer identity from 0 by 1 and slot 0 becomes a PK constraint on id.
        if (isPKIdentity && !column.isPrimaryKey())
        {
            OrderedHashSet set = new OrderedHashSet();
            set.add(column.getName().name);
            Constraint pkConstraint = new Constraint(
                database.nameManager.newAutoName("PK", table.getSchemaName(), table.getName(), 5),
                set, 4);
            constraintList.set(0, pkConstraint);
            column.setPrimaryKey(true);
        }

        return column;
    }

    /// <summary>
    /// Reads sequence options until a token that starts no option. Each option token is added to a
    /// set, and the set is checked at the top of each pass, so an option repeated later throws.
    /// Example: 178 437 followed by 437 100 fails on the second 437. Values are checked as a whole
    /// only at the end.
    /// </summary>
    private void readSequenceOptions(NumberSequence sequence, bool withType, bool isAlter)
    {
        OrderedIntHashSet set = new OrderedIntHashSet();
        bool end;
        do
        {
            end = false;
            if (set.contains(this.token.tokenType))
            {
                throw unexpectedToken();
            }

            switch (this.token.tokenType)
            {
                case 9:
                    // Token 9 changes the type only when withType is set; it is not recorded in
                    // the set, so it may appear more than once.
                    if (withType)
                    {
                        read();
                        SqlType type = readTypeDefinition(true);
                        sequence.setDefaults(sequence.name, type);
                    }
                    else
                    {
                        throw unexpectedToken();
                    }

                    break;
                case 265:
                    set.add(this.token.tokenType);
                    read();
                    readThis(317);
                    long startValue = readBigint();
                    sequence.setStartValueNoCheck(startValue);
                    break;
                case 483:
                    // Token 483 is an option only for alteration; when creating, it ends the
                    // option list and is left as the current token.
                    if (!isAlter)
                    {
                        end = true;
                        break;
                    }

                    set.add(this.token.tokenType);
                    read();
                    if (readIfThis(317))
                    {
                        long start = readBigint();
                        sequence.setCurrentValueNoCheck(start);
                    }
                    else
                    {
                        sequence.setStartValueDefault();
                    }

                    break;
                case 417:
                    set.add(this.token.tokenType);
                    read();
                    readThis(23);
                    long increment = readBigint();
                    sequence.setIncrement(increment);
                    break;
                case 178:
                    read();
                    // After 178 one of 437, 441 or 70 must follow; it is that second token that
                    // gets recorded, so it conflicts with a later plain option of the same kind.
                    if (this.token.tokenType == 437)
                    {
                        sequence.setDefaultMaxValue();
                    }
                    else if (this.token.tokenType == 441)
                    {
                        sequence.setDefaultMinValue();
                    }
                    else if (this.token.tokenType == 70)
                    {
                        sequence.setCycle(false);
                    }
                    else
                    {
                        throw unexpectedToken();
                    }

                    set.add(this.token.tokenType);
                    read();
                    break;
                case 437:
                    set.add(this.token.tokenType);
                    read();
                    long maxValue = readBigint();
                    sequence.setMaxValueNoCheck(maxValue);
                    break;
                case 441:
                    set.add(this.token.tokenType);
                    read();
                    long minValue = readBigint();
                    sequence.setMinValueNoCheck(minValue);
                    break;
                case 70:
                    set.add(this.token.tokenType);
                    read();
                    sequence.setCycle(true);
                    break;
                default:
                    end = true;
                    break;
            }
        } while (!end);

        sequence.checkValues();
    }

    /// <summary>
    /// Reads one constraint for a table or a domain into constraintList. Primary key, unique and
    /// foreign key forms need a table, i.e. a name of type 3; for any other owner they throw,
    /// asking for the check form. A primary key replaces slot 0, the other forms are appended; a
    /// name with no constraint after it fails with X_42581.
    /// </summary>
    private void readConstraint(SchemaObject schemaObject, MicroDbArrayList constraintList)
    {
        QNameManager.QName constraintName;
        if (this.token.tokenType == 47)
        {
            read();
            constraintName = readNewDependentSchemaObjectName(schemaObject.getName(), 5);
        }
        else
        {
            constraintName = null;
        }

        int tok = this.token.tokenType;
        switch (tok)
        {
            case 212:
            {
                if (schemaObject.getName().type != 3)
                {
                    throw unexpectedTokenRequire("CHECK");
                }

                read();
                readThis(427);
                // A second primary key, at table or column level, is caught because slot 0 already
                // holds a constraint of type 4; it fails with X_42532.
                if (((Constraint)constraintList.get(0)).constType == 4)
                {
                    throw Error.error(ErrorCode.X_42532);
                }

                if (constraintName == null)
                {
                    constraintName = database.nameManager.newAutoName("PK", schemaObject.getSchemaName(),
                        schemaObject.getName(), 5);
                }

                OrderedHashSet set = readColumnNames(false);
                Constraint newConstraint = new Constraint(constraintName, set, 4);
                constraintList.set(0, newConstraint);
                break;
            }
            case 297:
            {
                if (schemaObject.getName().type != 3)
                {
                    throw unexpectedTokenRequire("CHECK");
                }

                read();
                OrderedHashSet set = readColumnNames(false);
                if (constraintName == null)
                {
                    constraintName = database.nameManager.newAutoName("CT", schemaObject.getSchemaName(),
                        schemaObject.getName(), 5);
                }

                Constraint newConstraint = new Constraint(constraintName, set, 2);
                constraintList.add(newConstraint);
                break;
            }
            case 112:
            {
                if (schemaObject.getName().type != 3)
                {
                    throw unexpectedTokenRequire("CHECK");
                }

                read();
                readThis(427);
                OrderedHashSet set = readColumnNames(false);
                Constraint newConstraint = readFKReferences((Table)schemaObject, constraintName, set);
                constraintList.add(newConstraint);
                break;
            }
            case 36:
            {
                read();
                if (constraintName == null)
                {
                    constraintName = database.nameManager.newAutoName("CT", schemaObject.getSchemaName(),
                        schemaObject.getName(), 5);
                }

                // The check constraint has no columns; its condition and SQL text come from
                // readCheckConstraintCondition.
                Constraint newConstraint = new Constraint(constraintName, null, 3);
                readCheckConstraintCondition(newConstraint);
                constraintList.add(newConstraint);
                break;
            }
            default:
                if (constraintName != null)
                {
                    throw Error.error(ErrorCode.X_42581);
                }

                break;
        }
    }

    /// <summary>
    /// Reads constraints attached to one column until a token that starts none. Tokens 212, 297,
    /// 112 or 220 (220 alone also starts a reference), 36 and 181 184 are handled, each optionally
    /// named by a leading 47. Primary keys replace slot 0 and also mark the column as primary key.
    /// </summary>
    private void readColumnConstraints(Table table, ColumnSchema column, MicroDbArrayList constraintList)
    {
        bool end = false;
        while (true)
        {
            QNameManager.QName constraintName = null;
            if (this.token.tokenType == 47)
            {
                read();
                constraintName = readNewDependentSchemaObjectName(table.getName(), 5);
            }

            int tok = this.token.tokenType;
            switch (tok)
            {
                case 212:
                {
                    read();
                    readThis(427);
                    if (((Constraint)constraintList.get(0)).constType == 4)
                    {
                        throw Error.error(ErrorCode.X_42532);
                    }

                    OrderedHashSet set = new OrderedHashSet();
                    set.add(column.getName().name);
                    if (constraintName == null)
                    {
                        constraintName = database.nameManager.newAutoName("PK", table.getSchemaName(),
                            table.getName(), 5);
                    }

                    Constraint newConstraint = new Constraint(constraintName, set, 4);
                    constraintList.set(0, newConstraint);
                    column.setPrimaryKey(true);
                    break;
                }
                case 297:
                {
                    read();
                    OrderedHashSet set = new OrderedHashSet();
                    set.add(column.getName().name);
                    if (constraintName == null)
                    {
                        constraintName = database.nameManager.newAutoName("CT", table.getSchemaName(),
                            table.getName(), 5);
                    }

                    Constraint newConstraint = new Constraint(constraintName, set, 2);
                    constraintList.add(newConstraint);
                    break;
                }
                case 112:
                case 220:
                {
                    if (this.token.tokenType == 112)
                    {
                        read();
                        readThis(427);
                    }

                    OrderedHashSet set = new OrderedHashSet();
                    set.add(column.getName().name);
                    Constraint newConstraint = readFKReferences(table, constraintName, set);
                    constraintList.add(newConstraint);
                    break;
                }
                case 36:
                {
                    read();
                    if (constraintName == null)
                    {
                        constraintName = database.nameManager.newAutoName("CT", table.getSchemaName(),
                            table.getName(), 5);
                    }

                    Constraint newConstraint = new Constraint(constraintName, null, 3);
                    readCheckConstraintCondition(newConstraint);
                    // A column-level check may mention only its own column. A qualifier naming a
                    // schema other than the table's fails with X_42505, and any other column fails
                    // with X_42501.
                    OrderedHashSet set = newConstraint.getCheckColumnExpressions();
                    for (int i = 0; i < set.size(); i++)
                    {
                        ExpressionColumn e = (ExpressionColumn)set.get(i);
                        if ((column.getName().name).Equals(e.getColumnName()))
                        {
                            if (e.getSchemaName() != null &&
                                e.getSchemaName() != table.getSchemaName().name)
                            {
                                throw Error.error(ErrorCode.X_42505);
                            }
                        }
                        else
                        {
                            throw Error.error(ErrorCode.X_42501);
                        }
                    }

                    constraintList.add(newConstraint);
                    break;
                }
                // 181 184 becomes a check constraint whose condition is built from the column, not
                // parsed text.
                case 181:
                {
                    read();
                    readThis(184);
                    if (constraintName == null)
                    {
                        constraintName = database.nameManager.newAutoName("CT", table.getSchemaName(),
                            table.getName(), 5);
                    }

                    Constraint newConstraint = new Constraint(constraintName, null, 3);
                    newConstraint.check = new ExpressionLogical(column);
                    constraintList.add(newConstraint);
                    break;
                }
                default:
                    end = true;
                    break;
            }

            if (end)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Expects 695, records the condition's tokens and parses it in check/trigger mode, then stores
    /// both the expression and the recorded SQL text on the constraint. The mode flag is cleared
    /// before the closing 682 is read.
    /// </summary>
    private void readCheckConstraintCondition(Constraint c)
    {
        readThis(695);
        startRecording();
        this.isCheckOrTriggerCondition = true;
        Expression condition = this.XreadBooleanValueExpression();
        this.isCheckOrTriggerCondition = false;
        Token[] statement = getRecordedStatement();
        readThis(682);
        c.check = condition;
        c.checkStatement = Token.getSQL(statement);
    }

    /// <summary>
    /// Column names are turned into indexes using the given table; ascOrDesc is passed on so
    /// ordering words may follow names in index definitions.
    /// </summary>
    private int[] readColumnList(Table table, bool ascOrDesc)
    {
        OrderedHashSet set = readColumnNames(ascOrDesc);
        return table.getColumnIndexes(set);
    }

    /// <summary>
    /// Reads the index name, token 192 and the table. An unqualified name takes the table's schema;
    /// an explicit other schema fails with X_42505. The column list may include ordering tokens,
    /// and the statement names the table as its write target.
    /// </summary>
    private StatementSchema compileCreateIndex(bool unique)
    {
        read();

        Table table;
        QNameManager.QName name = readNewSchemaObjectName(20, true);
        readThis(192);
        table = readTableName();
        QNameManager.QName tableSchema = table.getSchemaName();
        name.setSchemaIfNull(tableSchema);
        name.parent = table.getName();

        if (name.schema != tableSchema)
        {
            throw Error.error(ErrorCode.X_42505);
        }

        name.schema = table.getSchemaName();
        int[] columns = readColumnList(table, true);
        string sql = getLastPart();

        object[] args = new object[] { table, columns, name, unique };

        return new StatementSchema(sql, 1052, args, null, table.getName());
    }

    /// <summary>
    /// A schema name is optional when an authorisation clause (14) follows; the schema then takes
    /// the name of that grantee. The owner defaults to the session grantee, "PUBLIC" is refused,
    /// and the session's grantee must be allowed to create schemas. The schema statement is
    /// followed by its body statements, sorted by their order codes.
    /// </summary>
    private StatementSchema compileCreateSchema()
    {
        QNameManager.QName schemaName = null;
        string authorisation = null;

        read();

        if (this.token.tokenType != 14)
        {
            schemaName = readNewSchemaName();
        }

        if (this.token.tokenType == 14)
        {
            read();
            checkIsSimpleName();
            authorisation = this.token.tokenString;
            read();

            if (schemaName == null)
            {
                Grantee granteeE = database.getGranteeManager().get(authorisation);
                if (granteeE == null)
                {
                    throw Error.error(ErrorCode.X_28501, authorisation);
                }

                schemaName = database.nameManager.newHsqlName(granteeE.getName().name, isDelimitedIdentifier(),
                    2);
                SqlInvariants.checkSchemaNameNotSystem(this.token.tokenString);
            }
        }

        if ("PUBLIC".Equals(authorisation))
        {
            throw Error.error(ErrorCode.X_28502, authorisation);
        }

        Grantee grantee = authorisation == null
            ? this.session.getGrantee()
            : database.getGranteeManager().get(authorisation);
        if (grantee == null)
        {
            throw Error.error(ErrorCode.X_28501, authorisation);
        }

        if (!this.session.getGrantee().isSchemaCreator())
        {
            throw Error.error(ErrorCode.X_0L000, session.getGrantee().getNameString());
        }

        // An existing schema of the same name fails with X_42504 before any body statement is
        // read.
        if (database.schemaManager.schemaExists(schemaName.name))
        {
            throw Error.error(ErrorCode.X_42504, schemaName.name);
        }

        string sql = getLastPart();

        object[] args = new object[2] { schemaName, grantee };

        MicroDbArrayList list = new MicroDbArrayList();
        StatementSchema cs = new StatementSchema(sql, 64, args, null, null);
        cs.setSchemaQName(schemaName);
        list.add(cs);

        getCompiledStatementBody(list);

        StatementSchema[] array = new StatementSchema[list.size()];
        list.toArray(array);

        // Bubble sort on order codes that swaps only when strictly greater, so statements with
        // equal codes keep their written order. Example: codes [64, 80, 77] end as [64, 77, 80].
        bool done;
        do
        {
            done = true;
            for (int i = 0; i < array.Length - 1; i++)
            {
                if (array[i].order > array[i + 1].order)
                {
                    StatementSchema first = array[i + 1];
                    array[i + 1] = array[i];
                    array[i] = first;
                    done = false;
                }
            }
        } while (!done);

        StatementSchemaDefinition ssd = new StatementSchemaDefinition(array);
        return ssd;
    }

    /// <summary>
    /// Reads statements inside a schema definition until 699 (consumed) or 748 (left current).
    /// Sequences, roles, types, character sets and grants are compiled now and keep their full text
    /// from the leading token; tables, views, triggers, domains, indexes and routines are stored as
    /// raw SQL with an order code for later compilation. Kinds 297, 303, 496 and 339 are refused.
    /// </summary>
    public void getCompiledStatementBody(MicroDbList list)
    {
        int startPosition;
        int order = 0;
        bool end = false;
        while (!end)
        {
            StatementSchema cs = null;
            startPosition = getPosition();
            int tok = this.token.tokenType;
            switch (tok)
            {
                case 54:
                {
                    read();
                    switch (this.token.tokenType)
                    {
                        case 297:
                        case 303:
                        case 496:
                            throw unexpectedToken();
                        case 576:
                        {
                            order = 1052;
                            // Raw entries get only their text, taken from startPosition up to the
                            // schema stop tokens, and their order code; their arguments stay null.
                            cs = new StatementSchema(getStatement(startPosition, endStatementTokensSchema), order,
                                null, null, null);
                            break;
                        }
                        case 504:
                        {
                            cs = compileCreateSequence();
                            // The compiled statement's text is replaced with the text from
                            // startPosition, so it includes the leading 54 token that the compile
                            // method did not see.
                            cs.sql = getLastPart(startPosition);
                            break;
                        }
                        case 489:
                        {
                            cs = compileCreateRole();
                            cs.sql = getLastPart(startPosition);
                            break;
                        }
                        case 393:
                        {
                            order = 23;
                            cs = new StatementSchema(getStatement(startPosition, endStatementTokensSchema), order,
                                null, null, null);
                            break;
                        }
                        case 533:
                        {
                            cs = compileCreateType();
                            cs.sql = getLastPart(startPosition);
                            break;
                        }
                        case 34:
                        {
                            cs = compileCreateCharacterSet();
                            cs.sql = getLastPart(startPosition);
                            break;
                        }
                        case 339:
                            throw unexpectedToken();
                        case 119:
                        case 276:
                        case 521:
                        case 557:
                        case 582:
                        case 595:
                        case 596:
                        {
                            order = 77;
                            cs = new StatementSchema(getStatement(startPosition, endStatementTokensSchema), order,
                                null, null, null);
                            break;
                        }
                        case 289:
                        {
                            order = 80;
                            cs = new StatementSchema(getStatement(startPosition, endStatementTokensSchema), order,
                                null, null, null);
                            break;
                        }
                        case 543:
                        {
                            order = 84;
                            cs = new StatementSchema(getStatement(startPosition, endStatementTokensSchema), order,
                                null, null, null);
                            break;
                        }
                        case 116:
                        {
                            order = 14;
                            cs = new StatementSchema(getStatement(startPosition, endStatementTokensSchema), order,
                                null, null, null);
                            break;
                        }
                        case 213:
                        {
                            order = 14;
                            cs = new StatementSchema(getStatement(startPosition, endStatementTokensSchema), order,
                                null, null, null);
                            break;
                        }
                        default:
                            throw unexpectedToken();
                    }

                    break;
                }
                case 120:
                {
                    cs = compileGrantOrRevoke();
                    cs.sql = getLastPart(startPosition);
                    break;
                }
                case 699:
                {
                    read();
                    end = true;
                    break;
                }
                case 748:
                    end = true;
                    break;
                default:
                    throw unexpectedToken();
            }

            if (cs != null)
            {
                // Every body entry is flagged as part of a schema definition before being added.
                cs.isSchemaDefinition = true;
                list.add(cs);
            }
        }
    }

    public StatementSchema compileCreateRole()
    {
        read();
        QNameManager.QName name = readNewUserIdentifier();
        string sql = getLastPart();

        object[] args = new object[] { name };

        StatementSchema cs = new StatementSchema(sql, 61, args, null, null);
        return cs;
    }

    /// <summary>
    /// Reads a new user name, token 586 and the password; token 335 marks an admin user. The
    /// current grantee is stored as the grantor, and database admin rights are checked after the
    /// name and password are read.
    /// </summary>
    public StatementSchema compileCreateUser()
    {
        QNameManager.QName name;
        string password;
        bool isAdmin = false;
        Grantee grantor = this.session.getGrantee();
        read();

        name = readNewUserIdentifier();
        readThis(586);
        password = readPassword();
        if (this.token.tokenType == 335)
        {
            read();
            isAdmin = true;
        }

        checkDatabaseUpdateAuthorisation();
        string sql = getLastPart();

        object[] args = new object[] { name, password, grantor, isAdmin };

        StatementSchema cs = new StatementSchema(sql, 1053, args, null, null);
        return cs;
    }

    /// <summary>
    /// Any casing of SA is normalised to the unquoted name "SA", even if written quoted; other
    /// names keep their case and quoting. The original spelling is kept on the name object.
    /// </summary>
    public QNameManager.QName readNewUserIdentifier()
    {
        checkIsSimpleName();
        string name = this.token.tokenString;
        bool isQuoted = isDelimitedIdentifier();
        if ("SA".Equals(name, StringComparison.OrdinalIgnoreCase))
        {
            name = "SA";
            isQuoted = false;
        }

        QNameManager.QName hsqlName = this.database.nameManager.newHsqlName(name, isQuoted, 11);
        hsqlName.originalName = this.token.tokenStringOrginal;
        read();
        return hsqlName;
    }

    /// <summary>
    /// Takes the current token's text as the password without checking the token's type.
    /// </summary>
    public string readPassword()
    {
        string password = this.token.tokenString;
        read();
        return password;
    }

    /// <summary>
    /// Reads the new name as the given object type, with qualification allowed; the statement's
    /// arguments are the old and new name objects.
    /// </summary>
    public Statement compileRenameObject(QNameManager.QName name, int objectType)
    {
        QNameManager.QName newName = readNewSchemaObjectName(objectType, true);

        string sql = getLastPart();
        object[] args = new object[2] { name, newName };
        StatementSchema cs = new StatementSchema(sql, 1064, args, null, null);
        return cs;
    }

    /// <summary>
    /// The new name may not move the table to another schema (X_42505); the rename goes straight to
    /// the schema manager.
    /// </summary>
    public void processAlterTableRename(Table table)
    {
        QNameManager.QName newName = readNewSchemaObjectName(3, true);

        newName.setSchemaIfNull(table.getSchemaName());
        if (table.getSchemaName() != newName.schema)
        {
            throw Error.error(ErrorCode.X_42505);
        }

        this.database.schemaManager.renameSchemaObject(table.getName(), newName);
    }

    /// <summary>
    /// Each immediate add-constraint method commits the session before asking TableWorks to change
    /// the table; a missing name is generated with the CT prefix.
    /// </summary>
    public void processAlterTableAddUniqueConstraint(Table table, QNameManager.QName name)
    {
        if (name == null)
        {
            name = database.nameManager.newAutoName("CT", table.getSchemaName(), table.getName(),
                5);
        }

        int[] cols = readColumnList(table, false);
        session.commit(false);
        TableWorks tableWorks = new TableWorks(session, table);
        tableWorks.addUniqueConstraint(cols, name);
    }

    /// <summary>
    /// Statement code 4 with column indexes and name; the table is named as the write target.
    /// </summary>
    public Statement compileAlterTableAddUniqueConstraint(Table table, QNameManager.QName name)
    {
        if (name == null)
        {
            name = database.nameManager.newAutoName("CT", table.getSchemaName(), table.getName(),
                5);
        }

        int[] cols = readColumnList(table, false);
        string sql = getLastPart();

        object[] args = new object[2] { cols, name };

        return new StatementSchema(sql, 4, args, null, table.getName());
    }

    /// <summary>
    /// The main table is resolved through getTable and column indexes are bound before the session
    /// is committed; unlike addForeignKey, there is no path that defers the constraint.
    /// </summary>
    public void processAlterTableAddForeignKeyConstraint(Table table, QNameManager.QName name)
    {
        if (name == null)
        {
            name = database.nameManager.newAutoName("FK", table.getSchemaName(), table.getName(),
                5);
        }

        OrderedHashSet columnSet = readColumnNames(false);
        Constraint c = readFKReferences(table, name, columnSet);
        QNameManager.QName mainName = c.getMainTableName();
        c.core.mainTable = database.schemaManager.getTable(session, mainName.name, mainName.schema.name);
        c.setColumnsIndexes(table);
        session.commit(false);
        TableWorks tableWorks = new TableWorks(session, table);
        tableWorks.addForeignKey(c);
    }

    /// <summary>
    /// The referenced table is named as the read target and the altered table as the write target.
    /// </summary>
    public Statement compileAlterTableAddForeignKeyConstraint(Table table, QNameManager.QName name)
    {
        if (name == null)
        {
            name = database.nameManager.newAutoName("FK", table.getSchemaName(), table.getName(),
                5);
        }

        OrderedHashSet columnSet = readColumnNames(false);
        Constraint c = readFKReferences(table, name, columnSet);
        QNameManager.QName mainName = c.getMainTableName();
        c.core.mainTable = database.schemaManager.getTable(session, mainName.name, mainName.schema.name);
        c.setColumnsIndexes(table);
        string sql = getLastPart();

        object[] args = new object[] { c };

        return new StatementSchema(sql, 4, args, c.core.mainTableName, table.getName());
    }

    public void processAlterTableAddCheckConstraint(Table table, QNameManager.QName name)
    {
        if (name == null)
        {
            name = database.nameManager.newAutoName("CT", table.getSchemaName(), table.getName(),
                5);
        }

        Constraint newConstraint = new Constraint(name, null, 3);
        readCheckConstraintCondition(newConstraint);
        session.commit(false);
        TableWorks tableWorks = new TableWorks(session, table);
        tableWorks.addCheckConstraint(newConstraint);
    }

    public Statement compileAlterTableAddCheckConstraint(Table table, QNameManager.QName name)
    {
        if (name == null)
        {
            name = database.nameManager.newAutoName("CT", table.getSchemaName(), table.getName(),
                5);
        }

        Constraint newConstraint = new Constraint(name, null, 3);
        readCheckConstraintCondition(newConstraint);
        string sql = getLastPart();

        object[] args = new object[] { newConstraint };

        return new StatementSchema(sql, 4, args, null, table.getName());
    }

    /// <summary>
    /// A column added with no position clause goes after the last column. With 343 and a column
    /// name, position becomes that column's index. Example: on a 3-column table the default is 3,
    /// and naming the column at index 1 gives 1. Constraints go through a fresh list whose slot 0
    /// is the placeholder.
    /// </summary>
    public void processAlterTableAddColumn(Table table)
    {
        int position = table.getColumnCount();
        MicroDbArrayList constraintList = new MicroDbArrayList();
        Constraint c = new Constraint(null, null, 5);
        constraintList.add(c);
        checkIsSchemaObjectName();
        QNameManager.QName hsqlName =
            this.database.nameManager.newColumnHsqlName(table.getName(), this.token.tokenString,
                isDelimitedIdentifier());
        hsqlName.originalName = this.token.tokenStringOrginal;
        read();
        ColumnSchema column = readColumnDefinitionOrNull(table, hsqlName, constraintList);
        // A null definition means the column name was followed by 684 with no type, so X_42000 is
        // reported.
        if (column == null)
        {
            throw Error.error(ErrorCode.X_42000);
        }

        if (this.token.tokenType == 343)
        {
            read();
            position = table.getColumnIndex(this.token.tokenString);
            read();
        }

        TableWorks tableWorks = new TableWorks(session, table);
        session.commit(false);
        tableWorks.addColumn(column, position, constraintList);
    }

    public Statement compileAlterTableAddColumn(Table table)
    {
        int position = table.getColumnCount();
        MicroDbArrayList constraintList = new MicroDbArrayList();
        Constraint c = new Constraint(null, null, 5);
        constraintList.add(c);
        checkIsSchemaObjectName();
        QNameManager.QName hsqlName =
            this.database.nameManager.newColumnHsqlName(table.getName(), this.token.tokenString,
                isDelimitedIdentifier());
        hsqlName.originalName = this.token.tokenStringOrginal;
        read();
        ColumnSchema column = readColumnDefinitionOrNull(table, hsqlName, constraintList);
        if (column == null)
        {
            throw Error.error(ErrorCode.X_42000);
        }

        if (this.token.tokenType == 343)
        {
            read();
            position = table.getColumnIndex(this.token.tokenString);
            read();
        }

        string sql = getLastPart();

        // Arguments are the column, its position and the full constraint list, including a slot-0
        // primary key if the definition declared one.
        object[] args = new object[3] { column, position, constraintList };

        return new StatementSchema(sql, 4, args, null, table.getName());
    }

    /// <summary>
    /// The key columns go straight into the constraint core, and TableWorks builds the key from
    /// them.
    /// </summary>
    public void processAlterTableAddPrimaryKey(Table table, QNameManager.QName name)
    {
        if (name == null)
        {
            name = session.database.nameManager.newAutoName("PK", table.getSchemaName(),
                table.getName(), 5);
        }

        int[] cols = readColumnList(table, false);
        Constraint tempConstraint = new Constraint(name, null, 4);
        tempConstraint.core.mainCols = cols;
        session.commit(false);
        TableWorks tableWorks = new TableWorks(session, table);
        tableWorks.addPrimaryKey(tempConstraint, name);
    }

    public Statement compileAlterTableAddPrimaryKey(Table table, QNameManager.QName name)
    {
        if (name == null)
        {
            name = session.database.nameManager.newAutoName("PK", table.getSchemaName(),
                table.getName(), 5);
        }

        int[] cols = readColumnList(table, false);
        Constraint tempConstraint = new Constraint(name, null, 4);
        tempConstraint.core.mainCols = cols;
        string sql = getLastPart();

        object[] args = new object[] { tempConstraint };

        return new StatementSchema(sql, 4, args, null, table.getName());
    }

    /// <summary>
    /// A table's only remaining column cannot be dropped; X_42591 is raised before the session is
    /// committed.
    /// </summary>
    public void processAlterTableDropColumn(Table table, string colName, bool cascade)
    {
        int colIndex = table.getColumnIndex(colName);
        if (table.getColumnCount() == 1)
        {
            throw Error.error(ErrorCode.X_42591);
        }

        session.commit(false);
        TableWorks tableWorks = new TableWorks(session, table);
        tableWorks.dropColumn(colIndex, cascade);
    }

    public Statement compileAlterTableDropColumn(Table table, string colName, bool cascade)
    {
        QNameManager.QName qnameTableName = null;
        int colIndex = table.getColumnIndex(colName);
        if (table.getColumnCount() == 1)
        {
            throw Error.error(ErrorCode.X_42591);
        }

        // Same four-slot layout as compileDrop, with object kind 5 and the if-exists slot false;
        // temporary tables get no write-table name.
        object[] args = new object[] { table.getColumn(colIndex).getName(), 5, cascade, false };
        if (!table.isTemp())
        {
            qnameTableName = table.getName();
        }

        StatementSchema cs = new StatementSchema(null, 1057, args, null, qnameTableName);
        return cs;
    }

    public void processAlterTableDropConstraint(Table table, string name, bool cascade)
    {
        Session session = this.session;
        session.commit(false);
        TableWorks tableWorks = new TableWorks(this.session, table);
        tableWorks.dropConstraint(name, cascade);
    }

    /// <summary>
    /// Dispatches on what follows the column name: 87 then 77 or 407, 591 283 rename, or 252
    /// followed by 378 533, 77, 181 184 or 184. Any other token after 252 rewinds to the position
    /// saved on entry and reads again, so the code below can treat it as sequence options or a full
    /// column redefinition.
    /// </summary>
    public void processAlterColumn(Table table, ColumnSchema column, int columnIndex)
    {
        Expression defaultExpr;
        int position = getPosition();
        switch (this.token.tokenType)
        {
            case 87:
                read();
                if (this.token.tokenType == 77)
                {
                    read();
                    TableWorks tableWorks2 = new TableWorks(this.session, table);
                    tableWorks2.setColDefaultExpression(columnIndex, null);
                }
                else if (this.token.tokenType == 407)
                {
                    read();
                    // Dropping a generated clause removes the identity sequence directly on the
                    // column, then refreshes the table's column type data for that index.
                    column.setIdentity(null);
                    table.setColumnTypeVars(columnIndex);
                }
                else
                {
                    throw unexpectedToken();
                }

                return;
            case 591:
                read();
                readThis(283);
                processAlterColumnRename(table, column);
                return;
            case 252:
                read();

                switch (this.token.tokenType)
                {
                    case 378:
                        read();
                        readThis(533);
                        processAlterColumnDataType(table, column);
                        return;
                    case 77:
                    {
                        read();
                        TableWorks tableWorks = new TableWorks(this.session, table);
                        SqlType type = column.getDataType();
                        defaultExpr = readDefaultClause(type);
                        tableWorks.setColDefaultExpression(columnIndex, defaultExpr);
                        return;
                    }
                    case 181:
                        read();
                        readThis(184);
                        this.session.commit(false);
                        TableWorks tableWorks4 = new TableWorks(this.session, table);
                        tableWorks4.setColNullability(column, nullable: false);
                        return;
                    case 184:
                        read();
                        this.session.commit(false);
                        TableWorks tableWorks5 = new TableWorks(this.session, table);
                        tableWorks5.setColNullability(column, nullable: true);
                        return;
                    default:
                        rewind(position);
                        read();
                        break;
                }

                break;
        }

        // Tokens 252 and 483 here mean sequence options, which only identity columns accept
        // (X_42535 otherwise).
        if (this.token.tokenType == 252 || this.token.tokenType == 483)
        {
            if (!column.isIdentity())
            {
                throw Error.error(ErrorCode.X_42535);
            }

            processAlterColumnSequenceOptions(column);
            return;
        }

        processAlterColumnType(table, column, fullDefinition: true);
    }

    /// <summary>
    /// Same dispatch as processAlterColumn, but each branch returns a statement; the choice among
    /// branches is made by the same tokens.
    /// </summary>
    public Statement compileAlterColumn(Table table, ColumnSchema column, int columnIndex)
    {
        Expression defaultExpr;
        int position = getPosition();
        switch (this.token.tokenType)
        {
            case 87:
                read();
                if (this.token.tokenType == 77)
                {
                    read();
                    return compileAlterColumnDropDefault(table, column, columnIndex);
                }

                if (this.token.tokenType == 407)
                {
                    read();
                    return compileAlterColumnDropGenerated(table, column, columnIndex);
                }

                throw unexpectedToken();
            case 591:
                read();
                readThis(283);
                return compileAlterColumnRename(table, column);
            case 252:
                read();

                switch (this.token.tokenType)
                {
                    case 378:
                        read();
                        readThis(533);
                        return compileAlterColumnDataType(table, column);
                    case 77:
                    {
                        read();
                        SqlType type = column.getDataType();
                        defaultExpr = readDefaultClause(type);
                        return compileAlterColumnSetDefault(table, column, defaultExpr);
                    }
                    case 181:
                        read();
                        readThis(184);
                        return compileAlterColumnSetNullability(table, column, false);
                    case 184:
                        read();
                        return compileAlterColumnSetNullability(table, column, true);
                    default:
                        rewind(position);
                        read();
                        break;
                }

                break;
        }

        if (this.token.tokenType == 252 || this.token.tokenType == 483)
        {
            if (!column.isIdentity())
            {
                throw Error.error(ErrorCode.X_42535);
            }

            return compileAlterColumnSequenceOptions(table, column);
        }

        return compileAlterColumnType(table, column);
    }

    /// <summary>
    /// The data type is parsed, and the statement carries the text up to the current position, with
    /// the table named.
    /// </summary>
    private Statement compileAlterColumnDataType(Table table, ColumnSchema column)
    {
        SqlType sqlType = readTypeDefinition(false);
        string sql = getLastPart();

        StatementSchema cs = new StatementSchema(sql, 4, null, null, table.getName());
        return cs;
    }

    private Statement compileAlterColumnType(Table table, ColumnSchema column)
    {
        // Takes the remaining text from the current parse position up to the next token in
        // endStatementTokens as the statement SQL.
        string sql = getStatement(getParsePosition(), endStatementTokens);

        StatementSchema cs = new StatementSchema(sql, 4, null, table.getName());
        return cs;
    }

    private Statement compileAlterColumnSequenceOptions(Table table, ColumnSchema column)
    {
        string sql = getStatement(getParsePosition(), endStatementTokens);
        StatementSchema cs = new StatementSchema(sql, 4, table.getName(), null);
        return cs;
    }

    private Statement compileAlterColumnSetNullability(Table table, ColumnSchema column, bool nullable)
    {
        string sql = getStatement(getParsePosition(), endStatementTokens);
        StatementSchema cs = new StatementSchema(sql, 4, table.getName(), null);
        return cs;
    }

    private Statement compileAlterColumnSetDefault(Table table, ColumnSchema column, Expression expr)
    {
        string sql = getStatement(getParsePosition(), endStatementTokens);
        StatementSchema cs = new StatementSchema(sql, 4, table.getName(), null);
        return cs;
    }

    private Statement compileAlterColumnDropGenerated(Table table, ColumnSchema column, int columnIndex)
    {
        string sql = getStatement(getParsePosition(), endStatementTokens);
        StatementSchema cs = new StatementSchema(sql, 4, table.getName(), null);
        return cs;
    }

    private Statement compileAlterColumnDropDefault(Table table, ColumnSchema column, int columnIndex)
    {
        string sql = getStatement(getParsePosition(), endStatementTokens);
        StatementSchema cs = new StatementSchema(sql, 4, table.getName(), null);
        return cs;
    }

    /// <summary>
    /// Looks up an existing sequence. Token 591 turns this into a rename; otherwise options are
    /// read into a duplicate, so the statement carries the unchanged and the changed sequence side
    /// by side.
    /// </summary>
    public Statement compileAlterSequence()
    {
        QNameManager.QName name = this.session.getSchemaQName(this.token.namePrefix);
        NumberSequence sequence = this.database.schemaManager.getSequence(this.token.tokenString, name.name, true);
        read();
        if (this.token.tokenType == 591)
        {
            read();
            readThis(283);
            return compileRenameObject(sequence.getName(), 7);
        }

        NumberSequence newSeq = sequence.duplicate();
        readSequenceOptions(newSeq, withType: false, isAlter: true);
        string sql = getLastPart();

        object[] args = new object[2] { sequence, newSeq };

        return new StatementSchema(sql, 134, args, null, null);
    }

    /// <summary>
    /// Options are applied to a copy of the column's identity sequence, and the copy is checked
    /// before reset copies it into the live sequence. Each option kind is accepted once; a repeat
    /// throws.
    /// </summary>
    public void processAlterColumnSequenceOptions(ColumnSchema column)
    {
        OrderedIntHashSet set = new OrderedIntHashSet();
        NumberSequence sequence = column.getIdentitySequence().duplicate();
        bool end;
        do
        {
            end = false;
            int tok = this.token.tokenType;
            switch (tok)
            {
                case 483:
                {
                    if (!set.add(this.token.tokenType))
                    {
                        throw unexpectedToken();
                    }

                    read();
                    readThis(317);
                    long start = readBigint();
                    sequence.setStartValue(start);
                    break;
                }
                case 252:
                {
                    read();
                    switch (this.token.tokenType)
                    {
                        case 417:
                        {
                            if (!set.add(this.token.tokenType))
                            {
                                throw unexpectedToken();
                            }

                            read();
                            readThis(23);
                            long increment = readBigint();
                            sequence.setIncrement(increment);
                            break;
                        }
                        case 178:
                        {
                            read();
                            if (this.token.tokenType == 437)
                            {
                                sequence.setDefaultMaxValue();
                            }
                            else if (this.token.tokenType == 441)
                            {
                                sequence.setDefaultMinValue();
                            }
                            else
                            {
                                // After 178 only 437, 441 or 70 are valid; that second token is
                                // recorded, so it conflicts with a plain option of the same kind.
                                if (this.token.tokenType != 70)
                                {
                                    throw unexpectedToken();
                                }

                                sequence.setCycle(false);
                            }

                            if (!set.add(this.token.tokenType))
                            {
                                throw unexpectedToken();
                            }

                            read();
                            break;
                        }
                        case 437:
                        {
                            if (!set.add(this.token.tokenType))
                            {
                                throw unexpectedToken();
                            }

                            read();
                            long max = readBigint();
                            sequence.setMaxValueNoCheck(max);
                            break;
                        }
                        case 441:
                        {
                            if (!set.add(this.token.tokenType))
                            {
                                throw unexpectedToken();
                            }

                            read();
                            long min = readBigint();
                            sequence.setMinValueNoCheck(min);
                            break;
                        }
                        case 70:
                        {
                            if (!set.add(this.token.tokenType))
                            {
                                throw unexpectedToken();
                            }

                            read();
                            sequence.setCycle(true);
                            break;
                        }
                        // An unknown option after 252 is reported as X_42581 with the token's
                        // text.
                        default:
                            throw Error.error(ErrorCode.X_42581, this.token.tokenString);
                    }

                    break;
                }
                default:
                    end = true;
                    break;
            }
        } while (!end);

        sequence.checkValues();
        column.getIdentitySequence().reset(sequence);
    }

    /// <summary>
    /// Only the data type changes; the rest of the column definition is copied from the old column.
    /// </summary>
    private void processAlterColumnDataType(Table table, ColumnSchema oldCol)
    {
        processAlterColumnType(table, oldCol, fullDefinition: false);
    }

    /// <summary>
    /// Generated columns cannot be retyped (X_42561). A full definition reuses the table's primary
    /// key constraint in slot 0, so a primary key clause in the new definition is refused. An
    /// identity cannot be redefined as identity (X_42525), and any extra constraint fails with
    /// X_42524. A type-only change keeps identity columns integral.
    /// </summary>
    private void processAlterColumnType(Table table, ColumnSchema oldCol, bool fullDefinition)
    {
        ColumnSchema newCol;
        if (oldCol.isGenerated())
        {
            throw Error.error(ErrorCode.X_42561);
        }

        if (fullDefinition)
        {
            MicroDbArrayList constraintList = new MicroDbArrayList();
            Constraint tempConstraint = table.getPrimaryConstraint();
            if (tempConstraint == null)
            {
                tempConstraint = new Constraint(null, null, 5);
            }

            constraintList.add(tempConstraint);
            newCol = readColumnDefinitionOrNull(table, oldCol.getName(), constraintList);
            if (newCol == null)
            {
                throw Error.error(ErrorCode.X_42000);
            }

            if (oldCol.isIdentity() && newCol.isIdentity())
            {
                throw Error.error(ErrorCode.X_42525);
            }

            if (constraintList.size() > 1)
            {
                throw Error.error(ErrorCode.X_42524);
            }
        }
        else
        {
            SqlType type = readTypeDefinition(true);
            if (oldCol.isIdentity() && !type.isIntegralType())
            {
                throw Error.error(ErrorCode.X_42561);
            }

            newCol = oldCol.duplicate();
            newCol.setType(type);
        }

        TableWorks tableWorks = new TableWorks(session, table);
        tableWorks.retypeColumn(oldCol, newCol);
    }

    /// <summary>
    /// The new name must not already exist in the table (X_42504), and the column must not be
    /// referenced by other objects. The current token is read only after renameColumn has used its
    /// text.
    /// </summary>
    private void processAlterColumnRename(Table table, ColumnSchema column)
    {
        checkIsSimpleName();
        if (table.findColumn(this.token.tokenString) > -1)
        {
            throw Error.error(ErrorCode.X_42504, this.token.tokenString);
        }

        database.schemaManager.checkColumnIsReferenced(table.getName(), column.getName());
        session.commit(false);
        table.renameColumn(column, this.token.tokenString, isDelimitedIdentifier());
        read();
    }

    /// <summary>
    /// The new name is read as a column name object of type 9; the statement's arguments are the
    /// old and new column names.
    /// </summary>
    private Statement compileAlterColumnRename(Table table, ColumnSchema column)
    {
        checkIsSimpleName();
        QNameManager.QName newName = readNewSchemaObjectName(9, true);
        if (table.findColumn(newName.name) > -1)
        {
            throw Error.error(ErrorCode.X_42504, newName.name);
        }

        database.schemaManager.checkColumnIsReferenced(table.getName(), column.getName());
        string sql = getLastPart();

        object[] args = new object[2] { column.getName(), newName };

        return new StatementSchema(sql, 1064, args, null, null);
    }

    /// <summary>
    /// Authorisation is checked against the old schema before 591 283 and the new schema name are
    /// read.
    /// </summary>
    public Statement compileAlterSchemaRename()
    {
        QNameManager.QName schemaName = this.readSchemaName();
        this.checkSchemaUpdateAuthorisation(schemaName);
        this.readThis(591);
        this.readThis(283);
        QNameManager.QName newName = this.readNewSchemaName();
        string sql = this.getLastPart();
        object[] args = new object[2] { schemaName, newName };
        StatementSchema cs = new StatementSchema(sql, 1064, args, null, null);
        return cs;
    }

    /// <summary>
    /// The user is looked up before the PUBLIC check. After 252, token 586 sets a password; 577 496
    /// sets the initial schema, where 77 means none and yields a null schema name.
    /// </summary>
    public Statement compileAlterUser()
    {
        string password;
        User user;
        QNameManager.QName userName = this.readNewUserIdentifier();

        user = database.getUserManager().get(userName.name);

        if (userName.name.Equals("PUBLIC"))
        {
            throw Error.error(ErrorCode.X_42503);
        }

        readThis(252);
        if (this.token.tokenType == 586)
        {
            read();
            password = readPassword();
            object[] args = new object[2] { user, password };
            StatementCommand cs = new StatementCommand(1043, args, null, null);
            return cs;
        }

        if (this.token.tokenType == 577)
        {
            read();
            readThis(496);
            QNameManager.QName schemaHsqlName;
            if (this.token.tokenType != 77)
            {
                schemaHsqlName = database.schemaManager.getSchemaHsqlName(this.token.tokenString);
            }
            else
            {
                schemaHsqlName = null;
            }

            read();
            object[] args = new object[2] { user, schemaHsqlName };
            StatementCommand cs = new StatementCommand(1042, args, null, null);
            return cs;
        }

        throw unexpectedToken();
    }

    /// <summary>
    /// Domain changes applied at once: rename within the same schema, drop default or drop a named
    /// constraint, set default, or add a constraint. Authorisation is checked before the domain is
    /// looked up.
    /// </summary>
    public void processAlterDomain()
    {
        QNameManager.QName name = this.session.getSchemaQName(this.token.namePrefix);
        checkSchemaUpdateAuthorisation(name);
        SqlType type = this.database.schemaManager.getDomain(this.token.tokenString, name.name, true);
        read();
        switch (this.token.tokenType)
        {
            case 591:
            {
                read();
                readThis(283);
                QNameManager.QName newName = readNewSchemaObjectName(13, true);
                newName.setSchemaIfNull(name);
                if (type.getSchemaName() != newName.schema)
                {
                    throw Error.error(ErrorCode.X_42505, newName.schema.name);
                }

                checkSchemaUpdateAuthorisation(name);
                database.schemaManager.renameSchemaObject(type.getName(), newName);
                break;
            }
            case 87:
            {
                read();
                switch (this.token.tokenType)
                {
                    case 77:
                        read();
                        type.userTypeModifier.removeDefaultClause();
                        break;
                    case 47:
                    {
                        read();
                        checkIsSchemaObjectName();
                        QNameManager.QName constraintName =
                            database.schemaManager.getSchemaObjectName(type.getSchemaName(),
                                this.token.tokenString, 5, isSchemaQualified: true);
                        read();
                        database.schemaManager.removeSchemaObject(constraintName);
                        break;
                    }
                    default:
                        throw unexpectedToken();
                }

                break;
            }
            case 252:
            {
                read();
                readThis(77);
                Expression e = readDefaultClause(type);
                type.userTypeModifier.setDefaultClause(e);
                break;
            }
            case 334:
            {
                read();
                switch (this.token.tokenType)
                {
                    case 47:
                    case 36:
                    {
                        MicroDbArrayList constraintList = new MicroDbArrayList();
                        readConstraint(type, constraintList);
                        // The list starts empty and a domain owner only accepts the check form, so
                        // the single constraint read ends up at index 0.
                        Constraint c = (Constraint)constraintList.get(0);
                        type.userTypeModifier.addConstraint(c);
                        database.schemaManager.addSchemaObject(c);
                        break;
                    }
                    default:
                        throw unexpectedToken();
                }

                break;
            }
            default:
                throw unexpectedToken();
        }
    }

    /// <summary>
    /// Same grammar as processAlterDomain, returning statements with code 3 in place of changes.
    /// </summary>
    public Statement compileAlterDomain()
    {
        QNameManager.QName name = this.session.getSchemaQName(this.token.namePrefix);
        SqlType type = this.database.schemaManager.getDomain(this.token.tokenString, name.name, true);
        read();
        switch (this.token.tokenType)
        {
            case 591:
            {
                read();
                readThis(283);
                return compileRenameObject(type.getName(), 13);
            }
            case 87:
            {
                read();
                switch (this.token.tokenType)
                {
                    case 77:
                    {
                        read();
                        return compileAlterDomainDropDefault(type);
                    }
                    case 47:
                    {
                        read();
                        checkIsSchemaObjectName();
                        QNameManager.QName constraintName =
                            this.database.schemaManager.getSchemaObjectName(type.getSchemaName(),
                                this.token.tokenString, 5, isSchemaQualified: true);
                        read();
                        return compileAlterDomainDropConstraint(type, constraintName);
                    }
                    default:
                        throw unexpectedToken();
                }
            }
            case 252:
            {
                read();
                readThis(77);
                Expression e = readDefaultClause(type);
                return compileAlterDomainSetDefault(type, e);
            }
            case 334:
            {
                read();
                switch (this.token.tokenType)
                {
                    case 47:
                    case 36:
                    {
                        MicroDbArrayList constraintList = new MicroDbArrayList();
                        readConstraint(type, constraintList);
                        Constraint c = (Constraint)constraintList.get(0);
                        return compileAlterDomainAddConstraint(type, c);
                    }
                    default:
                        throw unexpectedToken();
                }
            }
            default:
                throw unexpectedToken();
        }
    }

    private Statement compileAlterDomainAddConstraint(SqlType domain, Constraint c)
    {
        // Each domain helper stores the remaining text from the current position up to the next
        // end-statement token.
        string sql = getStatement(getParsePosition(), endStatementTokens);
        StatementSchema cs = new StatementSchema(sql, 3, null, null);
        return cs;
    }

    private Statement compileAlterDomainSetDefault(SqlType domain, Expression e)
    {
        string sql = getStatement(getParsePosition(), endStatementTokens);
        StatementSchema cs = new StatementSchema(sql, 3, null, null);
        return cs;
    }

    private Statement compileAlterDomainDropConstraint(SqlType domain, QNameManager.QName name)
    {
        string sql = getStatement(getParsePosition(), endStatementTokens);
        StatementSchema cs = new StatementSchema(sql, 3, null, null);
        return cs;
    }

    private Statement compileAlterDomainDropDefault(SqlType domain)
    {
        string sql = getStatement(getParsePosition(), endStatementTokens);
        StatementSchema cs = new StatementSchema(sql, 3, null, null);
        return cs;
    }

    /// <summary>
    /// Lists the eight token types that can open a privilege list, as opposed to a list of role
    /// names.
    /// </summary>
    private bool isGrantToken()
    {
        switch (this.token.tokenType)
        {
            case 2:
            case 78:
            case 99:
            case 133:
            case 220:
            case 249:
            case 301:
            case 538:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Token 120 marks a grant, anything else a revoke. A revoke that continues with 120 or 411 is
    /// also a privilege revoke; any other list is taken as role names.
    /// </summary>
    public StatementSchema compileGrantOrRevoke()
    {
        bool grant = this.token.tokenType == 120;
        read();
        if (isGrantToken() || (!grant && (this.token.tokenType == 120 || this.token.tokenType == 411)))
        {
            return compileRightGrantOrRevoke(grant);
        }

        return compileRoleGrantOrRevoke(grant);
    }

    /// <summary>
    /// Reads privileges, token 192, an object kind and name, token 283 or 114, and the grantees.
    /// Token 2 gives full rights; otherwise rights are read as a comma list. 538 and 99 must come
    /// first and end the list, and fix which object kinds are allowed. The grant form allows grant
    /// option and granted-by clauses; the revoke form needs 347 or 484.
    /// </summary>
    private StatementSchema compileRightGrantOrRevoke(bool grant)
    {
        OrderedHashSet roleNames = new OrderedHashSet();
        Grantee role = null;
        Right right = null;
        QNameManager.QName schemaName = null;
        bool specificRight = false;
        bool isUsage = false;
        bool isExec = false;
        bool isAll = false;
        bool withGrantOption = false;
        bool isDrop = false;
        if (!grant)
        {
            if (this.token.tokenType == 120)
            {
                read();
                readThis(454);
                readThis(111);
                withGrantOption = true;
            }
            else if (this.token.tokenType == 411)
            {
                throw unsupportedFeature();
            }
        }

        if (this.token.tokenType == 2)
        {
            read();
            if (this.token.tokenType == 477)
            {
                read();
            }

            right = Right.fullRights;
            isAll = true;
        }
        else
        {
            right = new Right();
            bool end = false;
            while (!end)
            {
                checkIsNotQuoted();
                // The right's type is taken from the token text before the token is consumed; 133,
                // 220, 249 and 301 may narrow the right to a column list in parentheses.
                int rightType = GranteeManager.getCheckSingleRight(this.token.tokenString);
                int tok = this.token.tokenType;
                OrderedHashSet columnNames = null;
                read();
                switch (tok)
                {
                    case 133:
                    case 220:
                    case 249:
                    case 301:
                        if (this.token.tokenType == 695)
                        {
                            columnNames = readColumnNames(false);
                        }

                        if (right == null)
                        {
                            right = new Right();
                        }

                        right.set(rightType, columnNames);
                        specificRight = true;
                        break;
                    case 78:
                    case 289:
                        if (right == null)
                        {
                            right = new Right();
                        }

                        right.set(rightType, columnNames);
                        specificRight = true;
                        break;
                    case 538:
                        if (specificRight)
                        {
                            throw unexpectedToken();
                        }

                        right = Right.fullRights;
                        isUsage = true;
                        end = true;
                        continue;
                    case 99:
                        if (specificRight)
                        {
                            throw unexpectedToken();
                        }

                        right = Right.fullRights;
                        isExec = true;
                        end = true;
                        continue;
                }

                if (this.token.tokenType != 684)
                {
                    break;
                }

                read();
            }
        }

        readThis(192);
        int objectType = 0;
        switch (this.token.tokenType)
        {
            case 560:
                if (!isExec && !isAll)
                {
                    throw unexpectedToken();
                }

                read();
                // Object kind 560 requires the name to be a simple delimited identifier (X_42569)
                // and reads it as type 16.
                if (!isSimpleName() || !isDelimitedIdentifier())
                {
                    throw Error.error(ErrorCode.X_42569);
                }

                objectType = 16;
                schemaName = this.readNewSchemaObjectName(16, false);
                break;
            case 257:
                if (!isExec && !isAll)
                {
                    throw unexpectedToken();
                }

                read();
                switch (this.token.tokenType)
                {
                    case 116:
                    case 213:
                    case 490:
                        read();
                        break;
                    default:
                        throw unexpectedToken();
                }

                objectType = 24;
                break;
            case 116:
                if (!isExec && !isAll)
                {
                    throw unexpectedToken();
                }

                read();
                objectType = 16;
                break;
            case 213:
                if (!isExec && !isAll)
                {
                    throw unexpectedToken();
                }

                read();
                objectType = 17;
                break;
            case 490:
                if (!isExec && !isAll)
                {
                    throw unexpectedToken();
                }

                read();
                objectType = 18;
                break;
            case 533:
                if (!isUsage && !isAll)
                {
                    throw unexpectedToken();
                }

                read();
                objectType = 12;
                break;
            case 393:
                if (!isUsage && !isAll)
                {
                    throw unexpectedToken();
                }

                read();
                objectType = 13;
                break;
            case 504:
                if (!isUsage && !isAll)
                {
                    throw unexpectedToken();
                }

                read();
                objectType = 7;
                break;
            case 34:
                if (!isUsage && !isAll)
                {
                    throw unexpectedToken();
                }

                read();
                readThis(252);
                objectType = 14;
                break;
            default:
                // Without a kind token, specific rights or full rights are needed; optional 276 is
                // consumed and the object is treated as type 3.
                if (!specificRight && !isAll)
                {
                    throw unexpectedToken();
                }

                readIfThis(276);
                objectType = 3;
                break;
        }

        if (schemaName == null)
        {
            schemaName = readNewSchemaObjectName(objectType, false);
        }
        if (grant)
        {
            readThis(283);
        }
        else
        {
            readThis(114);
        }

        while (true)
        {
            checkIsSimpleName();
            roleNames.add(this.token.tokenString);
            read();
            if (this.token.tokenType != 684)
            {
                break;
            }

            read();
        }

        if (grant)
        {
            if (this.token.tokenType == 317)
            {
                read();
                readThis(120);
                readThis(454);
                withGrantOption = true;
            }

            // Granted-by clause: 410 23 then 68, or 63, which needs a current session role
            // (X_0P000) and records it as the granting role.
            if (this.token.tokenType == 410)
            {
                read();
                readThis(23);
                if (this.token.tokenType == 68)
                {
                    read();
                }
                else
                {
                    readThis(63);
                    if (session.getRole() == null)
                    {
                        throw Error.error(ErrorCode.X_0P000);
                    }

                    role = session.getRole();
                }
            }
        }
        else
        {
            if (this.token.tokenType == 347)
            {
                isDrop = true;
                read();
            }
            else
            {
                readThis(484);
            }
        }

        // Order codes 48 for grant and 59 for revoke determine where these statements land in a
        // schema definition's sorted body.
        int order = (grant ? 48 : 59);
        object[] args = new object[6] { roleNames, schemaName, right, role, isDrop, withGrantOption };
        StatementSchema cs = new StatementSchema(getLastPart(), order, args, null, null);
        return cs;
    }

    /// <summary>
    /// Reads role names, then 283 or 114, then grantee names. The grantor defaults to the session
    /// grantee, or the current role after 410 23 63. Revoke needs 347 or 484; 347 sets adminOption.
    /// Order codes are 49 for grant and 129 for revoke.
    /// </summary>
    private StatementSchema compileRoleGrantOrRevoke(bool grant)
    {
        Grantee grantedBy = session.getGrantee();
        OrderedHashSet roles = new OrderedHashSet();
        OrderedHashSet grantees = new OrderedHashSet();
        bool adminOption = false;
        if (!grant && this.token.tokenType == 335)
        {
            throw unsupportedFeature();
        }

        while (true)
        {
            checkIsSimpleName();
            roles.add(this.token.tokenString);
            read();
            if (this.token.tokenType != 684)
            {
                break;
            }

            read();
        }

        if (grant)
        {
            readThis(283);
        }
        else
        {
            readThis(114);
        }

        while (true)
        {
            checkIsSimpleName();
            grantees.add(this.token.tokenString);
            read();
            if (this.token.tokenType != 684)
            {
                break;
            }

            read();
        }

        if (grant && this.token.tokenType == 317)
        {
            throw unsupportedFeature();
        }

        if (this.token.tokenType == 410)
        {
            read();
            readThis(23);
            if (this.token.tokenType == 68)
            {
                read();
            }
            else
            {
                readThis(63);
                if (session.getRole() == null)
                {
                    throw Error.error(ErrorCode.X_0P000);
                }

                grantedBy = session.getRole();
            }
        }

        if (!grant)
        {
            if (this.token.tokenType == 347)
            {
                adminOption = true;
                read();
            }
            else
            {
                readThis(484);
            }
        }

        int order = (grant ? 49 : 129);
        object[] args = new object[4] { grantees, roles, grantedBy, adminOption };
        StatementSchema cs = new StatementSchema(getLastPart(), order, args, null, null);
        return cs;
    }

    /// <summary>
    /// Skipped entirely while the session processes its log. System schema names are refused;
    /// inside a schema definition only the current schema may be changed (X_42505), otherwise the
    /// grantee must have update or grant rights on the schema. DDL write permission is checked
    /// last.
    /// </summary>
    public void checkSchemaUpdateAuthorisation(QNameManager.QName schema)
    {
        if (this.session.isProcessingLog())
        {
            return;
        }

        SqlInvariants.checkSchemaNameNotSystem(schema.name);
        if (this.isSchemaDefinition)
        {
            if (schema != this.session.getCurrentSchemaHsqlName())
            {
                throw Error.error(ErrorCode.X_42505);
            }
        }
        else
        {
            this.session.getGrantee().checkSchemaUpdateOrGrantRights(schema.name);
        }

        this.session.checkDDLWrite();
    }

    /// <summary>
    /// Requires an admin session as well as DDL write permission; used for user and role
    /// operations.
    /// </summary>
    public void checkDatabaseUpdateAuthorisation()
    {
        this.session.checkAdmin();
        this.session.checkDDLWrite();
    }

    /// <summary>
    /// The same two token types that getCompiledStatementBody accepts as the start of a body
    /// statement.
    /// </summary>
    public static int[] schemaCommands = { 54, 120 };

    /// <summary>
    /// Stopping set passed to getStatement when capturing the text of an alteration statement; it
    /// adds 4 and 87 to the two schema tokens.
    /// </summary>
    public static short[] endStatementTokens = { 54, 120, 4, 87 };

    /// <summary>
    /// Stopping set passed to getStatement for the raw schema body entries stored by
    /// getCompiledStatementBody.
    /// </summary>
    public static short[] endStatementTokensSchema = { 54, 120 };
}
