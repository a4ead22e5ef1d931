using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalnoVio.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does, against the stand-ins: the registry value points at
    /// stubs/install and the display stand-in lists a few modes. Puts the user's own registry
    /// value and settings-user.ini back after each test.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        protected static readonly string m_Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        // The key that Program.Init reads, taken from its source.
        protected static readonly string m_Key = Regex.Match(File.ReadAllText(Path.Combine(m_Root, "src/Program.cs")), "\"(HKEY_CURRENT_USER[^\"]*)\"").Groups[1].Value.Replace("\\\\", "\\");
        protected static readonly string m_UserFile;

        readonly object m_OldFolder = Registry.GetValue(m_Key, "target_folder", null);
        readonly string m_OldUserFile;

        static ProgramTest()
        {
            Environment.SetEnvironmentVariable("DALNOVIO_DISPLAY_MODES", "1280x1024 800x600 1920x1080 1024x768 1280x1024");
            Init();
            m_UserFile = Program.SettingsUserFilePath;
        }

        protected ProgramTest()
        {
            m_OldUserFile = File.Exists(m_UserFile) ? File.ReadAllText(m_UserFile) : null;
            SetInstallFolder(Path.Combine(m_Root, "stubs/install"));
        }

        public void Dispose()
        {
            // Under Mono, Application.Exit disposes the window without raising FormClosed.
            if (MainForm.Current != null && MainForm.Current.IsDisposed)
                typeof(MainForm).GetMethod("OnFormClosed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MainForm.Current, new object[] { null });
            if (MainForm.Current != null)
            {
                Get<Button>("buttonApply").Enabled = false;
                MainForm.Current.Close();
            }
            SetInstallFolder(m_OldFolder as string);
            WriteUserFile(m_OldUserFile);
        }

        protected static void SetInstallFolder(string p_Folder)
        {
            using (RegistryKey l_Key = Registry.CurrentUser.CreateSubKey(m_Key.Substring("HKEY_CURRENT_USER\\".Length)))
                if (p_Folder == null)
                    l_Key.DeleteValue("target_folder", false);
                else
                    l_Key.SetValue("target_folder", p_Folder);
        }

        protected static void WriteUserFile(string p_Text)
        {
            if (p_Text == null)
                File.Delete(m_UserFile);
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_UserFile));
                File.WriteAllText(m_UserFile, p_Text);
            }
        }

        /// <summary>Clears what an earlier Init left, as in a fresh process; Init takes it as the registry's fallback.</summary>
        protected static void Reset()
        {
            typeof(Program).GetField("m_SettingsFilePath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        protected static Program.ErrorCode Init()
        {
            Reset();
            return (Program.ErrorCode)typeof(Program).GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>Writes the user's file, then opens the window as Program.Run does, without its message loop.</summary>
        protected static MainForm Open(string p_UserFile)
        {
            WriteUserFile(p_UserFile);
            Assert.Equal(Program.ErrorCode.None, Init());
            MainForm.Create();
            MainForm.Current.Init();
            MainForm.Current.Show();
            return MainForm.Current;
        }

        /// <summary>A private field of the window, e.g. "buttonApply".</summary>
        protected static T Get<T>(string p_Name)
        {
            return (T)typeof(MainForm).GetField(p_Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainForm.Current);
        }

        protected static Setting Find(string p_Id)
        {
            foreach (SettingsCategory l_Category in Program.SettingCategories)
                foreach (SettingsGroup l_Group in l_Category.SettingGroups)
                    foreach (Setting l_Setting in l_Group.Settings)
                        if (l_Setting.Id == p_Id)
                            return l_Setting;
            return null;
        }

        /// <summary>The control that shows a setting's value: check box, combo box, spin box or scroll bar.</summary>
        protected static T ValueControl<T>(string p_Id)
        {
            return (T)typeof(Setting).GetField("m_ValueControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find(p_Id));
        }

        protected static string UserFileText()
        {
            return File.ReadAllText(m_UserFile);
        }

        /// <summary>
        /// Answers the message boxes that the program shows next, in order (any further one with
        /// Cancel), and records each one's caption and text.
        /// </summary>
        protected sealed class MessageBoxes : IDisposable
        {
            public readonly List<string> m_Captions = new List<string>();
            public readonly List<string> m_Texts = new List<string>();
            readonly Timer m_Timer = new Timer();

            public MessageBoxes(params DialogResult[] p_Answers)
            {
                m_Timer.Interval = 50;
                m_Timer.Tick += delegate
                {
                    foreach (Form l_Form in Application.OpenForms)
                        if (l_Form.GetType().Name == "MessageBoxForm" && l_Form.Visible)
                        {
                            m_Captions.Add(l_Form.Text);
                            m_Texts.Add((string)l_Form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l_Form));
                            l_Form.DialogResult = m_Captions.Count <= p_Answers.Length ? p_Answers[m_Captions.Count - 1] : DialogResult.Cancel;
                            break;
                        }
                };
                m_Timer.Start();
            }

            public void Dispose()
            {
                m_Timer.Dispose();
            }
        }
    }
}
