/*
 * Turns XML text, read from a file under Application.dataPath or passed in as a string, into the
 * game's shared static state, then tells other objects the result. Every parse method builds its
 * own XMLParser and walks the tree by taking the first node of each named child list. It reads
 * element text through the "_text" key and attributes through "@"-prefixed keys, and converts
 * numbers with Int32.Parse, which throws on empty or non-numeric text. Results land in static
 * fields reached through CONTROLLER and a few other classes. A named method is then invoked by
 * SendMessage on Loader, PHPHandler or PHPChallengeHandler, which must be assigned beforehand.
 * FaceBookParseXML in mode 3 writes into the TeamList that ParseXML built, so ParseXML must run
 * first.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.BZip2;

/// <summary>
/// Derives from CONTROLLER so that the static game-state fields it fills can be named without
/// qualification. Apart from the empty constructor, every member is static, and no instance state
/// is kept between calls.
/// </summary>
public class XMLReader : CONTROLLER
{
	
	/// <summary>
	/// These are the receivers of the SendMessage calls that end each parse. Loader gets the file,
	/// version and help results. PHPHandler gets the FaceBookParseXML, challenge-send and settings
	/// replies. PHPChallengeHandler gets account, point, challenge, friend and achievement results.
	/// SendMessage runs the named method at once on every component of that object.
	/// </summary>
	public static GameObject Loader, PHPHandler,FBLoader,PHPChallengeHandler;	
	
	public XMLReader(){
				
	}

/// <summary>
/// Reads a whole file and hands its text to ParseXML. A missing file is skipped quietly, so no
/// XMLLoaded message goes out in that case. XMLName is appended to Application.dataPath with no
/// separator added, so it must start with one: "/schedule.xml" gives dataPath followed by
/// "/schedule.xml".
/// </summary>
public static void LoadXML (string XMLName)
		{
		string FilePath = Application.dataPath+XMLName;
			if ( File.Exists ( FilePath ) ) {
				// File.OpenText reads the file as UTF-8. The reader is closed before ParseXML is
				// called, so the file is not held open while the teams are built.
				StreamReader r = File.OpenText ( FilePath );
				string _info = r.ReadToEnd ();
				r.Close ();
				ParseXML ( _info );
			}
		}

	/// <summary>
	/// Reads a wcc element's version, description and link into updatedVersion, updateDescription
	/// and updateAppLink, then notifies Loader with updateAppXMLLoaded. Without a wcc element
	/// nothing changes and no message is sent. The version text must be a plain integer: "12" is
	/// accepted, while "1.2" makes Int32.Parse throw before any of the three fields is set.
	/// </summary>
	public static void versionParseXML(string versionData)
	{
		XMLParser xmlParserVersion = new XMLParser(); 		
		XMLNode rootNode	= xmlParserVersion.Parse(versionData); 
		if(rootNode.ContainsKey("wcc"))
		{		
			// Only the first wcc element is used, and its version, description and link children
			// must all be present, because they are indexed without ContainsKey checks.
			XMLNodeList wcc = (XMLNodeList) rootNode["wcc"];
			XMLNode Nodewcc	=(XMLNode)wcc[0];

			//Get version for wcc
			XMLNodeList scheduleList = (XMLNodeList)Nodewcc["version"];
			XMLNode scheduleNode	=(XMLNode)scheduleList[0];
			string versionString = scheduleNode["_text"] as string;
			updatedVersion = Int32.Parse(versionString);
			
			//Get descriptin for wcc
			XMLNodeList descripNodeList = (XMLNodeList)Nodewcc["description"];
			XMLNode descripNode	=(XMLNode)descripNodeList[0];
			updateDescription = descripNode["_text"] as string;
			
			//Get update link for wcc
			XMLNodeList linkNodeList = (XMLNodeList)Nodewcc["link"];
			XMLNode linkNode = (XMLNode)linkNodeList[0];
			updateAppLink = linkNode["_text"] as string;
			
			
			// The null check lets the version fields be set even when no Loader object exists yet;
			// only the notification is skipped.
			if(Loader != null)
			{				
				Loader.SendMessage("updateAppXMLLoaded");
			}						
		}
	}
	
	
	/// <summary>
	/// Handles a point sync reply. A missing pointsync element, or status 0, makes
	/// PHPChallengeHandler keep the unsynced points in PlayerPrefs. Status 1 resets the local
	/// earned and spent counters, may mark points as synced, replaces actualPoint and, when a key
	/// value is present, hands the encrypted points to PHPChallengeHandler for decrypting. Any
	/// other status changes nothing and sends nothing.
	/// </summary>
	public static void parseMyPoints(string _data)
	{
		XMLLog("parseMyPoints = "+_data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode	= xmlParser.Parse(_data);		
		
		if(!rootNode.ContainsKey("pointsync"))
		{
			// A reply without the pointsync root element is treated exactly like a status 0 reply.
			PHPChallengeHandler.SendMessage("saveUnSyncedPointsInPlayerPrefs");
			return;
		}
				
		XMLNodeList challengesList = (XMLNodeList) rootNode["pointsync"];
		XMLNode dataNode	=(XMLNode)challengesList[0];
		
		XMLNodeList statusNodes = (XMLNodeList)dataNode["status"];
		XMLNode statusNode	=(XMLNode)statusNodes[0];
		string st_Status = statusNode["_text"] as string;
		int status = Int32.Parse(st_Status);
		
		if(status == 0)
		{
			PHPChallengeHandler.SendMessage("saveUnSyncedPointsInPlayerPrefs");
		}
		else if(status == 1)
		{
			// The counters are zeroed before the remaining values are read, so if a later parse
			// throws they are still left at 0.
			earnedPoints = 0;
			spentPoints = 0;
			
			
			// A status 1 reply must contain epoints and initsync, since both are indexed without a
			// ContainsKey check. The epoints text is kept as it is and is only passed on in the
			// keyvalue branch below.
			XMLNodeList epointsNodeList = (XMLNodeList)dataNode["epoints"];
			XMLNode epointsNode = (XMLNode)epointsNodeList[0];
			string encryptedPointsFromServer = epointsNode["_text"] as string;			
			
			
			XMLNodeList intialSyncNodeList = (XMLNodeList)dataNode["initsync"];
			XMLNode intialSyncNode = (XMLNode)intialSyncNodeList[0];
			string initialSync = intialSyncNode["_text"] as string;
			// Only the exact text "1" counts. The flag is written to unSyncedPoints and also to
			// the PlayerPrefs key isPtSynced, so it outlasts the session.
			if(initialSync == "1")
			{
				unSyncedPoints = 1;
				PlayerPrefs.SetInt("isPtSynced", 1);									
			}
			
			
			if(dataNode.ContainsKey("points"))			
			{
				XMLNodeList pointsNodeList = (XMLNodeList)dataNode["points"];
				XMLNode pointsNode	=(XMLNode)pointsNodeList[0];			
				// The "" + prefix turns the node value into a string without the as string cast
				// the other reads use; the text must still be an integer.
				actualPoint = Int32.Parse(""+pointsNode["_text"]);
			}
			
			if(dataNode.ContainsKey("keyvalue"))			
			{
				XMLNodeList keyValNodeList = (XMLNodeList)dataNode["keyvalue"];
				XMLNode keyValNode	=(XMLNode)keyValNodeList[0];			
				// decryptKeyValue is assigned before decryptMyPoints is sent. SendMessage runs the
				// receiver synchronously, so that receiver already sees the new key value, though
				// its only argument is the encrypted text.
				decryptKeyValue = Int32.Parse(keyValNode["_text"] as string);
				PHPChallengeHandler.SendMessage("decryptMyPoints", encryptedPointsFromServer);
				// The localpts PlayerPrefs entry is removed only after the decrypt handler has
				// returned, and only when a keyvalue element was present.
				PlayerPrefs.DeleteKey("localpts");
			}
		}
	}
	
	
	/// <summary>
	/// Fills the price, validity and remaining-time arrays, one slot per product, from a Response
	/// element whose action attribute is non-empty. It sends UnlockedProProduct with each product
	/// index and then reads the Discount element. Product i writes slot i, so the three arrays must
	/// have at least as many slots as there are products, or IndexOutOfRangeException stops the
	/// loop partway.
	/// </summary>
	public static void parseProFeatureData(string _data)
	{		
		XMLLog("parseProFeatureData = "+_data);		
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode	= xmlParser.Parse(_data);
		
		if(!rootNode.ContainsKey("Response"))
		{
			return;
		}
				
		XMLNodeList dataList = (XMLNodeList) rootNode["Response"];
		XMLNode dataNode	=(XMLNode)dataList[0];
		
		string lockStatus = dataNode["@action"] as string;
		
		if(lockStatus == null || lockStatus == string.Empty)
		{
			return;
		}
		
		if(dataNode.ContainsKey("product"))
		{
			XMLNodeList productNodeList = (XMLNodeList)dataNode["product"];
			int len = productNodeList.Count;
			
			if(len > 0)
			{
				for(int i = 0; i < len; i++)
				{
					XMLNode productNode	=(XMLNode)productNodeList[i];
					
					string enc_Pts = productNode["_text"] as string;
					// Each product's text is decrypted with that product's own ekey attribute. The
					// decrypted string must parse as an integer, or Int32.Parse throws.
					string pts = Encryption.decryptPointsSystem(enc_Pts, Int32.Parse(productNode["@ekey"] as string));
					int enc_Pts_Count = Int32.Parse(pts);
					
					pointsToUnlockProduct[i] = Int32.Parse(productNode["@price"] as string);
					unlockingProductValidity[i] = Int32.Parse(productNode["@validity"] as string);
					
					// remainingTime is stored only when it equals the decrypted count or is -1;
					// otherwise the slot keeps its earlier value. For example, remainingTime "300"
					// with decrypted "300" is stored, "300" with decrypted "250" is ignored, and
					// "-1" is always stored.
					if(Int32.Parse(productNode["@remainingTime"] as string) == enc_Pts_Count)
					{
						unlockedProductRemainingTime[i] = Int32.Parse(productNode["@remainingTime"] as string);
					}
					else if(Int32.Parse(productNode["@remainingTime"] as string) == -1)
					{
						unlockedProductRemainingTime[i] = Int32.Parse(productNode["@remainingTime"] as string);
					}
					
					if(PHPChallengeHandler != null)
					{
						// The message goes out for every product, whether or not its remaining
						// time was accepted above.
						PHPChallengeHandler.SendMessage("UnlockedProProduct", i);
					}
				}
				
				// Discount is read only when at least one product exists, and it must then be
				// present with an integer status attribute.
				XMLNodeList discountList = (XMLNodeList)dataNode["Discount"];
				XMLNode discountNode	=(XMLNode)discountList[0];			
				string discountStr = discountNode["@status"] as string;			
				onDiscount = Int32.Parse(discountStr);
				
				// The display text is the Discount element's own text. It is updated only when the
				// status is 1; otherwise the earlier text stays in discountDisplayTextFromServer.
				if(onDiscount == 1)
				{
					XMLNode discountDispNode = (XMLNode)discountList[0];
					discountDisplayTextFromServer = discountDispNode["_text"] as string;					
				}				
			}
		}
	}
	
	/// <summary>
	/// Reads a purchase reply. The status, remaining points, encrypted points and key are always
	/// read. PowerUpPoints changes only when the remaining points match the decrypted value. Status
	/// -1 sends UnlockedProProduct with -1, and 0 does nothing more. Status 1 applies one product's
	/// remaining time at the slot named by its id attribute and announces that id.
	/// </summary>
	public static void parsePurchasingProduct(string _data)
	{
		XMLLog("parsePurchasingProduct = "+_data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode	= xmlParser.Parse(_data);
		
		// The Response element is indexed without a ContainsKey check, so it must be present.
		// Status, RemainingPoints, enpoint and ekeyvalue must be present too once the action
		// attribute is non-empty.
		XMLNodeList dataList = (XMLNodeList) rootNode["Response"];
		XMLNode dataNode	=(XMLNode)dataList[0];
		string purchaseStatus = dataNode["@action"] as string;	
		
		if(purchaseStatus == null || purchaseStatus == string.Empty)
		{
			return;
		}
		
			XMLNodeList statusList = (XMLNodeList)dataNode["Status"];
			XMLNode statusNode	=(XMLNode)statusList[0];			
			string status = statusNode["_text"] as string;
			
			XMLNodeList remPointsList = (XMLNodeList)dataNode["RemainingPoints"];
			XMLNode remPointsNode	=(XMLNode)remPointsList[0];
			string remainingPoints = remPointsNode["_text"] as string;
			
			XMLNodeList enPointsList = (XMLNodeList)dataNode["enpoint"];
			XMLNode enPointsNode	=(XMLNode)enPointsList[0];
			string enPts = enPointsNode["_text"] as string;
			
			XMLNodeList encKeyList = (XMLNodeList)dataNode["ekeyvalue"];
			XMLNode encKeyNode	=(XMLNode)encKeyList[0];
			string encKeyValue = encKeyNode["_text"] as string;
			
			string pts = Encryption.decryptPointsSystem(enPts, Int32.Parse(encKeyValue));
			int enPtValue = Int32.Parse(pts);
			
			// For example, RemainingPoints "40" with enpoint decrypting to "40" sets PowerUpPoints
			// to 40, while a decrypted "45" leaves PowerUpPoints unchanged. The status branches
			// below run either way.
			if(Int32.Parse(remainingPoints) == enPtValue)
			{
				PowerUpPoints = Int32.Parse(remainingPoints);
			}
			
			if(status == "-1")
			{
				// The product index sent here is -1, so the UnlockedProProduct receiver gets -1 as
				// well as the real indices it receives elsewhere.
				PHPChallengeHandler.SendMessage("UnlockedProProduct", -1);
			}
			else if(status == "0")
			{
			}
			else if(status == "1")
			{
				XMLNodeList proList = (XMLNodeList)dataNode["Product"];
				XMLNode proNode	=(XMLNode)proList[0];			
				string enc_Pts = proNode["_text"] as string;
				
				string pts1 = Encryption.decryptPointsSystem(enc_Pts, Int32.Parse(proNode["@ekey"] as string));
				int enc_Pts_Count = Int32.Parse(pts1);
				
				// This uses the same matching rule as parseProFeatureData: the remaining time is
				// applied only if it equals the decrypted product text. The id attribute then
				// picks the slot, so it must be a valid index into unlockedProductRemainingTime.
				if(Int32.Parse(proNode["@remainingTime"] as string) == enc_Pts_Count)
				{
					int productID = Int32.Parse(proNode["@id"] as string);
					
					unlockedProductRemainingTime[productID] = Int32.Parse(proNode["@remainingTime"] as string);
					
					if(PHPChallengeHandler != null)
					{
						PHPChallengeHandler.SendMessage("UnlockedProProduct", productID);
					}
				}								
			}
	}
	
	/// <summary>
	/// Builds TeamList by walking cricket, schedule, League and then team elements; each team has
	/// match children and a PlayerDetails list of players. TeamList is replaced by a new array
	/// sized to the team count, so earlier team data is dropped. Optional attributes are checked
	/// with ContainsKey, while team and player names and the match texts are read directly. Loader
	/// gets XMLLoaded once every team is filled.
	/// </summary>
	public static void ParseXML ( string datas )
		{
				XMLParser xmlParser = new XMLParser(); 		
				XMLNode rootNode	= xmlParser.Parse(datas);				
		
				XMLNodeList wccList = (XMLNodeList) rootNode["cricket"];
				XMLNode wccNode	=(XMLNode)wccList[0];
				
				//Get Schedule info
				XMLNodeList scheduleList = (XMLNodeList)wccNode["schedule"];
				XMLNode scheduleNode	=(XMLNode)scheduleList[0];
				
				//Get League
				XMLNodeList leagueList = (XMLNodeList)scheduleNode["League"];
				XMLNode leagueNode	= (XMLNode)leagueList[0];
			
				//Get Team info	
				XMLNodeList teamList = (XMLNodeList)leagueNode["team"];
				int teamTotal	=	teamList.Count;
				TeamList =	new TeamInfo[teamTotal];
			
					
				//Get team infomations
				for(int i = 0;i < teamTotal;i++)
				{
					XMLNode teamNode	=(XMLNode)teamList[i];
					TeamList[i] =	new TeamInfo();
					TeamList[i].teamName = teamNode["@name"] as string;
					// The name goes through FirstLetterCaps before the comparison below, so that
					// comparison sees FirstLetterCaps' output, not the raw attribute text.
					TeamList[i].teamName = FirstLetterCaps(TeamList[i].teamName);
					// Only the exact text "Netherland" is rewritten, to "Netherlands"; other
					// spellings pass through unchanged.
					if( TeamList[i].teamName == "Netherland")
						TeamList[i].teamName = "Netherlands";
					//Get the team group
					if(teamNode.ContainsKey("@group"))
						TeamList[i].teamGroup = teamNode["@group"] as string;
					
					//Get the abbrevation
					if(teamNode.ContainsKey("@abbrevation"))
						TeamList[i].abbrevation	= teamNode["@abbrevation"] as string;
					
					//Get the ranking
					if(teamNode.ContainsKey("@ranking"))
						TeamList[i].rank = teamNode["@ranking"] as string;
		
					//Get macth Infomation
					XMLNodeList matchList = (XMLNodeList)teamNode["match"];
					int matchTotal	=matchList.Count;
					TeamList[i].MatchList = new MatchInfo[matchTotal];
					for(int j = 0;j < matchTotal;j++)
					{
						XMLNode matchNode	=(XMLNode)matchList[j];
						TeamList[i].MatchList[j] = new MatchInfo();
						string st_mv = matchNode["_text"] as string;					
						// Each match element's text must be an integer. It becomes the teamID of
						// the MatchInfo at the same position in document order.
						TeamList[i].MatchList[j].teamID = Int32.Parse(st_mv);
					}
		
					
					//Get Player
					//Get the First PlayerDetail Node
					XMLNodeList playerDetailList = (XMLNodeList)teamNode["PlayerDetails"];
					// Only the first PlayerDetails element is read; player elements in any later
					// PlayerDetails are not loaded.
					XMLNode playerDetailNode	=(XMLNode)playerDetailList[0];
					
					//Get All PlayerNodes
					XMLNodeList playerList = (XMLNodeList)playerDetailNode["player"];
					int playerTotal	=playerList.Count;
					TeamList[i].PlayerList = new PlayerInfo[playerTotal];
				
					for(int j = 0;j < playerTotal;j++)
					{
						
						XMLNode playerNode	=(XMLNode)playerList[j];
						TeamList[i].PlayerList[j] = new PlayerInfo();
						TeamList[i].PlayerList[j] = new PlayerInfo();						
						TeamList[i].PlayerList[j].BatsmanList = new BatsmenInfo();
						TeamList[i].PlayerList[j].BowlerList = new BowlerInfo();	
						// PlayerName and facebookName both take the same name attribute.
						TeamList[i].PlayerList[j].PlayerName = playerNode["@name"] as string;
						TeamList[i].PlayerList[j].facebookName = playerNode["@name"] as string;
					
					// The age attribute decides for the whole group: when it is present, matches
					// and innings are read as well, without their own ContainsKey checks.
					if(playerNode.ContainsKey("@age"))	
					{
						TeamList[i].PlayerList[j].PlayerAge = playerNode["@age"] as string;	
						TeamList[i].PlayerList[j].PlayedMatches = playerNode["@matches"] as string;
						TeamList[i].PlayerList[j].PlayedInnings = playerNode["@innings"] as string;
					}
					
					// Keeper and captain follow one rule. A missing attribute gives false, "1"
					// gives true and records the player's index on the team, and any other value
					// leaves the PlayerInfo default. If several players carry "1", the last one's
					// index is kept.
					if(!playerNode.ContainsKey("@isKeeper"))
					{
						TeamList[i].PlayerList[j].isKeeper = false;
					}
					else
					{
						string keeperStatus = playerNode["@isKeeper"] as string;	
						if(keeperStatus == "1")
						{
							TeamList[i].KeeperIndex = j;
							TeamList[i].PlayerList[j].isKeeper = true;
						}
					}
					
					
					if(!playerNode.ContainsKey("@isCaptain"))
					{
						TeamList[i].PlayerList[j].isCaptain = false;
					}
					else
					{
						string captainStatus = playerNode["@isCaptain"] as string;	
						if(captainStatus == "1")
						{
							TeamList[i].CaptainIndex = j;
							TeamList[i].PlayerList[j].isCaptain = true;
						}
					}
					
				
				// battingHand gates battingStyle, and runs gates the other batting figures. All
				// are stored as raw strings, with no number parsing.
				if(playerNode.ContainsKey("@battingHand"))	
				{
					TeamList[i].PlayerList[j].BatsmanList.BattingHand			= playerNode["@battingHand"] as string;	
					TeamList[i].PlayerList[j].BatsmanList.Style					= playerNode["@battingStyle"] as string;
				}
					
				if(playerNode.ContainsKey("@runs"))	
				{
					TeamList[i].PlayerList[j].BatsmanList.Runs					= playerNode["@runs"] as string;
					TeamList[i].PlayerList[j].BatsmanList.Average				= playerNode["@battingAverage"] as string;
					TeamList[i].PlayerList[j].BatsmanList.Hundreds				= playerNode["@hundreds"] as string;
					TeamList[i].PlayerList[j].BatsmanList.Fifties				= playerNode["@fifties"] as string;
					TeamList[i].PlayerList[j].BatsmanList.SRate					= playerNode["@strikeRate"] as string;
					
					//Get the Best
					TeamList[i].PlayerList[j].BatsmanList.Best					= playerNode["@battingBest"] as string;
				}
				
				// Each bowling attribute is checked on its own, so any subset of them may be
				// present on a player.
				if(playerNode.ContainsKey("@bowlingHand"))	
				{
	
				//Get the Bowling Hand
				TeamList[i].PlayerList[j].BowlerList.BowlingHand			= playerNode["@bowlingHand"] as string;
				}
				
				if(playerNode.ContainsKey("@bowlingStyle"))	
				{	
				//Get the Bowling Style
				TeamList[i].PlayerList[j].BowlerList.Style					= playerNode["@bowlingStyle"] as string;
				}
				
				if(playerNode.ContainsKey("@wickets"))	
				{
				//Get the Wickets
				TeamList[i].PlayerList[j].BowlerList.Wickets				= playerNode["@wickets"] as string;
				}
				
				if(playerNode.ContainsKey("@bowlingAverage"))	
				{
				//Get the Bowling Average
				TeamList[i].PlayerList[j].BowlerList.Average				= playerNode["@bowlingAverage"] as string;
				}
				
				if(playerNode.ContainsKey("@econ"))	
				{
				//Get the Economy
				TeamList[i].PlayerList[j].BowlerList.Economy				= playerNode["@econ"] as string;
				}
				//Get the Best
				if(playerNode.ContainsKey("@bowlingBest"))	
				TeamList[i].PlayerList[j].BowlerList.Best					= playerNode["@bowlingBest"] as string;
				
				if(playerNode.ContainsKey("@bowlingType"))	
				{
				//Get the Bowling Rank
				TeamList[i].PlayerList[j].BowlerList.bowlingRank			= playerNode["@bowlingType"] as string;			
				}
				
				// bowlingRank is set to an empty string only inside this bowlingOrder branch, so a
				// player with neither bowlingType nor bowlingOrder keeps a null rank. bowlingOrder
				// is parsed only when it is non-empty and otherwise keeps its default.
				if(playerNode.ContainsKey("@bowlingOrder"))	
				{
					if(TeamList[i].PlayerList[j].BowlerList.bowlingRank == null)
					{
						TeamList[i].PlayerList[j].BowlerList.bowlingRank  = string.Empty;
					}
					string bowlingOrder = playerNode["@bowlingOrder"] as string;						
					if(bowlingOrder != null && bowlingOrder != string.Empty)
					{
						TeamList[i].PlayerList[j].BowlerList.bowlingOrder		= Int32.Parse(bowlingOrder);
					}
				}
				
				// Confidence values depend only on the player's position j, not on any attribute.
				// Positions 0 to 3 get level 5, Inc 3 and Dec 0.2. Positions 4 to 7 get 4, 2 and
				// 0.5. Positions 8 to 10 get 3, 1 and 0.8. A player at j = 11 or later gets none
				// of these and keeps the defaults.
				if(j < 4)
				{
					TeamList[i].PlayerList[j].ConfidenceLevel = 5;
					TeamList[i].PlayerList[j].ConfidenceInc = 3;
					TeamList[i].PlayerList[j].ConfidenceDec = 0.2f;	
				}
				else if(j >= 4 && j <= 7)
				{
					TeamList[i].PlayerList[j].ConfidenceLevel = 4;
					TeamList[i].PlayerList[j].ConfidenceInc = 2;
					TeamList[i].PlayerList[j].ConfidenceDec = 0.5f;
				}
				else if(j >= 8 && j < 11)
				{
					TeamList[i].PlayerList[j].ConfidenceLevel = 3;
					TeamList[i].PlayerList[j].ConfidenceInc = 1;
					TeamList[i].PlayerList[j].ConfidenceDec = 0.8f;	
				}
				
			}//for
			}
			
			// XMLLoaded is sent only after every team is built. A missing required node or a
			// non-numeric match value throws before this point, so no message goes out.
			if(Loader != null)
				Loader.SendMessage("XMLLoaded");
		}//Parse

		/// <summary>
		/// Returns every player name attribute found under PlayerNames, wcc, team and player,
		/// flattened across teams in document order; two teams of 11 give a list of 22. It touches
		/// no shared state and sends no message.
		/// </summary>
		public static List<string> LoadPlayerNames(string _xmlData)
		{
			List<string> playerNamesList = new List<string>();
			XMLParser xmlParser = new XMLParser(); 		
			XMLNode rootNode	= xmlParser.Parse(_xmlData);
			
			XMLNodeList wccList = (XMLNodeList) rootNode["PlayerNames"];
			XMLNode wccNode	=(XMLNode)wccList[0];
			XMLNodeList rosterList = (XMLNodeList)wccNode["wcc"];
			XMLNode rosterNode	=(XMLNode)rosterList[0];
			
			//Get Team info	
			XMLNodeList teamList = (XMLNodeList)rosterNode["team"];
			int teamTotal	=	teamList.Count;					
					
			//Get team infomations
			for(int i = 0;i < teamTotal;i++)
			{
				XMLNode teamNode	=(XMLNode)teamList[i];

				//Get All PlayerNodes
				XMLNodeList playerList = (XMLNodeList)teamNode["player"];
				int playerTotal	=playerList.Count;
				// The per-team array only holds each name until it is appended to the flat list
				// that is returned.
				string[] playerName	= new string[playerTotal];		
				for(int j = 0;j < playerTotal;j++)
				{
					XMLNode playerNode	=(XMLNode)playerList[j];					
					playerName[j] = playerNode["@name"] as string;
					playerNamesList.Add(playerName[j]);
				}//for
			}
			
			return playerNamesList;
		}
		
		///help xml//
		public static void LoadHelpText(string xmlData)
		{
			// Fills HelpText with one HelpInfo per body element under cricket and then WCC, taking
			// the text of each body's first title and first desc. HelpText is replaced, not
			// appended to. Loader receives HelpLoaded without a null check, so it must be assigned
			// before this runs.
			XMLParser xmlParser = new XMLParser(); 		
			XMLNode rootNode	= xmlParser.Parse(xmlData);
			
			XMLNodeList wccList = (XMLNodeList) rootNode["cricket"];
			XMLNode wccNode	=(XMLNode)wccList[0];
			
			//Get body info
			wccList = (XMLNodeList)wccNode["WCC"];	
			// wccList and wccNode are reused. They first hold the cricket element and then its
			// first WCC child, where the body elements are looked up.
			wccNode	=(XMLNode)wccList[0];
			XMLNodeList bodyList = (XMLNodeList)wccNode["body"];
			//Get body title
			int total	= bodyList.Count;
			HelpText = new HelpInfo[total];
			
			//Loop through the xml
			for(int i = 0;i < total;i++)
			{
				//reset the help info
				HelpText[i] = new HelpInfo();
				//Get body Node
				wccNode	=(XMLNode)bodyList[i];
				
				//Get title
				XMLNodeList scheduleList = (XMLNodeList)wccNode["title"];
				XMLNode scheduleNode	=(XMLNode)scheduleList[0];
				//Store the title in HelpText[i]
				HelpText[i].title	= scheduleNode["_text"] as string;
				
				//Get body text
				scheduleList = (XMLNodeList)wccNode["desc"];
				scheduleNode	=(XMLNode)scheduleList[0];
				//Store the text in HelpText[i]
				HelpText[i].desc	= scheduleNode["_text"] as string;
			}
			
			Loader.SendMessage("HelpLoaded");
			}

	/// <summary>
	/// Loads a whole match setup from a cricketBuddy reply into shared state: game mode, paid flag,
	/// saved settings, user and match ids, target, overs, tournament and points-table texts,
	/// currency, caps, streaks, powerup strings and the teams. A status of 0 sends
	/// LogoutFromFacebook and returns before anything is set. Most child elements are read without
	/// presence checks, so the reply must contain them. PHPHandler gets FacebookDataReaded at the
	/// end.
	/// </summary>
	public static void FaceBookParseXML ( string datas )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
		
				//check if the request was success
		XMLNodeList cricketList = (XMLNodeList) rootNode["cricketBuddy"];
		XMLNode cricketNode = (XMLNode)cricketList[0];
		
		// The status element is optional here. A null lookup skips the check, and parsing goes on
		// as though the status were not 0.
		if(cricketNode["status"] != null)
		{
			XMLNodeList statusList = (XMLNodeList) cricketNode["status"];
			XMLNode statusNode = (XMLNode)statusList[0];
			string statusString = statusNode["_text"] as string;
			int status = Int32.Parse(statusString);
			
			//if not succesful
			if(status == 0)
			{
				if(PHPHandler != null)
					PHPHandler.SendMessage("LogoutFromFacebook");				
				return;
			}
		}
				
		XMLNodeList gameModeList = (XMLNodeList)cricketNode["gameMode"];
		XMLNode gameModeNode = (XMLNode)gameModeList[0];
		string gameModeText	= gameModeNode["_text"] as string;		
		faceBookGameMode	= Int32.Parse(gameModeText);
		
		XMLNodeList statusList1 = (XMLNodeList)cricketNode["paiduser"];
		XMLNode statusNode1 = (XMLNode)statusList1[0];
		string statusString1 = statusNode1["_text"] as string;		
		// Only the exact text "1" clears isFreeVersion; any other text, including an empty one,
		// sets it.
		if(statusString1 == "1")
		{
			isFreeVersion	=	false;
		}
		else
		{
			isFreeVersion	=	true;
		}
		
		XMLNodeList myOptions	= (XMLNodeList)cricketNode["settings"];
		XMLNode myOptionsNode	= (XMLNode)myOptions[0];
		string myOptionsStr	= myOptionsNode["_text"] as string;
		// settings holds six pipe-separated fields in a fixed order: music, commentary and
		// confidence integers, two booleans, then the difficulty text. For example,
		// "1|0|1|True|False|medium" sets BGMusicVal 1, CommentaryVal 0, ConfidenceVal 1,
		// canShowReplay true, canShowProfiler false and difficultyMode "medium". Fewer than six
		// fields throw IndexOutOfRangeException. fbSettings keeps the whole string.
		if(myOptionsStr != string.Empty && myOptionsStr != null)
		{
			fbSettings	= myOptionsStr;
			// "|"[0] takes the first character of the string literal, so Split gets the char '|'
			// as its separator.
			string[] fbOptions	= myOptionsStr.Split("|"[0]);
			BGMusicVal	= Int32.Parse(fbOptions[0]);		
			CommentaryVal	= Int32.Parse(fbOptions[1]);
			ConfidenceVal	= Int32.Parse(fbOptions[2]);
			canShowReplay	= Boolean.Parse(fbOptions[3]);
			canShowProfiler	= Boolean.Parse(fbOptions[4]);
			difficultyMode	= fbOptions[5];
		}
				
		XMLNodeList usernameList = (XMLNodeList)cricketNode["username"];
		XMLNode usernameNode = (XMLNode)usernameList[0];
		string userName = usernameNode["_text"] as string;
		username = userName;
		
		// The element name is spelled macthID, and the lookup matches only that exact spelling in
		// the reply.
		XMLNodeList matchIDList = (XMLNodeList)cricketNode["macthID"];
		XMLNode matchIDNode = (XMLNode)matchIDList[0];
		string matchID = matchIDNode["_text"] as string;
		facebookMatchID = matchID;
		
		
		XMLNodeList userIDList = (XMLNodeList)cricketNode["userID"];
		XMLNode userIDNode = (XMLNode)userIDList[0];
		string userID = userIDNode["_text"] as string;
		facebookUserID = userID;
		

		XMLNodeList targetTCList = (XMLNodeList)cricketNode["targetToChase"];
		XMLNode targetTCNode = (XMLNode)targetTCList[0];
		string st_targetTC = targetTCNode["_text"] as string;
		faceBookTargetToChase = Int32.Parse(st_targetTC);
		
		XMLNodeList ballFacedList = (XMLNodeList)cricketNode["ballsFaced"];
		XMLNode ballFacedNode = (XMLNode)ballFacedList[0];
		string st_ballsFaced = ballFacedNode["_text"] as string;
		faceBookBallsFaced = Int32.Parse(st_ballsFaced);
		
		XMLNodeList oversList = (XMLNodeList)cricketNode["Overs"];
		XMLNode oversNode = (XMLNode)oversList[0];
		string st_overs = oversNode["_text"] as string;
		faceBookOvers = Int32.Parse(st_overs);
		
		// Mode 2 replies carry their own confidence and difficulty, which override what the
		// settings string set above. ConfidenceVal 1 turns isConfidenceLevel on; any other value
		// turns it off. Difficulty "0" gives easy, "1" gives medium and any other text gives hard,
		// while the parsed number goes to faceBookDifficulty.
		if(faceBookGameMode == 2)
		{
			XMLNodeList confidenceList = (XMLNodeList)cricketNode["confidence"];
			XMLNode confidenceNode = (XMLNode)confidenceList[0];
			string confidence = confidenceNode["_text"] as string;
			ConfidenceVal	= Int32.Parse(confidence);
			if(ConfidenceVal == 1)
				isConfidenceLevel = true;
			else
				isConfidenceLevel = false;
						
			XMLNodeList difficultyList = (XMLNodeList)cricketNode["difficulty"];
			XMLNode difficultyNode = (XMLNode)difficultyList[0];
			string difficulty = difficultyNode["_text"] as string;
			faceBookDifficulty = Int32.Parse(difficulty);
			
			if(difficulty == "0")
			{
				difficultyMode =	"easy";
			}
			else if(difficulty == "1")
			{
				difficultyMode =	"medium";
			}
			else
			{
				difficultyMode =	"hard";
			}
			
		}
		
		// Overs map to a selector index. Both 5 and 3 give 0, 10 gives 1, and each further step of
		// 5 up to 30 gives 2 to 5. Any other value, such as 12, leaves oversSelectedIndex
		// unchanged.
		if(faceBookOvers == 5 || faceBookOvers == 3)
		{
			oversSelectedIndex	=	0;
		}
		else if(faceBookOvers == 10)
		{
			oversSelectedIndex	=	1;
		}
		else if(faceBookOvers == 15)
		{
			oversSelectedIndex	=	2;
		}
		else if(faceBookOvers == 20)
		{
			oversSelectedIndex	=	3;
		}
		else if(faceBookOvers == 25)
		{
			oversSelectedIndex	=	4;
		}
		else if(faceBookOvers == 30)
		{
			oversSelectedIndex	=	5;
		}
		
		// tournamentWonCount is optional; TournamentWonCount keeps its old value when the element
		// is absent.
		if(cricketNode["tournamentWonCount"] != null)
		{
			XMLNodeList tWonCountList = (XMLNodeList)cricketNode["tournamentWonCount"];
			XMLNode tWonCountNode = (XMLNode)tWonCountList[0];
			string st_tWonCount = tWonCountNode["_text"] as string;
			TournamentWonCount = Int32.Parse(st_tWonCount);
		}
		
		XMLNodeList tStageList = (XMLNodeList)cricketNode["tournamentStage"];
		XMLNode tStageNode = (XMLNode)tStageList[0];
		fbTournamentStage = tStageNode["_text"] as string;
		// The stage and points-table texts go through ReplaceStr with "$" and "&" before being
		// stored; the play and sixes texts are stored as received.
		fbTournamentStage = ReplaceStr(fbTournamentStage, "$", "&");
		
		XMLNodeList tPlayList = (XMLNodeList)cricketNode["tournamentPlay"];
		XMLNode tPlayNode = (XMLNode)tPlayList[0];
		fbTournamentPlay = tPlayNode["_text"] as string;
		
		XMLNodeList tSixesList = (XMLNodeList)cricketNode["tournamentSixes"];
		XMLNode tSixesNode = (XMLNode)tSixesList[0];
		fbTournamentSixes = tSixesNode["_text"] as string;
		// fbTournamentSixes keeps the raw text, and TournamentSixes holds its integer value.
		TournamentSixes	= Int32.Parse(fbTournamentSixes);
		
		XMLNodeList pTableList = (XMLNodeList)cricketNode["pointsTable"];
		XMLNode pTableNode = (XMLNode)pTableList[0];
		fbPointTable = pTableNode["_text"] as string;
		fbPointTable = ReplaceStr(fbPointTable, "$", "&");
		
		XMLNodeList currncyPointsList = (XMLNodeList)cricketNode["currencyPoints"];
		XMLNode currncyPointsNode = (XMLNode)currncyPointsList[0];
		string st_Currency = currncyPointsNode["_text"] as string;
		PowerUpPoints = Int32.Parse(st_Currency);
		
		XMLNodeList capList = (XMLNodeList)cricketNode["capValue"];
		XMLNode capNode = (XMLNode)capList[0];
		string st_cap = capNode["_text"] as string;
		// The cap value goes to UserStarCaps and the win and loss streaks go to AchievementList,
		// which are static members of other classes rather than inherited fields.
		UserStarCaps.beforeMatchCaps = Int32.Parse(st_cap);
		
		XMLNodeList myWinList = (XMLNodeList)cricketNode["numofwin"];
		XMLNode myWinNode = (XMLNode)myWinList[0];
		string st_myWin = myWinNode["_text"] as string;
		AchievementList.NoOfWinInRow	=	Int32.Parse(st_myWin);
		
		XMLNodeList myLoseList = (XMLNodeList)cricketNode["numofloss"];
		XMLNode myLoseNode = (XMLNode)myLoseList[0];
		string st_myLose = myLoseNode["_text"] as string;
		AchievementList.NoOfLoseInRow	=	Int32.Parse(st_myLose);
		
		XMLNodeList BPowerups = (XMLNodeList)cricketNode["BattingPowerUps"];
		XMLNode BPowerupsNode = (XMLNode)BPowerups[0];
		string st_BPowerups = BPowerupsNode["_text"] as string;
		// Each powerup string is passed whole as the message argument, and splitting it is left to
		// the PHPHandler receiver. The elements are read even when PHPHandler is null.
		if(PHPHandler != null)
			PHPHandler.SendMessage("SplitBattingPowerups", st_BPowerups);
		
		XMLNodeList WPowerups = (XMLNodeList)cricketNode["BowlingPowerUps"];
		XMLNode WPowerupsNode = (XMLNode)WPowerups[0];
		string st_WPowerups = WPowerupsNode["_text"] as string;
		if(PHPHandler != null)
			PHPHandler.SendMessage("SplitBowlingPowerups", st_WPowerups);			
		
		XMLNodeList teamList = (XMLNodeList)cricketNode["team"];
		int teamTotal = teamList.Count;
		// Modes below 3 get a fresh TeamList sized to the reply. Mode 3 reuses the existing
		// TeamList, so a TeamInfo must already sit at the slot chosen below, or the field writes
		// throw NullReferenceException.
		if(faceBookGameMode < 3)
			TeamList = new TeamInfo[teamTotal];
		for(int i = 0; i < teamTotal; i++)
		{
			XMLNode teamNode = (XMLNode)teamList[i];
			int teamIndex = 0;
			
			// The first team element describes the player's own side, and every later one the
			// opponent. Logo and dress attributes are stored one lower than given, so logo "3"
			// becomes fbMyTeamLogo 2. With three or more teams, later ones overwrite the opponent
			// values.
			if(i == 0)
			{
				string st_logo = teamNode["@logo"] as string;
				fbMyTeamLogo = Int32.Parse(st_logo);
				fbMyTeamLogo--;
				
				string st_Uniform = teamNode["@dress"] as string;
				fbMyTeamUniform = Int32.Parse(st_Uniform);
				fbMyTeamUniform--;
			}
			else
			{
				string st_logo = teamNode["@logo"] as string;
				fbOppTeamLogo = Int32.Parse(st_logo);
				fbOppTeamLogo--;
				
				string st_Uniform = teamNode["@dress"] as string;
				fbOppTeamUniform = Int32.Parse(st_Uniform);
				fbOppTeamUniform--;
			}
			
			
			// teamIndex picks the TeamList slot this element fills, and -1 means skip it. Modes
			// below 3 use element order. Mode 3 fills only the first team. In WCC that team goes
			// to fbMyTeamLogo when there is no tournament stage, otherwise to the first pipe field
			// of fbTournamentPlay ("4|…" gives 4). In other game modes it goes to slot 0. Modes
			// above 3 leave teamIndex at 0, so every team element writes slot 0 in turn.
			if(faceBookGameMode < 3)
			{
				teamIndex = i;
			}
			else if(faceBookGameMode == 3)
			{
				if(gameMode == "WCC")
				{
					if(i == 0)
					{
						if(fbTournamentStage == string.Empty || fbTournamentStage == null)
						{
							teamIndex = fbMyTeamLogo;
						}
						else
						{
							string[] split_tPlay	=	fbTournamentPlay.Split("|"[0]);
							teamIndex = Int32.Parse(split_tPlay[0]);
						}
					}
					else
					{
						teamIndex = -1;
					}
				}
				else
				{
					if(i == 0)
					{
						teamIndex = 0;
					}
					else
					{
						teamIndex = -1;
					}
				}
			}
			
			// Only modes below 3 create a new TeamInfo. Mode 3 writes into the object already in
			// the slot, keeping its name and other fields unless they are replaced below.
			if(teamIndex >= 0)
			{
				if(faceBookGameMode < 3)
				{
					TeamList[teamIndex] = new TeamInfo();
				}
				TeamList[teamIndex].controlType = teamNode["@type"] as string;
				//Get team game type
				if(gameMode == "WPL" || faceBookGameMode < 3)
				{
					TeamList[teamIndex].teamName = teamNode["@name"] as string;
					//Get the team group
					TeamList[teamIndex].teamGroup = "A";
					
					//Get the abbrevation
					TeamList[teamIndex].abbrevation	= teamNode["@abbrevation"] as string;
					
					//Get the ranking
					TeamList[teamIndex].rank = "1";
				}
				
				//Get the team group
				if(gameMode == "WCC")
				{
					// In WCC mode the abbreviation is taken from the team name, compared
					// upper-cased, so "india" and "India" both give "IND". A name outside this
					// list keeps its earlier abbreviation. teamName must be non-null here, or
					// ToUpper throws NullReferenceException.
					if(TeamList[teamIndex].teamName.ToUpper() == "AUSTRALIA")
					{
						TeamList[teamIndex].abbrevation = "Aus";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "BANGLADESH")
					{
						TeamList[teamIndex].abbrevation = "Ban";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "CANADA")
					{
						TeamList[teamIndex].abbrevation = "Can";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "ENGLAND")
					{
						TeamList[teamIndex].abbrevation = "Eng";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "INDIA")
					{
						TeamList[teamIndex].abbrevation = "IND";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "IRELAND")
					{
						TeamList[teamIndex].abbrevation = "Ire";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "KENYA")
					{
						TeamList[teamIndex].abbrevation = "Ken";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "NETHERLAND")
					{
						TeamList[teamIndex].abbrevation = "Net";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "NEW ZEALAND")
					{
						TeamList[teamIndex].abbrevation = "NZ";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "PAKISTAN")
					{
						TeamList[teamIndex].abbrevation = "PAK";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "SOUTH AFRICA")
					{
						TeamList[teamIndex].abbrevation = "SA";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "SRI LANKA")
					{
						TeamList[teamIndex].abbrevation = "SL";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "WEST INDIES")
					{
						TeamList[teamIndex].abbrevation = "WI";
					}
					else if(TeamList[teamIndex].teamName.ToUpper() == "ZIMBABWE")
					{
						TeamList[teamIndex].abbrevation = "Zim";
					}
				}
				
				XMLNodeList playerList = (XMLNodeList)teamNode["player"];
				int playerTotal	=playerList.Count;
				// The player array is always rebuilt from the reply, even in mode 3, where the
				// TeamInfo itself is reused.
				TeamList[teamIndex].PlayerList = new PlayerInfo[playerTotal];
				
				
				for(int j = 0;j < playerTotal;j++)
				{
					
					XMLNode playerNode = (XMLNode)playerList[j];
					TeamList[teamIndex].PlayerList[j] = new PlayerInfo();
					TeamList[teamIndex].PlayerList[j] = new PlayerInfo();
					TeamList[teamIndex].PlayerList[j].BatsmanList = new BatsmenInfo();
					TeamList[teamIndex].PlayerList[j].BowlerList = new BowlerInfo();
					TeamList[teamIndex].PlayerList[j].PlayerName = playerNode["@name"] as string;
					TeamList[teamIndex].PlayerList[j].facebookName = playerNode["@name"] as string;
					TeamList[teamIndex].PlayerList[j].PlayerProfileImageUrl = playerNode["@profileImage"] as string;					
					
					// Age, match counts and the batting and bowling figures are fixed strings.
					// Only the names, picture, hands, styles, roles, bowling type and order come
					// from the reply.
					TeamList[teamIndex].PlayerList[j].PlayerAge = "23";
					TeamList[teamIndex].PlayerList[j].PlayedMatches = "123";
					TeamList[teamIndex].PlayerList[j].PlayedInnings = "123";
					
					// Unlike ParseXML, keeper and captain flags are always assigned. They are true
					// only for "1" and false for any other value, and the last "1" found sets the
					// team's index.
					string keeperStatus = playerNode["@isKeeper"] as string;						
					if(keeperStatus == "1")
					{
						TeamList[teamIndex].KeeperIndex = j;
						TeamList[teamIndex].PlayerList[j].isKeeper = true;
					}
					else
					{
						TeamList[teamIndex].PlayerList[j].isKeeper = false;
					}
					string captainStatus = playerNode["@isCaptain"] as string;						
					if(captainStatus == "1")
					{
						TeamList[teamIndex].CaptainIndex = j;
						TeamList[teamIndex].PlayerList[j].isCaptain = true;
					}
					else
					{
						TeamList[teamIndex].PlayerList[j].isCaptain = false;
					}				
					
					
					TeamList[teamIndex].PlayerList[j].BatsmanList.BattingHand = playerNode["@battingHand"] as string;		
					TeamList[teamIndex].PlayerList[j].BatsmanList.Style = playerNode["@battingStyle"] as string;
					
					TeamList[teamIndex].PlayerList[j].BatsmanList.Runs = "123";					
					TeamList[teamIndex].PlayerList[j].BatsmanList.Average = "12";
					TeamList[teamIndex].PlayerList[j].BatsmanList.Hundreds	 = "12";
					TeamList[teamIndex].PlayerList[j].BatsmanList.Fifties = "12";
					TeamList[teamIndex].PlayerList[j].BatsmanList.SRate = "12";
					
					//Get the Best
					TeamList[teamIndex].PlayerList[j].BatsmanList.Best  = "123";
					
					//Get the Bowling Hand
					TeamList[teamIndex].PlayerList[j].BowlerList.BowlingHand = playerNode["@bowlingHand"] as string;
					
					//Get the Bowling Style
					TeamList[teamIndex].PlayerList[j].BowlerList.Style = playerNode["@bowlingStyle"] as string;
					
					//Get the Wickets
					TeamList[teamIndex].PlayerList[j].BowlerList.Wickets = "123";
					
					//Get the Bowling Average
					TeamList[teamIndex].PlayerList[j].BowlerList.Average = "12";
					
					//Get the Economy
					TeamList[teamIndex].PlayerList[j].BowlerList.Economy = "12";
					
					//Get the Best
					TeamList[teamIndex].PlayerList[j].BowlerList.Best  = "12";
					
					//Get the Bowling Rank
					TeamList[teamIndex].PlayerList[j].BowlerList.bowlingRank  = playerNode["@bowlingType"] as string;
					
					// Here every player ends up with a non-null bowlingRank, not only those that
					// carry a bowlingOrder attribute.
					if(TeamList[teamIndex].PlayerList[j].BowlerList.bowlingRank == null)
					{
						TeamList[teamIndex].PlayerList[j].BowlerList.bowlingRank  = string.Empty;
					}
					
					string bowlingOrder = playerNode["@bowlingOrder"] as string;						
					if(bowlingOrder != null && bowlingOrder != string.Empty)
					{
						TeamList[teamIndex].PlayerList[j].BowlerList.bowlingOrder  = Int32.Parse(bowlingOrder);
					}
					
						
					// This is the same positional confidence banding as in ParseXML, with the same
					// values for positions 0 to 10.
					if(j < 4)
					{
						TeamList[teamIndex].PlayerList[j].ConfidenceLevel = 5;
						TeamList[teamIndex].PlayerList[j].ConfidenceInc = 3;
						TeamList[teamIndex].PlayerList[j].ConfidenceDec = 0.2f;	
					}
					else if(j >= 4 && j <= 7)
					{
						TeamList[teamIndex].PlayerList[j].ConfidenceLevel = 4;
						TeamList[teamIndex].PlayerList[j].ConfidenceInc = 2;
						TeamList[teamIndex].PlayerList[j].ConfidenceDec = 0.5f;	
					}
					else if(j >= 8 && j < 11)
					{
						TeamList[teamIndex].PlayerList[j].ConfidenceLevel = 3;
						TeamList[teamIndex].PlayerList[j].ConfidenceInc = 1;
						TeamList[teamIndex].PlayerList[j].ConfidenceDec = 0.8f;	
					}				
				}//for
			}
		}
		
		// FacebookDataReaded is sent only after all teams are processed. A status 0 reply has
		// already returned without it.
		if(PHPHandler != null)
			PHPHandler.SendMessage("FacebookDataReaded");
	}

	/// <summary>
	/// Stores the sendChallenge status in fbChallengeStatus. If PHPHandler is set, status 0 sends
	/// LogoutFromFacebook and any other status stores the jsfunction text in fbChallengeFunc. With
	/// PHPHandler unset, fbChallengeFunc is not updated even for a non-zero status.
	/// </summary>
	public static void SendChallengeReplyXML( string XMLData )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(XMLData);
		
		XMLNodeList challengeList = (XMLNodeList)rootNode["sendChallenge"];
		XMLNode challengeNode = (XMLNode)challengeList[0];
		
		XMLNodeList statusList = (XMLNodeList)challengeNode["status"];
		XMLNode statusNode = (XMLNode)statusList[0];
		string status = statusNode["_text"] as string;
		fbChallengeStatus = Int32.Parse(status);
		
		if(PHPHandler != null)
		{
			if(fbChallengeStatus == 0)
			{
				PHPHandler.SendMessage("LogoutFromFacebook");				
			}
			else
			{
				XMLNodeList jsList = (XMLNodeList)challengeNode["jsfunction"];
				XMLNode jsNode = (XMLNode)jsList[0];
				fbChallengeFunc= jsNode["_text"] as string;
			}
		}
	}
	
	/// <summary>
	/// Reads the status under confidenceLevel. Status 0 sends LogoutFromFacebook, and any other
	/// value becomes the SettingsReply argument. Nothing is stored, and nothing is sent while
	/// PHPHandler is null.
	/// </summary>
	public static void SendSettingsReplyXML( string XMLData )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(XMLData);
		
			XMLNodeList scheduleList = (XMLNodeList)rootNode["confidenceLevel"];
			XMLNode scheduleNode = (XMLNode)scheduleList[0];
			
			XMLNodeList statusList1 = (XMLNodeList)scheduleNode["status"];
			XMLNode statusNode1 = (XMLNode)statusList1[0];
			string statusString1 = statusNode1["_text"] as string;
			
		
		int status = Int32.Parse(statusString1);
		if(PHPHandler != null)
		{
			
			if(status == 0)
			{
					PHPHandler.SendMessage("LogoutFromFacebook");
					return;
			}
			else
			{
				PHPHandler.SendMessage("SettingsReply", status);
			}
		}
	}
	
	/// <summary>
	/// checkStr names the root child whose status is read; "savechanges" reads the status under
	/// savechanges. Only status 0 leads to anything, a LogoutFromFacebook message sent without a
	/// null check on PHPHandler. Other values are ignored.
	/// </summary>
	public static void ReplyFromPHP(string checkStr, string XMLData)
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(XMLData);
		
			XMLNodeList scheduleList = (XMLNodeList)rootNode[checkStr];
			XMLNode scheduleNode = (XMLNode)scheduleList[0];
			
			XMLNodeList statusList1 = (XMLNodeList)scheduleNode["status"];
			XMLNode statusNode1 = (XMLNode)statusList1[0];
			string statusString1 = statusNode1["_text"] as string;
		
		int status = Int32.Parse(statusString1);		
			if(status == 0)
			{
				PHPHandler.SendMessage("LogoutFromFacebook");					
			}		
	}

	/// <summary>
	/// Sends -1 to EmailValidateResponse when emailvalidate is missing. Otherwise the parsed status
	/// integer is forwarded unchanged, so the receiver sees -1 both here and if the reply itself
	/// says -1.
	/// </summary>
	public static void ValidateEmailXML( string datas )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
				
		if(!rootNode.ContainsKey("emailvalidate"))
		{
			PHPChallengeHandler.SendMessage("EmailValidateResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList = (XMLNodeList)rootNode["emailvalidate"];
		XMLNode scheduleNode = (XMLNode)scheduleList[0];
		
		XMLNodeList statusList1 = (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode1 = (XMLNode)statusList1[0];
		string statusString1 = statusNode1["_text"] as string;
		
		int status = Int32.Parse(statusString1);
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("EmailValidateResponse", status);
		}
	}

	/// <summary>
	/// Builds a Hashtable for EmailRegisterResponse with the string keys "1", "2" and "3". On
	/// success "1" holds the status, "2" the userid text and "3" is 0. A missing register element
	/// sends a table holding only "3" set to -1. Status 0 takes another route: unSuccessRegister
	/// with 0 and no table.
	/// </summary>
	public static void EmailRegisterXML( string datas )
	{
		Hashtable registerReply = new Hashtable();
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
				
		if(!rootNode.ContainsKey("register"))
		{
			registerReply.Add("3", -1);
			PHPChallengeHandler.SendMessage("EmailRegisterResponse", registerReply);
			return;
		}
		
		XMLNodeList scheduleList = (XMLNodeList)rootNode["register"];
		XMLNode scheduleNode = (XMLNode)scheduleList[0];
		
		XMLNodeList statusList1 = (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode1 = (XMLNode)statusList1[0];
		string statusString1 = statusNode1["_text"] as string;
		
		int status = Int32.Parse(statusString1);
		
		if(status == 0)
		{
			PHPChallengeHandler.SendMessage("unSuccessRegister", status);
			return;
		}		
		
		XMLNodeList userIDList = (XMLNodeList)scheduleNode["userid"];
		XMLNode userIDNode = (XMLNode)userIDList[0];
		string userIDText = userIDNode["_text"] as string;
		
		registerReply.Add("1", status);
		registerReply.Add("2", userIDText);		
		registerReply.Add("3", 0);
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("EmailRegisterResponse", registerReply);
		}
	}
	
	/// <summary>
	/// On status 1, stores the user id, name and email from login into ChallengeMyUid and
	/// ChallengeLoginData. An image element, when present, is saved to ChallengeMyPic and the
	/// PicPath PlayerPrefs key, and PHPChallengeHandler is asked to load it. Every status,
	/// including failures, is then sent to EmailLoginResponse; a missing login element sends -1
	/// instead.
	/// </summary>
	public static void EmailLoginXML(string _data)
	{
		XMLLog("EmailLoginXML = " + _data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		int status;
		
		if(!rootNode.ContainsKey("login"))
		{
			PHPChallengeHandler.SendMessage("EmailLoginResponse", -1);
			return;
		}
		
		XMLNodeList dataList = (XMLNodeList)rootNode["login"];
		XMLNode dataNode = (XMLNode)dataList[0];
		
		XMLNodeList statusList = (XMLNodeList)dataNode["status"];
		XMLNode statusNode = (XMLNode)statusList[0];
		string statusString = statusNode["_text"] as string;
		status = Int32.Parse(statusString);
		XMLLog("STATUS = " + status);
		
		if(status == 1)
		{
			XMLNodeList userIDList = (XMLNodeList)dataNode["userid"];
			XMLNode userIDNode = (XMLNode)userIDList[0];
			string userIDText = userIDNode["_text"] as string;
			ChallengeMyUid = userIDText;
			
			XMLNodeList uNameList = (XMLNodeList)dataNode["username"];
			XMLNode uNameNode = (XMLNode)uNameList[0];
			string uName = uNameNode["_text"] as string;
			ChallengeLoginData.UserName = uName;		
			
			XMLNodeList emailList = (XMLNodeList)dataNode["email"];
			XMLNode emailNode = (XMLNode)emailList[0];
			string emailStr = emailNode["_text"] as string;
			ChallengeLoginData.Email = emailStr;			
			
			if(dataNode.ContainsKey("image"))
			{
				// statusList and statusNode are reused to hold the image element, since the status
				// has already been parsed.
				statusList = (XMLNodeList)dataNode["image"];
				statusNode = (XMLNode)statusList[0];
				ChallengeMyPic = statusNode["_text"] as string;
				
				PlayerPrefs.SetString("PicPath", ChallengeMyPic);
				if(PHPChallengeHandler != null)
				{			
					// Because SendMessage calls receivers at once, LoadProfileImageIntoTexture
					// runs before the EmailLoginResponse message below is sent.
					PHPChallengeHandler.SendMessage("LoadProfileImageIntoTexture");
				}
			}
			
			if(dataNode.ContainsKey("promptphoto"))
			{
				statusList = (XMLNodeList)dataNode["promptphoto"];
				statusNode = (XMLNode)statusList[0];
				string prompt_photo	= statusNode["_text"] as string;
			}
		}
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("EmailLoginResponse", status);
		}
	}

	/// <summary>
	/// Forwards the status under forgot to forgotPasswordResponse, or -1 when the forgot element is
	/// missing.
	/// </summary>
	public static void ForgotPasswordXML(string _data)
	{
		XMLLog("ForgotPasswordXML = " + _data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		if(!rootNode.ContainsKey("forgot"))
		{
			PHPChallengeHandler.SendMessage("forgotPasswordResponse", -1);
			return;
		}
		
		XMLNodeList dataList = (XMLNodeList)rootNode["forgot"];
		XMLNode dataNode = (XMLNode)dataList[0];
		
		XMLNodeList statusList = (XMLNodeList)dataNode["status"];
		XMLNode statusNode = (XMLNode)statusList[0];
		string statusString = statusNode["_text"] as string;
		int status = Int32.Parse(statusString);
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("forgotPasswordResponse", status);
		}
	}
	
	/// <summary>
	/// On status 1, stores the user id, name and pic. The pic path is saved under FBPicPath, while
	/// EmailLoginXML uses PicPath. The status, or -1 for a missing register element, goes to
	/// FacebookRegisterResponse. userid, username and pic must all be present for status 1.
	/// </summary>
	public static void FacebookRegisterXML(string _data)
	{
		XMLLog("FacebookRegisterXML = " + _data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		
		if(!rootNode.ContainsKey("register"))
		{
			PHPChallengeHandler.SendMessage("FacebookRegisterResponse", -1);
			return;
		}
		
		XMLNodeList dataList = (XMLNodeList)rootNode["register"];
		XMLNode dataNode = (XMLNode)dataList[0];
		
		XMLNodeList statusList = (XMLNodeList)dataNode["status"];
		XMLNode statusNode = (XMLNode)statusList[0];
		string statusString = statusNode["_text"] as string;
		int status = Int32.Parse(statusString);
		
		
		if(status == 1)
		{
			XMLNodeList userIDList = (XMLNodeList)dataNode["userid"];
			XMLNode userIDNode = (XMLNode)userIDList[0];
			string userIDText = userIDNode["_text"] as string;
			ChallengeMyUid = userIDText;	
					
			
			XMLNodeList uNameList = (XMLNodeList)dataNode["username"];
			XMLNode uNameNode = (XMLNode)uNameList[0];
			string uName = uNameNode["_text"] as string;
			ChallengeLoginData.UserName = uName;					
			
			XMLNodeList picList = (XMLNodeList)dataNode["pic"];
			XMLNode picNode = (XMLNode)picList[0];
			string pic = picNode["_text"] as string;
			ChallengeMyPic = pic;
			
			PlayerPrefs.SetString("FBPicPath", ChallengeMyPic);
			
			// When basept exists, baseenpt and enkey must exist too, and the decrypted text must
			// parse as an integer. Otherwise the method throws before FacebookRegisterResponse is
			// sent.
			if(dataNode.ContainsKey("basept"))
			{
				XMLNodeList baseptList = (XMLNodeList)dataNode["basept"];
				XMLNode baseptNode = (XMLNode)baseptList[0];
				int basept = Int32.Parse(baseptNode["_text"] as string);
				
				XMLNodeList baseenptList = (XMLNodeList)dataNode["baseenpt"];
				XMLNode baseenptNode = (XMLNode)baseenptList[0];
				string baseenpt = baseenptNode["_text"] as string;
				
				XMLNodeList enkeyList = (XMLNodeList)dataNode["enkey"];
				XMLNode enkeyNode = (XMLNode)enkeyList[0];
				string enkey = enkeyNode["_text"] as string;
				
				string basept1 = Encryption.decryptPointsSystem(baseenpt, Int32.Parse(enkey));
				int dec_basept = Int32.Parse(basept1);
			}
		}
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("FacebookRegisterResponse", status);
		}
	}
	
	/// <summary>
	/// Forwards the status under olduser to OlduseXMLResponse, or -1 when the olduser element is
	/// missing.
	/// </summary>
	public static void OlduseXML(string datas )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
		
		if(!rootNode.ContainsKey("olduser"))
		{
			PHPChallengeHandler.SendMessage("OlduseXMLResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList = (XMLNodeList)rootNode["olduser"];
		XMLNode scheduleNode = (XMLNode)scheduleList[0];
		
		XMLNodeList statusList1 = (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode1 = (XMLNode)statusList1[0];
		string statusString1 = statusNode1["_text"] as string;
		
		int status = Int32.Parse(statusString1);
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("OlduseXMLResponse", status);
		}
	}
	/// <summary>
	/// For any status other than 0, caches three texts in PlayerPrefs: data under
	/// wholeChallengeData, powerups under powerupPts and statistics under Profiles. It then
	/// rebuilds statusupdate from the mstat elements under mission, using their id and stat
	/// attributes. A missing gangofcricket element or status 0 sends -1; success sends 1, not the
	/// status value.
	/// </summary>
	public static void GocstatusXML(string datas )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
		
		if(!rootNode.ContainsKey("gangofcricket"))
		{
			PHPChallengeHandler.SendMessage("GocdataResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList = (XMLNodeList)rootNode["gangofcricket"];
		XMLNode scheduleNode = (XMLNode)scheduleList[0];
		
		XMLNodeList statusList1 = (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode1 = (XMLNode)statusList1[0];
		string statusString1 = statusNode1["_text"] as string;		
		
		int status = Int32.Parse(statusString1);
		
		if(status == 0)
		{
			PHPChallengeHandler.SendMessage("GocdataResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList2 = (XMLNodeList)scheduleNode["powerups"];		
		XMLNode scheduleNode2 = (XMLNode)scheduleList2[0];
		
		XMLNodeList scheduleList3 = (XMLNodeList)scheduleNode["statistics"];
		XMLNode scheduleNode3 = (XMLNode)scheduleList3[0];
		
		XMLNodeList scheduleList4 = (XMLNodeList)scheduleNode["data"];
		XMLNode scheduleNode4 = (XMLNode)scheduleList4[0];
		
		// The explicit (string) casts throw InvalidCastException if a text value is not a string,
		// where the as string reads elsewhere would give null.
		PlayerPrefs.DeleteKey("wholeChallengeData");
		PlayerPrefs.SetString("wholeChallengeData",(string)scheduleNode4["_text"] );	
		PlayerPrefs.SetString( "powerupPts",(string)scheduleNode2["_text"] );
		PlayerPrefs.SetString( "Profiles",(string)scheduleNode3["_text"] );
		
		//get the status of missions on the server side.
		if(scheduleNode.ContainsKey("mission"))
		{
			XMLNodeList missionStatusList	= (XMLNodeList)scheduleNode["mission"];
			XMLNode missionStatusNode		= (XMLNode)missionStatusList[0];
			XMLNodeList missionStatusList1 = null;	
			int stLength;
			// A mission element without mstat children gives an empty statusupdate array. With no
			// mission element at all, statusupdate keeps its earlier contents.
			if(!missionStatusNode.ContainsKey("mstat"))
			{
				stLength	= 0;		
			}
			else
			{
				missionStatusList1	= (XMLNodeList)missionStatusNode["mstat"];	
				stLength		= missionStatusList1.Count;
			}	
			statusupdate	= new StatusDetailsUpdate[stLength];
			for(int sL = 0; sL<stLength; sL++)
			{
				XMLNode missionStatusNode1	= (XMLNode)missionStatusList1[sL];
				statusupdate[sL]	= new StatusDetailsUpdate();
				statusupdate[sL].missionStatus	= missionStatusNode1["@stat"] as string;
				statusupdate[sL].missionId		= missionStatusNode1["@id"]	as string;
			}
		}
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("GocdataResponse", 1);
		}
	}
	
	/// <summary>
	/// Sends a three-string array to GetMissionDetails: [0] the mission data from mc, [1] the
	/// status text, [2] "1" or "0" from isItOldUser. A missing getmissiondetails element sends the
	/// array with only [1] set to "-1" and the other two slots null.
	/// </summary>
	public static void GetMissionDetails(string datas, bool isItOldUser)
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);		
		string[] gData	= new string[3];
		if(!rootNode.ContainsKey("getmissiondetails"))
		{
			gData[1]	= "-1";	
			PHPChallengeHandler.SendMessage("GetMissionDetails", gData);
			
			return;
		}
		
		XMLNodeList missionList = (XMLNodeList)rootNode["getmissiondetails"];
		XMLNode missionNode = (XMLNode)missionList[0];

		XMLNodeList dataList = (XMLNodeList)missionNode["mc"];
		XMLNode dataNode = (XMLNode)dataList[0];
		XMLNodeList scheduleList1 = (XMLNodeList)missionNode["status"];
		XMLNode scheduleNode1 = (XMLNode)scheduleList1[0];
		
		string missionData	= dataNode["_text"] as string;
		string statusData	= scheduleNode1["_text"] as string;
		
		gData[0]	= missionData;
		gData[1]	= statusData;
		
		if(isItOldUser)
		{
			gData[2]	= "1";	
		}
		else
		{
			gData[2] = "0";
		}
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("GetMissionDetails", gData);
		}
	}
	/// <summary>
	/// Rebuilds the yourturn and theirturn challenge lists from their challenge elements and reads
	/// evalid into isEmailVerified. A missing challenges element or status 0 empties both lists and
	/// sends -1; success sends 1. Both yourturn and theirturn must exist, though either may hold no
	/// challenge children.
	/// </summary>
	public static void ChallengeXML(string datas )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
		
		if(!rootNode.ContainsKey("challenges"))
		{
			ChallengeYourTurnList = new ChallengeData[0];
			ChallengeTheirTurnList = new ChallengeData[0];
			
			PHPChallengeHandler.SendMessage("ChallengeXMLResponse", -1);
			return;
		}
		
		
		XMLNodeList scheduleList = (XMLNodeList)rootNode["challenges"];
		XMLNode scheduleNode = (XMLNode)scheduleList[0];
		
		XMLNodeList statusList1 = (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode1 = (XMLNode)statusList1[0];
		string statusString1 = statusNode1["_text"] as string;
		
		int status = Int32.Parse(statusString1);
		
		if(status == 0)
		{
			ChallengeYourTurnList = new ChallengeData[0];
			ChallengeTheirTurnList = new ChallengeData[0];
			
			PHPChallengeHandler.SendMessage("ChallengeXMLResponse", -1);
			return;
		}
		
		//Check if user email is vrified or not.
		XMLNodeList emailVeifyNodeList	= (XMLNodeList)scheduleNode["evalid"];
		XMLNode emailVerifyNode			= (XMLNode)emailVeifyNodeList[0];
		
		isEmailVerified	= Int32.Parse(emailVerifyNode["_text"] as string);
		
		//Challenge List
		XMLNodeList challengeYourTurnList = (XMLNodeList)scheduleNode["yourturn"];
		XMLNode challengeListNode = (XMLNode)challengeYourTurnList[0];
		
		XMLNodeList linkChallengeYourTurnList = null;
		// len is shared by both lists and is reset from each section's own challenge count before
		// that section's array is allocated.
		int len;
		if(!challengeListNode.ContainsKey("challenge"))
		{
			len = 0;
		}
		else
		{
			linkChallengeYourTurnList	= (XMLNodeList)challengeListNode["challenge"];	
			len = linkChallengeYourTurnList.Count;
		}
		
		ChallengeYourTurnList = new ChallengeData[len];		
		for(int i = 0;i < len;i++)
		{			
			XMLNode scheduleNode2 = (XMLNode)linkChallengeYourTurnList[i];
			
			ChallengeYourTurnList[i] = new ChallengeData();
			// overs, runs, reward, challengerteam, opponentteam and isbuddy must be integers, and
			// date must fit a long. A bad value throws and leaves the new array filled only up to
			// that challenge.
			ChallengeYourTurnList[i].ChallengeMode						= scheduleNode2["@mode"] as string;			
			ChallengeYourTurnList[i].MatchID							= scheduleNode2["@matchid"] as string;			
			ChallengeYourTurnList[i].Result								= scheduleNode2["@result"] as string;			
			ChallengeYourTurnList[i].ChallengeType						= scheduleNode2["@type"] as string;			
			ChallengeYourTurnList[i].ChallengeOvers						= Int32.Parse( scheduleNode2["@overs"] as string );			
			ChallengeYourTurnList[i].ChallengerName						= scheduleNode2["@challengername"] as string;			
			ChallengeYourTurnList[i].ChallengerUserID					= scheduleNode2["@uid"] as string;				
			// pic is a child element, not an attribute, so its text is read through the first pic
			// node. Without it, ChallengerProfilePicture keeps its default.
			if(scheduleNode2.ContainsKey("pic"))
			{
				ChallengeYourTurnList[i].ChallengerProfilePicture			= ((XMLNode)((XMLNodeList)scheduleNode2["pic"])[0])["_text"] as string;	
			}
			ChallengeYourTurnList[i].ChallengeDate						= Int64.Parse( scheduleNode2["@date"] as string );
			ChallengeYourTurnList[i].ChallengerScore					= Int32.Parse( scheduleNode2["@runs"] as string );
			ChallengeYourTurnList[i].ChallengeReward					= Int32.Parse( scheduleNode2["@reward"] as string );
			ChallengeYourTurnList[i].ChallengerComment					= scheduleNode2["@comment"] as string;
			ChallengeYourTurnList[i].ChallengerTeam						= Int32.Parse( scheduleNode2["@challengerteam"] as string );
			ChallengeYourTurnList[i].OpponentTeam						= Int32.Parse( scheduleNode2["@opponentteam"] as string );
			ChallengeYourTurnList[i].isBuddy							= Int32.Parse( scheduleNode2["@isbuddy"] as string );						
		}
		
		//Challenge List
		XMLNodeList challengeTheirTurnList = (XMLNodeList)scheduleNode["theirturn"];
		XMLNode challengeTheirListNode = (XMLNode)challengeTheirTurnList[0];
		
		XMLNodeList linkChallengeTheirTurnList = null;
		if(!challengeTheirListNode.ContainsKey("challenge"))
		{
			len = 0;
		}
		else
		{
			linkChallengeTheirTurnList = (XMLNodeList)challengeTheirListNode["challenge"];
			len = linkChallengeTheirTurnList.Count;
		}
		
		ChallengeTheirTurnList = new ChallengeData[len];		
		for(int i = 0;i < len;i++)
		{			
			// This uses the same field mapping as the yourturn loop, written into
			// ChallengeTheirTurnList.
			XMLNode scheduleNode2 = (XMLNode)linkChallengeTheirTurnList[i];
			
			ChallengeTheirTurnList[i] = new ChallengeData();
			ChallengeTheirTurnList[i].ChallengeMode						= scheduleNode2["@mode"] as string;			
			ChallengeTheirTurnList[i].MatchID							= scheduleNode2["@matchid"] as string;			
			ChallengeTheirTurnList[i].Result							= scheduleNode2["@result"] as string;			
			ChallengeTheirTurnList[i].ChallengeType						= scheduleNode2["@type"] as string;			
			ChallengeTheirTurnList[i].ChallengeOvers					= Int32.Parse( scheduleNode2["@overs"] as string );			
			ChallengeTheirTurnList[i].ChallengerName					= scheduleNode2["@challengername"] as string;			
			ChallengeTheirTurnList[i].ChallengerUserID					= scheduleNode2["@uid"] as string;
			if(scheduleNode2.ContainsKey("pic"))
			{
				ChallengeTheirTurnList[i].ChallengerProfilePicture			= ((XMLNode)((XMLNodeList)scheduleNode2["pic"])[0])["_text"] as string;		
			}
			ChallengeTheirTurnList[i].ChallengeDate						= Int64.Parse( scheduleNode2["@date"] as string );
			ChallengeTheirTurnList[i].ChallengerScore					= Int32.Parse( scheduleNode2["@runs"] as string );
			ChallengeTheirTurnList[i].ChallengeReward					= Int32.Parse( scheduleNode2["@reward"] as string );
			ChallengeTheirTurnList[i].ChallengerComment					= scheduleNode2["@comment"] as string;
			ChallengeTheirTurnList[i].ChallengerTeam					= Int32.Parse( scheduleNode2["@challengerteam"] as string );
			ChallengeTheirTurnList[i].OpponentTeam						= Int32.Parse( scheduleNode2["@opponentteam"] as string );
			ChallengeTheirTurnList[i].isBuddy							= Int32.Parse( scheduleNode2["@isbuddy"] as string );
		}
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("ChallengeXMLResponse", 1);
		}
	}	



	/// <summary>
	/// Replaces CONTROLLER.PlayFriendList with the users under fbfriends and friends, copying name,
	/// picture and id and parsing reward and isbuddy as integers. A status other than 1 leaves the
	/// list untouched and forwards the status, and a missing fbfriends element sends -1.
	/// RandomOpponentXML and BuddyListXML overwrite the same list, so it holds whichever list was
	/// parsed last.
	/// </summary>
	public static void FBFriendXML(string _data)
	{
		XMLLog("FBFriendXML = " + _data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		if(!rootNode.ContainsKey("fbfriends"))
		{
			PHPChallengeHandler.SendMessage("FacebookFriendsResponse", -1);
			return;
		}
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["fbfriends"];
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];
	
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		int len;
		
		if(status == 1)
		{
			if(!scheduleNode.ContainsKey("friends"))
			{
				len = 0;
				
				// An empty array rather than null is stored, so PlayFriendList.Length reads 0, and
				// the status is still reported as a success.
				CONTROLLER.PlayFriendList	= new FriendData[len];
				
				PHPChallengeHandler.SendMessage("FacebookFriendsResponse", status);
				return;
			}
			XMLNodeList scheduleList2	= (XMLNodeList)scheduleNode["friends"];
			XMLNode scheduleNode2		= (XMLNode)scheduleList2[0];
			
			if(!scheduleNode2.ContainsKey("user"))
			{
				len = 0;
				
				CONTROLLER.PlayFriendList	= new FriendData[len];
				
				PHPChallengeHandler.SendMessage("FacebookFriendsResponse", status);
				return;
			}
			 
			XMLNodeList schedulelist3	= (XMLNodeList)scheduleNode2["user"];
			len 						= schedulelist3.Count;
			CONTROLLER.PlayFriendList	= new FriendData[len];
			for(int i = 0;i < len;i++)
			{
				XMLNode scheduleNode3		=(XMLNode)schedulelist3[i];
				
				CONTROLLER.PlayFriendList[i]						= new FriendData();
				CONTROLLER.PlayFriendList[i].UserName				= scheduleNode3["@name"] as string;
				CONTROLLER.PlayFriendList[i].ProfilePicture			= scheduleNode3["@profileimage"] as string;
				CONTROLLER.PlayFriendList[i].Uid					= scheduleNode3["@uid"] as string;
				CONTROLLER.PlayFriendList[i].Stars					= Int32.Parse(scheduleNode3["@reward"] as string);
				CONTROLLER.PlayFriendList[i].isBuddy				= Int32.Parse(scheduleNode3["@isbuddy"] as string);
			}
		}
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("FacebookFriendsResponse", status);
		}
	}
	
	/// <summary>
	/// On status 1, copies the userid, username and fbpic texts into the CONTROLLER.RandomOpp
	/// fields. The status, or -1 when emailOpponent is missing, goes to EmailOpponentResponse.
	/// </summary>
	public static void EmailOpponentXML(string _data)
	{
		XMLLog("EmailOpponentXML = " + _data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		
		if(!rootNode.ContainsKey("emailOpponent"))
		{
			PHPChallengeHandler.SendMessage("EmailOpponentResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["emailOpponent"];
		
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];
		
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);		
		
		
		string useridResponse 		= string.Empty;
		string usernameResponse 	= string.Empty;
		string fbpicResponse		= string.Empty;
		string isBuddy				= string.Empty;		
		
		if(status == 1)
		{
			XMLNodeList schedulelist	= (XMLNodeList)scheduleNode["userid"];
			XMLNode scheduleNode2		= (XMLNode)schedulelist[0];
			useridResponse				= scheduleNode2["_text"] as string;		
			CONTROLLER.RandomOppUserid	= useridResponse;
			
			XMLNodeList schedulelist2	= (XMLNodeList)scheduleNode["username"];
			XMLNode scheduleNode3		= (XMLNode)schedulelist2[0];
			usernameResponse			= scheduleNode3["_text"] as string;		
			CONTROLLER.RandomOppUsername= usernameResponse;
			
			XMLNodeList schedulelist3	= (XMLNodeList)scheduleNode["fbpic"];
			XMLNode scheduleNode4		= (XMLNode)schedulelist3[0];
			fbpicResponse				= scheduleNode4["_text"] as string;		
			CONTROLLER.RandomOppFbpic	= fbpicResponse;
			
			// isbuddy is optional; without it, ChOpponentIsMyBuddy keeps whatever an earlier reply
			// set.
			if(scheduleNode.ContainsKey("isbuddy"))
			{
				XMLNodeList schedulelist4	= (XMLNodeList)scheduleNode["isbuddy"];
				XMLNode scheduleNode5		= (XMLNode)schedulelist4[0];
				isBuddy						= scheduleNode5["_text"] as string;		
				CONTROLLER.ChOpponentIsMyBuddy	= Int32.Parse(isBuddy);						
			}
		}
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("EmailOpponentResponse", status);
		}
	}
		
	/// <summary>
	/// Follows the FBFriendXML pattern, reading users and then user under randommultiple. Empty
	/// name, picture or uid attributes stay empty, and an empty reward or isbuddy becomes 0 rather
	/// than reaching Int32.Parse. Once users is present, it must contain user children.
	/// </summary>
	public static void RandomOpponentXML(string _data)
	{
		XMLLog("RandomOpponentXML = " + _data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		
		if(!rootNode.ContainsKey("randommultiple"))
		{
			PHPChallengeHandler.SendMessage("RandomOpponentResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["randommultiple"];
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		int len;
		
		if(status == 1)
		{
			if(!scheduleNode.ContainsKey("users"))
			{
				len = 0;				
				CONTROLLER.PlayFriendList	= new FriendData[len];
				PHPChallengeHandler.SendMessage("RandomOpponentResponse", status);
				return;
			}
			XMLNodeList scheduleList2 = (XMLNodeList)scheduleNode["users"];
			XMLNode scheduleNode2 = (XMLNode)scheduleList2[0];
			
			XMLNodeList schedulelist3	= (XMLNodeList)scheduleNode2["user"];
			len = schedulelist3.Count;
			CONTROLLER.PlayFriendList	= new FriendData[len];
			for(int i = 0;i < len;i++)
			{
				XMLNode scheduleNode3		=(XMLNode)schedulelist3[i];
				
				CONTROLLER.PlayFriendList[i]						= new FriendData();
				
				// For example, reward "" gives Stars 0 and reward "7" gives 7. A null value is not
				// equal to string.Empty, so it goes to the else branch.
				if(scheduleNode3["@name"] as string == string.Empty)
				{
					CONTROLLER.PlayFriendList[i].UserName = string.Empty;
				}
				else
				{					
					CONTROLLER.PlayFriendList[i].UserName = scheduleNode3["@name"] as string;
				}
				
				if(scheduleNode3["@profileimage"] as string == string.Empty)
				{
					CONTROLLER.PlayFriendList[i].ProfilePicture = string.Empty;
				}
				else
				{					
					CONTROLLER.PlayFriendList[i].ProfilePicture = scheduleNode3["@profileimage"] as string;					
				}
				
				if(scheduleNode3["@uid"] as string == string.Empty)
				{
					CONTROLLER.PlayFriendList[i].Uid = string.Empty;
				}
				else
				{					
					CONTROLLER.PlayFriendList[i].Uid = scheduleNode3["@uid"] as string;
				}
				
				if(scheduleNode3["@reward"] as string == string.Empty)
				{
					CONTROLLER.PlayFriendList[i].Stars = 0;
				}
				else
				{					
					CONTROLLER.PlayFriendList[i].Stars = Int32.Parse(scheduleNode3["@reward"] as string);
				}
				
				if(scheduleNode3["@isbuddy"] as string == string.Empty)
				{
					CONTROLLER.PlayFriendList[i].isBuddy = 0;
				}
				else
				{					
					CONTROLLER.PlayFriendList[i].isBuddy = Int32.Parse(scheduleNode3["@isbuddy"] as string);	
				}
				
			}
		}
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("RandomOpponentResponse", status);
		}
	}

	/// <summary>
	/// Fills PlayFriendList from the user elements under buddylist and buddys, with the same
	/// empty-string defaults as RandomOpponentXML. Missing buddys or user elements give an empty
	/// list with the status, and a missing buddylist element sends -1.
	/// </summary>
	public static void BuddyListXML(string _data)
	{
		XMLLog("BuddyListXML = " + _data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		
		if(!rootNode.ContainsKey("buddylist"))
		{
			PHPChallengeHandler.SendMessage("BuddyListXMLResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["buddylist"];
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];
		
		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		int len;
		
		
		if(status == 1)
		{
			if(!scheduleNode.ContainsKey("buddys"))
			{
				len = 0;				
				CONTROLLER.PlayFriendList	= new FriendData[len];
				
				PHPChallengeHandler.SendMessage("BuddyListXMLResponse", status);
				return;
			}
			
			XMLNodeList scheduleList2 = (XMLNodeList)scheduleNode["buddys"];
			XMLNode scheduleNode2 = (XMLNode)scheduleList2[0];
			
			if(!scheduleNode2.ContainsKey("user"))
			{
				len = 0;				
				CONTROLLER.PlayFriendList	= new FriendData[len];
				
				PHPChallengeHandler.SendMessage("BuddyListXMLResponse", status);
				return;
			}
			
			XMLNodeList schedulelist3	= (XMLNodeList)scheduleNode2["user"];
			len = schedulelist3.Count;
			CONTROLLER.PlayFriendList	= new FriendData[len];
			
			for(int i = 0;i < len;i++)
			{
				XMLNode scheduleNode3		=(XMLNode)schedulelist3[i];
				
				CONTROLLER.PlayFriendList[i]						= new FriendData();
				
				if(scheduleNode3["@name"] as string == string.Empty)
				{					
					CONTROLLER.PlayFriendList[i].UserName = string.Empty;
				}
				else
				{					
					CONTROLLER.PlayFriendList[i].UserName = scheduleNode3["@name"] as string;
				}
				
				if(scheduleNode3["@profileimage"] as string == string.Empty)
				{					
					CONTROLLER.PlayFriendList[i].ProfilePicture = string.Empty;
				}
				else
				{					
					CONTROLLER.PlayFriendList[i].ProfilePicture = scheduleNode3["@profileimage"] as string;
				}
				
				if(scheduleNode3["@uid"] as string == string.Empty)
				{					
					CONTROLLER.PlayFriendList[i].Uid = string.Empty;
				}
				else
				{					
					CONTROLLER.PlayFriendList[i].Uid = scheduleNode3["@uid"] as string;
				}
				
				if(scheduleNode3["@reward"] as string == string.Empty)
				{					
					CONTROLLER.PlayFriendList[i].Stars = 0;
				}
				else
				{					
					CONTROLLER.PlayFriendList[i].Stars = Int32.Parse(scheduleNode3["@reward"] as string);
				}
				
				// isBuddy is fixed at 1 for every entry here rather than read from an attribute.
				CONTROLLER.PlayFriendList[i].isBuddy	= 1;				
			}
		}
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("BuddyListXMLResponse", status);
		}
	}
	
	/// <summary>
	/// Fills CONTROLLER.RecentlyPlayedList from the challenge elements under recentplayed and
	/// matches, using the same attribute set as ChallengeXML except that the picture comes from the
	/// profileimage attribute. A missing recentplayed element empties the list and sends -1. A
	/// status other than 1 sends -1 and leaves the list as it was.
	/// </summary>
	public static void RecentlyPlayedListXML(string _data)
	{
		XMLLog("RecentlyPlayedListXML = " + _data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		
		if(!rootNode.ContainsKey("recentplayed"))
		{
			CONTROLLER.RecentlyPlayedList = new ChallengeData[0];
			
			PHPChallengeHandler.SendMessage("RecentlyPlayedListResponse", -1);
			return;
		}
		
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["recentplayed"];
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];
		
		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		int len;
		
		
		if(status == 1)
		{
			// A missing matches element reports the status but leaves RecentlyPlayedList as it
			// was, while matches without challenge children clears it below.
			if(!scheduleNode.ContainsKey("matches"))
			{
				PHPChallengeHandler.SendMessage("RecentlyPlayedListResponse", status);
				return;
			}
			
			
			XMLNodeList scheduleList2 = (XMLNodeList)scheduleNode["matches"];
			XMLNode scheduleNode2 = (XMLNode)scheduleList2[0];
			
			if(!scheduleNode2.ContainsKey("challenge"))
			{
				len = 0;
				
				CONTROLLER.RecentlyPlayedList	= new ChallengeData[len];
				
				PHPChallengeHandler.SendMessage("RecentlyPlayedListResponse", status);
				return;
			}
			
			XMLNodeList schedulelist2	= (XMLNodeList)scheduleNode2["challenge"];
			len = schedulelist2.Count;
			CONTROLLER.RecentlyPlayedList	= new ChallengeData[len];
			
			for(int i = 0;i < len;i++)
			{
				XMLNode scheduleNode3		=(XMLNode)schedulelist2[i];
				
				CONTROLLER.RecentlyPlayedList[i]							= new ChallengeData();
				CONTROLLER.RecentlyPlayedList[i].ChallengeMode				= scheduleNode3["@mode"] as string;
				CONTROLLER.RecentlyPlayedList[i].MatchID					= scheduleNode3["@matchid"] as string;
				CONTROLLER.RecentlyPlayedList[i].Result						= scheduleNode3["@result"] as string;
				CONTROLLER.RecentlyPlayedList[i].ChallengeType				= scheduleNode3["@type"] as string;
				CONTROLLER.RecentlyPlayedList[i].ChallengeOvers				= Int32.Parse( scheduleNode3["@overs"] as string );
				CONTROLLER.RecentlyPlayedList[i].ChallengerName				= scheduleNode3["@challengername"] as string;
				CONTROLLER.RecentlyPlayedList[i].ChallengerUserID			= scheduleNode3["@uid"] as string;				
				CONTROLLER.RecentlyPlayedList[i].ChallengerProfilePicture	= scheduleNode3["@profileimage"] as string;
				CONTROLLER.RecentlyPlayedList[i].ChallengeDate				= Int64.Parse( scheduleNode3["@date"] as string );
				CONTROLLER.RecentlyPlayedList[i].ChallengerScore			= Int32.Parse( scheduleNode3["@runs"] as string );
				CONTROLLER.RecentlyPlayedList[i].ChallengeReward			= Int32.Parse( scheduleNode3["@reward"] as string );
				CONTROLLER.RecentlyPlayedList[i].ChallengerComment			= scheduleNode3["@comment"] as string;
				CONTROLLER.RecentlyPlayedList[i].ChallengerTeam				= Int32.Parse( scheduleNode3["@challengerteam"] as string );
				CONTROLLER.RecentlyPlayedList[i].OpponentTeam				= Int32.Parse( scheduleNode3["@opponentteam"] as string );
				CONTROLLER.RecentlyPlayedList[i].isBuddy					= Int32.Parse( scheduleNode3["@isbuddy"] as string );
			}
						
			PHPChallengeHandler.SendMessage("RecentlyPlayedListResponse", status);
		}	
		else
		{
			PHPChallengeHandler.SendMessage("RecentlyPlayedListResponse", -1);
		}
		
	}

	/// <summary>
	/// Forwards the status under newChallenge to NewChallengeResponse, or -1 when newChallenge is
	/// missing.
	/// </summary>
	public static void NewChallengeXML(string datas )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
		
		if(!rootNode.ContainsKey("newChallenge"))
		{
			PHPChallengeHandler.SendMessage("NewChallengeResponse", -1);			
			return;
		}
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["newChallenge"];
		XMLNode scheduleNode	=(XMLNode)scheduleList[0];
		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];
		
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("NewChallengeResponse", status);
		}
	}

	/// <summary>
	/// The two tests are complementary, so at most one message is sent: -1 when challengeresult is
	/// missing, otherwise its parsed status.
	/// </summary>
	public static void ChallengeResultXML(string datas )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
		
		if(!rootNode.ContainsKey("challengeresult"))
		{
			PHPChallengeHandler.SendMessage("ChallengeResultResponse", -1);
		}
		
		if(rootNode.ContainsKey("challengeresult"))
		{
			XMLNodeList scheduleList	= (XMLNodeList)rootNode["challengeresult"];
			XMLNode scheduleNode		= (XMLNode)scheduleList[0];
			
			XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
			XMLNode statusNode			= (XMLNode)statusList[0];			
			string statusString 		= statusNode["_text"] as string;
			int status 					= Int32.Parse(statusString);
			
			if(PHPChallengeHandler != null)
			{			
				PHPChallengeHandler.SendMessage("ChallengeResultResponse", status);
			}
		}
	}

	/// <summary>
	/// Forwards the status under hidechallenge to HideChallengeResponse, or -1 when hidechallenge
	/// is missing.
	/// </summary>
	public static void HideChallengeXML(string datas )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
		
		if(!rootNode.ContainsKey("hidechallenge"))
		{
			PHPChallengeHandler.SendMessage("HideChallengeResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["hidechallenge"];
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];		
		
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("HideChallengeResponse", status);
		}
	}

	/// <summary>
	/// On status 1, stores the won, lost, tied and reward counts, then fills three 2-by-6
	/// leaderboards for this week, this month and all time. Row 0 holds names and row 1 reward
	/// text. Any status, or -1 for a missing statistics element, goes to StatisticsResponse. More
	/// user elements than the table's second dimension allows throw IndexOutOfRangeException.
	/// </summary>
	public static void StatisticsXML(string datas )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
		
		if(!rootNode.ContainsKey("statistics"))
		{
			PHPChallengeHandler.SendMessage("StatisticsResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["statistics"];
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		int i;
		
		if(status == 1)
		{			
			XMLNodeList scheduleList1	= (XMLNodeList)scheduleNode["won"];
			XMLNode scheduleNode1		= (XMLNode)scheduleList1[0];
			
			string wins					= scheduleNode1["_text"] as string;
			int winsVal 				= Int32.Parse(wins);
			ChallengeStatsWins		= winsVal;
			
			
			XMLNodeList scheduleList2	= (XMLNodeList)scheduleNode["lost"];
			XMLNode scheduleNode2		= (XMLNode)scheduleList2[0];
			string loss					= scheduleNode2["_text"] as string;
			int lossVal 				= Int32.Parse(loss);
			ChallengeStatsLoss			= lossVal;
			
			
			XMLNodeList scheduleList3	= (XMLNodeList)scheduleNode["tied"];
			XMLNode scheduleNode3		= (XMLNode)scheduleList3[0];
			string tie					= scheduleNode3["_text"] as string;
			int tieVal 					= Int32.Parse(tie);
			ChallengeStatsTie		= tieVal;
			
			
			XMLNodeList scheduleList4	= (XMLNodeList)scheduleNode["reward"];
			XMLNode scheduleNode4		= (XMLNode)scheduleList4[0];
			string reward				= scheduleNode4["_text"] as string;
			int rewardVal 				= Int32.Parse(reward);
			ChallengeStatRewards		= rewardVal;
			
			
			//This Week
			XMLNodeList scheduleList5	= (XMLNodeList)scheduleNode["thisweek"];
			XMLNode scheduleNode5		= (XMLNode)scheduleList5[0];
			
			XMLNodeList schedulelist0_0	= (XMLNodeList)scheduleNode5["user"];
			// A null user lookup counts as zero users, so the table stays at its reset values of
			// "No record" and "0".
			int scheduleUserLen 		= schedulelist0_0 == null ? 0 : schedulelist0_0.Count;
			
			
			for(i = 0;i < 6;i++)
			{
				ChallengeStatThisWeek[0,i] = "No record";
				ChallengeStatThisWeek[1,i] = "0";
			}
			
			for(i = 0;i < scheduleUserLen;i++)
			{				
				XMLNode scheduleNode0_0		= (XMLNode)schedulelist0_0[i];				
				ChallengeStatThisWeek[0,i]	= scheduleNode0_0["@name"] as string;
				ChallengeStatThisWeek[1,i] 	= scheduleNode0_0["@reward"] as string;
				if(ChallengeStatThisWeek[1,i] == string.Empty)
				{
					ChallengeStatThisWeek[1,i] = "0";
				}
			}
			
			// With fewer than six users, the last user moves to column 5 and its old column is
			// reset. For example, users A, B and C end as A, B, No record, No record, No record,
			// C. With zero or six users nothing moves.
			if(scheduleUserLen < 6 && scheduleUserLen > 0)
			{
				ChallengeStatThisWeek[0,5] = ChallengeStatThisWeek[0,scheduleUserLen-1];
				ChallengeStatThisWeek[1,5] = ChallengeStatThisWeek[1,scheduleUserLen-1];
				ChallengeStatThisWeek[0,scheduleUserLen-1] = "No record";
				ChallengeStatThisWeek[1,scheduleUserLen-1] = "0";
			}
			
			
			//This Month
			XMLNodeList scheduleList6	= (XMLNodeList)scheduleNode["thismonth"];
			// The monthly table goes through the same reset, fill and move steps as the weekly
			// one.
			XMLNode scheduleNode6		= (XMLNode)scheduleList6[0];
			
			XMLNodeList schedulelist1_0	= (XMLNodeList)scheduleNode6["user"];
			int scheduleUserLen2 		= schedulelist1_0 == null ? 0 : schedulelist1_0.Count;
			
			for(i = 0;i < 6;i++)
			{
				ChallengeStatThisMonth[0,i] = "No record";
				ChallengeStatThisMonth[1,i] = "0";
			}
			
			for(i = 0;i < scheduleUserLen2;i++)
			{				
				XMLNode scheduleNode1_0		= (XMLNode)schedulelist1_0[i];
				ChallengeStatThisMonth[0,i] = scheduleNode1_0["@name"] as string;
				ChallengeStatThisMonth[1,i] = scheduleNode1_0["@reward"] as string;
				if(ChallengeStatThisMonth[1,i] == string.Empty)
				{
					ChallengeStatThisMonth[1,i] = "0";
				}
			}
			
			if(scheduleUserLen2 < 6 && scheduleUserLen2 > 0)
			{
				ChallengeStatThisMonth[0,5] = ChallengeStatThisMonth[0,scheduleUserLen2-1];
				ChallengeStatThisMonth[1,5] = ChallengeStatThisMonth[1,scheduleUserLen2-1];
				ChallengeStatThisMonth[0,scheduleUserLen2-1] = "No record";
				ChallengeStatThisMonth[1,scheduleUserLen2-1] = "0";
			}
			
			
			//All Time
			
			XMLNodeList scheduleList7	= (XMLNodeList)scheduleNode["alltime"];
			// The all-time table goes through the same reset, fill and move steps, with an empty
			// reward text again turned into "0".
			XMLNode scheduleNode7		= (XMLNode)scheduleList7[0];
			
			XMLNodeList schedulelist2_0	= (XMLNodeList)scheduleNode7["user"];
			int scheduleUserLen3 		= schedulelist2_0 == null ? 0 : schedulelist2_0.Count;
			
			for(i = 0;i < 6;i++)
			{
				ChallengeStatAllTime[0,i] = "No record";
				ChallengeStatAllTime[1,i] = "0";
			}
			
			for(i = 0;i < scheduleUserLen3;i++)
			{				
				XMLNode scheduleNode2_0		= (XMLNode)schedulelist2_0[i];
				ChallengeStatAllTime[0,i]	= scheduleNode2_0["@name"] as string;
				ChallengeStatAllTime[1,i] = scheduleNode2_0["@reward"] as string;
				
				if(ChallengeStatAllTime[1,i] == string.Empty)
				{
					ChallengeStatAllTime[1,i] = "0";
				}
			}
			
			if(scheduleUserLen3 < 6 && scheduleUserLen3 > 0)
			{
				ChallengeStatAllTime[0,5] = ChallengeStatAllTime[0,scheduleUserLen3-1];
				ChallengeStatAllTime[1,5] = ChallengeStatAllTime[1,scheduleUserLen3-1];
				ChallengeStatAllTime[0,scheduleUserLen3-1] = "No record";
				ChallengeStatAllTime[1,scheduleUserLen3-1] = "0";
			}
		}
		
		if(PHPChallengeHandler != null)
		{	
			
			PHPChallengeHandler.SendMessage("StatisticsResponse", status);
		}
	}

	/// <summary>
	/// Forwards the status under savechanges to SaveChangesXMLResponse, or -1 when savechanges is
	/// missing.
	/// </summary>
	public static void SaveChangesXML(string datas )
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(datas);
		
		if(!rootNode.ContainsKey("savechanges"))
		{
			PHPChallengeHandler.SendMessage("SaveChangesXMLResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["savechanges"];
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];
		
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("SaveChangesXMLResponse", status);
		}
	}

	/// <summary>
	/// Forwards the status under setbuddy to setAsMyBuddyXMLResponse, or -1 when setbuddy is
	/// missing.
	/// </summary>
	public static void setAsMyBuddyXML(string _data)
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		
		if(!rootNode.ContainsKey("setbuddy"))
		{
			PHPChallengeHandler.SendMessage("setAsMyBuddyXMLResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["setbuddy"];
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("setAsMyBuddyXMLResponse", status);
		}
	}

	/// <summary>
	/// Forwards the status under removebuddy to removeAsMyBuddyXMLResponse, or -1 when removebuddy
	/// is missing.
	/// </summary>
	public static void removeAsMyBuddyXML(string _data)
	{
		XMLLog("removeAsMyBuddyXML = " + _data);
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		if(!rootNode.ContainsKey("removebuddy"))
		{
			PHPChallengeHandler.SendMessage("removeAsMyBuddyXMLResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["removebuddy"];
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		XMLNode statusNode			= (XMLNode)statusList[0];
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("removeAsMyBuddyXMLResponse", status);
		}
	}

	/// <summary>
	/// On status 1 with a picpath element, stores its text in ChallengeMyPic and under the
	/// FBPicPath key. Unlike UploadImageXML it sends no message in any case, including a missing
	/// uploadimage element.
	/// </summary>
	public static void UploadFBImageXML(string _data)
	{
		XMLParser xmlParser = new XMLParser(); 		
		XMLNode rootNode = xmlParser.Parse(_data);
		if(!rootNode.ContainsKey("uploadimage"))
		{					
			return;
		}
		
		XMLNodeList scheduleList	= (XMLNodeList)rootNode["uploadimage"];
		XMLNode scheduleNode		= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList		= (XMLNodeList)scheduleNode["status"];
		
		XMLNode statusNode			= (XMLNode)statusList[0];
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		
		if(status == 1)
		{
			if(scheduleNode.ContainsKey("picpath"))
			{
				XMLNodeList imageStatusList	= (XMLNodeList)scheduleNode["picpath"];
				
				XMLNode imageStatusNode		= (XMLNode)imageStatusList[0];
				ChallengeMyPic				= imageStatusNode["_text"] as string;
				PlayerPrefs.SetString("FBPicPath", ChallengeMyPic);
			}
		}
	}
	
	/// <summary>
	/// Parses the same way as UploadFBImageXML but saves under PicPath, and it always reports: -1
	/// when uploadimage is missing, otherwise the status to UploadImageXMLResponse.
	/// </summary>
	public static void UploadImageXML(string _data)
	{
		XMLParser xmlParser 		= new XMLParser(); 		
		XMLNode rootNode 			= xmlParser.Parse(_data);
		
		if(!rootNode.ContainsKey("uploadimage"))
		{
			if(PHPChallengeHandler != null)
			{			
				PHPChallengeHandler.SendMessage("UploadImageXMLResponse", -1);
			}
			
			return;
		}
		
		XMLNodeList scheduleList 	= (XMLNodeList)rootNode["uploadimage"];
		XMLNode scheduleNode 		= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList 		= (XMLNodeList)scheduleNode["status"];		
		XMLNode statusNode			= (XMLNode)statusList[0];
				
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
		
		XMLLog("UploadImageXML 12345 :: " + status + " :: " + scheduleNode.ContainsKey("picpath"));
		
		if(status == 1)
		{
			if(scheduleNode.ContainsKey("picpath"))
			{
				XMLNodeList imageStatusList	= (XMLNodeList)scheduleNode["picpath"];
				XMLLog("1 :: " + imageStatusList);
				XMLNode imageStatusNode		= (XMLNode)imageStatusList[0];
				XMLLog("2 :: " + imageStatusNode);
				ChallengeMyPic				= imageStatusNode["_text"] as string;
		
				PlayerPrefs.SetString("PicPath", ChallengeMyPic);
			}
		}
			
		if(PHPChallengeHandler != null)
		{			
			PHPChallengeHandler.SendMessage("UploadImageXMLResponse", status);
		}
	}

	/// <summary>
	/// Sends the status under clearcompletedchallenges to clearChallengesResponse, or -1 when that
	/// element is missing.
	/// </summary>
	public static void clearChallengesXML(string _data)
	{
		XMLLog("clearChallengesXML = " + _data);
		XMLParser xmlParser 		= new XMLParser(); 		
		XMLNode rootNode 			= xmlParser.Parse(_data);
		if(!rootNode.ContainsKey("clearcompletedchallenges"))
		{
			PHPChallengeHandler.SendMessage("clearChallengesResponse", -1);
			return;
		}
		
		XMLNodeList scheduleList 	= (XMLNodeList)rootNode["clearcompletedchallenges"];
		XMLNode scheduleNode 		= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList 		= (XMLNodeList)scheduleNode["status"];		
		XMLNode statusNode			= (XMLNode)statusList[0];
				
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
				
		PHPChallengeHandler.SendMessage("clearChallengesResponse", status);		
	}

	/// <summary>
	/// Sends the status under verifyemail to verifyEmailResponse, or -1 when verifyemail is
	/// missing.
	/// </summary>
	public static void verifyEmailXML(string _data)
	{
		XMLLog("verifyEmailXML = " + _data);
		XMLParser xmlParser 		= new XMLParser(); 		
		XMLNode rootNode 			= xmlParser.Parse(_data);
		if(!rootNode.ContainsKey("verifyemail"))
		{
			PHPChallengeHandler.SendMessage("verifyEmailResponse", -1);
			return;
		}		
		
		XMLNodeList scheduleList 	= (XMLNodeList)rootNode["verifyemail"];
		XMLNode scheduleNode 		= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList 		= (XMLNodeList)scheduleNode["status"];		
		XMLNode statusNode			= (XMLNode)statusList[0];
				
		string statusString 		= statusNode["_text"] as string;
		int status 					= Int32.Parse(statusString);
				
		PHPChallengeHandler.SendMessage("verifyEmailResponse", status);		
	}
	
	/// <summary>
	/// Sends RespondAchievementsPHP2Unity a three-string array holding the oldFameShame, newFame
	/// and newShame texts in that order. The achievements element and all three children must be
	/// present, since none is checked first.
	/// </summary>
	public static void AchievementsPHP2Unity(string _data)
	{
		string[] achiResponse = new string[3];
		
		XMLLog("Achievments PHP -> Unity = " + _data);		
		XMLParser xmlParser 	= new XMLParser(); 		
		XMLNode rootNode 		= xmlParser.Parse(_data);
		
		XMLNodeList scheduleList = (XMLNodeList)rootNode["achievements"];
		XMLNode scheduleNode 	= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList 	= (XMLNodeList)scheduleNode["oldFameShame"];		
		XMLNode statusNode		= (XMLNode)statusList[0];		
		// string.Empty + object gives "" for a null text, so each array slot holds a non-null
		// string.
		achiResponse[0] = string.Empty + statusNode["_text"];
		
		XMLNodeList statusList1 = (XMLNodeList)scheduleNode["newFame"];		
		XMLNode statusNode1		= (XMLNode)statusList1[0];		
		achiResponse[1] = string.Empty + statusNode1["_text"];
		
		XMLNodeList statusList2 = (XMLNodeList)scheduleNode["newShame"];		
		XMLNode statusNode2		= (XMLNode)statusList2[0];
		achiResponse[2] = string.Empty + statusNode2["_text"];
		
		PHPChallengeHandler.SendMessage("RespondAchievementsPHP2Unity", achiResponse);	
	}
	
	/// <summary>
	/// Sends the integer points text under shareachievements to RespondGetSharePointsPHP2Unity.
	/// When that element is missing, nothing is sent.
	/// </summary>
	public static void GetSharePointsPHP2Unity(string _data)
	{
		XMLLog("Share Points PHP -> Unity = " + _data);
		XMLParser xmlParser 	= new XMLParser(); 		
		XMLNode rootNode 		= xmlParser.Parse(_data);
		if(!rootNode.ContainsKey("shareachievements"))
		{
			return;
		}
		XMLNodeList scheduleList = (XMLNodeList)rootNode["shareachievements"];
		XMLNode scheduleNode 	= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList 	= (XMLNodeList)scheduleNode["points"];		
		XMLNode statusNode		= (XMLNode)statusList[0];
		int points = Int32.Parse(statusNode["_text"] as string);
		
		PHPChallengeHandler.SendMessage("RespondGetSharePointsPHP2Unity", points);	
	}
	
	/// <summary>
	/// Status 2 carries the same three texts as AchievementsPHP2Unity and goes to
	/// RespondAchievementsPHP2Unity. Status 1 and every other value go to
	/// RespondAchievementsStatusPHP2Unity with the number. A missing achievements element sends
	/// nothing.
	/// </summary>
	public static void AchievementsStatusPHP2Unity(string _data)
	{
		XMLLog("AchievementsStatusPHP2Unity = " + _data);	
		XMLParser xmlParser 	= new XMLParser(); 		
		XMLNode rootNode 		= xmlParser.Parse(_data);
		if(!rootNode.ContainsKey("achievements"))
		{
			return;
		}
		XMLNodeList scheduleList = (XMLNodeList)rootNode["achievements"];
		XMLNode scheduleNode 	= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList 	= (XMLNodeList)scheduleNode["status"];		
		XMLNode statusNode		= (XMLNode)statusList[0];
		int status = Int32.Parse(statusNode["_text"] as string);
		
		if(status == 1)
		{
			PHPChallengeHandler.SendMessage("RespondAchievementsStatusPHP2Unity", status);
		}
		else if(status == 2)
		{
			// The texts are read with as string here, so a non-string text gives null rather than
			// the "" that AchievementsPHP2Unity would produce.
			string[] achiResponse = new string[3];
			
			XMLNodeList statusList2 = (XMLNodeList)scheduleNode["oldFameShame"];		
			XMLNode statusNode2		= (XMLNode)statusList2[0];		
			achiResponse[0] = statusNode2["_text"] as string;
			
			XMLNodeList statusList3 = (XMLNodeList)scheduleNode["newFame"];		
			XMLNode statusNode3		= (XMLNode)statusList3[0];		
			achiResponse[1] = statusNode3["_text"] as string;
		
			XMLNodeList statusList4 = (XMLNodeList)scheduleNode["newShame"];		
			XMLNode statusNode4		= (XMLNode)statusList4[0];		
			achiResponse[2] = statusNode4["_text"] as string;
			
			PHPChallengeHandler.SendMessage("RespondAchievementsPHP2Unity", achiResponse);	
		}
		else
		{
			PHPChallengeHandler.SendMessage("RespondAchievementsStatusPHP2Unity", status);	
		}
	}
	
	/// <summary>
	/// Forwards the status under offlineAchievements to RespondOfflineAchievementsStatusPHP2Unity.
	/// A missing offlineAchievements element sends nothing.
	/// </summary>
	public static void OfflineAchievementsStatusPHP2Unity(string _data)
	{
		XMLParser xmlParser 	= new XMLParser(); 		
		XMLNode rootNode 		= xmlParser.Parse(_data);
		
		if(!rootNode.ContainsKey("offlineAchievements"))
		{
			return;
		}
		XMLNodeList scheduleList = (XMLNodeList)rootNode["offlineAchievements"];
		XMLNode scheduleNode 	= (XMLNode)scheduleList[0];
		
		XMLNodeList statusList 	= (XMLNodeList)scheduleNode["status"];		
		XMLNode statusNode		= (XMLNode)statusList[0];
		
		int status = Int32.Parse(statusNode["_text"] as string);
		
		PHPChallengeHandler.SendMessage("RespondOfflineAchievementsStatusPHP2Unity", status);
	}
}
