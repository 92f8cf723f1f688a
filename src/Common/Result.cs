/*
 * Holds the outcome of one processed command: its exit status, output text and display name,
 * warning and error messages, exception details, and the CommandObject it came from.
 */
using static ICPSCMDUtil.Common.Constants;

namespace ICPSCMDUtil.Common
{
    public class Result
    {
        public string GenericErrorMessage { get; set; }

        public string ExceptionMsg { get; set; }
        public string WarningMsg { get; set; }

        public ExitStatusCode ExitStatusCode { get; set; }

        public CommandObject CommandInfo { get; set; }

        public string Output { get; set; }

        public string OutputDisplayName { get; set; }

        public string ExceptionStackTrace { get; set; }
    }
}
