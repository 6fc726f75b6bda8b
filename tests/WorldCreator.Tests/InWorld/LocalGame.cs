using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace WorldCreator.Tests.InWorld
{
    using _2D_World_Creator_Online;

    /// <summary>
    /// A local game of player 1, started on the game's thread as Game1 starts one (createCharacter, then
    /// setUpScreensMultiplayer) in a room of screen (4, 50) of the current world: every layer empty but
    /// a stone floor on row 7; the player stands on it in cell (6, 10), centred on cell (5, 10).
    /// Game1.gameState stays at the title: frames are played here, as Game1.updateLocalGameplay plays them.
    /// </summary>
    internal static class LocalGame
    {
        public const int I = 4, J = 50, Floor = 7;
        /// <summary>
        /// Stick y grows upward while position.Y grows downward, so Up is +1 here even though a
        /// jump lowers position.Y.
        /// </summary>
        public static readonly Vector2 Right = new Vector2(1, 0), Up = new Vector2(0, 1), Down = new Vector2(0, -1);
        public static readonly Vector2 RightFloor = new Vector2(1, -0.5f); // the cell on the floor right of the feet

        /// <summary>
        /// A fixed 16 ms step, about 60 frames a second, keeps the distance moved per frame the
        /// same on every run.
        /// </summary>
        private static readonly GameTime frame = new GameTime(TimeSpan.FromSeconds(1), TimeSpan.FromMilliseconds(16));
        private static GamePadState held = new GamePadState();

        public static LocalPlayer Start()
        {
            // The screens on either side of J are cleared too, and each gets the row-7 floor, so
            // nothing an earlier test left lies beside the room.
            for (int j = J - 1; j <= J + 1; j++)
                for (int k = 0; k < 10; k++)
                    for (int l = 0; l < 20; l++)
                        for (int m = 0; m < 4; m++)
                            Game1.gameWorld.changeBlockReference(I, j, k, l, m, k == Floor && m == 0 ? 14 : 0);
            // Row Floor - 1 is the empty cell just above the floor.
            Game1.gameWorld.updateSpawnPoint(I, J, Floor - 1, 10);

            Game1.createCharacter();
            Game1.screenRects.setUpScreensMultiplayer();
            LocalPlayer player = Game1.localPlayers[0];
            // State 1 is the plain game, with no menu or overlay in front.
            player.state = 1;
            Hold();
            // 60 frames at 16 ms come to just under a second.
            Play(60); // a jump or swing of a former game comes to an end
            // R3 toggles the snap cursor, so it is pressed only when auto-aim is off; pressing it
            // every time would switch it off again.
            if (!player.getActionGuide.getAutoAimMode)
                Press(Buttons.RightStick); // the snap cursor
            return player;
        }

        /// <summary>Sticks and triggers held from now on, pressing nothing new.</summary>
        public static void Hold(Vector2 leftStick = default(Vector2), Vector2 rightStick = default(Vector2), float leftTrigger = 0, float rightTrigger = 0)
        {
            // No buttons are given, so holding never presses anything.
            held = new GamePadState(leftStick, rightStick, leftTrigger, rightTrigger, new Buttons[0]);
        }

        /// <summary>Frames of the local game with the held pad; buttons pressed in the first.</summary>
        public static void Play(int frames, params Buttons[] pressed)
        {
            for (int c = 0; c < frames; c++)
            {
                // old is always the held pad, so a button in pressed is new only in the first
                // frame; later frames repeat the held pad, and the button reads as released.
                Game1.controllingPlayers.old[0] = held;
                Game1.controllingPlayers.current[0] = c > 0 ? held : new GamePadState(held.ThumbSticks.Left, held.ThumbSticks.Right, held.Triggers.Left, held.Triggers.Right, pressed);
                // The player first, then the screens, in the order Game1.updateLocalGameplay plays
                // a frame.
                Game1.localPlayers[0].updateLocalGame(Game1.screenRects, frame, Game1.gameWorld);
                Game1.screenRects.update(frame);
            }
        }

        /// <summary>Presses the buttons one frame each.</summary>
        public static void Press(params Buttons[] buttons)
        {
            foreach (Buttons button in buttons)
                Play(1, button);
        }

        /// <summary>Presses the button looking right (the right stick turns the head), as X and B act in front.</summary>
        public static void PressFacingRight(Buttons button)
        {
            // One frame turns the head before the button is pressed; the stick is let go
            // afterwards so later frames start centred.
            Hold(rightStick: Right);
            Play(1);
            Play(1, button);
            Hold();
        }

        /// <summary>Aims with the right stick (one frame), then pulls a trigger for one frame and lets go.</summary>
        public static void Use(Vector2 aim, bool left)
        {
            Hold(rightStick: aim);
            Play(1);
            // The stick stays on the aim while the trigger is down.
            Hold(rightStick: aim, leftTrigger: left ? 1 : 0, rightTrigger: left ? 0 : 1);
            Play(1);
            // A frame with nothing held releases the trigger, so the next Use pulls it anew.
            Hold();
            Play(1);
        }

        /// <summary>The block id on layer m of the cell (k, l) of screen (4, 50).</summary>
        public static int Block(int k, int l, int m)
        {
            return Game1.gameWorld.getBlockReference(I, J, k, l, m);
        }

        public static void Put(int k, int l, int m, int id)
        {
            Game1.gameWorld.changeBlockRef(I, J, k, l, m, id);
        }
    }
}
