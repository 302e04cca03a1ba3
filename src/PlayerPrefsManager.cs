using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour
{
	public const string LevelNumber = "LevelNumber";
	public static int levelNumber;
	public bool deleteData;
	public bool deleteDataVibration;
	public bool deleteDataAds;

	void Awake()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (deleteData)
		{
			DeleteData();
		}
	}

	/// <summary>
	/// Replaces levelNumber with the saved "LevelNumber" value. A missing key keeps levelNumber.
	/// </summary>
	public static void UpdateLevelNumber()
	{
		levelNumber = PlayerPrefs.GetInt(LevelNumber, levelNumber);
		PlayerPrefs.Save();
	}

	public void DeleteData()
	{
		levelNumber = 1;
		UpdateLevelNumber();
	}
}
