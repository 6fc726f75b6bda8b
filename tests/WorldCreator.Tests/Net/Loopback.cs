/*
 * Helpers for running network sessions inside one test process: picking a port, making a profile
 * with a chosen gamertag, and driving Update. Tests call UseFreePort before creating any session,
 * because the port is passed through the WORLDCREATOR_NET_PORT environment variable. Pump drives
 * the given sessions on the calling thread until a condition holds or ten seconds pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace WorldCreator.Tests.Net
{
    // Sessions of this one test process over loopback: a free port, profiles with a chosen gamertag
    // and the Update calls a game makes every frame.
    static class Loopback
    {
        public static void UseFreePort()
        {
            // Port 0 lets the operating system pick a free loopback port; the listener is stopped
            // right away so a session can bind that port afterwards.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Environment.SetEnvironmentVariable("WORLDCREATOR_NET_PORT", ((IPEndPoint)probe.LocalEndpoint).Port.ToString());
            probe.Stop();
        }

        public static List<SignedInGamer> Gamers(string name)
        {
            // The gamertag is passed through an environment variable while the SignedInGamer is
            // built, and the earlier value is restored right after, so other profiles are not
            // affected.
            string before = Environment.GetEnvironmentVariable("WORLDCREATOR_GAMERTAG");
            Environment.SetEnvironmentVariable("WORLDCREATOR_GAMERTAG", name);
            SignedInGamer gamer = new SignedInGamer(PlayerIndex.One);
            Environment.SetEnvironmentVariable("WORLDCREATOR_GAMERTAG", before);
            return new List<SignedInGamer> { gamer };
        }

        // Updates the sessions until done.
        public static void Pump(Func<bool> done, params NetworkSession[] sessions)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (!done() && waited.Elapsed < TimeSpan.FromSeconds(10))
            {
                foreach (NetworkSession session in sessions)
                    session.Update();
                // Sleeping 5 ms between rounds gives the other side time to deliver before the
                // next Update.
                Thread.Sleep(5);
            }
            // Checked once more after the loop, so a ten-second timeout fails the test instead of
            // letting it go on.
            Assert.True(done());
        }
    }
}
