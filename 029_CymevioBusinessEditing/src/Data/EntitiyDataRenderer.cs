/*
 * Renders an HTML template for one data row: the row is copied into an emptied table clone, bound
 * through inherited HtmlRenderer members, and the rendered text returned.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;
using Cymevio.Web.Rendering;
using System.Data;

namespace Cymevio.Business.Editing.Data
{
    public class EntitiyDataRenderer : HtmlRenderer
    {
       

        IMainService mainService;
       

        public EntitiyDataRenderer( IMainService mainService)
        {
            this.mainService = mainService;
            
        }

        /// <summary>
        /// Clearing clonedt first means only drow is bound; ImportRow copies it, so drow stays in
        /// its own table.
        /// </summary>
        public string SetViewData(DataTable dt, DataTable clonedt, DataRow drow, string content)
        {
            clonedt.Rows.Clear();
            clonedt.ImportRow(drow);
           

            BindData(clonedt, null);


                Content = content;
                Render(this.mainService, null);
                return ContentRendered;
        }

        
    }
}
