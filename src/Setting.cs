using System;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using DalnoVio.Resources;

namespace DalnoVio
{
    /// <summary>The class contains everything you need to check or create your own settings.</summary>
    public class Setting : SettingsBase
    {
        /// <summary>Event handler for Setting::OnValueChanged-events.</summary>
        public static event EventHandler<ValueChangedEventArgs> ValueChanged;  // using C# 2010 implicit delegate as described in: http://msdn.microsoft.com/en-us/library/tw23h2d8.aspx#Y990
        protected static bool m_OnValueChangedSuspended = false;

        protected string              m_IniFileEntry;
        protected string              m_CurrentValue;
        protected string              m_DefaultValue;
        protected string              m_OldValue;
        protected Control             m_ValueControl;     // part of the main control that reflects the value of the setting path
        protected SettingType         m_SettingType;
        protected SettingParam        m_SettingParam; // further settings like options in case of a string list setting
        protected ValueToControl      m_ValToControl;
        protected ValueFromControl    m_ValFromControl;

        /// <summary>Current value of the setting.</summary>
        public string CurrentValue
        {
            get { return m_CurrentValue; }
        }

        /// <summary>Default value of the setting if the setting is not declared in the settings file.</summary>
        public string DefaultValue
        {
            get { return m_DefaultValue; }
        }

        /// <summary>Old value of the setting after the filed was saved.</summary>
        public string OldValue
        {
            get { return m_OldValue; }
        }

        /// <value>INI file entry in the form "Section.Name".</value>
        public string IniFileEntry
        {
            get { return m_IniFileEntry; }
        }
    
        /// <summary>Constructor.</summary>
        public Setting(string p_Id, string p_DefaultValue, SettingType p_SettingType)
            : this(p_Id, p_DefaultValue, false, p_SettingType, null, null, null)
        {
        }

        /// <summary>Constructor.</summary>
        public Setting(string p_Id, string p_DefaultValue, SettingType p_SettingType, SettingParam p_SettingParam)
            : this(p_Id, p_DefaultValue, false, p_SettingType, p_SettingParam, null, null)
        {
        }

        /// <summary>Constructor.</summary>
        public Setting(string p_Id, string p_DefaultValue, bool p_IsAdvanced, SettingType p_SettingType)
            : this(p_Id, p_DefaultValue, p_IsAdvanced, p_SettingType, null, null, null)
        {
        }

        /// <summary>Constructor.</summary>
        public Setting(string p_Id, string p_DefaultValue, bool p_IsAdvanced, SettingType p_SettingType, SettingParam p_SettingParam)
            : this(p_Id, p_DefaultValue, p_IsAdvanced, p_SettingType, p_SettingParam, null, null)
        {
        }

        /// <summary>Constructor.</summary>
        public Setting(string p_Id, string p_DefaultValue, bool p_IsAdvanced, SettingType p_SettingType,
                       SettingParam p_SettingParam, ValueToControl p_ValToControl, ValueFromControl p_ValFromControl)
            : base(p_Id, p_IsAdvanced)
        {
            m_SettingType = p_SettingType;
            m_SettingParam = p_SettingParam;
            m_DefaultValue = p_DefaultValue;
            // The INI entry comes from the resources as "Section.Name"; a missing key leaves it
            // null.
            m_IniFileEntry = m_ResMan.GetString(m_Id + ".IniEntry");

            m_ValToControl = p_ValToControl;
            m_ValFromControl = p_ValFromControl;
        }

        /// <summary>Creates the GUI representation of the setting component.</summary>
        /// <remarks>May return null, if the setting should not be shown (e.g. showing an advanced option but tweaker mode disabled)</remarks>
        public override Control GenerateControl(Control p_Parent, bool p_ShowAdvanced)
        {
	        // do not show advanced settings if they are disabled
            if (p_ShowAdvanced == false && m_IsAdvancedOption)
		        return null;

            // Delete old controls if existent.
            if (m_Control != null)
            {
                m_Control.Dispose();
                m_Control = null;
            }
            if (m_ValueControl != null)
            {
                m_ValueControl.Dispose();
                m_ValueControl = null;
            }

	        // Create new control.
            if (m_SettingType == SettingType.Boolean)
            {
                // Create option control (check box):
		        // It's just a check box.
                CheckBox checkBox = new CheckBox();
                checkBox.AutoSize = true;

                // Set handler.
                checkBox.CheckedChanged +=
                    (sender, e) =>
                    {
                        bool newValue = checkBox.Checked;
                        if (m_ValFromControl != null)
                            newValue = (bool)m_ValFromControl(newValue);
                        string oldVal = m_CurrentValue;
                        // Booleans are stored lowercase, e.g. "true", which Boolean.Parse reads
                        // back without regard to case.
                        m_CurrentValue = newValue.ToString().ToLower();
                        OnValueChanged(this, oldVal, m_CurrentValue);
                    };

                // Save control.
                m_ValueControl = checkBox;
                m_Control = checkBox;

                m_Control.Text = m_LocalizedName;
                MainForm.Current.SetControlToolTip(m_Control, m_LocalizedDesc);
	        }
	        else if (m_SettingType == SettingType.StringList)
	        {
                // Determine parameters.
                StringListSettingParam param = (StringListSettingParam)m_SettingParam;

                // Create option control (combo box):
		        // A panel contains a label as description.
		        // The combo box as main component contains a string list with all selectable options.

                // Create panel.
                Panel panel = new Panel();

                // Create combo box.
                ComboBox combo = new ComboBox();
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                for (int i = 0;  i < param.m_Options.Length;  ++i)
                    combo.Items.Add(new StringListEntry(m_Id, param.m_Options[i]));

                // Set handler.
                combo.SelectionChangeCommitted +=
                    (sender, e) =>
                    {
                        string newValue = ((StringListEntry)(combo.SelectedItem)).m_Id;
                        if (m_ValFromControl != null)
                            newValue = (string)m_ValFromControl(newValue);
                        string oldVal = m_CurrentValue;
                        m_CurrentValue = newValue;
                        OnValueChanged(this, oldVal, m_CurrentValue);
                    };

                // Create label.
                Label label = new Label();
                label.Location = new Point(panel.DisplayRectangle.X, panel.DisplayRectangle.Y);
                label.Text = m_LocalizedName;
                label.TextAlign = ContentAlignment.MiddleLeft;

                // Aaarg! Align all labels equally to align combo boxes.
                // Normalize label width to multiples of 60.
                label.Size = new Size(GetNormalizedLabelWidth(label.Size.Width), combo.Size.Height);

                MainForm.Current.SetControlToolTip(label, m_LocalizedDesc);

                panel.Controls.Add(label);

                // Assemble panel from label and combo box.
                panel.Size = new Size(label.Size.Width +  combo.Size.Width  + panel.ClientRectangle.Width - panel.DisplayRectangle.Width,
                                      combo.Size.Height + panel.ClientRectangle.Height - panel.DisplayRectangle.Height);
                // The combo box starts at the label's right edge so the fixed label widths give
                // one column of value controls.
                combo.Location = new Point(label.Bounds.Right, panel.DisplayRectangle.Y);
                panel.Controls.Add(combo);

                // Save control.
                m_Control = panel;
                m_ValueControl = combo;

            }
	        else if (m_SettingType == SettingType.Number)
	        {
                // Determine parameters.
                NumberSettingParam param = (NumberSettingParam)m_SettingParam;

                // Create option control (spin box):
		        // A panel contains a label as description.
		        // The spin box as main component contains the number.

                // Create panel.
                Panel panel = new Panel();

                // Create spin box.
                NumericUpDown spin = new NumericUpDown();
                spin.Minimum = param.m_Min;
                spin.Maximum = param.m_Max;

                // Set handler.
                spin.ValueChanged +=
                    (sender, e) =>
                    {
                        // NumericUpDown keeps decimals, but this setting stores only integers, so
                        // any fraction is cut off.
                        int newValue = (int)(spin.Value);
                        if (m_ValFromControl != null)
                            newValue = (int)m_ValFromControl(newValue);
                        string oldVal = m_CurrentValue;
                        // Invariant format keeps the file value independent of the user's locale,
                        // so it parses back with the same format in UpdateValueControl.
                        m_CurrentValue = newValue.ToString(NumberFormatInfo.InvariantInfo); // convert to string in generic C# number format
                        OnValueChanged(this, oldVal, m_CurrentValue);
                    };

                // Create label.
                Label label = new Label();
                label.Location = new Point(panel.DisplayRectangle.X, panel.DisplayRectangle.Y);
                label.Text = m_LocalizedName;
                label.TextAlign = ContentAlignment.MiddleLeft;

                // Aaarg! Align all labels equally to align combo boxes.
                // Normalize label width to multiples of 60.
                label.Size = new Size(GetNormalizedLabelWidth(label.Size.Width), spin.Size.Height);

                MainForm.Current.SetControlToolTip(label, m_LocalizedDesc);

                panel.Controls.Add(label);

                // Assemble panel from label and combo box.
                panel.Size = new Size(label.Size.Width + spin.Size.Width  + panel.ClientRectangle.Width - panel.DisplayRectangle.Width,
                                      spin.Size.Height + panel.ClientRectangle.Height - panel.DisplayRectangle.Height);
                spin.Location = new Point(label.Bounds.Right, panel.DisplayRectangle.Y);
                panel.Controls.Add(spin);

                // Save control.
                m_Control = panel;
                m_ValueControl = spin;
	        }
	        else if (m_SettingType == SettingType.Slider)
	        {
                // Determine parameters.
                SliderSettingParam param = (SliderSettingParam)m_SettingParam;

                // Create option control (scroll bar and text box):
		        // A panel contains a label as description and a read-only text box with the value.

		        // A centered text box will contain the current value of the scroll bar.

                // Create panel.
                Panel panel = new Panel();

                // Create value text box.
                TextBox textVal = new TextBox();

                // Create scroll bar.
                HScrollBar scroll = new HScrollBar();

                // Create description label.
                Label label = new Label();

                // Determine reasonable height.
                int panelHeight = Math.Max(textVal.Size.Height, scroll.Size.Height);

                // Set scroll bar size.
                scroll.Size = new Size(100, scroll.Size.Height);

                // Set scroll bar range.
                scroll.Minimum = (int)Math.Round(param.m_Min / param.m_Step);
                // The extra LargeChange - 1 is needed because a scroll bar can only be dragged up
                // to Maximum - LargeChange + 1; without it the top value could not be reached.
                // Example: max 1.0, step 0.05 gives 20 + 10 - 1 = 29 with the default LargeChange
                // of 10, so the reachable top is 20.
                scroll.Maximum = scroll.LargeChange + (int)Math.Round(param.m_Max / param.m_Step) - 1;

                // Set handler.
                scroll.ValueChanged +=
                    (sender, e) =>
                    {
                        float newValue = scroll.Value * param.m_Step;
                        // A whole-number step shows the value as is; a fractional step shows a
                        // percentage when asked, otherwise two decimals. The text shows the value
                        // before ValueFromControl is applied.
                        textVal.Text = Math.Round(param.m_Step) == param.m_Step ?
                                       String.Format("{0:G}", newValue) :
                                       (param.m_DisplayPercent ? 
                                        String.Format("{0:G}%", newValue * 100.0f) :
                                        String.Format("{0:F}", newValue));
                        if (m_ValFromControl != null)
                            newValue = (float)m_ValFromControl(newValue);
                        string oldVal = m_CurrentValue;
                        m_CurrentValue = newValue.ToString(NumberFormatInfo.InvariantInfo); // convert to string in generic C# number format
                        OnValueChanged(this, oldVal, m_CurrentValue);
                    };


                // Set value text.
                textVal.Text = Math.Round(param.m_Step) == param.m_Step ?
                                String.Format("{0:G}", scroll.Value * param.m_Step) :
                               (param.m_DisplayPercent ?
                                String.Format("{0:G}%", scroll.Value * param.m_Step * 100.0f) :
                                String.Format("{0:F}", scroll.Value * param.m_Step));

                // Set description label.
                label.Location = new Point(panel.DisplayRectangle.X, panel.DisplayRectangle.Y);
                label.Text = m_LocalizedName;
                label.TextAlign = ContentAlignment.MiddleLeft;

                // Aaarg! Align all labels equally to align scroll bars.
                // Normalize label width to multiples of 60.
                label.Size = new Size(GetNormalizedLabelWidth(label.Size.Width), panelHeight);

                MainForm.Current.SetControlToolTip(label, m_LocalizedDesc);

                panel.Controls.Add(label);


                textVal.Location = new Point(label.Bounds.Right, panel.DisplayRectangle.Y);
                textVal.TextAlign = HorizontalAlignment.Center;
                textVal.Size = new Size(40, panelHeight);
                // The text box is centered vertically within the panel height, which is the taller
                // of text box and scroll bar.
                textVal.Location = new Point(textVal.Location.X, panelHeight / 2 - textVal.Size.Height / 2);
                textVal.ReadOnly = true;
                panel.Controls.Add(textVal);

                // Assemble panel from label and scroll bar.
                panel.Size = new Size(textVal.Size.Width + label.Size.Width +  scroll.Size.Width + 5 + panel.ClientRectangle.Width - panel.DisplayRectangle.Width,
                                      panelHeight + panel.ClientRectangle.Height - panel.DisplayRectangle.Height);
                scroll.Location = new Point(textVal.Bounds.Right + 5, panelHeight / 2 - scroll.Size.Height / 2);
                panel.Controls.Add(scroll);

                // Save control.
                m_Control = panel;
                m_ValueControl = scroll;
	        }

            // Update current value to control.
            m_OnValueChangedSuspended = true;
            UpdateValueControl();
            m_OnValueChangedSuspended = false;

	        // Add control to parent.
            p_Parent.Controls.Add(m_Control);

	        return m_Control;
        }

        /// <remarks>Reads every settings value from the settings file.</remarks>
        public override void RetrieveValues(SettingsFile p_SettingsFile, SettingsFile p_SettingsUserFile)
        {
            // Order matters: the defaults file may override the coded default, then the current
            // value starts from that default and is replaced only when the user file has the
            // entry.
            p_SettingsFile.GetEntryValue(m_IniFileEntry, ref m_DefaultValue);
            m_CurrentValue = m_DefaultValue;
            p_SettingsUserFile.GetEntryValue(m_IniFileEntry, ref m_CurrentValue);
            // OldValue marks the last loaded or saved value, so it is reset here and in
            // WriteValues.
            m_OldValue = m_CurrentValue;
        }

        /// <remarks>Writes the value to the user settings file.</remarks>
        public override void WriteValues(SettingsFile p_SettingsUserFile)
        {
            m_OldValue = m_CurrentValue;
            p_SettingsUserFile.SetEntryValue(m_IniFileEntry, m_CurrentValue);
        }

        public override void SetToDefault()
        {
            string oldVal = m_CurrentValue;
            m_CurrentValue = m_DefaultValue;
            // The control's own handler would report the default as the old value, so listeners
            // are told here once, with the value that the reset replaced.
            m_OnValueChangedSuspended = true;
            UpdateValueControl();
            m_OnValueChangedSuspended = false;
            if (m_ValueControl != null && oldVal != m_CurrentValue)
                OnValueChanged(this, oldVal, m_CurrentValue);
        }

        /// <summary>Updates the value of the GUI component with the current value.</summary>
        /// <remarks>Needed when the current value changes from outside this control.</remarks>
        public override void UpdateValueControl()
        {
            // Before the first GenerateControl, or when the setting is hidden, there is no control
            // to update.
            if (m_ValueControl == null)
                return;

            try
            {
                if (m_SettingType == SettingType.Boolean)
                {
                    CheckBox checkBox = (CheckBox)m_ValueControl;
                    bool newValue = Boolean.Parse(m_CurrentValue);
                    if (m_ValToControl != null)
                        newValue = (bool)m_ValToControl(newValue);
                    checkBox.Checked = newValue;
                }
                else if (m_SettingType == SettingType.StringList)
                {
                    ComboBox combo = (ComboBox)m_ValueControl;
                    string newValue = m_CurrentValue;
                    if (m_ValToControl != null)
                        newValue = (string)m_ValToControl(newValue);
                    // Matching ignores case, because the stored value may differ in case from the
                    // option ids; with no match the selection stays unchanged.
                    newValue = newValue.ToLower();
                    for (int i = 0;  i < combo.Items.Count;  ++i)
                        if (((StringListEntry)combo.Items[i]).m_Id.ToLower() == newValue)
                        {
                            combo.SelectedIndex = i;
                            break;
                        }
                    }
                else if (m_SettingType == SettingType.Number)
                {
                    NumericUpDown spin = (NumericUpDown)m_ValueControl;
                    int newValue = int.Parse(m_CurrentValue, NumberFormatInfo.InvariantInfo); // convert from generic C# number format
                    if (m_ValToControl != null)
                        newValue = (int)m_ValToControl(newValue);
                    spin.Value = newValue;
                }
                else if (m_SettingType == SettingType.Slider)
                {
                    SliderSettingParam param = (SliderSettingParam)m_SettingParam;
                    HScrollBar scroll = (HScrollBar)m_ValueControl;
                    float newValue = float.Parse(m_CurrentValue, NumberFormatInfo.InvariantInfo); // convert from generic C# number format
                    if (m_ValToControl != null)
                        newValue = (float)m_ValToControl(newValue);
                    // The scroll bar stores value divided by step, e.g. 0.35 with step 0.05
                    // becomes 7; the same scale is used for Minimum and Maximum above.
                    scroll.Value = (int)Math.Round(newValue / param.m_Step);
                }
            }
            catch(Exception)
            {
                Program.ShowError(Program.ErrorCode.CantInterpretValue, String.Format("{0} '{1}'", m_Id, m_CurrentValue));
            }
        }


        // some helper classes:    
            
        protected class StringListEntry
        {
            public string m_Id;
            public string m_ParentId;
            public string m_LocalizedName;

            public StringListEntry(string p_ParentId, string p_Id)
            {
                m_Id = p_Id;
                m_ParentId = p_ParentId;
                m_LocalizedName = m_ResMan.GetString(p_ParentId + ".Member." + p_Id);
            }
            
            /// <summary>Converts object to a string for display in controls.</summary>
            public override string ToString()
            {
                // Shows the localized name when the resource exists, else the raw option id.
                if (m_LocalizedName != null)
                    return m_LocalizedName;
                if (m_Id != null)
                    return m_Id;
                return base.ToString();
            }
        }

        /// <summary>
        /// Carries the old and new stored string of a setting whose value was changed.
        /// </summary>
        public class ValueChangedEventArgs : EventArgs
        {
            public string  m_OldValue;
            public string  m_NewValue;

            public ValueChangedEventArgs(string p_OldValue, string p_NewValue)
            {
                m_OldValue = p_OldValue;
                m_NewValue = p_NewValue;
            }
        }


        /// <summary>Called when the value of the setting was changed by editing through the control or by a reset to default.</summary>
        protected static void OnValueChanged(Setting p_Caller, string p_OldVal, string p_NewVal)
        {
            // Listeners are told about edits made through a control and about resets of a shown
            // setting, never during programmatic filling.
            if (ValueChanged != null && !m_OnValueChangedSuspended)
                ValueChanged(p_Caller, new ValueChangedEventArgs(p_OldVal, p_NewVal));
	    }


        /// <summary>Normalizes the label size to multiples of 60.</summary>
        private static int GetNormalizedLabelWidth(int p_OriginalSize)
        {
	        // Rounds up to the next multiple of 60, e.g. 100 becomes 120 and 120 stays 120, so
	        // labels of similar length share a width and the value controls line up.
	        return 60 * (int)Math.Ceiling(p_OriginalSize / 60.0f);
        }
        

        public enum SettingType
        {
            None,
            Boolean,
            StringList,
            Number,
            Slider
        };

        public delegate object ValueToControl(object p_Value);

        public delegate object ValueFromControl(object p_Value);

        public abstract class SettingParam
        {
            protected SettingParam() { }
        }

        /// <summary>Parameter for SettingType.StringList (options, i.e. entries)</summary>
        public class StringListSettingParam : SettingParam
        {
            public string[] m_Options;
            public StringListSettingParam (params string[] p_Options)
            {
                m_Options = p_Options;
            }
        };

        /// <summary>Parameter for SettingType.Number (valid range)</summary>
        public class NumberSettingParam : SettingParam
        {
            public int  m_Min;
            public int  m_Max;
            public NumberSettingParam (int p_Min, int p_Max)
            {
                m_Min = p_Min;
                m_Max = p_Max;
            }
        };

        /// <summary>Parameter for SettingType.Slider (valid range)</summary>
        public class SliderSettingParam : SettingParam
        {
            public float  m_Min;
            public float  m_Max;
            public float  m_Step;
            public bool   m_DisplayPercent;
            
            /// <summary>Constructor.</summary>
            public SliderSettingParam(float p_Min, float p_Max) :
                this(p_Min, p_Max, 0.05f, false)
            {}

            /// <summary>Constructor.</summary>

            public SliderSettingParam(float p_Min, float p_Max, bool p_DisplayPercent) :
                this(p_Min, p_Max, 0.05f, p_DisplayPercent)
            {}

            /// <summary>Constructor.</summary>
            public SliderSettingParam(float p_Min, float p_Max, float p_Step) :
                this(p_Min, p_Max, p_Step, false)
            {}

            /// <summary>Constructor.</summary>
            public SliderSettingParam(float p_Min, float p_Max, float p_Step, bool p_DisplayPercent)
            {
                m_Min = p_Min;
                m_Max = p_Max;
                m_Step = p_Step;
                m_DisplayPercent = p_DisplayPercent;
            }
        }
    }
}
