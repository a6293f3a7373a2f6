using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Database.Search;

namespace Cymevio.Database.Shared.Win.Search
{
    /// <summary>
    /// Search and edit (.bulkedit): a data search whose definition also holds edits (field, edit
    /// operation, old and new value); the rows found get the edits, the table is saved, and the
    /// result lists the values changed.
    /// </summary>
    public class BulkEditControl : SearchControl
    {
        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            Definition.SearchType = SearchFunction.SearchAndEdit;
        }
    }
}
