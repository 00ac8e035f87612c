/*
 * Persists a profile as one compact JSON string. Save has subclasses fill a JObject through
 * Serialize and hands the text to an MD5TextFile written at GetSavePath. Load reads that path and
 * passes the parsed object to DeSerialize, or calls Reset when IsDataLoaded reports no data. The
 * static version string goes into every instance's file name.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class SaveGame
{
    protected static string m_VersionString = string.Empty;

    protected SaveGame()
    {
    }

    public virtual void Save()
    {
        JObject saveData = new JObject();
        Serialize(saveData);
        string data = saveData.ToString(Formatting.None);
        MD5TextFile MD5Data = new MD5TextFile();
        MD5Data.GenerateData(data);
        MD5Data.WriteData(GetSavePath());
    }

    public virtual void Load()
    {
        MD5TextFile MD5Data = new MD5TextFile();
        MD5Data.LoadData(GetSavePath());
        if (MD5Data.IsDataLoaded())
        {
            JObject saveData = JObject.Parse(MD5Data.GetData());
            DeSerialize(saveData);
        }
        else
        {
            Reset();
        }
    }

    protected virtual void Serialize(JObject saveData)
    {
    }

    protected virtual void DeSerialize(JObject saveData)
    {
    }

    protected virtual void Reset()
    {      
    }

    protected virtual string GetSavePath()
    {
        // For example, after SetVersionString("_2") the file is PlayerProfile_2.dat under the
        // persistent data path.
        return Application.persistentDataPath + "/PlayerProfile" + m_VersionString + ".dat";
    }
    
    public static void SetVersionString(string newVersion)
    {
        m_VersionString = newVersion;
    }
}
