/*
 * Plain data classes describing one command: its word and type, arguments of any type, whether
 * help lists it, help text, option text, and the product modes it applies to.
 */
using System.Collections.Generic;

namespace ICPSCMDUtil.Common
{
    public class Command
    {
        public string cmd { get; set; }

        public string CommandType { get; set; }

        /// <summary>
        /// Typed as object, so callers must cast or pattern-match to whatever concrete type was
        /// stored.
        /// </summary>
        public object CommandArgs { get; set; }

        public bool ShowOnHelp { get; set; }

        public HelpText HelpText { get; set; }

        public string OptionsText { get; set; }

        //0:ICPS, 1:ICM, 0 & 1: ICPS & ICM
        public List<int> ProductMode { get; set; }
    }

    public class HelpText
    {
        public string Description { get; set; }
        public string ExtraHelpText { get; set; }
    }
}
