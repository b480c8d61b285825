using UnityEngine;
using System.IO;

public static class AutoSave {

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "AutoSave.txt"); }
	}

	public static string ReadFile()
	{
		return File.Exists(FilePath) ? File.ReadAllText(FilePath) : string.Empty;
	}

	public static void DeleteFile()
	{
		if(File.Exists(FilePath))
		{
			File.Delete(FilePath);
		}
	}

	public static void LoadGame()
	{
		// restoring the saved match: filled by the issue for J20
	}
}
