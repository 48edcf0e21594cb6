/*
 * Writes and reads small text files under a directory, joining directory and name with "//".
 * Writers append or replace whole lines, and each method opens and closes its own stream. The
 * single instance is created on the first Getinstance call.
 */
using System.IO;

public class FileHandle 
{
    private static FileHandle m_FileHandle;
    public static FileHandle Getinstance()
    {
        if(m_FileHandle == null)
        {
            m_FileHandle = new FileHandle();
        }

        return m_FileHandle;
    }
    public void CreateOrWriteFile(string path , string name , string info)// create file and write the info
    {
        StreamWriter sw;
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            sw = t.AppendText();
        }
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();
    }
    /// <summary>
    /// FileMode.Create truncates an existing file, so the two header lines become its whole
    /// content.
    /// </summary>
    public void CreateFile(string path, string name , string head1 , string head2)// create file, replacing any existing one
    {
        FileStream fs = new FileStream(path + "//" + name, FileMode.Create);
        StreamWriter str = new StreamWriter(fs);
        str.WriteLine(head1);
        str.WriteLine(head2);
        str.Flush();
        str.Close();
        fs.Close();
    }
    /// <summary>
    /// Entries are joined by '#' with none trailing, e.g. {"a","b","c"} appends "a#b#c". An empty
    /// array appends an empty line, and AppendText creates the file if it is missing.
    /// </summary>
    public void WriteFile(string path, string name, string[] info)// only append the info
    {
        StreamWriter sw;
        FileInfo t = new FileInfo(path+"//"+name);
        sw = t.AppendText();
        string newinfo = string.Empty;
        for (int i = 0; i < info.Length; i++)
        {
            if(i < info.Length - 1)
            {
                newinfo += info[i] + "#";
            }
            else
            {
                newinfo += info[i];
            }
        }
        sw.WriteLine(newinfo);
        sw.Flush();
        sw.Close();
        sw.Dispose();
    }
    private void DeleteFile(string path,string name)// delete file
    {
        File.Delete(path + "//" + name);
    }
    /// <summary>
    /// Returns only the first line. A missing file gives "error" and an empty one gives null.
    /// </summary>
    private string LoadFile(string path ,string name)// load file
    {
        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            return "error";
        }
        StreamReader sr = null;
        sr = File.OpenText(path + "//" + name);
        string info;
        while ((info = sr.ReadLine()) != null)
        {
            break;
        }
        sr.Close();
        sr.Dispose();
        return info;
    }
}
