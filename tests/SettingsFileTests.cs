/*
 * Tests SettingsFile on its own, in a temporary folder, covering how Load parses lines and what
 * Save writes and reads back.
 */
using System;
using System.IO;
using Xunit;

namespace DalnoVio.Tests
{
    public class SettingsFileTests : ProgramTest
    {
        /// <summary>
        /// A random folder under the temp path, made once and shared by both tests.
        /// </summary>
        static readonly string m_Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        [Fact]
        public void Load_CutsCommentsTakesSecondFieldAndLastRepeat()
        {
            Directory.CreateDirectory(m_Folder);
            string l_Path = Path.Combine(m_Folder, "settings.ini");
            File.WriteAllText(l_Path, "// A = 0\nA = 1 // one\nB = x = y\nno value here\nA = 2\nC = http://host\n");

            SettingsFile l_File = new SettingsFile(l_Path);
            l_File.Load();
            Assert.Equal(3, l_File.Entries.Count);
            Assert.Equal("2", l_File.Entries["A"].Value);
            Assert.Equal("x", l_File.Entries["B"].Value);
            Assert.Equal("http:", l_File.Entries["C"].Value);
        }

        [Fact]
        public void Save_CreatesFolderAndLoadsBackOwnEntriesAndInternalOnes()
        {
            Init();
            string l_Path = Path.Combine(Path.Combine(m_Folder, "new"), "settings-user.ini");
            SettingsFile l_File = new SettingsFile(l_Path);
            l_File.SetEntryValue("Sound.MasterVolume", "0.3");
            // An entry set to the empty string isn't saved, so only 2 entries load back, including
            // the internal Debug.ShowFps.
            l_File.SetEntryValue("Game.Difficulty", "");
            l_File.SetEntryValue("Debug.ShowFps", "1");
            l_File.Save();

            SettingsFile l_Loaded = new SettingsFile(l_Path);
            l_Loaded.Load();
            Assert.Equal(2, l_Loaded.Entries.Count);
            Assert.Equal("0.3", l_Loaded.Entries["Sound.MasterVolume"].Value);
            Assert.Equal("1", l_Loaded.Entries["Debug.ShowFps"].Value);
        }
    }
}
