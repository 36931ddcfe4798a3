using UnityEngine;

public static class GameData {
	public static bool isStop = false;
	public static int nowLevel = 1;
	// Stars that levels 6, 11 and 16 need, at indexes 1, 2 and 3.
	public static int[] levelkstar = { 0, 10, 25, 40 };

	/// <summary>
	/// Totals the stars of levels 1 to 20 into allstars, then saves.
	/// </summary>
	public static void SaveData() {
		int all = 0;
		for(int i = 1; i <= 20; i++)
		{
			all += PlayerPrefs.GetInt("levelstars" + i, 0);
		}
		PlayerPrefs.SetInt("allstars", all);
		PlayerPrefs.Save();
	}
}
