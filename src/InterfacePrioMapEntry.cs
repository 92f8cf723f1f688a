/*
 * Groups, as settable properties, the interface details, the priority entry, the adapter record
 * and the access point record for one interface. Serialize and SerializeList return an empty
 * string whatever they are given.
 */
using ICPSCMDUtil.Common;
using ICPSCMDUtil.Interfaces;
using KillerService;
using System.Collections.Generic;
using UIUtils;
using Constants = ICPSCMDUtil.Common.Constants;

namespace ICPSCMDUtil
{
    public class InterfacePrioMapEntry
    {
        public INetworkInterfaceInfo networkInterfaceInfo { get; set; }
        public IMultiInterfacePriority interfacePriority { get; set; }
        public IfaceInfo ifaceInfo { get; set; }
        public APInfo aPInfo { get; set; }


        public string Serialize()
        {
            return "";
        }

        public static string SerializeList(List<InterfacePrioMapEntry> list)
        {
            return "";
        }

    }
}
