/*
 * Forwards info and error messages to the shared static logger, each prefixed with "ICPSCMD : ".
 */
using UIUtils;

namespace ICPSCMDUtil
{
    public static class ICPSCMDLog
    {
        public static void LogInfo(string msg)
        {
            StaticLogger.logger.SendInfo("ICPSCMD : " + msg);
        }

        public static void LogError(string msg)
        {
            StaticLogger.logger.SendError("ICPSCMD : " + msg);
        }
    }
}
