/*
 * Stand-in for the store's expansion-file plug-in (GooglePlayDownloader). This machine has no
 * store: expansion files are looked for in the app's data folder and never fetched.
 */
using System.IO;
using System.Linq;
using UnityEngine;

public class GooglePlayDownloader
{
    public static string GetExpansionFilePath() => Application.persistentDataPath;

    public static string GetMainOBBPath(string expansionFilePath) =>
        Directory.GetFiles(expansionFilePath, "main.*.obb").FirstOrDefault();

    public static void FetchOBB() => Debug.Log("no store to fetch expansion files from");
}
