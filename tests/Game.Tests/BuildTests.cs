using UnityEngine;
using Xunit;

// The first commit's XMLReader and SavePlayerPrefs/LoadPlayerPrefs, as the booted game joins them.
public class BuildTests : GameTest
{
	[Fact]
	public void ServerRepliesParse()
	{
		Start();
		XMLReader.versionParseXML("<wcc><store>android</store><version>68</version><description>Faster bowling</description><link>l</link></wcc>");
		Assert.Equal(68, CONTROLLER.updatedVersion);
		Assert.Equal("Faster bowling", CONTROLLER.updateDescription);

		XMLReader.EmailLoginXML("<login><status>1</status><userid>42</userid><username>Ann</username><email>ann@example.com</email></login>");
		Assert.Equal("42", CONTROLLER.ChallengeMyUid);
		Assert.Equal("Ann", CONTROLLER.ChallengeLoginData.UserName);

		CONTROLLER.PowerUpPoints = 10;
		XMLReader.PHPChallengeHandler = GameObject.Find("PHPChallengeIntegrator");
		XMLReader.parseMyPoints("<pointsync><status>1</status><epoints>" + Encryption.encryptPointsSystem(1234, 3) +
			"</epoints><initsync>0</initsync><points>1234</points><keyvalue>3</keyvalue></pointsync>");
		Assert.Equal(1234, CONTROLLER.PowerUpPoints);
	}

	[Fact]
	public void SettingsAndQuickPlayChoicesSurviveARestart()
	{
		Start();
		CONTROLLER.gameMode = "WPL";
		CONTROLLER.BGMusicVal = 0;
		CONTROLLER.difficultyMode = "hard";
		CONTROLLER.myTeamIndex = 3;
		CONTROLLER.opponentTeamIndex = 5;
		CONTROLLER.oversSelectedIndex = 1;
		SavePlayerPrefs.SetSettingsList();
		SavePlayerPrefs.SetQuickPlayList();
		Restart();
		CONTROLLER.gameMode = "WPL";
		var loader = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		loader.GetSettingsList();
		loader.GetQuickPlayList();
		Assert.Equal(0, CONTROLLER.BGMusicVal);
		Assert.Equal("hard", CONTROLLER.difficultyMode);
		Assert.Equal(new[] { 3, 5, 1 }, new[] { CONTROLLER.myTeamIndex, CONTROLLER.opponentTeamIndex, CONTROLLER.oversSelectedIndex });
	}
}
