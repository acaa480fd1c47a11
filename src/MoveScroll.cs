using UnityEngine;

/// <summary>
/// Scrolls the map at a steady speed. isStartScroll and isStopScroll are taken and cleared here.
/// </summary>
public class MoveScroll : MonoBehaviour
{
	public bool isStartScroll;
	public bool isStopScroll;
	public float speed = 1f;

	bool isScroll;

	void Update()
	{
		if (isStartScroll)
		{
			isStartScroll = false;
			isScroll = true;
		}
		if (isStopScroll)
		{
			isStopScroll = false;
			isScroll = false;
		}
		if (isScroll)
		{
			transform.position = transform.position + new Vector3(0, -speed * Time.deltaTime, 0);
		}
	}
}
