/*
 * Lists which second and third arguments may follow a given first argument.
 */
using System.Collections.Generic;

namespace ICPSCMDUtil.Common
{
    public class SetCommandArg
    {
        public string FirstArg { get; set; }
        public List<string> AllowedSecondArgs { get; set; }

        public List<string> AllowedThirdArgs { get; set; }


    }
}
