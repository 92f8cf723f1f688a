// Stand-in for the KillerService and IOHelper client types of the connectivity service: only the
// members the project calls. Not the real library; see README.
namespace KillerService
{
    public interface INetworkInterfaceInfo
    {
        string Name { get; }
        string MACAddress { get; }
    }

    public interface IMultiInterfacePriority
    {
        int PriorityNumber { get; }
        string MACAddress { get; }
    }

    public interface IProcessDomainInfo
    {
        ProcessDomainType Type { get; }
    }

    public enum ProcessDomainType { PD_Process, PD_Domain }

    public enum IFType { ProbedType_WIFI = 71 }

    public class MultiInterfacePriority : IMultiInterfacePriority
    {
        public int PriorityNumber { get; set; }
        public string MACAddress { get; set; }
    }

    public class ProcessDomainInfo : IProcessDomainInfo
    {
        public string Name { get; set; }
        public ProcessDomainType Type { get; set; }
    }
}

namespace IOHelper
{
    public static class IOHelpers
    {
        public const uint IF_TYPE_ETHERNET_CSMACD = 6;
        public const uint IF_TYPE_WWANPP = 243;
        public const uint IF_TYPE_WWANPP2 = 244;
    }
}
