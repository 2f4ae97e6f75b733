/*
 * Lets callers choose TLS versions: the constants mirror the framework enums, and
 * SetSecurityProtocol applies one process-wide.
 */
using System.Net;
using System.Security.Authentication;

namespace VelteRel.Prinevik.Common.AutoPay
{    
    public class SslProtocolsExtensions
    {
        public const SslProtocols _Tls11 = SslProtocols.Tls11;
        public const SslProtocols _Tls12 = SslProtocols.Tls12;
        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;

        /// <summary>
        /// Replaces the whole ServicePointManager setting; combine values with | to allow several
        /// versions.
        /// </summary>
        public static void SetSecurityProtocol(SecurityProtocolType securityProtocolType)
        {
            ServicePointManager.SecurityProtocol = securityProtocolType;
        }
    }
}
