// Stand-in for Xbox LIVE profiles (sign-in service, not available here): every connected pad has a
// signed-in local profile whose gamertag is the setting WORLDCREATOR_GAMERTAG (default "Player")
// followed by the pad number; it may play online sessions, has no friends and never signs out.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {
        private static readonly SignedInGamer[] profiles = new SignedInGamer[4];

        public string Gamertag { get; protected set; }
        public object Tag { get; set; }

        public static SignedInGamerCollection SignedInGamers
        {
            get
            {
                List<SignedInGamer> signedIn = new List<SignedInGamer>();
                for (int i = 0; i < profiles.Length; i++)
                {
                    // A profile is listed only while its pad is connected, so a disconnected pad
                    // drops its gamer from the collection without raising SignedOut. XNA, by
                    // contrast, keeps a signed-in profile listed until it signs out. The same
                    // object comes back on reconnect, with its Tag.
                    if (!GamePad.GetState((PlayerIndex)i).IsConnected)
                        continue;
                    if (profiles[i] == null)
                        profiles[i] = new SignedInGamer((PlayerIndex)i);
                    signedIn.Add(profiles[i]);
                }
                return new SignedInGamerCollection(signedIn);
            }
        }

        public override string ToString() { return Gamertag; }
    }

    public class GamerCollection<T> : ReadOnlyCollection<T> where T : Gamer
    {
        public GamerCollection(IList<T> gamers) : base(gamers) { }
    }

    public sealed class SignedInGamerCollection : GamerCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(IList<SignedInGamer> gamers) : base(gamers) { }

        public SignedInGamer this[PlayerIndex index]
        {
            get { return this.FirstOrDefault(g => g.PlayerIndex == index); }
        }
    }

    public enum GamerPrivilegeSetting { Blocked = 0, Everyone = 1, FriendsOnly = 2 }

    public sealed class GamerPrivileges
    {
        public bool AllowOnlineSessions { get { return true; } }
        public bool AllowPurchaseContent { get { return true; } }
        public GamerPrivilegeSetting AllowCommunication { get { return GamerPrivilegeSetting.Everyone; } }
    }

    public sealed class SignedInGamer : Gamer
    {
        internal SignedInGamer(PlayerIndex index)
        {
            PlayerIndex = index;
            Gamertag = (Environment.GetEnvironmentVariable("WORLDCREATOR_GAMERTAG") ?? "Player") + ((int)index + 1);
        }

        public PlayerIndex PlayerIndex { get; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
        public bool IsSignedInToLive { get { return true; } }

        public FriendCollection GetFriends() { return new FriendCollection(); }

#pragma warning disable CS0067 // no profile signs out here
        public static event EventHandler<SignedOutEventArgs> SignedOut;
#pragma warning restore CS0067
    }

    public sealed class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer) { Gamer = gamer; }
        public SignedInGamer Gamer { get; }
    }

    public sealed class FriendGamer : Gamer { }

    public sealed class FriendCollection : GamerCollection<FriendGamer>
    {
        internal FriendCollection() : base(new List<FriendGamer>()) { }
    }

    // Raises the callbacks of finished requests on the game's thread, once a frame.
    public class GamerServicesComponent : GameComponent
    {
        private static readonly ConcurrentQueue<Action> finished = new ConcurrentQueue<Action>();

        public GamerServicesComponent(Game game) : base(game) { }

        internal static void Raise(Action callback) { finished.Enqueue(callback); }

        public override void Update(GameTime gameTime)
        {
            while (finished.TryDequeue(out Action callback))
                callback();
        }
    }
}
