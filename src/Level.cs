/*
 * Holds one shared Level object: Instance creates it on first use, and Init fills the table of
 * four islands and loads each island's best time from PlayerPrefs. currentLevel, nextLevel and
 * difficulty are plain fields that scenes set and read to carry the player's choices from one
 * scene to the next.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The level table, the best times and the player's place in the game, shared by every scene.
/// </summary>
public class Level
{
	private static Level m_instance;
	
	public ArrayList levelData;
	public ArrayList levelTimes;
	public int currentLevel = 0;
	public int nextLevel = 0;
	public string difficulty;
	
	private string[] m_insults = {
		"THE ISLANDERS LAUGH AT YOUR LAVA",
		"EVEN THE STATUES SAW THAT COMING",
		"THE SEA PUTS OUT ANOTHER VOLCANO",
		"A VOLCANO WITH STAGE FRIGHT"
	};
	
	public Level()
	{
		// The constructor registers the object as the instance, so it is already in place while
		// Init runs.
		m_instance = this;
	}
	
	public static Level Instance()
	{
		// A scene opened without the audio scene before it still finds the table.
		if (m_instance == null)
		{
			new Level().Init();
		}
		return m_instance;
	}
	
	public void Init()
	{
		levelData = new ArrayList();
		
		LevelData level = new LevelData();
		level.title = "HUT ISLAND";
		level.description = "THE UNBELIEVERS OF HUT ISLAND MOCK THE MOUNTAIN. SHOW THEM.";
		level.levelObjective = "BURN 5 UNBELIEVERS AND THEIR 3 HUTS";
		level.levelName = "04_Level1";
		level.startPosition = new Vector3(0, 0.5f, 0);
		level.speed = 0.05f;
		level.unbelieversTarget = 5;
		level.buildingsTarget = 3;
		level.levelTimeEasy = 90;
		level.levelTimeMedium = 60;
		level.levelTimeHard = 45;
		levelData.Add(level);
		
		level = new LevelData();
		level.title = "TEMPLE ISLAND";
		level.description = "YOUR FOLLOWERS GATHER ON TEMPLE ISLAND. SPARE THEM.";
		level.levelObjective = "KEEP CLEAR OF YOUR FOLLOWERS UNTIL THE CLOCK RUNS OUT";
		level.levelName = "04_Level2";
		level.startPosition = new Vector3(0, 0.5f, 0);
		level.speed = 0.03f;
		level.followersTarget = 6;
		// Temple island is survived rather than cleared, so its clock grows with difficulty: 20,
		// 30, then 40 seconds.
		level.levelTimeEasy = 20;
		level.levelTimeMedium = 30;
		level.levelTimeHard = 40;
		levelData.Add(level);
		
		level = new LevelData();
		level.title = "STATUE ISLAND";
		level.description = "THE OLD STATUES STAND IN YOUR WAY.";
		level.levelObjective = "BOWL OVER 5 STATUES IN 2 ROLLS";
		level.levelName = "04_Level3";
		level.startPosition = new Vector3(0, 0.5f, -8);
		level.moaiTarget = 5;
		level.buildingsTarget = 0;
		level.levelTimeEasy = 60;
		level.levelTimeMedium = 45;
		level.levelTimeHard = 30;
		levelData.Add(level);
		
		level = new LevelData();
		level.title = "CROWD ISLAND";
		level.description = "A CROWD OF UNBELIEVERS FILLS THE LAST ISLAND.";
		level.levelObjective = "BURN 20 UNBELIEVERS. PICK UP TIME ON THE WAY";
		level.levelName = "04_Level4";
		level.startPosition = new Vector3(0, 0.5f, 0);
		level.speed = 0.05f;
		level.unbelieversTarget = 20;
		level.levelTimeEasy = 120;
		level.levelTimeMedium = 90;
		level.levelTimeHard = 60;
		// Only Crowd island sets timeBonusRepeat; the others leave it at 0 and get no time
		// pickups.
		level.timeBonusRepeat = 10;
		levelData.Add(level);
		
		// Best times as GameManager stores them; 0 means none yet.
		levelTimes = new ArrayList();
		for (int i = 0; i < levelData.Count; i++)
		{
			// levelTimes[i] pairs with levelData[i] under the key islandTime plus i, and a missing
			// key reads as 0.
			levelTimes.Add(PlayerPrefs.GetFloat("islandTime" + i));
		}
	}
	
	public string getInsult()
	{
		// Random.Range with ints leaves out the top value, so this picks an index from 0 to 3 of
		// the four lines.
		return m_insults[Random.Range(0, m_insults.Length)];
	}
}
