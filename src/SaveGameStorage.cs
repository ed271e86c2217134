/*
 * Keeps one save slot as a ten-line text file, savegame.txt, in the working directory. SaveGame
 * writes each SaveInfo field with WriteLine, and LoadGame reads them back in the same fixed order,
 * so both methods must list the fields identically; a new field has to be written and parsed at
 * the same position. Enum states are stored by name and floats in the current culture's number
 * format.
 */
namespace Quadaza
{
using Quadaza.FlowerField;

///<summary>
///Storage for level save data, if tress and flowers are destoryed, upon loading the game 
///they will be in their destory state.
///</summary>
    using System;
    using System.IO;
    using System.Linq;
    using Quadaza.ObjectSystem;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;

    /// <summary>
    /// objects we want to remember from the level
    /// </summary>
    


    public class SaveGameStorage
    {
        /// <summary>
        /// One save's worth of values; LoadOrNot decides whether LoadGame reads the rest back.
        /// </summary>
        [Serializable]
        public struct SaveInfo // if new fields or objects are added to the save, they must be serizlized and include an
            // opposite state value in menu driver for loading purposes
        {
            //everything is pretty well self explanatory
            public bool LoadOrNot;
            public float Cur_Health;
            public float Cur_Mana;
            public float Cur_Thermal;
            public float Lych_PositionX;
            public float Lych_PositionY;
            public Tree.TreeState m_TreeState;
            public FlowerField.FlowerField.FlowerState m_FlowerState;
            public int WaterFrame1;
            public int WaterFrame2;
        }

        public SaveInfo m_SaveInfo;

        public void SaveGame(SaveInfo save)
        {
            // Creating the writer replaces any existing savegame.txt, so each save overwrites the
            // last one.
            StreamWriter saveStream = new StreamWriter("savegame.txt");
            saveStream.WriteLine(save.LoadOrNot);
            saveStream.WriteLine(save.Cur_Health);
            saveStream.WriteLine(save.Cur_Mana);
            saveStream.WriteLine(save.Cur_Thermal);
            saveStream.WriteLine(save.Lych_PositionX);
            saveStream.WriteLine(save.Lych_PositionY);
            saveStream.WriteLine(save.m_TreeState);
            saveStream.WriteLine(save.m_FlowerState);
            saveStream.WriteLine(save.WaterFrame1);
            saveStream.WriteLine(save.WaterFrame2);
            // Flush and Close push every line to the file before a later load opens it.
            saveStream.Flush();
            saveStream.Close();

        }

        /// <summary>
        /// Throws if savegame.txt is missing. When the first line is not "True", only the flag is
        /// read, and the other fields keep their defaults.
        /// </summary>
        public SaveInfo LoadGame()
        {
            SaveInfo saveInfo = new SaveInfo();
            String temp;
            using (StreamReader loadStream = new StreamReader("savegame.txt"))
            {
                temp = loadStream.ReadLine();
                // WriteLine stores a bool as "True" or "False", which Convert.ToBoolean reads back
                // ignoring case; an empty file gives null here, which converts to false, so
                // nothing more is read.
                saveInfo.LoadOrNot = Convert.ToBoolean(temp);
                if (saveInfo.LoadOrNot == true)
                {
                    temp = loadStream.ReadLine();
                    saveInfo.Cur_Health = (float)Convert.ToDouble(temp);
                    temp = loadStream.ReadLine();
                    saveInfo.Cur_Mana = (float)Convert.ToDouble(temp);
                    temp = loadStream.ReadLine();
                    saveInfo.Cur_Thermal = (float)Convert.ToDouble(temp);
                    temp = loadStream.ReadLine();
                    saveInfo.Lych_PositionX = (float)Convert.ToDouble(temp);
                    temp = loadStream.ReadLine();
                    saveInfo.Lych_PositionY = (float)Convert.ToDouble(temp);
                    temp = loadStream.ReadLine();
                    // Matches the name the enum's ToString wrote; an unknown or missing line
                    // leaves the default, Healthy, the first TreeState member.
                    switch (temp)
                    {
                        case ("Healthy"):
                            saveInfo.m_TreeState = Tree.TreeState.Healthy;
                            break;
                        case ("Burning"):
                            saveInfo.m_TreeState = Tree.TreeState.Burning;
                            break;
                        case ("Burned"):
                            saveInfo.m_TreeState = Tree.TreeState.Burned;
                            break;
                        case ("CoolingDown"):
                            saveInfo.m_TreeState = Tree.TreeState.CoolingDown;
                            break;
                    }
                    temp = loadStream.ReadLine();
                    // Same name matching for the flower state; an unknown line keeps the struct's
                    // default FlowerState.
                    switch (temp)
                    {
                        case ("Healthy"):
                            saveInfo.m_FlowerState = FlowerField.FlowerField.FlowerState.Healthy;
                            break;
                        case ("Burning"):
                            saveInfo.m_FlowerState = FlowerField.FlowerField.FlowerState.Burning;
                            break;
                        case ("Burned"):
                            saveInfo.m_FlowerState = FlowerField.FlowerField.FlowerState.Burned;
                            break;
                        case ("BurnedOut"):
                            saveInfo.m_FlowerState = FlowerField.FlowerField.FlowerState.BurnedOut;
                            break;
                    }
                    temp = loadStream.ReadLine();
                    // Convert.ToInt32 gives 0 for a missing line and throws FormatException on
                    // text that is not an integer.
                    saveInfo.WaterFrame1 = Convert.ToInt32(temp);
                    temp = loadStream.ReadLine();
                    saveInfo.WaterFrame2 = Convert.ToInt32(temp);
                }
            }
            return saveInfo;
        }
    }
}
