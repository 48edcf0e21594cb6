/*
 * Parses '#'-separated text tables into one string dictionary per row, keyed by the header names.
 * The text comes either from a Unity Resources text asset or from a given string. The first line
 * is ignored, the second gives the column names, and each later line with a non-empty first field
 * becomes a row in DataList. After parsing, RefreshDataDic indexes the rows by their first-column
 * value in Datadic; the ...ById getters read that index, while the index-based getters read
 * DataList directly. When an id or column is missing, the ...ById getters fall back to "-1", -1,
 * an empty array or a zero vector.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class CSVReader
{
    public CSVReader()
    {

    }

    public CSVReader(string fileName)
    {
        Load(fileName);
    }

    /// <summary>
    /// The content is parsed as given; fileName is only stored for FileName and the duplicate-id
    /// log message.
    /// </summary>
    public CSVReader(string fileName, string content)
    {
        LoadContent(fileName, content);
    }

    /// <summary>
    /// Alternatives are tried left to right, so "\r\n" and "\n\r" match as one break before the
    /// single-character forms; otherwise a Windows line ending would split into an extra empty
    /// line.
    /// </summary>
    private static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";
    private string[] m_keys;

    private string m_fileName = string.Empty;
    public string FileName
    {
        get { return m_fileName; }
        set { m_fileName = value; }
    }

    private List<Dictionary<string, string>> m_dataList = new List<Dictionary<string, string>>();
    public List<Dictionary<string, string>> DataList
    {
        get { return m_dataList; }
    }

    private Dictionary<string,Dictionary<string,string>> m_datadic = new Dictionary<string, Dictionary<string, string>>();
    public Dictionary<string, Dictionary<string, string>> Datadic
    {
        get { return m_datadic; }
    }

    /// <summary>
    /// Keys each row by its first-column value, which every row has because ReadContent always
    /// fills index 0. On a duplicate id the earlier row stays indexed and the later one is only
    /// logged, so it is still reachable through DataList. Edits to DataList reach Datadic only
    /// after this is called again.
    /// </summary>
    public void RefreshDataDic()
    {
        m_datadic.Clear();
        for (int i = 0; i < m_dataList.Count; i++)
        {
            Dictionary<string, string> dic = m_dataList[i];
            string key=m_keys[0];
            string value = "-1";
            dic.TryGetValue(key, out value);
            Dictionary<string, string> dic2;
            if(m_datadic.TryGetValue(value,out dic2))
            {
                UnityEngine.Debug.LogError(""+m_fileName+" "+ key + "   " + value + "  have added");
            }
            else
            {
                m_datadic.Add(value, dic);
            }
        }
    }

    public void Load(string fileName)
    {
        m_fileName = fileName;
        Read(m_fileName);
        RefreshDataDic();
    }

    private void LoadContent(string filename, string content)
    {
        m_fileName = filename;
        ReadContent(content);
        RefreshDataDic();
    }

    private void Read(string file)
    {
        UnityEngine.TextAsset binAsset = (TextAsset)UnityEngine.Resources.Load(file, typeof(TextAsset)) as TextAsset;
        // If the asset is not found, nothing is parsed and the row lists stay as they were.
        if (null != binAsset)
        {
            string txt = binAsset.text;
            ReadContent(txt);

        }


    }

    private void ReadContent(string txt)
    {
        string[] lines = System.Text.RegularExpressions.Regex.Split(txt, LINE_SPLIT_RE);
        // With fewer than two lines there is no header, so m_keys keeps its previous value and no
        // rows are added.
        if (lines.Length <= 1) return;
        string[] keyslines = lines[1].Split('#');
        m_keys = keyslines;
        for (int i = 2; i < lines.Length; i++)
        {
            string[] values = lines[i].Split('#');
            // Skips blank lines and rows with an empty first field, such as the one after a
            // trailing newline. For example, the lines "note", "id#name", "1#a", "#x", "2#b" give
            // keys id and name and the rows {id:1,name:a} and {id:2,name:b}.
            if (values.Length == 0 || values[0] == string.Empty) continue;
            Dictionary<string, string> entry = new Dictionary<string, string>();
            // Pairs columns up to the shorter of header and row, so extra values are dropped and
            // missing trailing columns are absent from the dictionary. Rows are appended, so
            // loading twice keeps the earlier rows.
            for (int j = 0; j < keyslines.Length && j < values.Length; j++)
            {
                string value = values[j];
                entry[keyslines[j]] = value;
            }
            m_dataList.Add(entry);
        }
    }

    public void PrintData()
    {
    }

    public int num()
    {
        return m_dataList.Count;
    }

    public int keynum()
    {
        return m_keys.Length;
    }

    /// <summary>
    /// Returns string.Empty when dataIdx is past the end, and null when the row lacks the column,
    /// because TryGetValue sets its out value to null on a miss.
    /// </summary>
    public string get(int dataIdx, string typeName)
    {
        string value = string.Empty;
        if (m_dataList.Count > dataIdx)
        {
            Dictionary<string, string> entry = m_dataList[dataIdx];
            entry.TryGetValue(typeName, out value);
        }
        return value;
    }

    /// <summary>
    /// Throws when the value is empty, null or not an integer, unlike getIntById.
    /// </summary>
    public int getInt(int dataIdx, string typeName)
    {
        string ret = get(dataIdx, typeName);
        return int.Parse(ret);
    }

    public float getFloat(int dataIdx, string typeName)
    {
        string ret = get(dataIdx, typeName);
        return float.Parse(ret);
    }

    /// <summary>
    /// Returns "-1" when no header was read, the id is unknown, or the column is missing or empty.
    /// </summary>
    public string getById(string id, string typeName)
    {
        if (m_keys == null) return "-1";
        Dictionary<string, string> temp;
        m_datadic.TryGetValue(id, out temp);
        string value = "-1";
        if (temp != null)
        {
            temp.TryGetValue(typeName, out value);
        }
        if (string.IsNullOrEmpty(value))
            value = "-1";
        return value;
    }
    /// <summary>
    /// A non-empty value is used as an id into the MultiLanguage table, reading the column that
    /// GameDefine.GamelanDir maps GameDefine.GAME_LANGUAGE to.
    /// </summary>
    public string getMultiLanById(string id, string typeName)
    {

        if (m_keys == null) return "-1";
        Dictionary<string, string> temp;
        m_datadic.TryGetValue(id, out temp);
        string value = "-1";
        if (temp != null)
        {
            temp.TryGetValue(typeName, out value);
        }
        if (string.IsNullOrEmpty(value))
            value = "-1";
        else
            value = MultiLanguage.Instance().getById(value, GameDefine.GamelanDir[GameDefine.GAME_LANGUAGE]);

        return value;
    }
    /// <summary>
    /// dataIdx is 1-based here: 1 reads DataList[0], a value past Count returns string.Empty, and a
    /// missing column gives null.
    /// </summary>
    public string getIDByString(int dataIdx, string typeName)
    {
        string value = string.Empty;
        if (m_dataList.Count >= dataIdx)
        {
            Dictionary<string, string> entry = m_dataList[dataIdx - 1];
            entry.TryGetValue(typeName, out value);
        }
        if (value == string.Empty)
        {
            return string.Empty;
        }
        return value;
    }

    /// <summary>
    /// Both the "-1" sentinel and an unparsable value come out as -1.
    /// </summary>
    public int getIntById(string id, string typeName)
    {
        string ret = getById(id, typeName);
        int value = -1;
        try
        {
            value = int.Parse(ret);
        }
        catch (System.Exception ex)
        {

        }
        return value;
    }

    public float getFloatById(string id, string typeName)
    {
        string ret = getById(id, typeName);
        float value = -1;
        try
        {
            value = float.Parse(ret);
        }
        catch (System.Exception ex)//格式转化无法正确解析时，趴出异常
        {
            // value is still -1 here because the parse failed.
            UnityEngine.Debug.Log(id + " " + typeName + " " + value);
        }
        return value;
    }

    /// <summary>
    /// A real cell value of "-1" cannot be told apart from a miss and also gives an empty array;
    /// "1|2|3" gives three strings.
    /// </summary>
    public string[] getArrayById(string id, string typeName)
    {
        string ret = getById(id, typeName);
        if (ret == "-1")
            return new string[] { };
        string[] vp = ret.Split('|');
        return vp;
    }

    /// <summary>
    /// Needs exactly three '|' parts, so "1.5|0|2" gives (1.5, 0, 2). Any other count gives
    /// Vector3.zero, while a non-numeric part throws from float.Parse.
    /// </summary>
    public Vector3 GetVect3ById(string id, string typeName)
    {
        string[] arr = getArrayById(id, typeName);
        if (arr.Length == 3)
        {
            Vector3 p = new Vector3(float.Parse(arr[0]), float.Parse(arr[1]), float.Parse(arr[2]));
            return p;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Accepts two or more parts and ignores any after the second.
    /// </summary>
    public Vector2 GetVect2ById(string id, string typeName)
    {
        string[] arr = getArrayById(id, typeName);
        if (arr.Length >= 2)
        {
            Vector2 p = new Vector2(float.Parse(arr[0]), float.Parse(arr[1]));
            return p;
        }
        return Vector2.zero;
    }
}
