using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace DravaTia.Tests
{
    /// <summary>
    /// The claims server on a free loopback port, with DRAVATIA_API_URL pointing the app at it.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        private readonly WebApplication server;

        public ServerFixture()
        {
            server = ClaimsServer.Server.Create(new[] { "--urls", "http://127.0.0.1:0" });
            server.StartAsync().Wait();
            Url = server.Urls.First() + "/";
            Environment.SetEnvironmentVariable("DRAVATIA_API_URL", Url);
        }

        public string Url { get; }

        public void Dispose() => server.StopAsync().Wait();
    }

    /// <summary>
    /// Tests that use the server or Xamarin.Forms' static state run here, one at a time.
    /// </summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<ServerFixture>
    {
    }
}
