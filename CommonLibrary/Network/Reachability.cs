using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace CommonLibrary.Network
{
    /// <summary>
    /// Tells whether a host can be reached; each platform registers its own implementation.
    /// </summary>
    public abstract class Reachability
    {
        public abstract bool IsHostReachable(string pHost);

        public abstract Task<bool> IsHostReachableAsync(string host);
    }

    /// <summary>
    /// Reachability by a TCP connection to the host ("host" or "host:port"; port 80 when none is given).
    /// </summary>
    public class ReachabilityImplementation : Reachability
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(3);

        public override bool IsHostReachable(string pHost)
        {
            return IsHostReachableAsync(pHost).GetAwaiter().GetResult();
        }

        public override async Task<bool> IsHostReachableAsync(string host)
        {
            if (string.IsNullOrWhiteSpace(host))
            {
                return false;
            }

            var parts = host.Split(':');
            var port = parts.Length > 1 && int.TryParse(parts[1], out var p) ? p : 80;
            try
            {
                using (var client = new TcpClient())
                {
                    var connect = client.ConnectAsync(parts[0], port);
                    if (await Task.WhenAny(connect, Task.Delay(Timeout)).ConfigureAwait(false) != connect)
                    {
                        return false;
                    }
                    await connect.ConfigureAwait(false);
                    return client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
