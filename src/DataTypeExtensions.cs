/*
 * Converts between bool and the words "on" and "off"; any text other than exactly "on" reads as
 * false.
 */
namespace ICPSCMDUtil
{
    public static class DataTypeExtensions
    {
        public static string ToOnOffString(this bool value)
        {
            return value ? "on" : "off";
        }

        public static bool ToBoolOnOff(this string value)
        {
            return value == "on";
        }
    }
}
