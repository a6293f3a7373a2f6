/*
 * Contract with four view operations: create a new view, edit one from DbView data, and delete or
 * add one by DbObject.
 */
using Cymevio.Database.Objects;

namespace Cymevio.Business.Logic.Service
{
    public interface IViewService
    {
        void NewView();
        void EditView(DbView viewData);
        void DeleteView(DbObject obj);
        void AddDbView(DbObject obj);
    }
}
