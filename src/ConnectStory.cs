using UnityEngine;

public class ConnectStory : MonoBehaviour
{
	// Set when the opening story starts.
	public bool OpenningStart;
}
