// Replacements for the NGUI label and the movie-player plug-in (a device stand-in: no video is
// decoded): own code, written from their callers in src/.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class MediaPlayerCtrl : MonoBehaviour
{
	public bool playing { get; private set; }

	public void Play()
	{
		playing = true;
	}
}
