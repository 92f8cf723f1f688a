/*
 * Defines the command layer. ProcessCommand takes a parsed CommandObject and a product mode and
 * returns a Result, and there is one method per command word. Most members take a CommandObject
 * and return a Result. DefaultsCommand returns nothing, IsValidProcessDomain answers with a bool
 * plus an out flag, and ShowGames and GetConnectedInterfaces return data directly instead of a
 * Result.
 */
using ICPSCMDUtil.Common;
using System.Collections.Generic;
using KillerService;

namespace ICPSCMDUtil.Interfaces
{
    public interface IBusinessLogic
    {
        /// <summary>
        /// productMode is an int rather than the Constants.ProductMode enum, so passing an enum
        /// member needs a cast.
        /// </summary>
        Result ProcessCommand(CommandObject commandInfo, int productMode);

        Result APSelectionCommand(CommandObject commandInfo);

        Result NotificationsCommand(CommandObject commandInfo);

        Result BetterNetworkCommand(CommandObject commandInfo);

        Result VPNAPSelectionCommand(CommandObject commandInfo);

        Result ACMCommand(CommandObject commandInfo);

        Result ACMCorpCommand(CommandObject commandInfo);
        /// <summary>
        /// Unlike its siblings, this returns void, so its outcome cannot come back as a Result.
        /// </summary>
        void DefaultsCommand(ICPSCMDUtil.Common.CommandObject commandInfo, int ProductMode);

        Result RuleCommand(CommandObject commandInfo);

        /// <summary>
        /// The answer comes back as the bool return value, while isDomain is set through a nullable
        /// out parameter, which can carry a third, undetermined state.
        /// </summary>
        bool IsValidProcessDomain(string arg, out bool? isDomain);

        Result ConnectedInterfacesCommand(CommandObject commandObj);

        Result AllInterfacesCommand(CommandObject commandObj);

        Result IsMLD(CommandObject commandObj);

        Result SecondaryInterfacesCommand(CommandObject commandObj);

        Result PrimaryInterfacesCommand(CommandObject commandObj);

        /// <summary>
        /// These take no CommandObject, since they need no arguments beyond the product mode in two
        /// of them.
        /// </summary>
        Result DisplayVersionCommand();

        Result DisplayContractIDCommand();
        Result DisplayHelpCommand(int productMode);

        Result DisplayProductModeCommand(int productMode);

        Result WifiAPlistCommand(CommandObject commandObj);

        Result PrioritizationCommand(CommandObject commandObj);

        Result ManualACMCommand(CommandObject commandObj);

        bool ShowGames();

        Result InterfaceListManualACMCommand(CommandObject commandObj);

        /// <summary>
        /// This returns the library's interface objects directly, not wrapped in a Result.
        /// </summary>
        List<INetworkInterfaceInfo> GetConnectedInterfaces();

        Result AutoBandwidthEnableCommand(CommandObject commandObj);

        Result BandwidthLimitCommand(CommandObject commandObj);
        Result VRModeCommand(CommandObject commandObj);
        Result IsKapsReadyCommand(CommandObject commandObj);
        Result IsKapsPipeRunningCommand(CommandObject commandObj);
    }
}
