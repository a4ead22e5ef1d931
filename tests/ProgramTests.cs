/*
 * Checks how the program starts: the values the window first shows, the error shown when no
 * install folder is registered, and the display modes it offers for the resolution setting.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DalnoVio.Tests
{
    public class ProgramTests : ProgramTest
    {
        [Fact]
        public void Start_ShowsUserValueElseDefaultsFileElseCodedDefault()
        {
            Open("Sound.MasterVolume = 0.3\n");

            TabControl l_Tabs = Get<TabControl>("tabControl");
            Assert.Equal(new[] { "General", "Graphics", "Sound", "Controls" }, new[] { l_Tabs.TabPages[0].Text, l_Tabs.TabPages[1].Text, l_Tabs.TabPages[2].Text, l_Tabs.TabPages[3].Text });
            // The user's 0.3 puts the volume bar at 6, while settings absent from the user file
            // show Hard and Medium.
            Assert.Equal(6, ValueControl<HScrollBar>("Sound.Volume.Master").Value);
            Assert.Equal("Hard", ValueControl<ComboBox>("General.Misc.Difficulty").Text);
            Assert.Equal("Medium", ValueControl<ComboBox>("Graphics.Detail.Effect").Text);
            // The path box shows the settings file path that Init resolved.
            Assert.Equal(Program.SettingsFilePath, Get<TextBox>("textBoxAppPath").Text);
        }

        [Fact]
        public void Start_NotInstalled_ShowsErrorAndNoWindow()
        {
            SetInstallFolder(null);
            using (MessageBoxes l_Boxes = new MessageBoxes(DialogResult.OK))
            {
                // Reset clears the settings path kept from an earlier start, so Main reads the
                // registry again, where the folder value was just deleted.
                Reset();
                Program.Main();
                Assert.Equal(new[] { "Game not installed" }, l_Boxes.m_Captions);
            }
            Assert.Null(MainForm.Current);
        }

        [Fact]
        public void Init_OffersDisplayModesFrom1024x768OnceEachSorted()
        {
            Init();
            Setting.StringListSettingParam l_Param = (Setting.StringListSettingParam)typeof(Setting).GetField("m_SettingParam", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find("Graphics.General.Resolution"));
            // From the listed modes, 800x600 is dropped as below 1024x768, the repeated 1280x1024
            // appears once, and the rest are sorted.
            Assert.Equal(new[] { "1024x768", "1280x1024", "1920x1080" }, l_Param.m_Options);
        }
    }
}
