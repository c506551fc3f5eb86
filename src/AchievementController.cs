/*
 * Unlocks achievements by name on the score platforms that ScorePlatform enables. One
 * MonoBehaviour, reached through instance, loads an XML achievement list in Start, registers the
 * report callbacks and asks for player authentication. unlockAchievement hands the name to
 * per-platform lookups, and each lookup walks numbered groups through GetText, compares names
 * ignoring case and reports the matching platform id. Calls made before Start find nothing,
 * because root is still null and GetText turns the resulting exception into null.
 */
using UnityEngine;
using System;
using System.Xml;

public class AchievementController : MonoBehaviour
{
    /// <summary>
    /// Set on first access to instance, either to a scene object or to a newly created one, and
    /// cleared in OnApplicationQuit.
    /// </summary>
    private static AchievementController s_Instance = null;
	private XmlDocument root;
	    
    public static AchievementController instance
    {
        get
        {
            if (s_Instance == null)
            {
                // Reuses an AchievementController already in the scene before creating a new one.
                s_Instance = FindObjectOfType(typeof(AchievementController)) as AchievementController;

            }

            if (s_Instance == null)
            {
                var obj = new GameObject("AchievementController");
                s_Instance = obj.AddComponent(typeof(AchievementController)) as AchievementController;
                Debug.Log("Could not locate an AchievementController object.  AchievementController was Generated Automaticly.");
            }
            return s_Instance;
        }
    }
    void OnApplicationQuit()
    {
        s_Instance = null;
    }
    // Use this for initialization
    void Start()
    {
		root = new XmlDocument();
		// With no resolver, LoadXml does not fetch external DTDs or entities.
		root.XmlResolver = null;
		try{
			TextAsset txt = (TextAsset)Resources.Load("AchievemtsList");
			// If loading fails, root stays an empty document, so every GetText lookup returns null
			// and no achievement is found.
			root.LoadXml(txt.text);
		}catch(Exception e){
			Debug.LogError("Failed to load xml Achievements document: " + e);
			
		}
		GameCenterManager.reportAchievementFinished += reportAchievementFinished;
		GameCenterManager.reportAchievementFailed   += reportAchievementFailed;
		
		if(ScorePlatform.GamecentreAvailability && GameCenterBinding.isGameCenterAvailable()){
			GameCenterBinding.authenticateLocalPlayer();
		}
    }
	
	// this is the function to call when an achievement is wished to be unlocked
	public void unlockAchievement(string Name){
		// Each enabled platform is tried on its own, so one call can report to both.
		if(ScorePlatform.OpenfeintAvailability){
			unlockWithOpenFient(Name);
		}
		if(ScorePlatform.GamecentreAvailability){
			unlockWithGamecentre(Name);
		}
	}
	
	private bool unlockWithGamecentre(string name){
		int i = 1;
		bool found = false;
		
		// Groups are read as ids 1, 2, 3 and so on, and the scan stops at the first id with no
		// Achievement text, so a gap in the numbering hides every later entry.
		while(GetText("Achievement", ""+i) != null)
		{
			if(String.Equals(name, GetText("Achievement", ""+i), StringComparison.OrdinalIgnoreCase)){
				
				if(GameCenterBinding.isGameCenterAvailable() && GameCenterBinding.isPlayerAuthenticated()){
					// Reports the achievement as fully complete (100); the name still counts as
					// found when the player is not authenticated.
					GameCenterBinding.reportAchievement(GetText("GamecentreID", ""+i), 100f);
				}
				found = true;
				break;
			}
			i++;
		}
		if(!found)
			Debug.Log("ERROR COULD NOT unlockWithGamecentre." + name + "ACHIEVEMENT NOT FOUND IN XML");
		else
        	Debug.Log("unlockWithGamecentre ACHIEVEMENT Unlocked!!!!!!");
		
		return found;
	}
	private bool unlockWithOpenFient(string name){
		int i = 1;
		bool found = false;
		while(GetText("Achievement", ""+i) != null)
		{
			if(String.Equals(name, GetText("Achievement", ""+i), StringComparison.OrdinalIgnoreCase)){
				// The OpenfientID text is parsed as an integer by
				// OpenFeintInterface.UnlockAchievement.
				OpenFeintInterface.UnlockAchievement(GetText("OpenfientID", ""+i));
				found = true;
				break;
			}
			i++;
		}
		if(!found)
			Debug.Log("ERROR COULD NOT unlockWithOpenFient name " + name + "ACHIEVEMENT NOT FOUND IN XML");
		else
        	Debug.Log("unlockWithOpenFient  Unlocked!!!!!!");
		
		return found;
	}
	
	private string getMeta(string name){
		int i = 1;
		string value = string.Empty;
		bool found = false;
		while(GetText("meta", ""+i) != null)
		{
			if(String.Equals(name, GetText("meta", ""+i), StringComparison.OrdinalIgnoreCase)){
				// Returns the stored meta text, which equals name apart from letter case.
				value = GetText("meta", ""+i);
				found = true;
				break;
			}
			i++;
		}
		if(!found)
			Debug.Log("ERROR COULD NOT getMeta. Meta NOT FOUND IN XML");
		else
        	Debug.Log("unlockWithOpenFient  Unlocked!!!!!!");
		
		return value;
	}
	
	private string GetText(string id, string level){
	
		try{
			// First form: a group whose id is level, holding a string whose id is id. On no match
			// SelectSingleNode returns null, so InnerText throws and control falls to the second
			// form; GetText("Achievement","1") reads group 1, string Achievement.
			return root.SelectSingleNode("localizableStrings/group[@id='"+level+"']/string[@id='"+id+"']/text").InnerText;
		}catch (NullReferenceException e){
			Debug.Log(e);
		
			try{
			// Second form treats level as a language: any group's string with this id, taking the
			// text whose lang attribute equals level. Returning null here ends the caller's
			// numbered scans.
			return root.SelectSingleNode("localizableStrings/group/string[@id='"+id+"']/text[@lang='"+level+"']").InnerText;
			}catch (NullReferenceException e2){
				Debug.Log(e2);
				return null;
			}
		
		}
	}
	
	private void reportAchievementFinished()
	{
	 	Debug.Log("we submitted achievement score successfully");
	}
	 
	private void reportAchievementFailed( string err )
	{
	 	Debug.Log("we failed to submit an achievement to gamecenre, we know why: " + err);
	}
}
