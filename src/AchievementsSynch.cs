/*
 * Holds achievement-sync state for the challenge system. On Start it looks up the scene objects
 * named "PHPChallengeIntegrator" and "LoadPlayerPrefs", and restores the temporary fame and shame
 * counts from PlayerPrefs. On quit after an initial login, it stores the challenge user id.
 * SynchAchievements computes per-index differences between two pipe-separated integer lists.
 */
using UnityEngine;

public class AchievementsSynch : MonoBehaviour 
{
	
	public	bool	UpdateAchievements ;
	public	bool	OfflineAchievements ;
	
	
	private	PHPChallengeIntegrator	PHPChallengeHandler;
	private LoadPlayerPrefs LoadPlayerHandler;
	
	public int tempFameCount;
	public int tempShameCount;
	
	
	protected void Start () 
	{
		
		
		PHPChallengeHandler = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		LoadPlayerHandler = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>() ;
		
		// Restores the counts only when at least one stored value is non-zero. Otherwise both
		// fields keep their existing values.
		if(PlayerPrefs.GetInt("tempFameCount") != 0 || PlayerPrefs.GetInt("tempShameCount") != 0)
		{
			tempFameCount = PlayerPrefs.GetInt("tempFameCount");
			tempShameCount = PlayerPrefs.GetInt("tempShameCount");
		}
	}
	
	private void OnApplicationQuit()
	{
		if( CONTROLLER.ChallengeLoginData.InitialLogin )
		{
			PlayerPrefs.SetString("achievementUserID", CONTROLLER.ChallengeMyUid ) ;
		}
	}
	
	/// <summary>
	/// Splits both strings on '|', parses each entry, and joins the per-index differences (first
	/// minus second) with '|'. For example, "5|3" and "2|1" give "3|2". The loop follows temp1's
	/// length, so temp2 needs at least as many entries, and a non-numeric entry makes int.Parse
	/// throw.
	/// </summary>
	public string SynchAchievements( string temp1 , string temp2 )
	{
		string sendString = string.Empty ;
		
		string[] indexString1 = temp1.Split(new char[] {"|"[0]});
		string[] indexString2 = temp2.Split(new char[] {"|"[0]});
		
		int[] index1 = new int[ indexString1.Length ];
		int[] index2 = new int[ indexString2.Length ];
		
		
		for( int i = 0 ; i < indexString1.Length ; i++ )
		{
			index1[ i ] = int.Parse ( indexString1[i] ) ;
			index2[ i ] = int.Parse ( indexString2[i] ) ;
		}
		
		
		for( int i = 0 ; i < indexString1.Length ; i++)
		{
			index1[i] = index1[i] - index2[i];
			sendString += index1[ i ];
			if( i != indexString1.Length -1 )
			{
				sendString += "|" ;
			} 
		}
		
		return sendString ;
	}
}
