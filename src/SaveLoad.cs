using UnityEngine;
using System.IO;

public class SaveLoad
{
	public const string FILENAME = "savedGames.gd";

	/// <summary>
	/// Writes the player's progress: the stars of each song and difficulty, then hasRate and countPlay.
	/// </summary>
	public static void Save()
	{
		using (BinaryWriter file = new BinaryWriter(File.Create(Path.Combine(Application.persistentDataPath, FILENAME))))
		{
			foreach (byte star in GlobalVar.songSave)
				file.Write(star);
			file.Write(GlobalVar.hasRate);
			file.Write(GlobalVar.countPlay);
		}
	}
}
