// Stand-in for the game's server: the game's data tables, which the server holds as the client does, read from the
// game's data folder (GAME_DATA_PATH, see EngineLoop.DataPath) in the client's table format.
using System.IO;
using UnityEngine;

static class Tables
{
    public static CSVReader Read(string name)
    {
        return new CSVReader(name, File.ReadAllText(Path.Combine(EngineLoop.DataPath, name + ".txt")));
    }
}
