// Stand-in for Unity Standard Assets' SmoothLookAt camera script: holds its target.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
}
