/*
 * Wraps one Command with debug and domain flags; the constructor fills Command, so a new instance
 * never starts with it null.
 */
namespace ICPSCMDUtil.Common
{
    public class CommandObject
    {
        public CommandObject()
        {
            Command = new Command();
        }

        public Command Command { get; set; }

        public bool isDebug { get; set; }
        public bool? isDomain { get; set; }
    }
}
