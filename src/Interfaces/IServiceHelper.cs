/*
 * Defines the service-facing layer behind the commands. It has paired Get/Set methods for on/off
 * features, rule and process-domain lookups, interface and access-point listings, and bandwidth
 * limits. Several getters return a bool and deliver further values through out parameters. Several
 * setters report side effects of a change through out flags.
 */
using ICPSCMDUtil.Common;
using KillerService;
using System.Collections.Generic;
using UIUtils;

namespace ICPSCMDUtil.Interfaces
{
    using ServiceHelper = UIUtils.ServiceHelper;
    public interface IServiceHelper
    {
        bool GetKAPSEnabled();

        void SetKAPSEnabled(bool isEnable);

        bool GetNotificationsEnabled();

        void SetNotificationsEnabled(bool isEnable);

        bool GetBetterNetworkEnabled();

        void SetBetterNetworkEnabled(bool isEnable);

        bool GetVPNAPSelectionEnabled();

        void SetVPNAPSelectionEnabled(bool isIgnoreEnable);

        /// <summary>
        /// The return value is the on/off state. The mode comes back through a nullable out
        /// parameter, so an implementation can leave it null.
        /// </summary>
        bool GetACMSetting(out ServiceHelper.MyMultiInterfaceMode? acmMode);

        /// <summary>
        /// Besides applying the state and an optional mode, this reports through
        /// isBWCToggleProcessed an extra outcome that the caller can act on.
        /// </summary>
        void SetACMSetting(bool isACMEnabled, ServiceHelper.MyMultiInterfaceMode? mode, out bool isBWCToggleProcessed);
        void SetDefaultsCommand();
        void SetDefaultsCommandICM();

        bool GetACMCorpSetting();

        void SetACMCorpSetting(bool isEnable);

        bool GetDisplayGames();

        void SetDisplayGames(bool isEnable);

        bool GetEnableUserChanges();

        void SetEnableUserChanges(bool isEnable);
        /// <summary>
        /// The result is keyed by string, so duplicate names collapse to one entry.
        /// </summary>
        Dictionary<string, KillerService.IProcessDomainInfo> GetProcessDomainList();

        bool GetRule(string processDomain, out int priority);

        /// <summary>
        /// isDomain is nullable, so a caller may pass null when the kind of the name is unknown.
        /// </summary>
        bool RemoveRule(string processDomain, bool? isDomain);

        /// <summary>
        /// The rule arrives as a raw string array with no fixed length in the signature, so
        /// implementations must check how many elements it holds.
        /// </summary>
        void SetRule(string[] ruleInfo, bool? isDomain);

        int GetNumberOfConnectedInterfaces();

        List<UIUtils.IfaceInfo> GetAllInterfacesWithScores();

        /// <summary>
        /// interfaceType defaults to null, so callers may omit the filter. The same holds for
        /// AllInterfacesWithScoresByInterfaceType.
        /// </summary>
        List<UIUtils.IfaceInfo> ConnectedInterfacesWithScores(string interfaceType = null);

        List<UIUtils.IfaceInfo> AllInterfacesWithScoresByInterfaceType(string interfaceType = null);

        /// <summary>
        /// The argument is a nullable bool, giving three possible inputs: true, false and null.
        /// </summary>
        List<UIUtils.APInfo> GetWifiAPlist(bool? showHideAuthorized);

        bool GetPrioritization(out  ServiceHelper.ModeID? prioritizationMode);

        /// <summary>
        /// Two out flags report outcomes beyond the prioritization change itself, so a caller
        /// learns what else was altered.
        /// </summary>
        void SetPrioritization(bool isPrioEnabled, ServiceHelper.ModeID? prioMode, out bool isACMAutoModeProcessed, out bool isACMEnableProcessed);

        List<IMultiInterfacePriority> GetMultiInterfacePriorities();

        List<INetworkInterfaceInfo> ConnectedInterfaces();

        NotificationInfo GetSuggestedAP();

        void SetSuggestedAP(bool enable);
        List<INetworkInterfaceInfo> AllInterfaces();
        /// <summary>
        /// This takes one InterfacePriority per interface and reports through isPrioDefaultModeSet
        /// whether prioritization was moved to its default mode.
        /// </summary>
        void SetMultiInterfacePriority(List<InterfacePriority> ifacePrio,out bool isPrioDefaultModeSet);

        bool GetAutoBandwidthEnabledSetting();
        void SetAutoBandwidthEnabled(bool isEnable);

        /// <summary>
        /// This returns a bool and delivers the down and up limits as decimals through out
        /// parameters.
        /// </summary>
        bool GetBandwidthLimit(out decimal mbpsdown, out decimal mbpsup);

        void SetBandwidthLimit(decimal mbpsdown, decimal mbpsup);

        bool GetVRMode();
        void SetVRMode(bool isEnable);

        bool HideGames();

        /// <summary>
        /// These return int rather than bool, so more than two states can be reported.
        /// </summary>
        int IsVRLegacyMode();
        int IsKapsReady();
        int IsKapsPipeRunning();
    }
}
