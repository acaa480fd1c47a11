/*
 * Drives a swipe demo: each frame copies the minimum length, time limit and relevance from UI
 * controls into the AnySwipe component, then shows the detected direction and fires the Swipe
 * animator trigger. Directions are tried in a fixed order, the four straight ones before the four
 * diagonals, and the first that CheckForSwipe accepts wins; with onlyUpSwipe set, only up is
 * tried. A separate timer shows "Run Out Of Time" when the left mouse button is held longer than
 * the time limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Demo : MonoBehaviour
{
	public AnySwipe anySwipe;
	public Animator swipeAnim;
    public Text swipeText;
	public InputField minLenghtInput;
	public InputField timeLimitInput;
	public Slider relevanceSlider;
	public Text relevanceLabel;
	
	public bool onlyUpSwipe;

	/// <summary>
	/// Eight direction vectors, each of length one; Awake normalizes the diagonals.
	/// </summary>
	private Vector2 swipeUp;
	private Vector2 swipeUpRight;
	private Vector2 swipeRight;
	private Vector2 swipeDownRight;
	private Vector2 swipDown;
	private Vector2 swipeDownLeft;
	private Vector2 swipeLeft;
	private Vector2 swipeLeftUp;

	/// <summary>
	/// Also the out target of float.TryParse every frame, so its starting value is overwritten on
	/// the first Update.
	/// </summary>
	private float timeLimit = -1;
	private float time;
	private bool isMouseDown;

	void Awake()
    {
		swipeUp = Vector2.up;		
		swipeUpRight = new Vector2(1f, 1f);
		swipeUpRight.Normalize();

		swipeRight = Vector2.right;
		swipeDownRight = new Vector2(1f,-1f);
		swipeDownRight.Normalize();

		swipDown = -Vector2.up;
		swipeDownLeft = new Vector2(-1f, -1f);
		swipeDownLeft.Normalize();

		swipeLeft = -Vector2.right;
		swipeLeftUp = new Vector2(-1f, 1f);
		swipeLeftUp.Normalize();
    }

	void Update ()
    {
		string lenghtValue = minLenghtInput.text;
		int length;
		// Text that is not a whole number leaves the previous minimum length in place.
		if (int.TryParse(lenghtValue, out length))
        {
			anySwipe.minLenght = length;
		}

		string limiTime = timeLimitInput.text;
		// On a failed parse TryParse sets timeLimit to 0, which skips the assignment here and the
		// hold timer below, so an empty field turns the timeout message off.
		if (float.TryParse(limiTime, out timeLimit))
        {
			anySwipe.timeLimit = timeLimit;
		}
		anySwipe.relevance = relevanceSlider.value;
		relevanceLabel.text = "Relevance\n" + relevanceSlider.value.ToString("f2");

		if (!onlyUpSwipe)
        {
            if (anySwipe.IsSwiped())
            {
                // Straight directions are tested before diagonals, so a swipe accepted by both is
                // reported as straight.
                if (anySwipe.CheckForSwipe(swipeUp))
                {
                    swipeText.text = "Swipe Up";
					swipeAnim.SetTrigger ("Swipe");
				}
                else if (anySwipe.CheckForSwipe(swipeRight))
                {
                    swipeText.text = "Swipe Right";
					swipeAnim.SetTrigger ("Swipe");
                }
                else if (anySwipe.CheckForSwipe(swipDown))
                {
                    swipeText.text = "Swipe Down";
					swipeAnim.SetTrigger ("Swipe");
                }
                else if (anySwipe.CheckForSwipe(swipeLeft))
                {
                    swipeText.text = "Swipe Left";
					swipeAnim.SetTrigger ("Swipe");
                }
				else if (anySwipe.CheckForSwipe(swipeUpRight))
				{
                    swipeText.text = "Swipe Up Right";
					swipeAnim.SetTrigger ("Swipe");
                }
				else if (anySwipe.CheckForSwipe(swipeDownRight))
				{
                    swipeText.text = "Swipe Down Right";
					swipeAnim.SetTrigger ("Swipe");
                }
				else if (anySwipe.CheckForSwipe(swipeDownLeft))
				{
                    swipeText.text = "Swipe Down Left";
					swipeAnim.SetTrigger ("Swipe");
                }
				else if (anySwipe.CheckForSwipe(swipeLeftUp))
				{
                    swipeText.text = "Swipe Up Left";
					swipeAnim.SetTrigger ("Swipe");
                }
            }
        }
		else
        {
			if (anySwipe.IsSwiped())
            {
				if (anySwipe.CheckForSwipe(swipeUp))
                {
                    swipeText.text = "Swipe Up";
					swipeAnim.SetTrigger ("Swipe");
				}
            }
        }

		// Measures the hold from the mouse press; once it passes the limit the message shows once
		// and tracking stops until the next press.
		if (timeLimit > 0)
        {
			if (Input.GetMouseButtonDown(0))
            {
                time = Time.time;
                isMouseDown = true;
			}

			if (Input.GetMouseButtonUp(0))
            {
                isMouseDown = false;
            }

			if (isMouseDown)
            {
				float elapsedTime = Time.time - time;
				if (elapsedTime > timeLimit)
                {
					swipeText.text = "Run Out Of Time";
					isMouseDown = false;
					swipeAnim.SetTrigger ("Swipe");
				}
            }
		}
    }

	/// <summary>
	/// Switches Update between testing all eight directions and testing only up.
	/// </summary>
	public void SetOnlyUpSwipe(bool isTrue)
    {
		onlyUpSwipe = isTrue;
    }
}
