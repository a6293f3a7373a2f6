/*
 * Lists template images keyed by name and creates an item from a supplied DataTable.
 */
using Cymevio.Business.Data.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace Cymevio.Business.Framework
{
    public interface ItemplateProvider
    {
        Dictionary<String, Image> GetTemplates();
        void CreateItem(DataTable table);
    }
}
