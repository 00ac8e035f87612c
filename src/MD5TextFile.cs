/*
 * Writes the hex MD5 of the text's UTF-8 bytes as the first line, then the text; loading splits
 * them again and hashes the rest to check it. GenerateData must come before WriteData, which
 * writes whatever m_MD5 and m_Data hold.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Text saved with its MD5 on the first line, so a damaged or altered file is refused on load.
/// </summary>
public class MD5TextFile
{
    private string m_Data = null;
    private string m_MD5 = null;
    private bool m_Loaded = false;

    public void GenerateData(string data)
    {
        m_Data = data;
        m_MD5 = ComputeMD5(data);
    }

    public void WriteData(string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, m_MD5 + "\n" + m_Data);
    }

    public void LoadData(string path)
    {
        // Cleared first, so a missing file or one without a newline reports not loaded, though
        // m_Data keeps any earlier value.
        m_Loaded = false;
        if (!File.Exists(path))
        {
            return;
        }
        string text = File.ReadAllText(path);
        // Only the first newline splits, so the data itself may hold newlines.
        int split = text.IndexOf('\n');
        if (split < 0)
        {
            return;
        }
        m_MD5 = text.Substring(0, split);
        m_Data = text.Substring(split + 1);
        m_Loaded = (m_MD5 == ComputeMD5(m_Data));
    }

    public bool IsDataLoaded()
    {
        return m_Loaded;
    }

    public string GetData()
    {
        return m_Data;
    }

    private static string ComputeMD5(string data)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(data)));
    }
}
