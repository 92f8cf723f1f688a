// Stand-in for the connectivity service: its whole state lives in one XML file whose path the
// environment variable ICPSCMD_STATE_FILE gives. Not the real service; see README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using KillerService;

namespace UIUtils
{
    public class StandInState
    {
        public const string PathVariable = "ICPSCMD_STATE_FILE";

        public bool KapsEnabled = true;
        public bool NotificationsEnabled = true;
        public bool BetterNetworkEnabled = true;
        public bool SuggestedAPEnabled = true;
        public bool VPNAPSelectionEnabled;
        public bool ACMEnabled;
        public ServiceHelper.MyMultiInterfaceMode ACMMode;
        public bool ACMCorpEnabled;
        public bool DisplayGames = true;
        public bool EnableUserChanges = true;
        public bool PrioritizationEnabled;
        public ServiceHelper.ModeID PrioritizationMode = ServiceHelper.ModeID.MODE_DEFAULT;
        public bool AutoBandwidthEnabled = true;
        public decimal? BandwidthDown;
        public decimal? BandwidthUp;
        public bool VRMode;
        public int VRLegacyMode;
        public int KapsReady = 1;
        public int KapsPipeRunning = 1;
        public bool UsingDriverScoring;
        public List<IfaceInfo> Interfaces = new List<IfaceInfo>();
        public List<APInfo> AccessPoints = new List<APInfo>();
        public APInfo SuggestedAP;
        public List<ProcessDomainInfo> ProcessDomains = new List<ProcessDomainInfo>();
        public List<RuleInfo> Rules = new List<RuleInfo>();
        public List<MultiInterfacePriority> ACMPriorities = new List<MultiInterfacePriority>();

        static readonly XmlSerializer serializer = new XmlSerializer(typeof(StandInState));

        public static string FilePath => Environment.GetEnvironmentVariable(PathVariable);

        public static bool Exists() => !string.IsNullOrEmpty(FilePath) && File.Exists(FilePath);

        public static StandInState Load()
        {
            using (var stream = File.OpenRead(FilePath))
                return (StandInState)serializer.Deserialize(stream);
        }

        public void Save()
        {
            using (var stream = File.Create(FilePath))
                serializer.Serialize(stream, this);
        }

        public static void Update(Action<StandInState> change)
        {
            StandInState state = Load();
            change(state);
            state.Save();
        }
    }

    public class RuleInfo
    {
        public string Name;
        public bool? IsDomain;
        public int Priority;
        public int Bandwidth;
    }
}
