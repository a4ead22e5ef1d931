using System.Collections.Generic;
using System.IO;


namespace DalnoVio
  {
  /**
   * A settings file class that stores all entries of a settings ini file and provides functions
   * to load and save the file.
   */
  public class SettingsFile
    {
    //
    // Inner defined class
    //

    /**
     * The Entry class implements the information about one entry in an ini file.
     */
    public class Entry
      {
      public Entry(string p_Id, string p_Value)
        {
        Id = p_Id;
        Value = p_Value;
        } // Constructor


      public string Id
        {
        get { return m_Id; }
        set { m_Id = value; }
        } // Id


      public string Value
        {
        get { return m_Value; }
        set { m_Value = value; }
        } // Value


      protected string m_Id;
      protected string m_Value;
      } // Entry


    //
    // Protected and Private member attributes
    //

    protected string m_FilePath;


    //
    // Constructors and destructors
    //

    public SettingsFile(string p_FilePath)
      {
      m_FilePath = p_FilePath;
      } // Constructor


    //
    // Public member methods
    //

    public string FilePath
      {
      get { return m_FilePath; }
      } // FilePath


    /// <summary>
    /// This is the live dictionary. Changes made through it go straight into what Save writes.
    /// </summary>
    public Dictionary<string, Entry> Entries
      {
      get { return m_Entries; }
      } // Entries


    /**
     * Loads the file from the strored location to the entries.
     */
    public void Load()
      {
      if (!File.Exists(m_FilePath))
        return;

      // A missing file leaves the current entries untouched. They are cleared only when a file is
      // actually read.
      StreamReader fileReader = new StreamReader(File.OpenRead(m_FilePath));
      m_Entries.Clear();

      while (!fileReader.EndOfStream)
        {
        string line = fileReader.ReadLine();

        // Any "//" ends the line, including one that appears inside a value.
        int idxCommentStart = line.IndexOf("//");
        // Cut off any comments
        if (idxCommentStart != -1)
          line = line.Substring(0, idxCommentStart);

        // Blank lines and lines without '=' are ignored.
        if (!string.IsNullOrEmpty(line) && line.IndexOf('=') != -1)
          {
          // Only the text between the first and a second '=' becomes the value. For example, "a =
          // b = c" yields id "a" and value "b".
          string[] args = line.Split('=');

          args[0] = args[0].Trim();

          // A repeated id overwrites the earlier value, so the last occurrence wins.
          if (!m_Entries.ContainsKey(args[0]))
            m_Entries[args[0]] = new Entry(args[0], args[1].Trim());
          else
            m_Entries[args[0]].Value = args[1].Trim();
          } // if line != null && line contains "="
        } // while not end of file

      fileReader.Close();
      } // Load


    /**
     * Saves all entries into the strored location.
     */
    public void Save()
      {
      // The directory is found by cutting the file name's length off the end, so m_FilePath must
      // end in "settings-user.ini". For example, "Cfg\settings-user.ini" gives "Cfg\".
      string path = m_FilePath, filename = "settings-user.ini";
      path = path.Remove(path.Length - filename.Length);

      if (!Directory.Exists(path))
        Directory.CreateDirectory(path);

      // File.Create overwrites the existing file. Only what m_Entries holds survives.
      StreamWriter fileWriter = new StreamWriter(File.Create(m_FilePath));
      List<Entry> claimedEntries = new List<Entry>();

      // Longest entry id, used to align the values
      int maxIdLength = 0;
      // Measured over all entries, including internal ones, so every value in the file starts at
      // the same column.
      foreach (KeyValuePair<string, Entry> kvp in m_Entries)
        maxIdLength = System.Math.Max(maxIdLength, kvp.Value.Id.Length);

      foreach(SettingsCategory sc in Program.SettingCategories)
        {
        int idxStartOffset = (60 - sc.Name.Length) / 2;
        idxStartOffset = System.Math.Max(0, idxStartOffset);

        fileWriter.WriteLine(new string('/', sc.Name.Length + 6 + idxStartOffset*2));
        fileWriter.WriteLine("// {1}{0}{1} //", sc.Name, new string(' ', idxStartOffset));
        fileWriter.WriteLine(new string('/', sc.Name.Length + 6 + idxStartOffset*2));

        fileWriter.WriteLine("// {0}", sc.Desc);
        fileWriter.WriteLine();

        foreach(SettingsGroup sg in sc.SettingGroups)
          {
          // Group headers centre in about 30 columns. For example, "Color" gets 12 dashes on each
          // side.
          idxStartOffset = System.Math.Max(0, (30 - sg.Name.Length) / 2);
          fileWriter.WriteLine("//{0} {1} {0}//", new string('-', idxStartOffset), sg.Name);
          
          fileWriter.WriteLine("// {0}", sg.Desc);
          fileWriter.WriteLine();

          foreach (Setting s in sg.Settings)
            {
            if (m_Entries.ContainsKey(s.IniFileEntry))
              {
              Entry e = m_Entries[s.IniFileEntry];

              // Entries with empty values are left out of the file. They are still recorded in
              // claimedEntries, so they do not reappear as internal entries.
              if(!string.IsNullOrEmpty(e.Value))
                {
                fileWriter.WriteLine("// {0}", s.Desc);
                // Pads to one space past the longest id. For example, with a longest id of 12
                // chars, "Gamma" gets 8 spaces.
                idxStartOffset = 1 + (maxIdLength - e.Id.Length);
                fileWriter.WriteLine("{0}{2}= {1}", e.Id, e.Value, new string(' ', idxStartOffset));
                }

              claimedEntries.Add(e);
              }
            }

          fileWriter.WriteLine();
          fileWriter.WriteLine();
          }

        fileWriter.WriteLine();
        fileWriter.WriteLine();
        fileWriter.WriteLine();
        } // foreach Setting Category


      // Internal entries are those that no displayed setting claimed. claimedEntries.Contains
      // compares the Entry objects by reference.
      bool hasInternalEntries = false;

      foreach (KeyValuePair<string, Entry> kvp in m_Entries)
        if (!claimedEntries.Contains(kvp.Value))
          {
          hasInternalEntries = true;
          break;
          }

      if (hasInternalEntries)
        {
        fileWriter.WriteLine();
        fileWriter.WriteLine();
        fileWriter.WriteLine("///////////////////////");
        fileWriter.WriteLine("// Internal Settings //");
        fileWriter.WriteLine("///////////////////////");
        fileWriter.WriteLine("// Do not modify them unless you exactly know what you are doing.");
        fileWriter.WriteLine();

        foreach (KeyValuePair<string, Entry> kvp in m_Entries)
          if (!claimedEntries.Contains(kvp.Value))
            {
            Entry e = kvp.Value;

            // Internal entries with empty values are dropped from the file.
            if (!string.IsNullOrEmpty(e.Value))
              {
              int idxStartOffset = 1 + (maxIdLength - e.Id.Length);
              fileWriter.WriteLine("{0}{2}= {1}", e.Id, e.Value, new string(' ', idxStartOffset));
              }
            }
        }
        
      fileWriter.Close();
      } // Save


    /**
    * Function that retrieves the value of a config entry with the given id.
    *
    * @param p_EntryId The id of the entry.
    * @param p_Value The output value of the entry header if it exists.
    * @return Returns true if the entry header exists otherwise false.
    */
    public bool GetEntryValue(string p_EntryId, ref string p_Value)
      {
      // p_Value is left unchanged when the id is missing, so the caller's preset value acts as a
      // default.
      if (m_Entries.ContainsKey(p_EntryId))
        {
        p_Value = m_Entries[p_EntryId].Value;
        return true;
        }

      return false;
      } // GetEntryValue
    
    
    /**
    * Function that sets the value of a config entry with the given id. If no entry with such an ID exists, a new entry is created and added.
    *
    * @param p_EntryId The id of the entry.
    * @param p_Value The value to for the entry header.
    * @return Returns true if the entry header exists otherwise false.
    */
    public bool SetEntryValue(string p_EntryId, string p_Value)
      {
      // Returns true only when an existing entry was updated. Creating a new entry yields false.
      if (m_Entries.ContainsKey(p_EntryId))
        {
        m_Entries[p_EntryId].Value = p_Value;
        return true;
        }
      else
        m_Entries[p_EntryId] = new Entry(p_EntryId, p_Value);

      return false;
      } // SetEntryValue


    //
    // Protected and Private member attributes
    //

    protected Dictionary<string, Entry> m_Entries = new Dictionary<string, Entry>();
    } // SettingsFile
  } // DalnoVio
