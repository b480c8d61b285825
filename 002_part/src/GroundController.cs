using UnityEngine;

public class GroundController : MonoBehaviour {

	public bool ballReleased;
	public bool gamePaused;
	public bool canShowFCLPowers;

	public Vector3 UpdateCameraPosition()
	{
		return Vector3.zero; // filled by the issue for J65
	}

	public void removeGround()
	{
		// filled by the issue for J67
	}
}
