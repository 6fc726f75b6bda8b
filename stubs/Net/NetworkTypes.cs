// Replacement of XNA's Microsoft.Xna.Framework.Net over TCP on this machine (settings
// WORLDCREATOR_NET_HOST / WORLDCREATOR_NET_PORT): the enums, event arguments, join error, session
// properties and search results of network sessions. No Xbox LIVE service is here, so no invite
// ever arrives (InviteAcceptedEventArgs is never made).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType { SystemLink = 1, PlayerMatch = 2 }

    public enum NetworkSessionState { Lobby = 0, Playing = 1, Ended = 2 }

    // Every packet goes over TCP, so every packet arrives, and in order, whatever the option.
    public enum SendDataOptions { Reliable = 1, InOrder = 2, ReliableInOrder = 3 }

    public enum NetworkSessionJoinError { SessionNotFound = 0, SessionNotJoinable = 1, SessionFull = 2 }

    public enum NetworkSessionEndReason { HostEndedSession = 1 }

    public class NetworkSessionJoinException : Exception
    {
        public NetworkSessionJoinException(string message, NetworkSessionJoinError joinError) : base(message)
        {
            JoinError = joinError;
        }

        public NetworkSessionJoinError JoinError { get; }
    }

    // Kept with a session; Find does not match them (the game finds with no properties).
    public sealed class NetworkSessionProperties
    {
        private readonly int?[] values = new int?[8];

        public int? this[int index]
        {
            get { return values[index]; }
            set { values[index] = value; }
        }
    }

    public sealed class AvailableNetworkSession
    {
        internal AvailableNetworkSession(NetworkSessionType sessionType, List<SignedInGamer> localGamers, string hostGamertag, int openPublicGamerSlots)
        {
            SessionType = sessionType;
            LocalGamers = localGamers;
            HostGamertag = hostGamertag;
            OpenPublicGamerSlots = openPublicGamerSlots;
        }

        internal NetworkSessionType SessionType { get; }
        internal List<SignedInGamer> LocalGamers { get; }

        public string HostGamertag { get; }
        public int OpenPublicGamerSlots { get; }
    }

    public sealed class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>
    {
        internal AvailableNetworkSessionCollection(IList<AvailableNetworkSession> sessions) : base(sessions) { }
    }

    public class GameStartedEventArgs : EventArgs { }

    public class GameEndedEventArgs : EventArgs { }

    public class GamerJoinedEventArgs : EventArgs
    {
        public GamerJoinedEventArgs(NetworkGamer gamer) { Gamer = gamer; }
        public NetworkGamer Gamer { get; }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        public GamerLeftEventArgs(NetworkGamer gamer) { Gamer = gamer; }
        public NetworkGamer Gamer { get; }
    }

    public class NetworkSessionEndedEventArgs : EventArgs
    {
        public NetworkSessionEndedEventArgs(NetworkSessionEndReason endReason) { EndReason = endReason; }
        public NetworkSessionEndReason EndReason { get; }
    }

    public class InviteAcceptedEventArgs : EventArgs
    {
        public InviteAcceptedEventArgs(bool isCurrentSession) { IsCurrentSession = isCurrentSession; }
        public bool IsCurrentSession { get; }
    }
}
