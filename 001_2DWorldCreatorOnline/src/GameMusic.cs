using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// Music rotation over two sources: the six bundled songs and the device media library. All the
    /// state is static, so every instance shares one position per source and one choice of source.
    /// </summary>
    public class GameMusic
    {
        public static Song[] tracks;
        private static int currentTrack = 0;
        private static int mediaLibraryCurrenttrack = 0;
        private static bool useMediaLibrary = false;
        private static MediaLibrary mediaLibrary = new MediaLibrary();

        /// <summary>
        /// This replaces the shared track array but leaves currentTrack alone, so a second instance
        /// carries on from where the first one was.
        /// </summary>
        public GameMusic(ContentManager Content)
        {
            tracks = new Song[6] {Content.Load<Song>("MUSIC/bensound-buddy"),
                                    Content.Load<Song>("MUSIC/bensound-littleidea"),
                                    Content.Load<Song>("MUSIC/bensound-cute"),
                                    Content.Load<Song>("MUSIC/bensound-clearday"),
                                    Content.Load<Song>("MUSIC/bensound-ukulele"),
                                    Content.Load<Song>("MUSIC/bensound-happiness")};
            
            // Don't repeat the songs
            MediaPlayer.IsRepeating = false;
        }

        /// <summary>
        /// Meant to be called every frame. It acts only once playback has stopped, which with
        /// repeat off means the current song has finished, and then starts the next song of the
        /// active source.
        /// </summary>
        public void playTrack()
        {
            if (MediaPlayer.State == MediaState.Stopped)
            {
                if (useMediaLibrary)
                {
                    // The index can run past the end after the last song, or if the library has
                    // shrunk, so it wraps to 0 before indexing.
                    if (!(mediaLibraryCurrenttrack < mediaLibrary.Songs.Count))
                        mediaLibraryCurrenttrack = 0;
                    MediaPlayer.Play(mediaLibrary.Songs[mediaLibraryCurrenttrack]);
                    mediaLibraryCurrenttrack++;
                }
                else
                {
                    // Prevent an index out of range error if track has ended
                    if (!(currentTrack < tracks.Length))
                        currentTrack = 0;

                    // Play the track, than iterate the counter
                    MediaPlayer.Play(tracks[currentTrack]);
                    currentTrack++;
                }
            }
        }

        /// <summary>
        /// Switches between the bundled music and the media library and starts a song at once. The
        /// library is chosen only when it exists and has at least one song; otherwise the bundled
        /// list stays active.
        /// </summary>
        public static void changeTrack()
        {
            // switch between games custom music and mediaLibrary
            if (useMediaLibrary)
            {
                useMediaLibrary = false;
            }
            else
            {
                if (mediaLibrary.Songs != null && mediaLibrary.Songs.Count > 0) //MonoGame DesktopGL has no media library: Songs is null
                {
                    useMediaLibrary = true;
                }
            }

            // play the music
            if (useMediaLibrary)
            {
                // Prevent an index out of range error if track has ended
                if (!(mediaLibraryCurrenttrack < mediaLibrary.Songs.Count))
                {
                    // At the end of the list nothing is started. Stopping leaves the player in the
                    // Stopped state, so the next playTrack call begins again at index 0.
                    MediaPlayer.Stop();
                    mediaLibraryCurrenttrack = 0;
                }
                else
                {
                    // Play the track, than iterate the counter
                    MediaPlayer.Play(mediaLibrary.Songs[mediaLibraryCurrenttrack]);
                    mediaLibraryCurrenttrack++;
                }
            }
            else
            {
                // Prevent an index out of range error if track has ended
                if (!(currentTrack < tracks.Length))
                {
                    MediaPlayer.Stop();
                    currentTrack = 0;
                }
                else
                {
                    // Play the track, than iterate the counter
                    MediaPlayer.Play(tracks[currentTrack]);
                    currentTrack++;
                }
            }
        }
    }
}
