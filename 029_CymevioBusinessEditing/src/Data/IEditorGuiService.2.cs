/*
 * Callbacks a list control uses to ask its host to view, edit or search rows of a DataTable.
 */
using System.Data;

namespace Cymevio.Business.Editing.Data
{
    public interface IEditorGuiService
    {
        void ViewItem(DataTable dt, DataRow drow, string itemView);
        void EditData(DataTable dt, DataRow drow, bool edit);
        void SearchData(DataTable dt, DataRow drow);
        void SearchDataOnDb(DataTable dt, DataRow drow, string searchContent);
    }
}
