/*
 * Loads the game's sound effects once, through a ContentManager, and turns each into a
 * SoundEffectInstance held in a static field, so other code can play, stop or loop a sound by name
 * through the class itself. The constructor is what fills the fields: they stay null until a
 * GameSoundEffects has been built with a working ContentManager, so it must run before any of the
 * sounds are used. Building it again overwrites the static fields with new instances.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace _2D_World_Creator_Online
{
    public class GameSoundEffects
    {
        /// <summary>
        /// Static, so all code shares one instance per name rather than one per object. A
        /// SoundEffectInstance plays one copy of its sound at a time; a second call to Play while
        /// it is playing does not start another copy. So sounds that must overlap get several
        /// fields, as with the pickUp and treeFall groups below.
        /// </summary>
        public static SoundEffectInstance select, till, building, countDown, tree, earth, stone, metal, plants, liquid, glass, set4DoorOpen, set4DoorClose, doorOpen, doorClose,
                                    switch1, switchSet2, switchSet4, set1Light, pumpUp, pumpDown, oilGloop, moveFuniture, transporter, tvStatic, weaponSwishPlayer, playerMovement,
                                    robotMove, knightMove, playerLiquid, hit, talk, pickUp, pickUp2, playerBloodSplat, eat, drink, place, earthQuake, earthFall1, earthFall2, 
                                    earthFall3, earthFall4, earthFall5, treeFall1, treeFall2, treeFall3, treeFall4;
        
        /// <summary>
        /// Content is used only inside this constructor; nothing here keeps a reference to it. Each
        /// line loads a SoundEffect asset by its path under the content root and calls
        /// CreateInstance at once.
        /// </summary>
        public GameSoundEffects(ContentManager Content)
        {
            select = Content.Load<SoundEffect>("SoundEffects/beep2").CreateInstance();
            till = Content.Load<SoundEffect>("SoundEffects/till").CreateInstance();
            building = Content.Load<SoundEffect>("SoundEffects/building").CreateInstance();
            countDown = Content.Load<SoundEffect>("SoundEffects/countDown").CreateInstance();
            tree = Content.Load<SoundEffect>("SoundEffects/treeImpact3").CreateInstance();
            earth = Content.Load<SoundEffect>("SoundEffects/earthImpact").CreateInstance();
            stone = Content.Load<SoundEffect>("SoundEffects/stoneImpact").CreateInstance();
            metal = Content.Load<SoundEffect>("SoundEffects/metalImpact").CreateInstance();
            plants = Content.Load<SoundEffect>("SoundEffects/plantMedium").CreateInstance();
            glass = Content.Load<SoundEffect>("SoundEffects/glass").CreateInstance();
            // liquid and playerLiquid use the same asset, water6, but are two separate instances.
            // A liquid sound can therefore play while the player's own liquid sound is playing,
            // and stopping one leaves the other running.
            liquid = Content.Load<SoundEffect>("SoundEffects/water6").CreateInstance();
            playerLiquid = Content.Load<SoundEffect>("SoundEffects/water6").CreateInstance();
            set4DoorOpen = Content.Load<SoundEffect>("SoundEffects/set4DoorOpen").CreateInstance();
            set4DoorClose = Content.Load<SoundEffect>("SoundEffects/set4DoorClose").CreateInstance();
            doorOpen = Content.Load<SoundEffect>("SoundEffects/doorOpen").CreateInstance();
            doorClose = Content.Load<SoundEffect>("SoundEffects/doorClose").CreateInstance();
            switch1 = Content.Load<SoundEffect>("SoundEffects/switch").CreateInstance();
            switchSet2 = Content.Load<SoundEffect>("SoundEffects/set2Switch").CreateInstance();
            switchSet4 = Content.Load<SoundEffect>("SoundEffects/set4Switch").CreateInstance();
            set1Light = Content.Load<SoundEffect>("SoundEffects/set1Light").CreateInstance();
            pumpUp = Content.Load<SoundEffect>("SoundEffects/pumpUp").CreateInstance();
            pumpDown = Content.Load<SoundEffect>("SoundEffects/pumpDown").CreateInstance();
            oilGloop = Content.Load<SoundEffect>("SoundEffects/oilGloop").CreateInstance();
            moveFuniture = Content.Load<SoundEffect>("SoundEffects/moveFurniture").CreateInstance();
            transporter = Content.Load<SoundEffect>("SoundEffects/transporter").CreateInstance();
            tvStatic = Content.Load<SoundEffect>("SoundEffects/static").CreateInstance();
            weaponSwishPlayer = Content.Load<SoundEffect>("SoundEffects/weaponSwish").CreateInstance();
            playerMovement = Content.Load<SoundEffect>("SoundEffects/step").CreateInstance();
            robotMove = Content.Load<SoundEffect>("SoundEffects/robotMove").CreateInstance();
            knightMove = Content.Load<SoundEffect>("SoundEffects/knightMove").CreateInstance();
            hit = Content.Load<SoundEffect>("SoundEffects/playerHit").CreateInstance();
            place = Content.Load<SoundEffect>("SoundEffects/impact").CreateInstance();
            // pickUp and pickUp2 both use the acquire asset as two separate instances, so two
            // pickups close together can each be heard.
            pickUp = Content.Load<SoundEffect>("SoundEffects/acquire").CreateInstance();
            pickUp2 = Content.Load<SoundEffect>("SoundEffects/acquire").CreateInstance();
            eat = Content.Load<SoundEffect>("SoundEffects/eating").CreateInstance();
            drink = Content.Load<SoundEffect>("SoundEffects/drink").CreateInstance();
            playerBloodSplat = Content.Load<SoundEffect>("SoundEffects/bloodSplat").CreateInstance();
            // earthQuake is the only instance set to loop here. Once played, it keeps repeating
            // until code calls Stop on it.
            earthQuake = Content.Load<SoundEffect>("SoundEffects/earthQuake").CreateInstance(); earthQuake.IsLooped = true;
            earthFall1 = Content.Load<SoundEffect>("SoundEffects/earthFall1").CreateInstance();
            earthFall2 = Content.Load<SoundEffect>("SoundEffects/earthFall2").CreateInstance();
            earthFall3 = Content.Load<SoundEffect>("SoundEffects/earthFall3").CreateInstance();
            earthFall4 = Content.Load<SoundEffect>("SoundEffects/earthFall4").CreateInstance();
            earthFall5 = Content.Load<SoundEffect>("SoundEffects/earthFall5").CreateInstance();
            // The four treeFall instances all use the treeFall asset. This lets up to four falling
            // trees sound at the same moment, where a single instance would cut off or ignore the
            // later ones.
            treeFall1 = Content.Load<SoundEffect>("SoundEffects/treeFall").CreateInstance();
            treeFall2 = Content.Load<SoundEffect>("SoundEffects/treeFall").CreateInstance();
            treeFall3 = Content.Load<SoundEffect>("SoundEffects/treeFall").CreateInstance();
            treeFall4 = Content.Load<SoundEffect>("SoundEffects/treeFall").CreateInstance();
        }
    }
}
