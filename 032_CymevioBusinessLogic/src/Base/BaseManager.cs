/*
 * Base class that keeps the main, project and message services from its constructor in public
 * fields, so derived managers can use them directly.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Logic.Base
{
    public class BaseManager
    {
        public IMessageService ims;
        public IProjectService ips;
        public IMainService MainService;


        public BaseManager(IMainService mainService,
            IProjectService ips,
            IMessageService ims)
        {
            this.ims = ims;
            this.ips = ips;
            this.MainService = mainService;
        }
    }
}
