/*
 * Drives the settings window through the ProgramTest helpers and checks what it shows, saves and
 * asks. Each test calls Open with the text of the user's settings file, or null for none, then
 * sets private controls and settings' value controls found by id. It checks the controls, the
 * saved user file and the message boxes. A MessageBoxes block answers, in order, the dialogs that
 * one action is expected to raise and records their captions.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DalnoVio.Tests
{
    public class MainFormTests : ProgramTest
    {
        /// <summary>
        /// Counts the groups on a tab as the children of its first control, so a tab's content must
        /// sit in one container at index 0.
        /// </summary>
        static int GroupBoxes(TabPage p_Tab)
        {
            return p_Tab.Controls[0].Controls.Count;
        }

        [Fact]
        public void AdvancedCheckBox_ShowsAndHidesAdvancedSettingsAndKeepsTab()
        {
            Open(null);
            TabControl l_Tabs = Get<TabControl>("tabControl");
            l_Tabs.SelectTab("Graphics");
            // Without advanced mode, VSync has no value control at all (null), not just a hidden
            // one.
            Assert.Equal(2, GroupBoxes(l_Tabs.SelectedTab));
            Assert.Null(ValueControl<CheckBox>("Graphics.General.VSync"));

            // Turning advanced mode on rebuilds the tab's groups; the test checks that the same
            // tab stays selected and a third group appears.
            Get<CheckBox>("checkAdvanced").Checked = true;
            Assert.Equal("Graphics", l_Tabs.SelectedTab.Text);
            Assert.Equal(3, GroupBoxes(l_Tabs.SelectedTab));
            Assert.True(ValueControl<CheckBox>("Graphics.General.VSync").Visible);

            Get<CheckBox>("checkAdvanced").Checked = false;
            Assert.Equal("Graphics", l_Tabs.SelectedTab.Text);
            Assert.Equal(2, GroupBoxes(l_Tabs.SelectedTab));
        }

        [Fact]
        public void ChangingAnySetting_EnablesApply()
        {
            Open(null);
            Get<CheckBox>("checkAdvanced").Checked = true;
            Button l_Apply = Get<Button>("buttonApply");
            // A freshly opened window with no changes starts with Apply disabled, and turning on
            // advanced mode alone doesn't enable it.
            Assert.False(l_Apply.Enabled);

            ValueControl<CheckBox>("General.Interface.DisplaySubtitles").Checked = true;
            Assert.True(l_Apply.Enabled);

            // Apply is disabled by hand between steps, so each kind of value control (check box,
            // combo box, spin box, scroll bar) is shown to enable it on its own.
            l_Apply.Enabled = false;
            ComboBox l_Combo = ValueControl<ComboBox>("General.Misc.Difficulty");
            l_Combo.SelectedIndex = 0;
            // A user's pick commits the selection; setting SelectedIndex alone doesn't.
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(l_Combo, new object[] { System.EventArgs.Empty });
            Assert.True(l_Apply.Enabled);
            // Index 0 of the difficulty list stores the value "Easy".
            Assert.Equal("Easy", Find("General.Misc.Difficulty").CurrentValue);

            l_Apply.Enabled = false;
            ValueControl<NumericUpDown>("General.Misc.CameraFOV").Value = 42;
            Assert.True(l_Apply.Enabled);

            l_Apply.Enabled = false;
            ValueControl<HScrollBar>("Sound.Volume.Music").Value = 4;
            Assert.True(l_Apply.Enabled);
        }

        [Fact]
        public void Apply_SavesUserFileWithHeadersAndInternalEntries()
        {
            // The user file sets master volume 0.3, which puts the bar at 6 and shows "0.30".
            // Moving it to 8 saves 0.4, so one step is 0.05.
            Open("Sound.MasterVolume = 0.3\nDebug.ShowFps = 1\n");
            Assert.Equal("0.30", ValueControl<HScrollBar>("Sound.Volume.Master").Parent.Controls[1].Text);
            ValueControl<HScrollBar>("Sound.Volume.Master").Value = 8;

            using (MessageBoxes l_Boxes = new MessageBoxes(DialogResult.OK))
            {
                Get<Button>("buttonApply").PerformClick();
                Assert.Equal(new[] { "Settings saved" }, l_Boxes.m_Captions);
            }
            // A successful save disables Apply again.
            Assert.False(Get<Button>("buttonApply").Enabled);

            string l_Text = UserFileText();
            // The checks expect the category name framed by slashes, the group name between dashes
            // followed by the group's description, each setting preceded by its description, and
            // entries that no window setting uses (Debug.ShowFps) kept under an Internal Settings
            // header.
            Assert.Matches(new Regex("^// +Sound +//$", RegexOptions.Multiline), l_Text);
            Assert.Matches(new Regex("^//-+ Volume -+//$\n// Volume of the sound channels\\.$", RegexOptions.Multiline), l_Text);
            Assert.Matches(new Regex("^// The volume of all sound\\.\nSound\\.MasterVolume += 0\\.4$", RegexOptions.Multiline), l_Text);
            Assert.Matches(new Regex("^// Internal Settings //$(.|\n)*^Debug\\.ShowFps += 1$", RegexOptions.Multiline), l_Text);
            // Every value starts in the same column.
            HashSet<int> l_Columns = new HashSet<int>();
            // Each match runs from the start of a non-comment line to "= ", so its length is the
            // column where the value starts; a single distinct length means the names are padded
            // to one width.
            foreach (Match l_Match in Regex.Matches(l_Text, "^[^/\n]+= ", RegexOptions.Multiline))
                l_Columns.Add(l_Match.Length);
            Assert.Single(l_Columns);
        }

        [Fact]
        public void Ok_SavesAndCloses()
        {
            Open(null);
            ValueControl<CheckBox>("General.Interface.DisplaySubtitles").Checked = true;

            using (MessageBoxes l_Boxes = new MessageBoxes(DialogResult.OK))
            {
                Get<Button>("buttonOk").PerformClick();
                // DoEvents lets the close that follows OK run before the test checks that Current
                // is null.
                Application.DoEvents();
                Assert.Equal(new[] { "Settings saved" }, l_Boxes.m_Captions);
            }
            Assert.Null(MainForm.Current);
            // The file key leaves out the window's category part of the id and is padded before
            // "=".
            Assert.Contains("Interface.DisplaySubtitles  = true", UserFileText());
        }

        [Fact]
        public void ClosingWithChanges_AsksToSave()
        {
            // Cancel keeps the window open, No closes without saving, Yes saves and closes.
            Open(null);
            ValueControl<CheckBox>("General.Interface.DisplaySubtitles").Checked = true;
            using (MessageBoxes l_Boxes = new MessageBoxes(DialogResult.Cancel))
            {
                Get<Button>("buttonCancel").PerformClick();
                Assert.Equal(new[] { "Unsaved changes" }, l_Boxes.m_Captions);
            }
            // Answering Cancel to the unsaved-changes question keeps the window open.
            Assert.NotNull(MainForm.Current);

            using (MessageBoxes l_Boxes = new MessageBoxes(DialogResult.No))
            {
                Get<Button>("buttonCancel").PerformClick();
                Assert.Equal(new[] { "Unsaved changes" }, l_Boxes.m_Captions);
            }
            Assert.Null(MainForm.Current);
            // Answering No closes the window without writing anything, so no user file exists
            // afterwards.
            Assert.False(File.Exists(m_UserFile));

            Open(null);
            ValueControl<CheckBox>("General.Interface.DisplaySubtitles").Checked = true;
            // Yes saves, which raises the "Settings saved" box, so two answers are queued.
            using (MessageBoxes l_Boxes = new MessageBoxes(DialogResult.Yes, DialogResult.OK))
            {
                // Closing the window directly, not through the Cancel button, also asks about
                // unsaved changes.
                MainForm.Current.Close();
                Assert.Equal(new[] { "Unsaved changes", "Settings saved" }, l_Boxes.m_Captions);
            }
            Assert.Null(MainForm.Current);
            Assert.Contains("Interface.DisplaySubtitles  = true", UserFileText());
        }

        [Fact]
        public void ResetToDefault_TakesDefaultsFileElseCodedDefault()
        {
            // After reset, none of the user file's values remain: the volume bar is at 10,
            // difficulty is Hard and effect detail is Medium.
            Open("Sound.MasterVolume = 0.3\nGame.Difficulty = Easy\nRender.EffectDetail = high\n");
            Get<Button>("buttonResetToDefault").PerformClick();

            Assert.Equal(10, ValueControl<HScrollBar>("Sound.Volume.Master").Value);
            Assert.Equal("Hard", ValueControl<ComboBox>("General.Misc.Difficulty").Text);
            Assert.Equal("Medium", ValueControl<ComboBox>("Graphics.Detail.Effect").Text);
            // The combo box shows "Medium" while the stored value is "medium", so display names
            // and stored values differ.
            Assert.Equal("medium", Find("Graphics.Detail.Effect").CurrentValue);
        }

        [Fact]
        public void StartGame_SavesStartsGameInItsFolderAndCloses()
        {
            string l_GameFolder = Path.GetDirectoryName(Program.GameExePath);
            // The game appends to game.log in its own folder, so the file is deleted first and
            // only the line from this start is read.
            string l_Log = Path.Combine(l_GameFolder, "game.log");
            File.Delete(l_Log);
            Open(null);
            ValueControl<CheckBox>("General.Interface.DisplaySubtitles").Checked = true;

            using (MessageBoxes l_Boxes = new MessageBoxes(DialogResult.OK))
            {
                Get<Button>("buttonRunGame").PerformClick();
                Application.DoEvents();
                Assert.Equal(new[] { "Settings saved" }, l_Boxes.m_Captions);
            }
            // After starting the game the window is disposed, while Current still refers to it.
            Assert.True(MainForm.Current.IsDisposed);
            Assert.Contains("Interface.DisplaySubtitles  = true", UserFileText());
            // The game runs as a separate process, so the test polls for its log up to 100 times
            // at 100 ms, about 10 seconds in all.
            for (int i = 0; i < 100 && !File.Exists(l_Log); ++i)
                Thread.Sleep(100);
            // The logged directory must be the game's folder, which shows that the game was
            // started with that working directory.
            Assert.Equal("started in " + l_GameFolder, File.ReadAllText(l_Log).Trim());
        }

        [Fact]
        public void UninterpretableValue_ShowsErrorNamingSettingAndValue()
        {
            // Open itself shows the errors while it loads the user file, so the answers are queued
            // before it is called.
            using (MessageBoxes l_Boxes = new MessageBoxes(DialogResult.OK, DialogResult.OK))
            {
                Open("Interface.DisplayCombatText = maybe\nSound.MasterVolume = 9.0\n");
                Assert.Equal(new[] { "Invalid setting value", "Invalid setting value" }, l_Boxes.m_Captions);
                // Each message names the window's setting id and the raw value from the file in
                // quotes.
                Assert.Contains("General.Interface.DisplayCombatText 'maybe'", l_Boxes.m_Texts[0]);
                Assert.Contains("Sound.Volume.Master '9.0'", l_Boxes.m_Texts[1]);
            }
        }

        [Fact]
        public void Converters_HalveColorValuesAndMapOldSchemeCodes()
        {
            // Brightness 1.6 is halved to 0.8 and shown as 80%; moving the bar to 15 writes 1.5
            // back, so one step is 0.1 in the file. The scheme code read from the file is shown as
            // one of the combo box's option names.
            Open("Render.Brightness = 1.6\nInput.ControlScheme = 0xED14BB59\n");
            Get<CheckBox>("checkAdvanced").Checked = true;
            HScrollBar l_Brightness = ValueControl<HScrollBar>("Graphics.Color.GlobalBrightness");
            Assert.Equal("80%", l_Brightness.Parent.Controls[1].Text);
            Assert.Equal("Gamepad", ValueControl<ComboBox>("Controls.General.ControlScheme").Text);

            l_Brightness.Value = 15;
            Assert.Equal("1.5", Find("Graphics.Color.GlobalBrightness").CurrentValue);
        }

        [Fact]
        public void NamesDescriptionsAndOptionNames_ComeFromResources()
        {
            Open(null);
            ToolTip l_ToolTip = Get<ToolTip>("toolTip");
            CheckBox l_Subtitles = ValueControl<CheckBox>("General.Interface.DisplaySubtitles");
            Assert.Equal("Show subtitles", l_Subtitles.Text);
            Assert.Equal("Shows subtitles for spoken dialogue.", l_ToolTip.GetToolTip(l_Subtitles));
            Assert.Equal("Display and rendering settings.", Get<TabControl>("tabControl").TabPages[1].ToolTipText);
            // Three levels up from the check box is the container whose second child carries the
            // group's name.
            Assert.Equal("Miscellaneous", l_Subtitles.Parent.Parent.Parent.Controls[1].Text);

            ComboBox l_Detail = ValueControl<ComboBox>("Graphics.Detail.General");
            Assert.Equal("Detail level", l_Detail.Parent.Controls[0].Text);
            string[] l_Names = new string[l_Detail.Items.Count];
            for (int i = 0; i < l_Names.Length; ++i)
                l_Names[i] = l_Detail.Items[i].ToString();
            // The option names from resources are listed in the same order as the setting's
            // options.
            Assert.Equal(new[] { "Very low", "Low", "Medium", "High", "Very high" }, l_Names);
        }
    }
}
