/*
 * Pairs a MAC address with an integer priority for one interface.
 */
namespace ICPSCMDUtil.Common
{
    public class InterfacePriority
    {
        public int priority { get; set; }

        public string MacAddress {get; set;}
    }
}
