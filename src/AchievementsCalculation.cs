/*
 * Updates the game's achievement progress stored in the static CONTROLLER fields and announces
 * newly reached milestones. Callers invoke calculation through the static instance with a type
 * code, and each code selects which counter is incremented or read and which thresholds are
 * checked. Reaching a milestone can add pointsEarned to both point totals and push an achievement
 * id to AchivementHolder, though ids are pushed only while the "Ground" scene is active. The
 * "fame" checks run until CONTROLLER.HOFCompleted is set and the "shame" checks run until
 * CONTROLLER.HOSCompleted is set. Every call ends by saving points through SavePlayerPrefs and, on
 * the main menu, refreshing the landing page.
 */
using UnityEngine;

public class AchievementsCalculation : MonoBehaviour
{
	
	/// <summary>
	/// Assigned in Awake, so it is null until this component has woken, and the last instance to
	/// wake replaces any earlier one.
	/// </summary>
	public static AchievementsCalculation instance;
	public int totalAchievements ;
	/// <summary>
	/// Each powerN flag is set the first time the matching CONTROLLER.powerUpN is seen at exactly
	/// 1000, and power is true only while all nine are set. These flags live on this component
	/// rather than in CONTROLLER.
	/// </summary>
	public bool power1, power2, power3, power4, power5, power6, power7, power8, power9, power;
	
	/// <summary>
	/// Added to both CONTROLLER.earnedPoints and CONTROLLER.PowerUpPoints for each rewarded
	/// milestone, so one milestone raises each total by 50.
	/// </summary>
	private int pointsEarned = 50;
	
	protected void Awake()
	{
		instance = this;
	}
		
	/// <summary>
	/// The type checks are separate ifs rather than else-ifs, so the combined-sum checks and the
	/// completion check further down also run after the per-type work. Codes handled here are 1 to
	/// 21; any other code changes no counters but still reaches the saves at the end.
	/// </summary>
	public void calculation(int type)
	{
		
		// FAME
		if( !CONTROLLER.HOFCompleted )
		{
			// TYPE = 1
			if( type == 1 )
			{
				// The counter is incremented before the equality tests, so each milestone matches
				// exactly once as the count passes it, for example from 49 to 50 for id 18. This
				// branch pushes ids but adds no points.
				CONTROLLER.totalWonYourTurnChallenge++ ;
				
				if( CONTROLLER.totalWonYourTurnChallenge == 1 )
				{
					// The counter has already moved on even when the scene is not "Ground", so a
					// milestone reached in another scene is never pushed later, because the
					// equality will not match again.
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(17);		
					}
				}
				if( CONTROLLER.totalWonYourTurnChallenge == 50 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(18);		
					}
				}
				if( CONTROLLER.totalWonYourTurnChallenge == 100 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(19);		
					}
				}
				if( CONTROLLER.totalWonYourTurnChallenge == 500 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(20);		
					}
				}
				if( CONTROLLER.totalWonYourTurnChallenge == 1000 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(21);		
					}
				}
				if( CONTROLLER.totalWonYourTurnChallenge == 5000 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(22);		
					}
				}
				if( CONTROLLER.totalWonYourTurnChallenge == 10000 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(23);		
					}
				}
			}
			
			//TYPE = 2
			if( type == 2 )
			{
				// Same pattern as type 1, but every milestone here also adds pointsEarned to both
				// point totals.
				CONTROLLER.totalWonTheirTurnChallenge++ ;
				if( CONTROLLER.totalWonTheirTurnChallenge == 1 )
				{
					
					// Points are added before the scene check, so they are granted even when the
					// id is not pushed.
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(24);		
					}
				}
				if( CONTROLLER.totalWonTheirTurnChallenge == 50 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(25);
					}
				}
				if( CONTROLLER.totalWonTheirTurnChallenge == 100 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(26);		
					}
				}
				if( CONTROLLER.totalWonTheirTurnChallenge == 500 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(27);
					}
				}
				if( CONTROLLER.totalWonTheirTurnChallenge == 1000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(28);
					}
				}
				if( CONTROLLER.totalWonTheirTurnChallenge == 5000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(29);		
					}
				}
				if( CONTROLLER.totalWonTheirTurnChallenge == 10000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(30);		
					}
				}
			}
			
			// TYPE = 3
			if( type == 3 )
			{
				// Work happens only when the friend count has changed since the last call. The
				// tiers compare buddyList against the old savedBuddyList, so one call can cross
				// several tiers at once. For example, with a saved value of 0 and buddyList at 60,
				// ids 32 and 33 both fire, but id 31 does not, because its tier requires buddyList
				// to be below 5.
				if( CONTROLLER.savedBuddyList != CONTROLLER.PlayFriendList.Length )
				{
					if( CONTROLLER.buddyList >= 1 && CONTROLLER.buddyList < 5 && CONTROLLER.savedBuddyList < 1 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{
							AchivementHolder.instance.PushId(31);		
						}
					}
					if( CONTROLLER.buddyList >= 10 && CONTROLLER.savedBuddyList < 10 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{
							AchivementHolder.instance.PushId(32);	
						}
					}
					if( CONTROLLER.buddyList >= 50 && CONTROLLER.savedBuddyList < 50 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{
							AchivementHolder.instance.PushId(33);		
						}
					}
					if( CONTROLLER.buddyList >= 100 && CONTROLLER.savedBuddyList < 100 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{
							AchivementHolder.instance.PushId(34);
						}
					}
					if( CONTROLLER.buddyList >= 250 && CONTROLLER.savedBuddyList < 250 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{
							AchivementHolder.instance.PushId(35);		
						}
					}
					// Storing the current length means a repeat call with an unchanged list does
					// nothing.
					CONTROLLER.savedBuddyList = CONTROLLER.PlayFriendList.Length ;
				}
			}

			// SUM OF TYPE 1 and TYPE 2
			if( type == 1 || type == 2 ) 
			{
				// Requires at least one win of each kind before any sum milestone counts.
				if( (CONTROLLER.totalWonTheirTurnChallenge != 0) && (CONTROLLER.totalWonYourTurnChallenge != 0) )
				{
					// Each type 1 or type 2 call raises the sum by exactly one, so equality fires
					// once per threshold. For example, 30 wins of one kind and 19 of the other,
					// followed by a type 2 call, gives a sum of 50 and pushes id 36.
					if((CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge) == 50 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{
							AchivementHolder.instance.PushId(36);	
						}
					}
					if((CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge) == 100 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" ) 
						{
							AchivementHolder.instance.PushId(37);	
						}
					}
					if((CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge) == 500 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" ) 
						{
							AchivementHolder.instance.PushId(38);		
						}
					}
					if((CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge) == 1000 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" ) 
						{
							AchivementHolder.instance.PushId(39);		
						}
					}
				}
				
			}
			
			// type from 4 to 12 all power ups achivements
			
			if( type == 4 )
			{
				// The flag prevents a second push if type 4 is called again while powerUp1 is
				// still 1000. The same pattern applies to types 5 through 12.
				if( ( CONTROLLER.powerUp1 == 1000 ) && !power1 )
				{
					power1 = true ;
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(40);	
					}
				}
			}
			if( type == 5 )
			{
				if( ( CONTROLLER.powerUp2 == 1000 ) && !power2 )
				{
					power2 = true ;
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(41);		
					}
				}
			}
			if( type == 6 )
			{
				if( ( CONTROLLER.powerUp3 == 1000 ) && !power3 )
				{
					power3 = true ;
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(42);		
					}
				}
			}
			if( type == 7 )
			{
				if( ( CONTROLLER.powerUp4 == 1000 ) && !power4 )
				{
					power4 = true ;
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(43);		
					}
				}
			}
			if( type == 8 )
			{
				if( ( CONTROLLER.powerUp5 == 1000 ) && !power5 )
				{
					power5 = true ;
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(44);		
					}
				}
			}
			if( type == 9 )
			{
				if( ( CONTROLLER.powerUp6 == 1000 ) && !power6 )
				{
					power6 = true ;
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(45);		
					}
				}
			}
			if( type == 10 )
			{
				if( ( CONTROLLER.powerUp7 == 1000 ) && !power7 )
				{
					power7 = true ;
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(46);		
					}
				}
			}
			if( type == 11 )
			{
				if( ( CONTROLLER.powerUp8 == 1000 ) && !power8 )
				{
					power8 = true ;
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(47);
					}
				}
			}
			if( type == 12 )
			{
				if( ( CONTROLLER.powerUp9 == 1000 ) && !power9 )
				{
					power9 = true ;
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(48);	
					}
				}
			}
			
			// This recomputes power after any power-up type, so it can also drop back to false if
			// one of the flags has been cleared elsewhere.
			if( ( type == 4 ) || ( type == 5 ) || ( type == 6 ) || ( type == 7 ) || ( type == 8 ) || ( type == 9 ) || ( type == 10 ) || ( type == 11 ) || ( type == 12 ) )
			{
				if( power1 && power2 && power3 && power4 && power5 && power6 && power7 && power8 && power9 )
				{
					power = true ;	
				}
				else
				{
					power = false ;
				}
			}
			
			// TYPE = 13
			if( type == 13 )
			{
				// TOTAL CAMPAIGN COMPLETED
				CONTROLLER.totalCampaignCompleted++ ;
				// Reaching 10 completed campaigns pushes two ids at once, 49 and 50.
				if( CONTROLLER.totalCampaignCompleted == 10 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(49);
						AchivementHolder.instance.PushId(50);
					}
				}		
				if( CONTROLLER.totalCampaignCompleted == 20  )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(51);		
					}
				}	
				if( CONTROLLER.totalCampaignCompleted == 50 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(52);		
					}
				}	
				if( CONTROLLER.totalCampaignCompleted == 100 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(53);		
					}
				}	
				if( CONTROLLER.totalCampaignCompleted == 500 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(54);		
					}
				}	
				if( CONTROLLER.totalCampaignCompleted == 1000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(55);		
					}
				}	
				if( CONTROLLER.totalCampaignCompleted == 10000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(56);		
					}
				}	
			}
			
			//TYPE = 14
			if( type == 14 )
			{
				// Same change-detection scheme as type 3, with every tier reading gangCount. The
				// first tier fires when the count rises above 1 from a saved value of 1 or less.
				if( CONTROLLER.savedGangCount != CONTROLLER.gangCount )
				{
					if( CONTROLLER.gangCount > 1 && CONTROLLER.savedGangCount <= 1 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{
							AchivementHolder.instance.PushId(57);		
						}
					}
					if( CONTROLLER.gangCount >= 5 && CONTROLLER.savedGangCount < 5 )
					{					
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{
							AchivementHolder.instance.PushId(58);		
						}
					}
					if( CONTROLLER.gangCount >= 10 && CONTROLLER.savedGangCount < 10 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{
							AchivementHolder.instance.PushId(59);		
						}
					}
					if( CONTROLLER.gangCount >= 20 && CONTROLLER.savedGangCount < 20 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{
							AchivementHolder.instance.PushId(60);		
						}
					}
					if( CONTROLLER.gangCount >= 25 && CONTROLLER.savedGangCount < 25 )
					{
						
						CONTROLLER.earnedPoints += pointsEarned ;
						CONTROLLER.PowerUpPoints += pointsEarned ;
						
						if( ManageScene.activeSceneName() == "Ground" )
						{						
							AchivementHolder.instance.PushId(61);		
						}
					}
					// This records the count that was just evaluated, so only later increases can
					// cross a tier again.
					CONTROLLER.savedGangCount = CONTROLLER.gangCount ;
				}
			}
			if( type == 15 )
			{
				// Unlike types 1, 2 and 13, this branch does not increment anything. It reads
				// totalMissionLevel as set elsewhere, so calling type 15 twice while the level
				// stays at 10 adds the 50 points twice and pushes id 62 twice.
				if( CONTROLLER.totalMissionLevel == 10 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" ) 
					{
						AchivementHolder.instance.PushId(62);		
					}
				}
				if( CONTROLLER.totalMissionLevel == 50 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" ) 
					{
						AchivementHolder.instance.PushId(63);		
					}
				}
				if( CONTROLLER.totalMissionLevel == 100 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" ) 
					{
						AchivementHolder.instance.PushId(64);		
					}
				}
			}
			if( type == 16 )
			{
				// As with type 15, the count is read rather than incremented, so a repeat call at
				// an unchanged milestone value rewards again.
				if( CONTROLLER.totalMissionCompleted == 10 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" ) 
					{
						AchivementHolder.instance.PushId(65);		
					}
				}
				if( CONTROLLER.totalMissionCompleted == 50 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" ) 
					{
						AchivementHolder.instance.PushId(66);		
					}
				}
				if( CONTROLLER.totalMissionCompleted == 100 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" ) 
					{
						AchivementHolder.instance.PushId(67);		
					}
				}
				if( CONTROLLER.totalMissionCompleted == 1000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" ) 
					{
						AchivementHolder.instance.PushId(68);		
					}
				}
				if( CONTROLLER.totalMissionCompleted == 10000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" ) 
					{
						AchivementHolder.instance.PushId(69);		
					}
				}
			}
			
			
			// sharePoints must equal each threshold exactly. A value that jumps past 100000, for
			// instance, never triggers id 72.
			if( type == 21 )
			{
				if( CONTROLLER.sharePoints == 100000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(72);		
					}
				}
				if( CONTROLLER.sharePoints == 10000000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(73);		
					}
				}
				if( CONTROLLER.sharePoints == 100000000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(74);		
					}
				}
				if( CONTROLLER.sharePoints == 1000000000 )
				{
					
					CONTROLLER.earnedPoints += pointsEarned ;
					CONTROLLER.PowerUpPoints += pointsEarned ;
					
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(75);		
					}
				}
			}								
			
			if( type == 17 )
			{
				// Requires exactly two wins in each of the three tournament counters, and this
				// branch awards no points.
				if( CONTROLLER.totalWCCTournamentsWon == 2 && CONTROLLER.totalFCLTournamentsWon == 2 && CONTROLLER.totalWPLTournamentsWon == 2 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						{
							AchivementHolder.instance.PushId(70);		
						}
					}
				}
			}
			
			// The hall-of-fame check runs on every call inside the fame block, whatever the type.
			// All of its counters must match exactly, and power must be true.
			if( (CONTROLLER.totalWonTheirTurnChallenge == 10000 ) && ( CONTROLLER.PlayFriendList.Length == 250 ) && ((CONTROLLER.totalWonTheirTurnChallenge+CONTROLLER.totalWonYourTurnChallenge) >= 1000) && power && (CONTROLLER.totalWonYourTurnChallenge == 10000) && (CONTROLLER.totalWCCTournamentsWon == 500) && ( CONTROLLER.totalFCLTournamentsWon == 500) && (CONTROLLER.totalWPLTournamentsWon == 500) && (CONTROLLER.totalMissionCompleted == 100000) && (CONTROLLER.totalMissionLevel == 100 ) && ( CONTROLLER.totalCampaignCompleted == 10000 ) && (CONTROLLER.sharePoints == 100000000))
			{
				// Once this flag is set, the whole fame block is skipped on every later call.
				CONTROLLER.HOFCompleted = true ;
				
				if( ManageScene.activeSceneName() == "Ground" )
				{
					AchivementHolder.instance.PushId(71);		
				}
			}
		}
		
		// SHAME
		if( !CONTROLLER.HOSCompleted )
		{
			// The shame tiers use >= rather than ==, so once a threshold is passed, every later
			// call of the same type pushes that id again. These branches never add points.
			if( type == 18 ) 
			{
				CONTROLLER.totalLostYourTurnChallenge++ ;
				
				if( CONTROLLER.totalLostYourTurnChallenge >= 10 ) 
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(85);		
					}
				}
				if( CONTROLLER.totalLostYourTurnChallenge >= 50 ) 
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(86);		
					}
				}
				if( CONTROLLER.totalLostYourTurnChallenge >= 100 ) 
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(87);		
					}
				}
				if( CONTROLLER.totalLostYourTurnChallenge >= 500 )	
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(88);		
					}
				}
				if( CONTROLLER.totalLostYourTurnChallenge >= 1000 ) 
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(89);		
					}
				}
				if( CONTROLLER.totalLostYourTurnChallenge >= 5000 )	
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(90);		
					}
				}
			}
			if( type == 19 ) 
			{
				CONTROLLER.totalLostTheirTurnChallenge++ ;
				if( CONTROLLER.totalLostTheirTurnChallenge >= 10)
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(91);		
					}
				}
				if( CONTROLLER.totalLostTheirTurnChallenge >= 50  )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(92);		
					}
				}
				if( CONTROLLER.totalLostTheirTurnChallenge >= 100 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(93);		
					}
				}
				if( CONTROLLER.totalLostTheirTurnChallenge >= 500 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(94);		
					}
				}
				if( CONTROLLER.totalLostTheirTurnChallenge >= 1000 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(95);
					}
				}
				// This last tier uses ==, so id 96 is pushed only on the call that makes the count
				// exactly 5000.
				if( CONTROLLER.totalLostTheirTurnChallenge == 5000 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(96);		
					}
				}
			}
			
			if( type == 20 )
			{
				// Nothing is incremented here. The three loss counters must already be at 500 or
				// more, and id 97 is pushed on every type 20 call after that.
				if( CONTROLLER.totalWCCTournamentsLoss >= 500 && CONTROLLER.totalFCLTournamentsLoss >= 500 && CONTROLLER.totalWPLTournamentsLoss >= 500 )
				{
					if( ManageScene.activeSceneName() == "Ground" )
					{
						AchivementHolder.instance.PushId(97);
					}
				}
			}
			
			
			if( type == 18 || type == 19 )
			{
				// Both loss counters must be non-zero, mirroring the fame sum check, but these
				// tiers repeat on each later call because they use >=.
				if( (CONTROLLER.totalLostTheirTurnChallenge != 0 ) && (CONTROLLER.totalLostYourTurnChallenge != 0 ) )
				{
					if((CONTROLLER.totalLostTheirTurnChallenge+CONTROLLER.totalLostYourTurnChallenge) >= 500 )
					{
						if( ManageScene.activeSceneName() == "Ground" ) 
						{
							AchivementHolder.instance.PushId(98);		
						}		
					}
					if((CONTROLLER.totalLostTheirTurnChallenge+CONTROLLER.totalLostYourTurnChallenge) >= 1000 )
					{
						if( ManageScene.activeSceneName() == "Ground" ) 
						{
							AchivementHolder.instance.PushId(99);
						}
					}
				}
				
			}
			
			
			// Runs on every call while the shame block is active. Setting HOSCompleted stops all
			// shame processing from then on.
			if(CONTROLLER.totalLostYourTurnChallenge >= 10000 && CONTROLLER.totalLostTheirTurnChallenge >= 10000 && CONTROLLER.totalWCCTournamentsLoss >= 500 && CONTROLLER.totalFCLTournamentsLoss >= 500 && CONTROLLER.totalWPLTournamentsLoss >= 500 && (CONTROLLER.totalLostTheirTurnChallenge+CONTROLLER.totalLostYourTurnChallenge)>=1000)
			{
				CONTROLLER.HOSCompleted = true ;
				if( ManageScene.activeSceneName() == "Ground" ) 
				{
					AchivementHolder.instance.PushId(100);		
				}
			}
			
		}
		
		// Only the listed codes persist the achievement list here. Codes 1, 4 to 13, 18 and 20
		// skip this save.
		if( type == 2 || type == 3 || type == 15 || type == 14 || type == 16 || type == 17|| type == 21|| type == 19 )
		{
			SavePlayerPrefs.SetAchievementList();
		}
		// Both point saves run on every call, including calls whose type changed nothing.
		SavePlayerPrefs.saveUnSyncedPointsInPlayerPrefs() ;
		SavePlayerPrefs.SetPowerUpPoints() ;
		// The landing page shows the totals, so it is refreshed only when the main menu is the
		// active scene.
		if( ManageScene.activeSceneName() == "MainMenu" )
		{
			LandingPage.instance.updatePoints() ;
		}
	}
}
