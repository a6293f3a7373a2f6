/*
 * Groups BaseModule instances under a name and a display title, all held as plain read-write
 * properties; the list and both strings start empty rather than null.
 */
using System.Collections.Generic;
using Cymevio.Business.Framework;

namespace Cymevio.Business.Framework
{
    public class BaseModuleGroup
    {
        private List<BaseModule> _Modules = new List<BaseModule>();

        private string _name = string.Empty;
        private string _title = string.Empty;

        public BaseModuleGroup ()
        {
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public List<BaseModule> Modules
        {
            get { return _Modules; }
            // Assignment replaces the whole list without copying it, and a null assignment is
            // stored as is.
            set { _Modules = value; }
        }

    }
}
