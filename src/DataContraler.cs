/*
 * Keeps the high score and time score in a binary file under the persistent data path. Start loads
 * the file once and copies the scores into GG. Pause and quit copy GG's scores back and write the
 * file. GameLoaded blocks any write until a load has been tried.
 */
using UnityEngine;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;

public class DataContraler : MonoBehaviour {
	private const string PLAYERS_FILENAME = "UserSave.bytes";	
	
	public  static GameSaveData save;
	static bool GameLoaded = false;
	
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(this);
		LoadPlayer();	
	}
	
	void OnApplicationPause(){
			SavePlayer();				
		
	}
	
	void OnApplicationQuit(){		
			SavePlayer();			
	}
	
	void Update()
	{
	}
	
	/// <summary>初始化紀錄
	/// InitSave
	/// </summary>
	public void InitSave()
	{
		save = new GameSaveData();		
		save.highScore = 0;
		save.timeScore = 0;		
		save.ube = new byte[124];		
	}
	
	/// <summary>進行紀錄
	/// </summary>
	public static void SavePlayer()
	{
		if(!GameLoaded) return;
				
		save.highScore = GG.highScore;
		save.timeScore = GG.timeScore;		
		
		string filename = Application.persistentDataPath + "/"+PLAYERS_FILENAME;
		Debug.Log("save saveing " + filename);
		// FileMode.Create overwrites any earlier save.
		using(FileStream fileStream = new FileStream(filename,FileMode.Create)){
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(fileStream,save);
		}
		 
		Debug.Log("save saved");
	}
	/// <summary>載入紀錄
	/// </summary>
	public void LoadPlayer() {
		string filename = Application.persistentDataPath + "/"+PLAYERS_FILENAME;
		Debug.Log("save loading " + filename);
		
		try{
		if(File.Exists(filename)) {
			using (FileStream fileStream = new FileStream(filename,FileMode.Open))
			{
				BinaryFormatter bf = new BinaryFormatter();
				save = (GameSaveData)bf.Deserialize(fileStream);	
				GG.highScore = save.highScore;
				GG.timeScore = save.timeScore;
				Debug.Log("save loaded");
			}			
		}			
		else
		{
			InitSave();
			// Set before saving, so the new file is written rather than skipped.
			GameLoaded = true;
			SavePlayer();	
			Debug.Log("new save created");
		}			
		}
		catch(Exception e){
			Debug.Log("The file could not be read:");
			Debug.Log(e.Message);
		}
		GameLoaded = true;
		
		
	}	
}
