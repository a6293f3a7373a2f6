/*
 * Declares the GUI operations the editor controls call on their host: editing, viewing and
 * searching table rows, and running a search from page markup.
 */
using System.Data;
using Cymevio.Business.Editing.Controls;

namespace Cymevio.Business.Editing.Data
{
    public interface IEditorGuiService
    {
        void EditData(DataTable dt, DataRow drow, bool edit);
        void ViewItem(DataTable dt, DataRow drow, string itemView);
        void SearchData(DataTable dt, DataRow drow);
        void SearchDataOnDb(DataTable dt, DataRow drow, string searchView);
    }
}
