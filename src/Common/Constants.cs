/*
 * Gathers the shared constants for command processing: lowercase command words, the
 * get/set/del/on/off parameter words, user-facing success, warning and exception texts, exit
 * codes, and interface and authorization words. Two static dictionaries translate between command
 * words and service enums: cmdToMode turns a mode word into ServiceHelper.ModeID, and
 * categoryToCmd turns a ServiceHelper.CategoryID into a word. Other than these dictionaries and
 * the static string fields, everything here is a compile-time constant or an enum.
 */
using System.Collections.Generic;
using UIUtils;

namespace ICPSCMDUtil.Common
{
    using ServiceHelper = UIUtils.ServiceHelper;
    /// <summary>
    /// Being a static class, it cannot be instantiated; members are read as Constants.X or imported
    /// with using static, as Result.cs does to reach ExitStatusCode.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Command words are stored lowercase with no spaces, so any comparison against user input
        /// must allow for that casing.
        /// </summary>
        public const string APSelection = "apselection";
        public const string Notifications = "notifications";
        public const string BetterNetwork = "betternetwork";
        public const string VPNAPSelection = "vpnapselection";
        public const string ACM = "acm";
        public const string ACMCorp = "acmcorp";
        public const string Rule = "rule";
        public const string Defaults = "defaults";
        /// <summary>
        /// The identifier is uppercase, but the stored word is lowercase like the rest.
        /// </summary>
        public const string DEBUG = "debug";
        public const string EnableUserChanges = "enableuserchanges";
        public const string DisplayGames = "displaygames";
        public const string Help = "help";
        public const string Version = "version";
        public const string ContractID = "contractid";
        /// <summary>
        /// The identifier ProductModeVersion differs from its value "productmode", so search by
        /// value when tracing where this word is matched.
        /// </summary>
        public const string ProductModeVersion = "productmode";
        public const string VRMode = "vrmode";

        /// <summary>
        /// Identifiers here do not always spell their values: WifiAPlist holds "aplist" and
        /// AllInterfaces holds "interfaces".
        /// </summary>
        public const string ConnectedInterfaces = "connectedinterfaces";
        public const string WifiAPlist = "aplist";
        public const string Prioritization = "prioritization";
        public const string AllInterfaces = "interfaces";
        public const string InterfaceList = "interfacelist";
        public const string ManualACM = "manualacm";
        public const string AutoBandwidth = "autobandwidthstatus";
        public const string BandwidthLimit = "bandwidthlimit";


        /// <summary>
        /// These four values use underscores, unlike the other command words, which are single
        /// run-together lowercase words.
        /// </summary>
        public const string PrimaryInterface = "primary_interface";
        public const string SecondaryInterface = "secondary_interface";
        public const string SuggestedBetterNetwork = "suggested_better_network";
        public const string IsMLD = "is_mld";
        /// <summary>
        /// The identifiers are mixed case, but the stored values are all lowercase.
        /// </summary>
        public const string IsKapsReady = "iskapsready";
        public const string IsKapsPipeRunning = "iskapspiperunning";
        //Common command parameters
        public const string Get = "get";
        /// <summary>
        /// Set and Del sit beside Get as parameter words, while On and Off are the two state words
        /// used with them.
        /// </summary>
        public const string Set = "set";
        public const string Del = "del";
        public const string On = "on";
        public const string Off = "off";

        //Tools
        public const string ICPSCMD = "ICPSCMD";
        /// <summary>
        /// Unlike the lowercase command words, ICPSCMD and Domain keep mixed case in their values.
        /// </summary>
        public const string Domain = "Domain";

  /// <summary>
  /// The dictionary uses the default string comparer, which is case-sensitive: "games" gives
  /// MODE_GAMES, but "Games" finds no key. The indexer throws KeyNotFoundException on a missing
  /// key, while TryGetValue returns false.
  /// </summary>
  public static Dictionary<string, ServiceHelper.ModeID> cmdToMode = new Dictionary<string, ServiceHelper.ModeID>()
        {
            { "videoandvoice", ServiceHelper.ModeID.MODE_VOIP_CALL },
            { "games", ServiceHelper.ModeID.MODE_GAMES },
            { "streaming", ServiceHelper.ModeID.MODE_STREAMING },
            { "productivity", ServiceHelper.ModeID.MODE_PRODUCTIVITY },
            { "default", ServiceHelper.ModeID.MODE_DEFAULT }
        };
  
        /// <summary>
        /// Several categories share one word: MEDIA_STREAMING and ONLINE_GAMING both give
        /// "streamingproductivity", and P2P and NOT_SET both give "downloads". Because of this,
        /// inverting the map into a word-to-category dictionary would lose entries.
        /// </summary>
        public static Dictionary<ServiceHelper.CategoryID, string> categoryToCmd =new Dictionary<ServiceHelper.CategoryID, string>()
        {
            { ServiceHelper.CategoryID.VOIP, "videoandvoice" },
            { ServiceHelper.CategoryID.BROWSING, "games" },
            { ServiceHelper.CategoryID.MEDIA_STREAMING, "streamingproductivity" },
            { ServiceHelper.CategoryID.ONLINE_GAMING, "streamingproductivity" },
            { ServiceHelper.CategoryID.P2P, "downloads" },
            { ServiceHelper.CategoryID.NOT_SET, "downloads" }
        };

        //Error Messages
        public const string CmdFail = "Command unsuccessful.";
        /// <summary>
        /// These general outcome texts sit alongside the feature-specific messages below, which
        /// each name the operation that failed.
        /// </summary>
        public const string CmdSuccessful = "Command successful.";
        /// <summary>
        /// These texts cover the service being absent or not yet ready, as distinct from a failure
        /// inside an operation.
        /// </summary>
        public const string KAPSNotFound = "Intel Connect Service not available.";
        public const string NetworkServiceNotFound = "Intel Connectivity Network Service not available.";
        public const string KAPSNotReady = "Intel Connect Service not ready.";

        /// <summary>
        /// These texts are for a helper object that turned out to be null.
        /// </summary>
        public const string KAPSNull = "Kaps helper value is null.";
        public const string ServiceHelperNull = "Service helper value is null.";

        /// <summary>
        /// Exception texts mostly come in pairs per feature, named
        /// Get&lt;Feature&gt;ExceptionMessage and Set&lt;Feature&gt;ExceptionMessage, so a new
        /// feature should follow the same naming.
        /// </summary>
        public const string GetKapsExceptionMessage = "Exception occured while retrieving KAPS State";
        public const string SetKapsExceptionMessage = "Exception occured enabling/disabling KAPS";

        public const string GetBetterNetworkExceptionMessage = "Exception occured while retrieving Better Network setting";
        public const string SetBetterNetworkExceptionMessage = "Exception occured enabling/disabling Better Network setting";
        public const string SetEnableSuggestedAPExceptionMessage = "Exception occured while trying to enable setting of the suggested AP";
        public const string GetSuggestedAPExceptionMessage = "Exception occured while retrieve the suggested AP";


        public const string GetVPNAPExceptionMessage = "Exception occured while retrieving VPN APSelection setting";
        public const string SetVPNAPExceptionMessage = "Exception occured enabling/disabling VPN APSelection setting";


        public const string GetNotificationsExceptionMessage = "Exception occured while retrieving Notification setting";
        public const string SetNotificationsExceptionMessage = "Exception occured enabling/disabling Notification setting";
        /// <summary>
        /// DefaultToast and the app-configuration texts concern reading from the registry or app
        /// configuration rather than from the service.
        /// </summary>
        public const string GetNotificationsDefaultToastExceptionMessage = "Exception trying to read DefaultToastEnable value from registry";
        public const string GetNotificationsConfigExceptionMessage = "Exception while retrieving AllowAPNotifications value from app configuration";
        /// <summary>
        /// This text and the other Set...ConfigExceptionMessage texts end with the word "with", so
        /// they read as a prefix for more text.
        /// </summary>
        public const string SetNotificationsConfigExceptionMessage = "Exception while setting AllowAPNotifications value in app configuration with";

        public const string SetDefaultsExceptionMessage = "Exception occured while resetting defaults";
        public const string SetDefaultsConfigExceptionMessage = "Exception setting app Configuration values";

        public const string GetACMGenericExceptionMessage = "Exception occured while retrieving ACM Information";
        public const string GetACMExceptionMessage = "Exception occured while retrieving ACM setting on/off";
        public const string GetACMModeExceptionMessage = "Exception occured while retrieving ACM Mode";
        public const string SetACMGenericExceptionMessage = "Exception occured setting ACM";
        public const string SetACMExceptionMessage = "Exception occured while setting ACM on/off";
        public const string SetACMModeExceptionMessage = "Exception occured while setting ACM mode";
        /// <summary>
        /// Despite the "Message" suffix shared with the exception texts, these are rule and warning
        /// texts: one states a precondition on connected interfaces, and one states that a mode
        /// must be given.
        /// </summary>
        public const string SetACMNotApplicableMessage = "ACM requires more than one network interface to be connected to the PC";
        /// <summary>
        /// This has the same text as SetManualACMRevertMessage, so the output alone does not show
        /// which command produced it.
        /// </summary>
        public const string SetACMRevertMessage = "ACM incorrectly updated";
        public const string SetACMModeRequiredMessage = "Mode is required when switching on ACM";
        /// <summary>
        /// The text states a side effect: turning this feature on also turns prioritization on.
        /// SetPrioOffDisableACM states the reverse coupling.
        /// </summary>
        public const string SetACMEnablePrioritizationWarningMessage = "Enabling Advanced Connection Manager will enable Prioritization";


        public const string GetACMCorpExceptionMessage = "Exception occured while retrieving ACM status on corporate setting";
        public const string SetACMCorpExceptionMessage = "Exception occured enabling/disabling ACM status on corporate networks";

        public const string GetEnableUCExceptionMessage = "Exception occured while retrieving Enable User Changes setting";
        public const string SetEnableUCExceptionMessage = "Exception occured enabling/disabling Enable User Change";
        public const string GetEnableUCConfigExceptionMessage = "Exception while retrieving EnableUserChanges value from app configuration";
        public const string SetEnableUCConfigExceptionMessage = "Exception while setting EnableUserChanges value in app configuration with";

        public const string GetEnableDGExceptionMessage = "Exception occured while retrieving Display Games setting";
        public const string SetEnableDGExceptionMessage = "Exception occured enabling/disabling Display Games";
        public const string GetEnableDGConfigExceptionMessage = "Exception while retrieving EnableDisplayGames value from app configuration";
        public const string SetEnableDGConfigExceptionMessage = "Exception while setting EnableDisplayGames value in app configuration with";
        /// <summary>
        /// This is a refusal based on current state rather than an exception: display games cannot
        /// be switched off while games is the boosted mode.
        /// </summary>
        public const string SetDisableDGPrioGamesExceptionMessage = "Unable to switch off display games as boosted prioritization mode is games";

        public const string GetProcessDomainListExceptionMessage = "Exception occured while processing domain or Process list";
        public const string GetProcessDomainListSvcExceptionMessage = "Exception occured while querying Process or domain list";

        public const string GetRuleExceptionMessage = "Exception occured while retrieving a rule";
        public const string ValidateRuleExceptionMessage = "Exception occured while validating the user input.";
        public const string NoProcessDomainExceptionMessage = "No Processes and Domains are available";
        public const string SetRuleUpdateExceptionMessage = "Exception occured while updating a rule";
        public const string SetRuleProcessDomainTypeExceptionMessage = "Unable to determine Process Domain Type";
        public const string SetRuleExceptionMessage = "Exception occured while setting a rule";

        public const string GetInterfaceDetailExceptionMessage = "Exception occured while retrieving all Interface information";
        public const string GetInterfaceParsingExceptionMessage = "Exception occured while parsing Interface information";
        public const string GetInterfaceFilteringExceptionMessage = "Exception occured processing Interface information";


        public const string GetAPlistExceptionMessage = "Exception occured while retrieving APlist";

        public const string GetPrioritizationGenericExceptionMessage = "Exception occured while retrieving Prioritization Information";
        public const string GetPrioritizationExceptionMessage = "Exception occured while retrieving Prioritization status";
        public const string GetPrioritizationModeExceptionMessage = "Exception occured while retrieving Prioritization Mode";
        /// <summary>
        /// This is a warning about a side effect on ACM, not an exception text, although it sits
        /// among them.
        /// </summary>
        public const string SetPrioritizationACMAutoWarningMessage = "Setting a Boost Prioritization will reset your Advanced Connection Manager settings to default (Auto Mode).";
        public const string SetPrioritizationGenericExceptionMessage = "Exception occured modifying Prioritization";
        public const string SetPrioritizationExceptionMessage = "Exception occured while switching Priotization on/off";
        public const string SetPrioritizationModeExceptionMessage = "Exception occured while boosting priority of mode";
        public const string SetPrioritizationRevertMessage = "Prioritization incorrectly updated";
        /// <summary>
        /// The text reports two settings that are expected to change together but did not.
        /// </summary>
        public const string SetPrioritizationACMRevertMessage = "Error while updating prioritization - ACM and Prioritization were not updated in sync";
        /// <summary>
        /// This and SetPrioritizationDGVNonVProMessage give the same refusal for two kinds of
        /// system, as named in their texts.
        /// </summary>
        public const string SetPrioritizationDGVProMessage = "Unable to boost priority of games mode as display games setting is not enabled on this Vpro system";


        public const string SetPrioritizationDGVNonVProMessage = "Unable to boost priority of games mode as display games setting is disabled on this system";
        public const string SetPrioOffDisableACM = "Disabling Prioritization will disable Advanced Connection Manager";

        /// <summary>
        /// The text embeds the expected argument format: four comma-separated category=macaddress
        /// pairs.
        /// </summary>
        public const string GetManualACMListEmptyExceptionMessage = "No Manual configuration settings have been identified. Set ManualACM configuration using 'Set ManualACM' command. Expected Argument format: category=macaddress,category=macaddress,category=macaddress,category=macaddress";
        public const string GetACMConfigParsingExceptionMessage = "Exception occured while parsing Manual ACM configuration";
        public const string GetManualACMExceptionMessage = "Exception occured while retrieving manual configuration setting of ACM";
        /// <summary>
        /// The text states a precondition: ACM must be on and in Manual mode before its manual
        /// configuration can be shown.
        /// </summary>
        public const string GetManualACMModeNotManualMessage = "Unable to display manual acm configuration as acm is off or acm mode is not 'Manual'. Try command after setting ACM mode to Manual using 'Set ManualACM' command";


        public const string GetAutoBandwidthExceptionMessage = "Exception occured while retrieving Auto Bandwidth setting on/off";
        public const string GetAutoBandwidthGenericExceptionMessage = "Exception occured while retrieving Auto Bandwidth Information";
        public const string SetAutoBandwidthExceptionMessage = "Exception occured setting Auto Bandwidth setting";
        /// <summary>
        /// The text shows that enabling auto bandwidth also sets a default bandwidth limit, so one
        /// command can fail at either step.
        /// </summary>
        public const string SetAutoBandwidthOnSetBandwidthlimitExceptionMessage = "Exception occured setting default bandwidth limit on enabling auto bandwidth";


        public const string GetBandwidthLimitExceptionMessage = "Exception occured while retrieving bandwidth limits";
        public const string SetBandwidthLimitExceptionMessage = "Exception occured while setting bandwidth limit";
        public const string SetBandwidthLimitNoConnectedNetworkInfoExceptionMessage = "Exception occured while setting bandwidth limit as there was no connected network information found";
        /// <summary>
        /// The text states an ordering rule: bandwidth limits can be set only after auto bandwidth
        /// is switched off.
        /// </summary>
        public const string SetBandwidthLimitAutoBandwidthEnabledExceptionMessage = "Unable to set bandwidth limits as auto bandwidth setting is enabled. Try command after disabling auto bandwidth";

        public const string SetManualACMGenericExceptionMessage = "Exception occured modifying Manual ACM Configuration";
        public const string SetManualACMRevertMessage = "ACM incorrectly updated";
        public const string SetManualACMPrioritizationRevertMessage = "Error while updating ACM - ACM and Prioritization were not updated in sync";
        public const string SetManualACMMultiInterfacePrioMessage = "Unable to save manual acm configuration";
        /// <summary>
        /// The text warns that choosing manual configuration resets prioritization to its default
        /// mode.
        /// </summary>
        public const string SetManualACMPrioDefaultMessage = "Selecting Manual configuration will set your prioritization to default mode";
        public const string GetVRModeExceptionMessage = "Exception occured while retrieving VR Mode";
        public const string SetVRModeExceptionMessage = "Exception occured enabling/disabling VR Mode";
        /// <summary>
        /// The hotspot texts describe start and stop failures without the "Exception occured"
        /// wording used elsewhere.
        /// </summary>
        public const string ErrorHotspotCreationMessage = "Hotspot could not be started";
        public const string ErrorHotspotStopMessage = "Hotspot could not be stopped";
        public const string SetVRCoreFunctionalityExceptionMessage = "Operation failed while setting core functionality on VR mode";
        public const string SetVRModeConfigExceptionMessage = "Exception occured while setting VRMode config attribute";
        public const string SetHotspotAttributeExceptionMessage = "Exception occured while setting Hotspot attribute config attribute";
        public const string GetVRModeAttributeExceptionMessage = "Exception occured while setting VRMode atribute config attribute";

        /// <summary>
        /// Explicit values keep each code fixed if members are added or reordered. The codes run
        /// from 0 to 10, with 0 meaning success.
        /// </summary>
        public enum ExitStatusCode
        {
            Success = 0,
            Failure = 1,
            AdminRequired = 2,
            InvalidInputSyntax = 3,
            InvalidCommand = 4,
            InvalidArgument = 5,
            NoArgument = 6,
            /// <summary>
            /// NoService is distinct from CommandFailure, so a missing service can be told apart
            /// from a command that ran and failed.
            /// </summary>
            NoService = 7,
            ArgumentNull = 8,
            CommandFailure = 9,
            ReadRegistryFailure = 10,
        }

        /// <summary>
        /// Each const is taken from the enum by a cast, so ErrorCodeSuccess is 0 and
        /// ErrorCodeFailure is 1. Both follow the enum if its values change.
        /// </summary>
        public const int ErrorCodeSuccess = (int)ExitStatusCode.Success;
        public const int ErrorCodeFailure = (int)ExitStatusCode.Failure;
        /// <summary>
        /// The value -1 lies outside the 0 to 10 range of ExitStatusCode, so it never matches an
        /// exit status value.
        /// </summary>
        public const int ErrorCodeDefaultToastFailure = -1;
        /// <summary>
        /// This is a plain int, not an enum member, and it is numerically equal to
        /// ExitStatusCode.AdminRequired.
        /// </summary>
        public const int ErrorCodeAPNotifications = 2;

        /// <summary>
        /// Interface-type and authorization words are declared static rather than const, so they
        /// are read at run time and cannot be used as case labels in a switch.
        /// </summary>
        public static string All = "all";
        public static string WWAN = "wwan";
        public static string Ethernet = "ethernet";
        public static string WiFi = "wifi";
        public static string Authorized = "authorized";
        public static string Unauthorized = "unauthorized";
        //Contract ID 
        public enum ContractIdentifier
        {
            /// <summary>
            /// The members are named integers. Printing one with ToString gives its name, so a cast
            /// to int is needed to get 1 or 3.
            /// </summary>
            MAJOR = 1,
            MINOR = 3
        }

        /// <summary>
        /// The values 0 and 1 match the codes in the comment on Command.ProductMode, where a list
        /// holding both codes means both modes.
        /// </summary>
        public enum ProductMode
        {
            ICPS = 0,
            ICM= 1
        }

    }
}
