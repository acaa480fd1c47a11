// Replacement for the AnySwipe swipe-detection plug-in: own code, written from its callers
// (Demo.cs, ChapterManager.cs).
using UnityEngine;

public class AnySwipe : MonoBehaviour
{
	/// <summary>Shortest swipe, in pixels.</summary>
	public float minLenght = 50f;
	/// <summary>Longest press that still counts, in seconds.</summary>
	public float timeLimit = 1f;
	/// <summary>Smallest dot product of the swipe and a tested direction (0..1).</summary>
	public float relevance = 0.8f;

	Vector2 pressPosition;
	float pressTime;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressPosition = Input.mousePosition;
			pressTime = Time.time;
		}
	}

	Vector2 Swipe { get { return (Vector2)Input.mousePosition - pressPosition; } }

	/// <summary>True on the frame a press is released that travelled minLenght within timeLimit.</summary>
	public bool IsSwiped()
	{
		return Input.GetMouseButtonUp(0) && Swipe.magnitude >= minLenght && Time.time - pressTime <= timeLimit;
	}

	public bool CheckForSwipe(Vector2 direction)
	{
		return Vector2.Dot(Swipe.normalized, direction.normalized) >= relevance;
	}
}
