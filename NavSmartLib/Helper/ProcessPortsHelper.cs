using System.Linq;
using System.Net.NetworkInformation;

namespace NavSmartLib.Helper
{
    /// <summary>Tells whether a port of this machine is free for the web services.</summary>
    public class ProcessPortsHelper
    {
        /// <summary>True when no process listens on the TCP port here, false when one does.</summary>
        public bool CheckPortUsing(int port)
        {
            return !IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(endPoint => endPoint.Port == port);
        }
    }
}
