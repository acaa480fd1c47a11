/*
 * Plays the Demo scene in the example host and checks, in order, the quoted swipe text after each
 * scripted swipe, then the relevance label.
 */
using Xunit;

public class DemoSceneTests
{
	[Fact]
	public void Swipes_show_their_direction_through_demo_and_anyswipe()
	{
		string output = Host.Run("Demo",
			"swipe 100 100 100 300\nshow SwipeText\nswipe 100 100 300 300\nshow SwipeText\nswipe 100 100 300 100\nshow SwipeText\n" +
			"swipe 100 100 300 -100\nshow SwipeText\nswipe 100 100 100 -100\nshow SwipeText\nswipe 100 100 -100 -100\nshow SwipeText\n" +
			"swipe 100 100 -100 100\nshow SwipeText\nswipe 100 100 -100 300\nshow SwipeText\n" +
			// Shorter than the minimum: nothing new.
			"swipe 100 100 100 120\nshow SwipeText\n" +
			// Text that does not parse keeps the last length.
			"set MinLenghtInput text abc\nswipe 100 100 100 120\nshow SwipeText\n" +
			"call Demo SetOnlyUpSwipe true\nswipe 100 100 300 100\nshow SwipeText\nswipe 100 100 100 300\nshow SwipeText\n" +
			// Held past the one-second limit.
			"swipe 100 100 100 300 1.5\nshow SwipeText\n" +
			"set RelevanceSlider value 0.5\nshow RelevanceLabel\n");
		// The four Swipe Up Left entries are the real up-left swipe, then the short one, the one
		// after bad input and the rightward one in up-only mode, each leaving the text unchanged.
		Host.InOrder(output, "\"Swipe Up\"", "\"Swipe Up Right\"", "\"Swipe Right\"", "\"Swipe Down Right\"", "\"Swipe Down\"",
			"\"Swipe Down Left\"", "\"Swipe Left\"", "\"Swipe Up Left\"", "\"Swipe Up Left\"", "\"Swipe Up Left\"",
			"\"Swipe Up Left\"", "\"Swipe Up\"", "\"Run Out Of Time\"", "\"Relevance\\n0.50\"");
	}
}
