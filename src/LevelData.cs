/*
 * Deserializes the bundled level-list XML into the static levels field on Awake. It looks levels
 * up by uid, returning each level's stage and position.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

public class LevelInfoXD
{
	public StageXD stageXD;
	public LevelXD levelXD;
	public int levelNumber; // global, not local
	public int stageNumber; // global, not local
	public int totalLevelsInStage; // global, not local
	public int totalStages; // global, not local
}

public class LevelData : MonoBehaviour 
{
	public TextAsset xmlFile;
	public static LevelsXD levels;

	private static LevelData _instance = null;

	public static LevelData Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LevelData();
			}

			return _instance;
		}
	}

	void Awake()
	{
		var serializer = new XmlSerializer(typeof(LevelsXD));
		levels = serializer.Deserialize(new StringReader(xmlFile.ToString())) as LevelsXD;
	}

	// return level info based on the level uid string
	public static LevelInfoXD LevelInfo(string Uid)
	{
		// Both counts are zero-based, and levelNumber restarts at 0 for each stage. For example,
		// the second level of the third stage gives stageNumber 2 and levelNumber 1.
		int levelNumber = 0;
		int stageNumber = 0;
		
		foreach(var stageXD in levels.StageXD)
		{	
			foreach(var levelXD in stageXD.LevelXD)
			{
				if(levelXD.Uid == Uid)
				{
					return new LevelInfoXD()
					{
						stageXD = stageXD,
						levelXD = levelXD,
						stageNumber = stageNumber,
						levelNumber = levelNumber,
						totalLevelsInStage = stageXD.LevelXD.Count,
						totalStages = levels.StageXD.Count
					};
				}
				
				levelNumber++;
			}
			
			stageNumber++;
			levelNumber = 0;
		}
		
		// Returns null when no level has the uid; if uids repeat, the first match wins.
		return null;
	}
}
