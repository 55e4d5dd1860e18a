/*
 * Starts the stub server once on a free local port and points the app's list and catalog settings
 * at it, so tests touch Prefix to make sure the server is running.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IPTV.Tests
{
    // Starts the stub server (stubs/StubServer) on a free port and points the programs' settings at it.
    public static class StubServerFixture
    {
        /// <summary>
        /// Set on first access, so the server starts once per test run.
        /// </summary>
        public static readonly string Prefix = Start();

        private static string Start()
        {
            // Asks the system for a free port, then frees it for the stub server to bind.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string prefix = "http://localhost:" + port + "/";
            StubServer.Start(prefix);
            Environment.SetEnvironmentVariable("IPTV_LIST_URL", prefix + "jp.m3u");
            Environment.SetEnvironmentVariable("IPTV_CATALOG_URL", prefix + "AjaxCall.aspx/");
            return prefix;
        }
    }
}
