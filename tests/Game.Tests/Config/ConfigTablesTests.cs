using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Every config table class (static Instance() answering a CSVReader) loads its data file from the
// Resources folder through ConfigManager/CSVReader and answers a lookup by id with that row's value.
public class ConfigTablesTests
{
    [Fact]
    public void EveryTableLoadsItsFileAndAnswersLookupsById()
    {
        EngineLoop.Reset();
        var tables = typeof(ConfigManager).Assembly.GetTypes()
            .Select(t => t.GetMethod("Instance", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes))
            .Where(m => m != null && typeof(CSVReader).IsAssignableFrom(m.ReturnType)).ToList();
        Assert.True(tables.Count > 100, "tables found: " + tables.Count);
        foreach (MethodInfo instance in tables)
        {
            CSVReader reader = (CSVReader)instance.Invoke(null, null);
            string what = instance.DeclaringType.Name + " (" + reader.FileName + ")";
            string[] lines = File.ReadAllLines(Path.Combine(EngineLoop.DataPath, reader.FileName + ".txt"))
                .Where(l => l.Split('#')[0] != "").ToArray();
            string[] keys = lines[1].Split('#');
            if (lines.Length == 2)
            {
                // a table whose rows the game fills itself, or that nothing reads a row of
                Assert.True(reader.num() == 0, what);
                continue;
            }
            string[] row = lines[lines.Length - 1].Split('#');
            string last = keys[keys.Length - 1], value = row.Length >= keys.Length && row[keys.Length - 1] != "" ? row[keys.Length - 1] : "-1";
            Assert.True(reader.num() == lines.Length - 2, what);
            Assert.True(reader.getById(row[0], last) == value, what);
            Assert.True(reader.getById("no such id", last) == "-1", what);
            if (instance.ReturnType == typeof(CSVReader))
            {
                // the same rows as ConfigManager's copy (a scene may clear ConfigManager's cache after the table kept its reader)
                Assert.True(ConfigManager.GetCsvData(reader.FileName).num() == reader.num(), what);
            }
        }
    }
}
