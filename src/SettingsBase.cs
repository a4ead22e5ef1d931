using System.Windows.Forms;
using DalnoVio.Resources;

using System.Resources;

namespace DalnoVio
{
    /// <summary>
    /// Base of every node in the settings tree; name and description come from resources keyed by
    /// the id.
    /// </summary>
    public abstract class SettingsBase
    {
        protected static readonly ResourceManager m_ResMan = SettingsData.ResourceManager;

        protected string  m_Id;
        protected string  m_LocalizedName;
        protected string  m_LocalizedDesc;
        protected Control m_Control;
        protected bool    m_IsAdvancedOption;

        /// <summary>Identifier of the setting.</summary>
        public string Id
        {
            get { return m_Id; }
        }

        /// <summary>Localized name of the setting</summary>
        public string Name
        {
            get { return m_LocalizedName; }
        }

        /// <summary>Localized description/tooltip of the setting</summary>
        public string Desc
        {
            get { return m_LocalizedDesc; }
        }

        /// <summary>True, iff the setting is an advanced option</summary>
        public bool IsAdvancedOption
        {
            get { return m_IsAdvancedOption; }
        }

        /// <summary>Constructor</summary>
        public SettingsBase(string p_Id, bool p_IsAdvanced)
        {
            // The id also forms the resource keys, so it must match the entries in the resource
            // file.
            m_Id = p_Id;
            m_IsAdvancedOption = p_IsAdvanced;

            // A missing resource key leaves the name or description null, which is later shown as
            // empty text.
            m_LocalizedName = m_ResMan.GetString(p_Id + ".Name");
            m_LocalizedDesc = m_ResMan.GetString(p_Id + ".Desc");
        }

        /// <summary>Creates the GUI representation of the setting component.</summary>
        /// <remarks>May return null, if the setting should not be shown (e.g. showing an advanced option but tweaker mode disabled)</remarks>
        public abstract Control GenerateControl(Control p_Parent, bool p_ShowAdvanced);

        /// <summary>Reads setting values from the specified settings file.</summary>
        public abstract void RetrieveValues(SettingsFile p_SettingsFile, SettingsFile p_SettingsUserFile);

        /// <summary>Writes setting values to the specified settings file.</summary>
        public abstract void WriteValues(SettingsFile p_SettingsUserFile);

        /// <summary>Sets value to default resp. removes the entry from the settings file.</summary>
        public abstract void SetToDefault();

        /// <summary>Updates the tooltip and value of the GUI component.</summary>
        public abstract void UpdateValueControl();
    }
}
