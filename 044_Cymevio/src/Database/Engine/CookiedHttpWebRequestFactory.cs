using System;
using System.Collections.Generic;
using System.Net;

namespace Cymevio.Database.Engine
{
    /// <summary>
    /// Specialized class to hold authentication cookies in an 
    /// in-memory dictionary. This class adds to HttpWebRequest objects
    /// a memory based dictionary for cookie session support.
    /// Used in OData expressions.
    /// </summary>
    public class CookiedHttpWebRequestFactory
    {
        private static readonly object synchLock = new object();

        /// <summary>
        /// Shared across all callers for the life of the process, one container per scheme, host
        /// and port, so cookies from one request go out on later requests to the same authority.
        /// </summary>
        private static readonly Dictionary<string, CookieContainer> containers =
            new Dictionary<string, CookieContainer>();

        /// <summary>
        /// Creates a new HttpWebRequest instance from a URL which allows
        /// for dictionary based cookie sessions (for authentications) and
        /// basic authentication with UID/Pass.
        /// </summary>
        /// <param name="url">The URL to create the request from</param>
        /// <param name="uid">If empty no cookies/authentication, else UID</param>
        /// <param name="pass">The cooresponding password for the UID</param>
        /// <returns>The configured request.</returns>
        public static HttpWebRequest Create(string url, string uid, string pass)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(url);
            // Only an exactly empty uid skips credentials; a null uid still takes this branch.
            if (uid != string.Empty)
            {
                webRequest.Credentials = new NetworkCredential(uid, pass);
                webRequest.PreAuthenticate = true;
            }
            var baseUrl = new Uri(url).GetLeftPart(UriPartial.Authority);

            CookieContainer container;
            // The dictionary is not thread safe, so lookup and insert happen under one lock.
            lock (synchLock)
            {
                if (!containers.TryGetValue(baseUrl, out container))
                {
                    container = new CookieContainer();
                    containers[baseUrl] = container;
                }
            }
            webRequest.CookieContainer = container;
            
            return webRequest;
        }
    }
}
