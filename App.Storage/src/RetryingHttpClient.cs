using System;
using System.Net;
using System.Threading.Tasks;

namespace App.Storage
{
    /// <summary>
    /// Posts error reports (ErrorHandlers) to the report endpoint, trying again a few times when a
    /// post fails.
    /// </summary>
    internal sealed class RetryingHttpClient
    {
        private readonly Uri endpoint;
        private readonly int attempts;

        public RetryingHttpClient(Uri endpoint, int attempts = 3)
        {
            if (endpoint == null)
                throw new ArgumentNullException("endpoint");
            this.endpoint = endpoint;
            this.attempts = Math.Max(1, attempts);
        }

        /// <summary>The client crash and exit reports go to; null until one is set.</summary>
        public static RetryingHttpClient Current { get; set; }

        /// <summary>Posts the report's text; true once a post succeeds, false after the last try fails.</summary>
        public bool Handle(object report)
        {
            for (int i = 0; i < attempts; i++)
            {
                try
                {
                    using (var web = new WebClient())
                        web.UploadString(endpoint, report.ToString());
                    return true;
                }
                catch (WebException)
                {
                }
            }
            return false;
        }

        public async Task<bool> HandleAsync(object report)
        {
            for (int i = 0; i < attempts; i++)
            {
                try
                {
                    using (var web = new WebClient())
                        await web.UploadStringTaskAsync(endpoint, report.ToString());
                    return true;
                }
                catch (WebException)
                {
                }
            }
            return false;
        }
    }
}
