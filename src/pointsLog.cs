/*
 * Plain data record of three string fields, each starting as an empty string.
 */
using UnityEngine;

public class pointsLog
{
	public string username= "";
	public string pointsGot= "";
	public string pointsSent= "";

}
