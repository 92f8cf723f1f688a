/*
 * Puts the two service clients behind IServiceHelper: every client call passes through Kaps or
 * Service, which refuse a null client and turn any other exception into a CommandFailureException
 * with an operation-specific message and the original as inner exception. Several setters read the
 * current state through this class's own getters and enforce rules across settings before writing,
 * reporting side changes through out flags. Enabling ACM may switch prioritization on, a
 * prioritization change may reset ACM to Auto or switch it off, and saving manual priorities
 * resets the prioritization mode. Each client call stands alone, so a setter that fails partway
 * leaves its earlier writes in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICPSCMDUtil.Common;
using ICPSCMDUtil.Interfaces;
using KillerService;
using UIUtils;
using static ICPSCMDUtil.CustomException;
using static UIUtils.ServiceHelper;

namespace ICPSCMDUtil
{
    /// <summary>
    /// Reaches the service through its two clients: KAPSHelper for AP selection and the KAPS
    /// values, UIUtils.ServiceHelper for the rest. A failure surfaces as CommandFailureException.
    /// </summary>
    public class ServiceHelper : IServiceHelper
    {
        /// <summary>
        /// Either client may be null: the constructor takes them as given and the null check
        /// happens per call in Kaps or Service, so only methods that need a missing client fail.
        /// </summary>
        private readonly KAPSHelper _kapsHelper;
        private readonly UIUtils.ServiceHelper _serviceHelper;

        public ServiceHelper(KAPSHelper kapsHelper, UIUtils.ServiceHelper serviceHelper)
        {
            _kapsHelper = kapsHelper;
            _serviceHelper = serviceHelper;
        }

        private T Kaps<T>(string message, Func<KAPSHelper, T> call)
        {
            // The null check sits outside Run, so KAPSNull reaches the caller as its own message.
            if (_kapsHelper == null) throw new CommandFailureException(Constants.KAPSNull);
            return Run(message, () => call(_kapsHelper));
        }

        private T Service<T>(string message, Func<UIUtils.ServiceHelper, T> call)
        {
            if (_serviceHelper == null) throw new CommandFailureException(Constants.ServiceHelperNull);
            return Run(message, () => call(_serviceHelper));
        }

        /// <summary>
        /// Adapts a void call to the Func overload by returning a throwaway true, so both share one
        /// wrapping path; SetKAPSEnabled does the same inline because Kaps has no such overload.
        /// </summary>
        private void Service(string message, Action<UIUtils.ServiceHelper> call)
        {
            Service(message, s => { call(s); return true; });
        }

        /// <summary>
        /// A rule broken on the way is already a CommandFailureException and keeps its own message.
        /// </summary>
        private static T Run<T>(string message, Func<T> call)
        {
            try
            {
                return call();
            }
            catch (Exception e) when (!(e is CommandFailureException))
            {
                // Any other exception, from the client or from parsing done inside call, becomes
                // CommandFailureException, which Program maps to the CommandFailure exit code.
                throw new CommandFailureException(message, e);
            }
        }

        public bool GetKAPSEnabled() => Kaps(Constants.GetKapsExceptionMessage, k => k.GetKAPSEnabled());

        public void SetKAPSEnabled(bool isEnable) => Kaps(Constants.SetKapsExceptionMessage, k => { k.SetKAPSEnabled(isEnable); return true; });

        public bool GetNotificationsEnabled() => Service(Constants.GetNotificationsExceptionMessage, s => s.GetNotificationsEnabled());

        public void SetNotificationsEnabled(bool isEnable) => Service(Constants.SetNotificationsExceptionMessage, s => s.SetNotificationsEnabled(isEnable));

        public bool GetBetterNetworkEnabled() => Service(Constants.GetBetterNetworkExceptionMessage, s => s.GetBetterNetworkEnabled());

        public void SetBetterNetworkEnabled(bool isEnable) => Service(Constants.SetBetterNetworkExceptionMessage, s => s.SetBetterNetworkEnabled(isEnable));

        public bool GetVPNAPSelectionEnabled() => Service(Constants.GetVPNAPExceptionMessage, s => s.GetVPNAPSelectionEnabled());

        public void SetVPNAPSelectionEnabled(bool isIgnoreEnable) => Service(Constants.SetVPNAPExceptionMessage, s => s.SetVPNAPSelectionEnabled(isIgnoreEnable));

        public bool GetACMSetting(out MyMultiInterfaceMode? acmMode)
        {
            bool enabled = Service(Constants.GetACMExceptionMessage, s => s.GetACMEnabled());
            // The mode is read only while ACM is on, in a second call with its own message; when
            // ACM is off the mode is null.
            acmMode = enabled ? Service(Constants.GetACMModeExceptionMessage, s => s.GetACMMode()) : (MyMultiInterfaceMode?)null;
            return enabled;
        }

        /// <summary>
        /// Switching ACM on needs a mode and more than one connected interface, and switches
        /// prioritization on where it is off.
        /// </summary>
        public void SetACMSetting(bool isACMEnabled, MyMultiInterfaceMode? mode, out bool isBWCToggleProcessed)
        {
            // isBWCToggleProcessed reports whether prioritization was switched on here. Switching
            // ACM off writes only the enabled flag and leaves mode and prioritization alone.
            isBWCToggleProcessed = false;
            if (isACMEnabled)
            {
                if (mode == null) throw new CommandFailureException(Constants.SetACMModeRequiredMessage);
                // One connected interface is refused. With two connected and prioritization off,
                // prioritization is switched on, then the mode is written, then ACM is enabled.
                if (GetNumberOfConnectedInterfaces() <= 1) throw new CommandFailureException(Constants.SetACMNotApplicableMessage);
                if (!GetPrioritization(out _))
                {
                    Service(Constants.SetPrioritizationExceptionMessage, s => s.SetPrioritizationEnabled(true));
                    isBWCToggleProcessed = true;
                }
                Service(Constants.SetACMModeExceptionMessage, s => s.SetACMMode(mode.Value));
            }
            Service(Constants.SetACMExceptionMessage, s => s.SetACMEnabled(isACMEnabled));
        }

        public void SetDefaultsCommand()
        {
            // The ICM defaults run first; each later call is a separate write, so a failure stops
            // the rest but keeps what was already written.
            SetDefaultsCommandICM();
            Kaps(Constants.SetDefaultsExceptionMessage, k => { k.SetKAPSEnabled(true); return true; });
            Service(Constants.SetDefaultsExceptionMessage, s =>
            {
                s.SetNotificationsEnabled(true);
                s.SetBetterNetworkEnabled(true);
                s.SetVPNAPSelectionEnabled(false);
                s.SetACMEnabled(false);
                s.SetACMCorpEnabled(false);
            });
        }

        /// <summary>
        /// Resets the settings that the ICM product mode's commands offer.
        /// </summary>
        public void SetDefaultsCommandICM()
        {
            // All six setters run inside one wrapped call, so a failure in any of them reports
            // SetDefaultsExceptionMessage, and those before it stay applied.
            Service(Constants.SetDefaultsExceptionMessage, s =>
            {
                s.SetEnableUserChanges(true);
                s.SetDisplayGames(true);
                s.SetPrioritizationEnabled(false);
                s.SetPrioritizationMode(ModeID.MODE_DEFAULT);
                s.SetAutoBandwidthEnabled(true);
                s.SetVRMode(false);
            });
        }

        public bool GetACMCorpSetting() => Service(Constants.GetACMCorpExceptionMessage, s => s.GetACMCorpEnabled());

        public void SetACMCorpSetting(bool isEnable) => Service(Constants.SetACMCorpExceptionMessage, s => s.SetACMCorpEnabled(isEnable));

        public bool GetDisplayGames() => Service(Constants.GetEnableDGExceptionMessage, s => s.GetDisplayGames());

        /// <summary>
        /// Display games cannot be switched off while prioritization boosts games.
        /// </summary>
        public void SetDisplayGames(bool isEnable)
        {
            // Only disabling is checked, and the mode is read only when prioritization is on:
            // prioritization on with MODE_GAMES refuses, and any other state writes.
            if (!isEnable && GetPrioritization(out ModeID? mode) && mode == ModeID.MODE_GAMES)
            {
                throw new CommandFailureException(Constants.SetDisableDGPrioGamesExceptionMessage);
            }
            Service(Constants.SetEnableDGExceptionMessage, s => s.SetDisplayGames(isEnable));
        }

        public bool GetEnableUserChanges() => Service(Constants.GetEnableUCExceptionMessage, s => s.GetEnableUserChanges());

        public void SetEnableUserChanges(bool isEnable) => Service(Constants.SetEnableUCExceptionMessage, s => s.SetEnableUserChanges(isEnable));

        public Dictionary<string, IProcessDomainInfo> GetProcessDomainList() => Service(Constants.GetProcessDomainListSvcExceptionMessage, s => s.GetProcessDomainList());

        public bool GetRule(string processDomain, out int priority)
        {
            // A lambda cannot capture an out parameter, so the priority goes through the local
            // found and is copied out after the call.
            int found = 0;
            bool hasRule = Service(Constants.GetRuleExceptionMessage, s => s.GetRule(processDomain, out found));
            priority = found;
            return hasRule;
        }

        public bool RemoveRule(string processDomain, bool? isDomain) => Service(Constants.SetRuleUpdateExceptionMessage, s => s.RemoveRule(processDomain, isDomain));

        /// <summary>
        /// ruleInfo holds the process or domain name, the priority and the bandwidth percentage.
        /// </summary>
        public void SetRule(string[] ruleInfo, bool? isDomain)
        {
            // The type check comes before parsing. ruleInfo needs at least three entries; a
            // missing entry, a non-number or an int overflow in priority or bandwidth surfaces as
            // CommandFailureException with SetRuleExceptionMessage, and any int that parses is
            // sent on with no range check here.
            if (isDomain == null) throw new CommandFailureException(Constants.SetRuleProcessDomainTypeExceptionMessage);
            int priority = Run(Constants.SetRuleExceptionMessage, () => int.Parse(ruleInfo[1]));
            int bandwidth = Run(Constants.SetRuleExceptionMessage, () => int.Parse(ruleInfo[2]));
            Service(Constants.SetRuleUpdateExceptionMessage, s => s.SetRule(ruleInfo[0], isDomain.Value, priority, bandwidth));
        }

        /// <summary>
        /// Counts connected interfaces of every type, fetching the full list from the service on
        /// each call.
        /// </summary>
        public int GetNumberOfConnectedInterfaces() => ConnectedInterfacesWithScores().Count;

        public List<IfaceInfo> GetAllInterfacesWithScores() => Service(Constants.GetInterfaceDetailExceptionMessage, s => s.GetInterfaces());

        /// <summary>
        /// interfaceType is a type word (wifi, ethernet, wwan) or null for every type.
        /// </summary>
        public List<IfaceInfo> ConnectedInterfacesWithScores(string interfaceType = null)
        {
            return AllInterfacesWithScoresByInterfaceType(interfaceType).Where(i => i.connected).ToList();
        }

        public List<IfaceInfo> AllInterfacesWithScoresByInterfaceType(string interfaceType = null)
        {
            // The fetch runs outside the filter's Run, so a service failure carries the interface
            // detail message and only a failure in IsDesiredIFType carries the filtering one; a
            // null type keeps every interface.
            List<IfaceInfo> interfaces = GetAllInterfacesWithScores();
            return Run(Constants.GetInterfaceFilteringExceptionMessage,
                () => interfaces.Where(i => interfaceType == null || InterfaceInfoUtility.IsDesiredIFType(i.ifType, interfaceType)).ToList());
        }

        /// <summary>
        /// null gives every access point, true the authorized ones (with a profile), false the
        /// others.
        /// </summary>
        public List<APInfo> GetWifiAPlist(bool? showHideAuthorized)
        {
            // Filtering happens inside the wrapped call, so an error while reading the list or its
            // entries gets the AP list message.
            return Service(Constants.GetAPlistExceptionMessage,
                s => s.GetAPList().Where(ap => showHideAuthorized == null || ap.hasProfile == showHideAuthorized).ToList());
        }

        public bool GetPrioritization(out ModeID? prioritizationMode)
        {
            bool enabled = Service(Constants.GetPrioritizationExceptionMessage, s => s.GetPrioritizationEnabled());
            // As with ACM, the mode is read only while prioritization is on.
            prioritizationMode = enabled ? Service(Constants.GetPrioritizationModeExceptionMessage, s => s.GetPrioritizationMode()) : (ModeID?)null;
            return enabled;
        }

        /// <summary>
        /// Boosting a mode other than the default resets a manual ACM to Auto; switching
        /// prioritization off switches ACM off.
        /// </summary>
        public void SetPrioritization(bool isPrioEnabled, ModeID? prioMode, out bool isACMAutoModeProcessed, out bool isACMEnableProcessed)
        {
            isACMAutoModeProcessed = false;
            isACMEnableProcessed = false;
            // ACM state is read once, before any write.
            bool acmEnabled = GetACMSetting(out MyMultiInterfaceMode? acmMode);
            if (isPrioEnabled)
            {
                // Boosting games needs display games on; this check runs before anything is
                // written.
                if (prioMode == ModeID.MODE_GAMES && !GetDisplayGames())
                {
                    throw new CommandFailureException(Constants.SetPrioritizationDGVNonVProMessage);
                }
                // Example: ACM on in Manual with MODE_STREAMING requested gives ACM mode Auto and
                // isACMAutoModeProcessed true; MODE_DEFAULT leaves ACM alone.
                if (prioMode != ModeID.MODE_DEFAULT && acmEnabled && acmMode == MyMultiInterfaceMode.Manual)
                {
                    Service(Constants.SetACMModeExceptionMessage, s => s.SetACMMode(MyMultiInterfaceMode.Auto));
                    isACMAutoModeProcessed = true;
                }
                // prioMode must be set when enabling: a null reaches .Value inside the wrapped
                // call and surfaces as CommandFailureException with the mode message.
                Service(Constants.SetPrioritizationModeExceptionMessage, s => s.SetPrioritizationMode(prioMode.Value));
            }
            else if (acmEnabled)
            {
                // Disabling switches ACM off if it was on and leaves the stored prioritization
                // mode as it is.
                Service(Constants.SetACMExceptionMessage, s => s.SetACMEnabled(false));
                isACMEnableProcessed = true;
            }
            // The enabled flag is written last, after any ACM change and the mode.
            Service(Constants.SetPrioritizationExceptionMessage, s => s.SetPrioritizationEnabled(isPrioEnabled));
        }

        public List<IMultiInterfacePriority> GetMultiInterfacePriorities() => Service(Constants.GetManualACMExceptionMessage, s => s.GetMultiInterfacePriorities());

        public List<INetworkInterfaceInfo> ConnectedInterfaces() => ConnectedInterfacesWithScores().Cast<INetworkInterfaceInfo>().ToList();

        public NotificationInfo GetSuggestedAP() => Service(Constants.GetSuggestedAPExceptionMessage, s => s.GetSuggestedAP());

        public void SetSuggestedAP(bool enable) => Service(Constants.SetEnableSuggestedAPExceptionMessage, s => s.SetSuggestedAPEnabled(enable));

        public List<INetworkInterfaceInfo> AllInterfaces() => GetAllInterfacesWithScores().Cast<INetworkInterfaceInfo>().ToList();

        /// <summary>
        /// Saving the manual list puts ACM on in Manual mode and sets a boosted prioritization back
        /// to the default mode.
        /// </summary>
        public void SetMultiInterfacePriority(List<InterfacePriority> ifacePrio, out bool isPrioDefaultModeSet)
        {
            // The whole list is replaced in one call, each entry copying priority and MAC; then
            // the mode is set to Manual and ACM is enabled.
            Service(Constants.SetManualACMMultiInterfacePrioMessage, s => s.SetMultiInterfacePriorities(
                ifacePrio.Select(p => (IMultiInterfacePriority)new MultiInterfacePriority { PriorityNumber = p.priority, MACAddress = p.MacAddress }).ToList()));
            Service(Constants.SetACMModeExceptionMessage, s => s.SetACMMode(MyMultiInterfaceMode.Manual));
            Service(Constants.SetACMExceptionMessage, s => s.SetACMEnabled(true));
            // The flag is true only when prioritization is on with a non-default mode, which is
            // then reset: on with MODE_GAMES gives DEFAULT and true, while off gives false and no
            // write. This mirrors SetPrioritization, which moves Manual ACM to Auto when boosting.
            isPrioDefaultModeSet = GetPrioritization(out ModeID? mode) && mode != ModeID.MODE_DEFAULT;
            if (isPrioDefaultModeSet)
            {
                Service(Constants.SetPrioritizationModeExceptionMessage, s => s.SetPrioritizationMode(ModeID.MODE_DEFAULT));
            }
        }

        public bool GetAutoBandwidthEnabledSetting() => Service(Constants.GetAutoBandwidthExceptionMessage, s => s.GetAutoBandwidthEnabled());

        public void SetAutoBandwidthEnabled(bool isEnable) => Service(Constants.SetAutoBandwidthExceptionMessage, s => s.SetAutoBandwidthEnabled(isEnable));

        public bool GetBandwidthLimit(out decimal mbpsdown, out decimal mbpsup)
        {
            decimal down = 0, up = 0;
            // Locals carry the values because the lambda cannot capture out parameters; the return
            // value comes from the client.
            bool found = Service(Constants.GetBandwidthLimitExceptionMessage, s => s.GetBandwidthLimit(out down, out up));
            mbpsdown = down;
            mbpsup = up;
            return found;
        }

        /// <summary>
        /// Limits cannot be set while auto bandwidth is on.
        /// </summary>
        public void SetBandwidthLimit(decimal mbpsdown, decimal mbpsup)
        {
            // Auto bandwidth is checked first; the values themselves are passed on as given.
            if (GetAutoBandwidthEnabledSetting()) throw new CommandFailureException(Constants.SetBandwidthLimitAutoBandwidthEnabledExceptionMessage);
            Service(Constants.SetBandwidthLimitExceptionMessage, s => s.SetBandwidthLimit(mbpsdown, mbpsup));
        }

        public bool GetVRMode() => Service(Constants.GetVRModeExceptionMessage, s => s.GetVRMode());

        public void SetVRMode(bool isEnable) => Service(Constants.SetVRModeExceptionMessage, s => s.SetVRMode(isEnable));

        public bool HideGames() => !GetDisplayGames();

        /// <summary>
        /// Shares the VR mode message with the get and set methods.
        /// </summary>
        public int IsVRLegacyMode() => Service(Constants.GetVRModeExceptionMessage, s => s.IsVRLegacyMode());

        /// <summary>
        /// Both KAPS status calls use the KAPSNotReady message and return the client's int
        /// unchanged.
        /// </summary>
        public int IsKapsReady() => Kaps(Constants.KAPSNotReady, k => k.IsKapsReady());

        public int IsKapsPipeRunning() => Kaps(Constants.KAPSNotReady, k => k.IsKapsPipeRunning());
    }
}
