/*
 * Handles save storage: choosing a storage device through the Guide selector, then reading and
 * writing world slots and an options file in one named container. getStorageForAll and
 * getStorageForOne are polled each frame, share the result and actionRequested fields, and return
 * true once the selector finishes. The container methods open the container on deviceForAll and
 * wait for it synchronously. They pick a world file from accessWorlds by the title screen's
 * selected slot. Each path through their try blocks clears Game1.accessingStorage before
 * returning, whether they succeed, find no file or throw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using MyFirstLibrary;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;
using System.IO;

namespace _2D_World_Creator_Online
{
    public class Storage
    {
        private IAsyncResult result;
        private bool actionRequested = false;

        static string containerName = "2D WORLD CREATOR ONLINE SAVE";
        /// <summary>
        /// Fixed file names of the four world slots. worldSlotSelection indexes this array, so it
        /// must be 0 to 3; an index outside that range throws inside the try blocks and is handled
        /// like any other storage failure.
        /// </summary>
        public static string[] accessWorlds = {"World 1", "World 2", "World 3", "World 4"};

        public StorageDevice deviceForAll;
        public StorageDevice deviceForOne;

        /// <summary>
        /// The first call with the Guide hidden starts the device selector and returns false. Later
        /// calls poll until it completes, then store deviceForAll, clear the request flag and
        /// return true once for that request.
        /// </summary>
        public bool getStorageForAll()
        {
            if(Guide.IsVisible == false && actionRequested == false)
            {
                result = StorageDevice.BeginShowSelector(null, null);
                actionRequested = true;
            }
            else if(actionRequested == true)
            {
                if(result.IsCompleted == true)
                {
                    deviceForAll = StorageDevice.EndShowSelector(result);
                    actionRequested = false;
                    return true;
                }
            }

            return false;
        }

        public bool getStorageForOne()
        {
            if (Guide.IsVisible == false && actionRequested == false)
            {
                // Same polling pattern, but the selector is opened for the first controlling
                // player. It checks for completion in the same call that starts the request.
                result = StorageDevice.BeginShowSelector(Game1.controllingPlayers.returnControllingPlayer[0], null, null);
                actionRequested = true;
            }

            if(actionRequested == true && result.IsCompleted == true)
            {
                deviceForOne = StorageDevice.EndShowSelector(result);
                actionRequested = false;
                return true;
            }
            else { return false; }
        }

        /// <summary>
        /// Callback form of the selector: stores the device and, if it is present and connected,
        /// saves and then loads the selected world.
        /// </summary>
        private void GetDevice(IAsyncResult result)
        {
            deviceForAll = StorageDevice.EndShowSelector(result);

            if (deviceForAll != null && deviceForAll.IsConnected)
            {
                DoSaveWorld();
                DoLoadWorld();
            }
        }

        public void DoSaveWorld()
        {
            // Pins the calling thread to hardware thread 4 before the blocking storage work.
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 4 });

            try
            {
                // Overwrites the shared result field that the selector methods poll, so this must
                // run only when no selector request is pending. WaitOne blocks until the container
                // is open.
                result = deviceForAll.BeginOpenContainer(containerName, null, null);
                result.AsyncWaitHandle.WaitOne();
                StorageContainer container = deviceForAll.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();

                string fileSave = accessWorlds[Game1.titleScreen.worldSlotSelection];
                // An existing save in the slot is deleted first, so CreateFile writes a fresh
                // file.
                if (container.FileExists(fileSave) == true)
                    container.DeleteFile(fileSave);

                Stream stream = container.CreateFile(fileSave);
                BinaryWriter binWriter = new BinaryWriter(stream);
                Game1.gameWorld.saveWorld(binWriter);
                stream.Close();
                container.Dispose();
            }
            catch (Exception)
            {
                // Any failure, including a bad slot index or an exception from saveWorld, shows a
                // two-second error message.
                Game1.gameMessages.add(new DisplayMessage("Error: Save unsuccessful", TimeSpan.FromSeconds(2)));
                Game1.accessingStorage = false;
                return;
            }
            
            Game1.accessingStorage = false;
        }

        public void DoLoadWorld()
        {
            try
            {
                result = deviceForAll.BeginOpenContainer(containerName, null, null);
                result.AsyncWaitHandle.WaitOne();
                StorageContainer container = deviceForAll.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();

                string fileOpen = accessWorlds[Game1.titleScreen.worldSlotSelection];

                // A slot with no file returns without touching the loaded world. Errors here are
                // also dropped without a message, unlike a failed save.
                if (container.FileExists(fileOpen) == false)
                {
                    container.Dispose();
                    Game1.accessingStorage = false;
                    return;
                }

                Stream stream = container.OpenFile(fileOpen, FileMode.Open);
                BinaryReader binReader = new BinaryReader(stream);

                Game1.gameWorld.loadWorld(binReader);

                stream.Close();
                container.Dispose();
                Game1.accessingStorage = false;
            }
            catch (Exception)
            {
                Game1.accessingStorage = false;
                return;
            }
        }

        public void DeleteWorld()
        {
            // Unlike the save and load methods, this sets accessingStorage itself before starting.
            Game1.accessingStorage = true;

            try
            {
                IAsyncResult result = deviceForAll.BeginOpenContainer(containerName, null, null);
                result.AsyncWaitHandle.WaitOne();
                StorageContainer container = deviceForAll.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();

                string fileDel = accessWorlds[Game1.titleScreen.worldSlotSelection];

                if (container.FileExists(fileDel) == false)
                {
                    container.Dispose();
                    Game1.accessingStorage = false;
                    return;
                }

                container.DeleteFile(fileDel);
                container.Dispose();
                Game1.accessingStorage = false;
            }
            catch (Exception)
            {
                Game1.accessingStorage = false;
                return;
            }
        }

        public void DoLoadGameOptions()
        {
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 4 });

            try
            {
                IAsyncResult result = deviceForAll.BeginOpenContainer(containerName, null, null);
                result.AsyncWaitHandle.WaitOne();
                StorageContainer container = deviceForAll.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();

                string fileOpen = "options.sav";

                if (container.FileExists(fileOpen) == false)
                {
                    container.Dispose();
                    Game1.accessingStorage = false;
                    return;
                }

                Stream stream = container.OpenFile(fileOpen, FileMode.Open);
                BinaryReader binReader = new BinaryReader(stream);

                // The three bytes are read in the order DoSaveGameOptions writes its values: music
                // volume, effects volume, then the screen scale applied to the 1280x720 base size.
                Game1.titleScreen.options.setMusicVol = binReader.ReadByte();
                Game1.titleScreen.options.setFxVol = binReader.ReadByte();
                ScreenSize.setBaseScreenSize(1280, 720, binReader.ReadByte());
                Game1.titleScreen.options.setUpStrings();

                stream.Close();
                container.Dispose();
                Game1.accessingStorage = false;
            }
            catch (Exception)
            {
                Game1.accessingStorage = false;
                return;
            }
        }

        public void DoSaveGameOptions()
        {
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 4 });

            try
            {
                IAsyncResult result = deviceForAll.BeginOpenContainer(containerName, null, null);
                result.AsyncWaitHandle.WaitOne();
                StorageContainer container = deviceForAll.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();

                string fileSave = "options.sav";
                // The options file lives in the same container as the world slots and is replaced
                // in full on each save.
                if (container.FileExists(fileSave) == true)
                    container.DeleteFile(fileSave);

                Stream stream = container.CreateFile(fileSave);
                BinaryWriter binWriter = new BinaryWriter(stream);

                binWriter.Write(Game1.titleScreen.options.setMusicVol);
                binWriter.Write(Game1.titleScreen.options.setFxVol);
                binWriter.Write(ScreenSize.getScreenScale);
                stream.Close();
                container.Dispose();
            }
            catch (Exception)
            {
                Game1.accessingStorage = false;
                return;
            }

            Game1.accessingStorage = false;
        }

        /// <summary>
        /// Fills worldNames with the slot's file name where a save exists and Game1.emptySaveSlot
        /// where it does not. The array needs at least as many entries as accessWorlds, and it is
        /// left as it was if opening the container throws.
        /// </summary>
        public void getWorldNames(ref string[] worldNames)
        {
            Game1.accessingStorage = true;

            try
            {
                IAsyncResult result = deviceForAll.BeginOpenContainer(containerName, null, null);
                result.AsyncWaitHandle.WaitOne();
                StorageContainer container = deviceForAll.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();

                for(int i = 0; i < Storage.accessWorlds.Length; i++)
                {
                    string file = Storage.accessWorlds[i];

                    if(container.FileExists(file) == true)
                    {
                        worldNames[i] = Storage.accessWorlds[i];
                    }
                    else
                    {
                        worldNames[i] = Game1.emptySaveSlot;
                    }
                }

                container.Dispose();
            }
            catch (Exception)
            {
                Game1.accessingStorage = false;
                return;
            }

            Game1.accessingStorage = false;
        }
    }
}
