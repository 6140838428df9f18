/*
 * Keeps string settings in sections of one XML file; the int and bool overloads convert through
 * the string ones. Each call reads the file afresh through Load, so nothing is cached between
 * calls, and each save rewrites the whole file. Reads give the default when the key is missing,
 * when any exception is thrown, or when the text does not parse.
 */
using System;
using System.IO;
using System.Xml;

/// <summary>
/// Settings kept in an XML file named after the application, AppName.xml in the given folder:
/// &lt;Settings&gt;&lt;Section Name=".."&gt;&lt;Key Name=".." Value=".."/&gt;. A missing file, key
/// or unreadable value gives the default.
/// </summary>
public class BLXMLIniFile
{
    private string fFileName;

    public BLXMLIniFile(string Path, string AppName)
    {
        // Path is joined as given, so it must end with a separator: "\Data\" and "Shop" give
        // "\Data\Shop.xml".
        fFileName = Path + AppName + ".xml";
    }

    private XmlDocument Load()
    {
        XmlDocument Doc = new XmlDocument();
        // Without a file, an empty Settings root is built in memory, so lookups find nothing and
        // the first save creates the file.
        if (File.Exists(fFileName))
            Doc.Load(fFileName);
        else
            Doc.AppendChild(Doc.CreateElement("Settings"));
        return Doc;
    }

    private static string KeyPath(string Section, string Key)
    {
        // SelectSingleNode returns the first match in document order, so when names repeat only
        // the first is read or changed.
        return String.Format("Section[@Name=\"{0}\"]/Key[@Name=\"{1}\"]", Section, Key);
    }

    public string GetSetting(string Section, string Key, string Default)
    {
        try
        {
            XmlElement KeyElement = (XmlElement)Load().DocumentElement.SelectSingleNode(KeyPath(Section, Key));
            // A Key with no Value attribute gives an empty string, not Default.
            return (KeyElement == null) ? Default : KeyElement.GetAttribute("Value");
        }
        catch (Exception)
        {
            return Default;
        }
    }

    public int GetSetting(string Section, string Key, int Default)
    {
        int Value;
        // The lookup passes an empty default, which TryParse rejects, so "12" gives 12 while a
        // missing key or "12.5" gives Default.
        return Int32.TryParse(GetSetting(Section, Key, ""), out Value) ? Value : Default;
    }

    public bool GetSetting(string Section, string Key, bool Default)
    {
        bool Value;
        return Boolean.TryParse(GetSetting(Section, Key, ""), out Value) ? Value : Default;
    }

    public void SaveSetting(string Section, string Key, string Value)
    {
        XmlDocument Doc = Load();
        XmlElement SectionElement = (XmlElement)Doc.DocumentElement.SelectSingleNode(String.Format("Section[@Name=\"{0}\"]", Section));
        if (SectionElement == null)
        {
            SectionElement = Doc.CreateElement("Section");
            SectionElement.SetAttribute("Name", Section);
            Doc.DocumentElement.AppendChild(SectionElement);
        }
        XmlElement KeyElement = (XmlElement)Doc.DocumentElement.SelectSingleNode(KeyPath(Section, Key));
        if (KeyElement == null)
        {
            KeyElement = Doc.CreateElement("Key");
            KeyElement.SetAttribute("Name", Key);
            SectionElement.AppendChild(KeyElement);
        }
        KeyElement.SetAttribute("Value", Value);
        Doc.Save(fFileName);
    }

    public void SaveSetting(string Section, string Key, int Value)
    {
        SaveSetting(Section, Key, Value.ToString());
    }

    public void SaveSetting(string Section, string Key, bool Value)
    {
        SaveSetting(Section, Key, Value.ToString());
    }
}
