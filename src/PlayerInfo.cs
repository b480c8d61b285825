using UnityEngine;

public class PlayerInfo {

	public string PlayerName, ScoreboardName, facebookName, PlayerAge, PlayedMatches, PlayedInnings, PlayerProfileImageUrl;
	public bool isCaptain, isKeeper;
	public int ConfidenceLevel, ConfidenceInc;
	public float ConfidenceDec, ConfidenceVal;
	public BatsmenInfo BatsmanList;
	public BowlerInfo BowlerList;
	public Texture2D PlayerProfileImageTexture2D;
}
