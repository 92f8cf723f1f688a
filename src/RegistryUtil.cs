/*
 * Reads the ProductMode value under the local machine registry, returning 0 when the key or the
 * value is absent.
 */
using Microsoft.Win32;
using System;

namespace ICPSCMDUtil
{
    public static class RegistryUtil
    {
        public static int GetProductMode()
        {
            int result = 0;
            try
            {
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Intel\\Connectivity"))
                {
                    if (registryKey != null)
                    {
                        // The cast needs a DWORD value; any other type throws. The catch then
                        // rethrows a plain Exception that keeps only the message text, not the
                        // inner exception.
                        result = (int)registryKey.GetValue("ProductMode", 0);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception looking for ProductMode " + e.Message);
            }

            return result;
        }
    }
}
