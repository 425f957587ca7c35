/*
 * Holds a client version string together with its update URL.
 */
namespace CymeDor.Entity
{
    public class ClientVersion
    {
        public string Version { get; set; }

        public string UpdateUrl { get; set; }
    }
}
