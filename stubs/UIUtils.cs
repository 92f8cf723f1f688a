// Stand-in for the UIUtils client library of the connectivity service: only the members the project
// calls, reading and writing the stand-in's state file (StandInState). Not the real library; see README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using KillerService;

namespace UIUtils
{
    public class ServiceHelper
    {
        public enum ModeID { MODE_VOIP_CALL, MODE_GAMES, MODE_STREAMING, MODE_PRODUCTIVITY, MODE_DEFAULT }

        public enum CategoryID { VOIP, BROWSING, MEDIA_STREAMING, ONLINE_GAMING, P2P, NOT_SET, Games = BROWSING }

        public enum MyMultiInterfaceMode { Auto, Max, Manual }

        /// <summary>
        /// The priority number that stands for each category in the manual ACM list.
        /// </summary>
        public static Dictionary<CategoryID, int> config_default = new Dictionary<CategoryID, int>
        {
            { CategoryID.VOIP, 1 },
            { CategoryID.BROWSING, 2 },
            { CategoryID.MEDIA_STREAMING, 3 },
            { CategoryID.ONLINE_GAMING, 4 },
            { CategoryID.P2P, 5 },
            { CategoryID.NOT_SET, 6 }
        };

        public bool IsServiceRunning() => StandInState.Exists();

        static StandInState State => StandInState.Load();

        public bool GetNotificationsEnabled() => State.NotificationsEnabled;
        public void SetNotificationsEnabled(bool value) => StandInState.Update(s => s.NotificationsEnabled = value);

        public bool GetBetterNetworkEnabled() => State.BetterNetworkEnabled;
        public void SetBetterNetworkEnabled(bool value) => StandInState.Update(s => s.BetterNetworkEnabled = value);

        public bool GetVPNAPSelectionEnabled() => State.VPNAPSelectionEnabled;
        public void SetVPNAPSelectionEnabled(bool value) => StandInState.Update(s => s.VPNAPSelectionEnabled = value);

        public bool GetACMEnabled() => State.ACMEnabled;
        public void SetACMEnabled(bool value) => StandInState.Update(s => s.ACMEnabled = value);

        public MyMultiInterfaceMode GetACMMode() => State.ACMMode;
        public void SetACMMode(MyMultiInterfaceMode value) => StandInState.Update(s => s.ACMMode = value);

        public bool GetACMCorpEnabled() => State.ACMCorpEnabled;
        public void SetACMCorpEnabled(bool value) => StandInState.Update(s => s.ACMCorpEnabled = value);

        public bool GetDisplayGames() => State.DisplayGames;
        public void SetDisplayGames(bool value) => StandInState.Update(s => s.DisplayGames = value);

        public bool GetEnableUserChanges() => State.EnableUserChanges;
        public void SetEnableUserChanges(bool value) => StandInState.Update(s => s.EnableUserChanges = value);

        public bool GetPrioritizationEnabled() => State.PrioritizationEnabled;
        public void SetPrioritizationEnabled(bool value) => StandInState.Update(s => s.PrioritizationEnabled = value);

        public ModeID GetPrioritizationMode() => State.PrioritizationMode;
        public void SetPrioritizationMode(ModeID value) => StandInState.Update(s => s.PrioritizationMode = value);

        public bool GetAutoBandwidthEnabled() => State.AutoBandwidthEnabled;
        public void SetAutoBandwidthEnabled(bool value) => StandInState.Update(s => s.AutoBandwidthEnabled = value);

        public bool GetVRMode() => State.VRMode;
        public void SetVRMode(bool value) => StandInState.Update(s => s.VRMode = value);

        public int IsVRLegacyMode() => State.VRLegacyMode;

        public bool GetBandwidthLimit(out decimal down, out decimal up)
        {
            StandInState state = State;
            down = state.BandwidthDown ?? 0;
            up = state.BandwidthUp ?? 0;
            return state.BandwidthDown.HasValue && state.BandwidthUp.HasValue;
        }

        public void SetBandwidthLimit(decimal down, decimal up) => StandInState.Update(s => { s.BandwidthDown = down; s.BandwidthUp = up; });

        public Dictionary<string, IProcessDomainInfo> GetProcessDomainList() => State.ProcessDomains.ToDictionary(p => p.Name, p => (IProcessDomainInfo)p);

        public bool GetRule(string name, out int priority)
        {
            RuleInfo rule = State.Rules.FirstOrDefault(r => r.Name == name);
            priority = rule?.Priority ?? 0;
            return rule != null;
        }

        public void SetRule(string name, bool isDomain, int priority, int bandwidth)
        {
            StandInState.Update(s =>
            {
                s.Rules.RemoveAll(r => r.Name == name);
                s.Rules.Add(new RuleInfo { Name = name, IsDomain = isDomain, Priority = priority, Bandwidth = bandwidth });
            });
        }

        public bool RemoveRule(string name, bool? isDomain)
        {
            int removed = 0;
            StandInState.Update(s => removed = s.Rules.RemoveAll(r => r.Name == name && (isDomain == null || r.IsDomain == isDomain)));
            return removed > 0;
        }

        public List<IfaceInfo> GetInterfaces() => State.Interfaces;

        public List<APInfo> GetAPList() => State.AccessPoints;

        public NotificationInfo GetSuggestedAP()
        {
            StandInState state = State;
            return new NotificationInfo { apinfo = state.SuggestedAPEnabled ? state.SuggestedAP : null };
        }

        public void SetSuggestedAPEnabled(bool value) => StandInState.Update(s => s.SuggestedAPEnabled = value);

        public List<IMultiInterfacePriority> GetMultiInterfacePriorities() => State.ACMPriorities.Cast<IMultiInterfacePriority>().ToList();

        public void SetMultiInterfacePriorities(List<IMultiInterfacePriority> priorities)
        {
            StandInState.Update(s => s.ACMPriorities = priorities
                .Select(p => new MultiInterfacePriority { PriorityNumber = p.PriorityNumber, MACAddress = p.MACAddress }).ToList());
        }
    }

    public class KAPSHelper
    {
        public bool IsServiceRunning() => StandInState.Exists();

        public bool GetKAPSEnabled() => StandInState.Load().KapsEnabled;

        public void SetKAPSEnabled(bool value) => StandInState.Update(s => s.KapsEnabled = value);

        public bool UsingDriverScoring() => StandInState.Load().UsingDriverScoring;

        public int IsKapsReady() => StandInState.Load().KapsReady;

        public int IsKapsPipeRunning() => StandInState.Load().KapsPipeRunning;
    }

    /// <summary>
    /// One network interface with its score; it also answers as an INetworkInterfaceInfo.
    /// </summary>
    public class IfaceInfo : INetworkInterfaceInfo
    {
        public string Name { get; set; }
        public string adapter_Description;
        public int ifType;
        public int score;
        public string mac;
        public string bandDescription;
        public int securityLevel;
        public bool connected;
        public string NetworkName;

        [XmlIgnore]
        public string MACAddress => mac?.Replace('-', ':');
    }

    public class APInfo
    {
        public string SSID;
        public string BSSID;
        public string band;
        public string score;
        public double dscore;
        public string security;
        public bool hasProfile;
        public bool isCurrent;
        public string mldbssid;
        public string mldstatus;
    }

    public class NotificationInfo
    {
        public APInfo apinfo;
    }

    /// <summary>
    /// Appends to a log file beside the state file; never to standard output.
    /// </summary>
    public class StaticLogger
    {
        public static readonly StaticLogger logger = new StaticLogger();

        public void SendInfo(string message) => Write("INFO", message);

        public void SendError(string message) => Write("ERROR", message);

        private static void Write(string level, string message)
        {
            string path = StandInState.FilePath;
            if (!string.IsNullOrEmpty(path))
            {
                File.AppendAllText(path + ".log", $"{DateTime.Now:s} {level} {message}{Environment.NewLine}");
            }
        }
    }
}
