/*
 * Loads a game configuration and a player save, each a JSON document read from Unity's persistent
 * data folder or, if that fails, from a bundled text asset, and copies them into the shared
 * DataBank as boost, level and user models. Execute runs loading and parsing in a fixed order and
 * then raises complete. The parsed save tree stays in modelsJson. saveGame copies DataBank values
 * back into that tree and rewrites config.json. Saves happen on quit, when the app is paused, and
 * after resetConfig swaps in the bundled empty config.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Specialized;
using System.Collections.Generic;
using System;
using System.IO;

public class ConfigManager : MonoBehaviour, ITask {

	private const string GAME_CONFIG_PATH = "gameConfig.json";
	private const string CONFIG_PATH = "config.json";
	private const string CONFIG_EMPTY_PATH = "emptyConfig.json";
	private string gameConfigP;
	/// <summary>
	/// File name appended to persistentDataPath by loadConfigFile; Execute sets it to config.json
	/// before loading.
	/// </summary>
	private string configP;
	/// <summary>
	/// Parsed save tree, kept after loading and edited in place by saveGame, so keys the code never
	/// reads survive a save. It stays null until Execute or resetConfig runs, which
	/// OnApplicationPause checks.
	/// </summary>
	private JSONNode modelsJson;

	public TextAsset configFile;
	private JSONNode gameConfigJson;

	public TextAsset gameConfigFile;

	public event OnTaskDelegate complete;
	public event OnTaskDelegate fail;

	public DataBank _dataBank;

	public TextAsset emptyConfig;


	/// <summary>
	/// Order matters: parseJsonIntoModels resolves saved boost ids through boostDict, which only
	/// parseJsonIntoGameConfig builds, so the game config is parsed first. complete is raised only
	/// after both have been applied to the DataBank.
	/// </summary>
	public void Execute () {
		configP = CONFIG_PATH;
		loadConfigFile();
		loadGameConfigFile();
		parseJsonIntoGameConfig(gameConfigJson);
		parseJsonIntoModels(modelsJson);
		complete(this);	
	}

	public void resetConfig() {
		configP = CONFIG_EMPTY_PATH;
		// Replaces the save tree with the bundled empty config instead of reading a file, so
		// saveGame below writes that default content over config.json together with the rebuilt
		// models.
		modelsJson = JSON.Parse(emptyConfig.text);
		
		parseJsonIntoModels(modelsJson);
		configP = CONFIG_PATH;
		saveGame(false);
	}

	private void loadGameConfigFile() {
		string filePath = GetAssetPath () + GAME_CONFIG_PATH;

		// Any exception thrown inside the try, such as a missing saved file on first run, falls
		// back to the bundled gameConfigFile asset.
		try {
			FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
			StreamReader file = new StreamReader(fs) ;
			string contents = file.ReadToEnd () ;

			file.Close();
			fs.Close();
			gameConfigJson = JSON.Parse( contents ) ;
		} catch(Exception) {
			gameConfigJson = JSON.Parse (gameConfigFile.text);
		}
	}

	private void loadConfigFile() {
		string filePath = GetAssetPath () + configP;

		// Reads persistentDataPath plus configP; any exception inside the try falls back to the
		// bundled configFile asset.
		try {
			FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
			StreamReader file = new StreamReader(fs) ;
			string contents = file.ReadToEnd () ;
			
			file.Close();
			fs.Close();
			modelsJson = JSON.Parse( contents ) ;
		} catch(Exception) {
			modelsJson = JSON.Parse (configFile.text);
		}
	}

	private void parseJsonIntoGameConfig(JSONNode json) {
		if(json["trumptusParts"]!=null) {
			// Comma-separated list: "a,b,c" becomes three entries. Nothing is trimmed, so spaces
			// stay part of the names.
			_dataBank.trumptusParts = json["trumptusParts"].Value.Split(',');
		}
		if(json["levelOrder"]!=null) {
			_dataBank.levelOrder = json["levelOrder"].Value.Split(',');
		}
		
		if (json ["boosts"] != null) {
			// Rebuilt on every parse. OrderedDictionary keeps the boosts in file order, and Add
			// throws if two boosts share an id.
			_dataBank.boostDict = new OrderedDictionary ();
			
			JSONArray boostJSON = json["boosts"].AsArray;

			foreach(JSONNode boostModel in boostJSON) {
				BoostModel bm = new BoostModel();
				bm.id = boostModel["id"].Value;
				bm.nameId = boostModel["name"].Value;
				bm.descriptionId = boostModel["description"].Value;
				// Colour is "R,G,B" in the 0–255 range: "255,128,0" gives (1, 0.502, 0). The
				// length check matters because Split on an empty string returns one empty element,
				// which float.Parse would reject. A missing colour falls back to white.
				string[] colorArray = (boostModel["color"].Value.Length>0) ? boostModel["color"].Value.Split (',') : new string[0];
				if(colorArray.Length>0) {
					bm.color = new Color(float.Parse(colorArray[0])/255, float.Parse(colorArray[1])/255, float.Parse(colorArray[2])/255);
				} else {
					bm.color = new Color(1, 1, 1);
				}
				bm.price = boostModel["price"].AsInt;
					
				_dataBank.boostDict.Add(bm.id, bm);
			}
		}

		if (json ["levelData"] != null) {
			// Keyed by level id through the indexer, so a repeated id replaces the earlier entry
			// instead of throwing.
			_dataBank.levelConfigDict = new Dictionary<string, LevelConfig>();
			
			JSONArray levelDataJSON = json["levelData"].AsArray;
			foreach(JSONNode level in levelDataJSON) {
				LevelConfig lc = new LevelConfig();
				lc.id = level["id"].Value;
				
				lc.title = level["title"].Value;

				lc.mainSoundName = level["mainSoundName"].Value;
				lc.endPopupMusic = level["endPopupMusic"].Value;
				
				lc.levelSelectIconLeft = level["levelSelectIconLeft"].Value;
				lc.levelSelectIconRight = level["levelSelectIconRight"].Value;
				lc.levelSelectImg = level["levelSelectImg"].Value;
				
				lc.endLevelAvatarPopupIcon = level["endLevelAvatarPopupIcon"].Value;
				lc.endLevelAvatarPopupBackground = level["endLevelAvatarPopupBackground"].Value;
				lc.endLevelAvatarPopupBackgroundDots = level["endLevelAvatarPopupBackgroundDots"].Value;
				
				lc.tearsAvailable = level["tearsAvailable"].AsBool;
				// Same empty-string guard as the colour, here and for both boost lists below: ""
				// yields an empty array rather than [""].
				lc.trumpet_parts_available = (level["trumpet_parts"].Value.Length>0) ? level["trumpet_parts"].Value.Split (',') : new string[0];

				lc.startText = level["startText"].Value;
				lc.endAvatar = level["endAvatar"].Value;

				lc.endAvatarHeader1 = level["endAvatarHeader1"].Value;
				lc.endAvatarTxt1 = level["endAvatarTxt1"].Value;
				lc.endAvatarHeader2 = level["endAvatarHeader2"].Value;
				lc.endAvatarTxt2 = level["endAvatarTxt2"].Value;

				lc.boostsAvailable = (level["boostsAvailable"].Value.Length>0) ? level["boostsAvailable"].Value.Split (',') : new string[0];
				lc.boosts = (level["boosts"].Value.Length>0) ? level["boosts"].Value.Split (',') : new string[0];

				_dataBank.levelConfigDict[lc.id] = lc;
			}
		}
	}

	private void parseJsonIntoModels(JSONNode json) {
		// A fresh UserModel is always created, so without a userData section the user falls back
		// to UserModel defaults rather than keeping earlier values.
		_dataBank.userModel = new UserModel ();
		if (json ["userData"] != null) {
			JSONNode userJSON = json ["userData"];
			_dataBank.userModel.firstStartGame = userJSON["firstStartGame"].AsBool;
			_dataBank.userModel.userName = userJSON ["userName"].Value;
			_dataBank.userModel.language = userJSON ["lang"].Value;
			_dataBank.userModel.collectedDust = userJSON ["collectedDusts"].AsInt;
			_dataBank.userModel.collected_heart_black = userJSON ["collected_heart_black"].AsInt;
			_dataBank.userModel.collected_heart_blue = userJSON ["collected_heart_blue"].AsInt;
			_dataBank.userModel.collected_heart_yellow = userJSON ["collected_heart_yellow"].AsInt;
			_dataBank.userModel.collected_heart_red = userJSON ["collected_heart_red"].AsInt;

			_dataBank.userModel.lastUnlockedLevel = userJSON ["lastUnlockedLevel"].Value;

			_dataBank.userModel.isBoostFncUnlocked = userJSON ["isBoostFncUnlocked"].AsBool;

			_dataBank.userModel.allLevelsFinished = userJSON ["allLevelsCompleted"].AsBool;

			_dataBank.userModel.lastPlayedLevel = userJSON ["lastPlayed"].Value;

			_dataBank.userModel.allTrumptusPartsCollected = userJSON["allTrumptusPartsCollected"].AsBool;

			// Slots are positional: ",speed," splits into ["", "speed", ""], so only slot 1 gets a
			// boost and the empty slots keep their defaults. An id missing from boostDict yields
			// null from OrderedDictionary's key indexer.
			string[] boostsArr = userJSON["nextLevelBoosts"].Value.Split(',');
			for (int i=0; i<boostsArr.Length; ++i) {
				if(boostsArr[i].Length>0) {
					_dataBank.userModel.boostModels[i] = (BoostModel) _dataBank.boostDict[boostsArr[i]];
				}
			}
			_dataBank.userModel.nextLevelName = userJSON["nextLevelForBoosts"].Value;

			// Loaded into a static GameConst flag, not into the DataBank; saveGame writes it back
			// from the same place.
			GameConst.GameOverPantheaHit = userJSON["gameOverPantheaHit"].AsBool;
		}

		if(json["levelData"] != null) {
			// Per-level progress; a duplicate id overwrites the earlier entry, as in
			// levelConfigDict.
			_dataBank.levelModelDict = new Dictionary<string, LevelModel> ();

			JSONArray levelDataJSON = json ["levelData"].AsArray;
			foreach(JSONNode level in levelDataJSON) {
				
				LevelModel lm = new LevelModel();
				lm.id = level["id"].Value;
				
				lm.collectedDusts = level ["collectedDusts"].AsInt;
				lm.collectedHeartsBlack = level ["collected_heart_black"].AsInt;
				lm.collectedHeartsBlue = level ["collected_heart_blue"].AsInt;
				lm.collectedHeartsYellow = level ["collected_heart_yellow"].AsInt;
				lm.collectedHeartsRed = level ["collected_heart_red"].AsInt;


				lm.tutorialDone = level["tutorialDone"].AsBool;
				
				lm.collectedTrumpetParts = new List<string>();
				// collected_trumpet is a JSON array of part names, unlike the comma-joined strings
				// used elsewhere.
				foreach(JSONNode collectedTrumpetPart in level["collected_trumpet"].AsArray) {
					lm.collectedTrumpetParts.Add(collectedTrumpetPart.Value);
				}


				_dataBank.levelModelDict[lm.id] = lm;
			}
		}
	}

	public void saveGame(bool endGame=false) {
		
		// Writes into the loaded tree rather than building a new one. If the tree has no userData
		// section, user progress is not written.
		if(modelsJson["userData"]!=null) {
			JSONNode userJSON = modelsJson ["userData"];
			userJSON ["userName"] = _dataBank.userModel.userName;
			userJSON ["lang"] = _dataBank.userModel.language;
			userJSON ["collectedDusts"].AsInt = _dataBank.userModel.collectedDust;
			userJSON ["collected_heart_black"].AsInt = _dataBank.userModel.collected_heart_black;
			userJSON ["collected_heart_blue"].AsInt = _dataBank.userModel.collected_heart_blue;
			userJSON ["collected_heart_yellow"].AsInt = _dataBank.userModel.collected_heart_yellow;
			userJSON ["collected_heart_red"].AsInt = _dataBank.userModel.collected_heart_red;
			
			userJSON ["lastUnlockedLevel"] = _dataBank.userModel.lastUnlockedLevel;
			
			userJSON ["isBoostFncUnlocked"].AsBool = _dataBank.userModel.isBoostFncUnlocked;
			
			userJSON ["allLevelsCompleted"].AsBool = _dataBank.userModel.allLevelsFinished;
			
			userJSON ["lastPlayed"].Value = _dataBank.userModel.lastPlayedLevel;

			userJSON["allTrumptusPartsCollected"].AsBool = _dataBank.userModel.allTrumptusPartsCollected;

			userJSON["gameOverPantheaHit"].AsBool = GameConst.GameOverPantheaHit;
			
			// Only when endGame is true, which OnApplicationQuit passes; the other saves leave the
			// stored firstStartGame value as it is in the tree.
			if(endGame) {
				userJSON["firstStartGame"].AsBool = false;
			}
			
			// Each slot contributes its id, or nothing, followed by a comma, and the last comma is
			// cut. Slots [speed, null, shield] give "speed,,shield", which parseJsonIntoModels
			// splits back into the same positions.
			string boostsBuff = string.Empty;
			for(int i=0, length=_dataBank.userModel.boostModels.Length; i<length; ++i) {
				if(_dataBank.userModel.boostModels[i] != null) {
					boostsBuff += _dataBank.userModel.boostModels[i].id + ",";					
				} else {
					boostsBuff += ",";
				}
			}
			boostsBuff = boostsBuff.Substring(0, boostsBuff.Length-1);
			userJSON["nextLevelBoosts"].Value = boostsBuff;
			userJSON["nextLevelForBoosts"].Value = _dataBank.userModel.nextLevelName;
		}

		if(modelsJson["levelData"] != null) {
			JSONArray levelDataJSON = modelsJson ["levelData"].AsArray;
			// Only levels already present in the JSON array are updated, matched by id; a
			// LevelModel whose id is missing from the file is not written.
			foreach (KeyValuePair<string, LevelModel> lm in _dataBank.levelModelDict) {
				foreach (JSONNode levelJSON in levelDataJSON) {
					if (levelJSON ["id"].Value == lm.Value.id) {
						levelJSON ["collectedDusts"].AsInt = lm.Value.collectedDusts;
						levelJSON ["collected_heart_black"].AsInt = lm.Value.collectedHeartsBlack;
						levelJSON ["collected_heart_blue"].AsInt = lm.Value.collectedHeartsBlue;
						levelJSON ["collected_heart_yellow"].AsInt = lm.Value.collectedHeartsYellow;
						levelJSON ["collected_heart_red"].AsInt = lm.Value.collectedHeartsRed;
						
						levelJSON ["tutorialDone"].AsBool = lm.Value.tutorialDone;
						
						// The array is rebuilt from the model on each save, replacing whatever
						// list the file held.
						JSONArray collectedTrumpetsJSON = new JSONArray();
						foreach(string part in lm.Value.collectedTrumpetParts) {
							collectedTrumpetsJSON.Add(part);
						}
						levelJSON["collected_trumpet"] = collectedTrumpetsJSON;
						
					}
				}

			}
		}

		// Always writes config.json, whatever configP holds. FileMode.Create truncates an existing
		// file, so the whole tree is rewritten.
		string filePath = GetAssetPath () + CONFIG_PATH;
		
		FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(fs);
		
		sw.WriteLine (modelsJson.ToString());
		sw.Close();
		fs.Close();
	}

	void OnApplicationQuit() {
		// The tracker session is ended before the final save; saveGame(true) also clears
		// firstStartGame.
		_dataBank.tracker.EndSession ();

		saveGame(true);
	}

	void OnApplicationPause(bool pauseStatus) {
		// Saves only when the app is being paused, not on resume. It also waits until a save tree
		// exists, because saveGame indexes modelsJson directly.
		if(pauseStatus && modelsJson!=null) {
			saveGame(false);
		}
	}

	private string GetAssetPath(){
		return Application.persistentDataPath +"/";
	}

}
