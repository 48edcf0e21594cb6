/*
 * Loads each CSV file once through CSVReader and caches it by file name until Clear. Later calls
 * with the same name return the same reader.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigManager
{
    private static Dictionary<string, CSVReader> csvCache = new Dictionary<string, CSVReader>();
    public static Dictionary<string, CSVReader> CsvCache {get { return csvCache; }}

    public static CSVReader GetCsvData(string csvfile)
    {
        CSVReader csvReader;
        // On a miss, a new reader is built from the file name and stored under that name.
        var suc = csvCache.TryGetValue(csvfile, out csvReader);
        if (!suc)
        {
            csvReader = new CSVReader(csvfile);
            csvCache.Add(csvfile, csvReader);
        }
        return csvReader;
    }

    /// <summary>
    /// Clears the cache, so the next request for any file builds a new reader.
    /// </summary>
    public static void Clear()
    {
        csvCache.Clear();
    }
}
