using System;
using System.Collections.Generic;
using System.Linq;
using ICPSCMDUtil.Common;
using ICPSCMDUtil.Interfaces;
using static ICPSCMDUtil.CustomException;
using KillerService;
using UIUtils;
using Constants = ICPSCMDUtil.Common.Constants;

namespace ICPSCMDUtil
{
    /// <summary>
    /// Entry point for the command-line layer; dependencies are held in static fields, so every
    /// instance shares whatever the last InitializeDependencies call created.
    /// </summary>
    public class CMDHelper
    {
        static IServiceHelper iServiceHelper;
        static IBusinessLogic businessLogic;

        /// <summary>
        /// Initializes the dependencies required.
        /// </summary>
        public void InitializeDependencies()
        {
            // Both service helpers are built here and handed to the command list builder as well,
            // so help filtering and command handling use the same service instance.
            UIUtils.ServiceHelper serviceHelper = new UIUtils.ServiceHelper();
            KAPSHelper oKAPSHelper = new KAPSHelper();
            iServiceHelper = new ICPSCMDUtil.ServiceHelper(oKAPSHelper,serviceHelper);
            businessLogic = new BusinessLogic(iServiceHelper);
            // Must run before the first BuildCommandList call, otherwise the service helper is
            // still null and the vrmode commands are left out of the cached list.
            CommandListBuilder.SetServiceHelper(iServiceHelper);
        }
      
        /// <summary>
        /// Processes the command.
        /// </summary>
        /// <param name="commandInfo">The command information.</param>
        public Result ProcessCommand(CommandObject commandInfo, int productMode)
        {
            // Fails with a null reference if InitializeDependencies has not been called yet.
            return businessLogic.ProcessCommand(commandInfo, productMode);
        }

        //helper functions
        /// <summary>
        /// Gets all available multiinteface modes.
        /// </summary>
        public string[] GetMultiInterfaceModes()
        {
            return Enum.GetNames(typeof(UIUtils.ServiceHelper.MyMultiInterfaceMode));
        }

        /// <summary>
        /// validate whether given argument is valid process name or domain name
        /// </summary>
        /// <param name="arg">process/domain name</param>
        /// <param name="isDomain"> ref variable which says whether arg is domain or not</param>
        /// <returns>true if valid, fase if invalid</returns>
        public bool ValidateProcessDomain(string arg, out bool? isDomain)
        {
            return businessLogic.IsValidProcessDomain(arg, out isDomain);
        }

        /// <summary>
        /// Several categories may map to the same command word, so duplicates are removed here.
        /// </summary>
        public List<string> GetManualACMCategories()
        { 
            return Constants.categoryToCmd.Values.Distinct().ToList();
        }

        public List<string> GetMacAddresses()
        {
            // MAC addresses are lower-cased so that comparisons with user input do not depend on
            // case.
            return businessLogic.GetConnectedInterfaces().Select(i => i.MACAddress.ToLower()).ToList();
        }

        public bool IsGamesSupported()
        {
            return businessLogic.ShowGames();
        }
    }
}
