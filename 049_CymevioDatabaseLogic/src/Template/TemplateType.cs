/*
 * Lists template kinds: trigger, table, view, procedure, database, index, update and None.
 */
using System;

namespace Cymevio.Database.Logic.Template
{
    public enum TemplateType
    {
        Trigger,
        Table,
        View,
        Procedure,
        Database,
        Index,
        Update,
        None
    }
}
