// Stand-in for the Xbox Guide overlay (Xbox LIVE service, not available here): message boxes and
// compose messages are written to standard output and answered at once with the focus button; the
// overlay is never visible. The game is unpaid: IsTrialMode stays true unless a test itself sets
// SimulateTrialMode to false, and the marketplace sells nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None = 0, Error = 1, Warning = 2, Alert = 3 }

    public static class Guide
    {
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        public static bool IsVisible { get { return false; } }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            string[] choices = buttons.ToArray();
            Console.WriteLine("[Guide] " + title + ": " + text + " [" + string.Join(" | ", choices) + "] -> " + choices[focusButton]);
            return new CompletedAsyncResult((int?)focusButton, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((CompletedAsyncResult)result).Value;
        }

        public static void ShowComposeMessage(PlayerIndex player, string text, IEnumerable<Gamer> recipients)
        {
            Console.WriteLine("[Guide] message from " + player + " to [" + string.Join(", ", recipients.Select(g => g.Gamertag)) + "]: " + text);
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Guide] marketplace for " + player + ": nothing can be bought here, the game stays in trial");
        }
    }
}
