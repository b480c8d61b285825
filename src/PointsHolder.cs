/*
 * Plain data record linking a list button to string fields, all defaulting to empty.
 */
using UnityEngine;

public class pointsHolder
{
	public UIListButton localButton;

	public string username = "";
	public string userid = "";
	public string points = "";
	public string requestid = "";
	public string offerid = "";

}
