/*
 * Loads a level's JSON into Board.board's BoardInfo, from a Resources folder beside the program or
 * from persistentDataPath. Instance is set in Awake, and Board.board must exist before Load runs.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads a level's BoardInfo into the board: Levels/{level}.json from the game's Resources, or the
/// level editor's copy under persistentDataPath.
/// </summary>
public class BoardSaveLoad : MonoBehaviour {
    public static BoardSaveLoad Instance;

    void Awake() {
        Instance = this;
    }

    public void Load(int level, Difficulty difficulty, bool clearFirst, bool fromResources) {
        if (clearFirst) {
            ClearCurrentBoard();
        }
        // With fromResources, level 3 reads Resources/Levels/3.json under
        // AppContext.BaseDirectory.
        var folder = fromResources ? Path.Combine(AppContext.BaseDirectory, "Resources") : Application.persistentDataPath;
        var file = Path.Combine(folder, "Levels", level + ".json");
        // A missing file logs an error and returns, leaving BoardInfo as it was unless clearFirst
        // already cleared it.
        if (!File.Exists(file)) {
            Debug.LogError("Level data not found: " + file);
            return;
        }
        var info = JsonUtility.FromJson<BoardInfo>(File.ReadAllText(file));
        info.Level = level;
        info.Difficulty = difficulty;
        Board.board.BoardInfo = info;
        Debug.Log(string.Format("Level {0} loaded: {1}x{2}, {3} moves", level, info.TotalColunas, info.TotalLinhas, info.MovementsLimit));
    }

    public static void ClearCurrentBoard() {
        Board.board.BoardInfo = null;
    }
}
