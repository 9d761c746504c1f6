/*
 * Wraps an AccessRightDescriptorData contract as a read-only proxy, passing its id, name and
 * rights mask straight through and formatting them into display and tooltip text.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
    public class AccessRightDescriptorProxy : BusinessProxyBase<AccessRightDescriptorData>
    {
        public AccessRightDescriptorProxy()
        {
        }

        public AccessRightDescriptorProxy(AccessRightDescriptorData contractData)
            : base(contractData)
        {
        }

        public string AccessRightDescriptorId
        {
            get { return DataContract.AccessRightDescriptorId; }
        }

        public string Name
        {
            get { return DataContract.Name; }
        }

        public int ActiveRights
        {
            get
            {
                return DataContract.ActiveRights;
            }
        }

        public override string DisplayText
        {
            get
            {
                // ActiveRights is shown as lowercase hex, so name "Admin", id "7" and rights 255
                // give "Admin[7]:ff"; the tooltip uses the same hex form.
                return string.Format("{0}[{1}]:{2}", DataContract.Name, DataContract.AccessRightDescriptorId, DataContract.ActiveRights.ToString("x"));
            }
        }

        public override string ToolTipText
        {
            get
            {
                return string.Format("AccessRightDescriptor: {0} Id=[{1}] Active Rights:{2}",
                    DataContract.Name, DataContract.AccessRightDescriptorId, DataContract.ActiveRights.ToString("x"));
            }
        }
    }
}
