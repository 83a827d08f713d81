/*
 * Reports whether any non-loopback network interface is up, without testing internet reachability.
 */
using System.Net.NetworkInformation;

namespace outlookAttachmentReminder
{
    class checkConnection
    {
        public static bool isNetWorkconnected()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
