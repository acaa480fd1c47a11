/*
 * Plays the Main scene in the example host and checks the boss fight, the in-game texts per stored
 * language and the fade image against the printed objects. Entrance and Strike are script pieces
 * joined in order, and Every repeats one so a value is sampled once a second.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class MainSceneTests
{
	// The switches come on about 8 s after the entrance starts.
	const string Entrance = "enter BatBossTrigger Lamp\nwait 11\n";
	/// <summary>
	/// Both switches are lit in the same frame; each strike takes 15 off the boss bar, 100 to 85.
	/// </summary>
	const string Strike = "enter SwitchLeft Lamp\nenter SwitchRight Lamp\nwait 4\n";

	static string Every(int times, string script)
	{
		StringBuilder all = new StringBuilder();
		for (int i = 0; i < times; i++)
			all.Append(script);
		return all.ToString();
	}

	[Fact]
	public void Boss_fight_enters_drops_the_floors_and_takes_strikes()
	{
		string output = Host.Run("Main", "enter BatBossTrigger Lamp\nshow RightTo\nshow BrightenOnButton\nwait 11\nshow BatBoss\nshow Floors\nshow UIController\n" +
			"show PlayerTriggers\nshow RightTo\n" + Every(12, "wait 1\nshow Bullets\n") + Strike + "show UIController\nshow SwitchLeft\nshow SwitchRight\n");
		Host.InOrder(output, "RightTo [off] (0, 0, 0)\n  Controller (0, 0, 0)\n    JoyStick (0, 0, 0)\n      Pade (0, 0, 0)", "BrightenOnButton [off]",
			"BatBoss (-7, 6.2, 0)", "FloorLeft2 (-8, 0, 0)", "FloorRight2 (-4, 0, 0)", "BossHpBar (0, 0, 0) slider=100", "PlayerTriggers (",
			"RightTo (", "BulletGroup(Clone)", "Player 공격", "\n85\n", "BossHpBar (0, 0, 0) slider=85", "SwitchLeft (-9, 0, 0)\n  On [off] (0, 0, 0)\n  Off (0, 0, 0)",
			"SwitchRight (-5, 0, 0)\n  On [off] (0, 0, 0)\n  Off (0, 0, 0)");
	}

	[Fact]
	public void Switches_latch_one_strike_and_a_lone_switch_goes_off_after_8_seconds()
	{
		// Left is lit at 0 s and again at 4 s, yet is on at 7.9 s and off at 8.1 s, so entering
		// again keeps its first 8 s; the right switch entered twice gives one strike.
		string output = Host.Run("Main", Entrance + "enter SwitchLeft Lamp\nwait 4\nenter SwitchLeft Lamp\nwait 3.9\nshow SwitchLeft\nwait 0.2\nshow SwitchLeft\n" +
			"enter SwitchLeft Lamp\nenter SwitchRight Lamp\nwait 1\nenter SwitchRight Lamp\nwait 3\nshow BossHpBar\n");
		Host.InOrder(output, "SwitchLeft (-9, 0, 0)\n  On (0, 0, 0)", "SwitchLeft (-9, 0, 0)\n  On [off] (0, 0, 0)", "BossHpBar (0, 0, 0) slider=85");
		Assert.Single(Regex.Matches(output, "Player 공격"));
	}

	[Fact]
	public void Slam_phase_comes_only_at_55_hp_or_less_then_the_fight_resumes()
	{
		const string watch = "wait 1\nshow BatBoss\nshow PlayerTriggers\nshow MainCamera\n";
		// Two strikes leave the bar at 70: 40 samples show no slam animation, and PlayerTriggers
		// is never shown off.
		string output = Host.Run("Main", Entrance + Strike + Strike + Every(40, watch));
		Assert.DoesNotContain("AnimationID=2", output);
		Assert.DoesNotContain("PlayerTriggers [off]", output);

		// A third strike makes 55 (100 - 3 × 15), which starts the slam.
		output = Host.Run("Main", Entrance + Strike + Strike + Strike + "show Map\n" + Every(8, watch) + "show Map\n" + Every(20, watch) +
			"wait 10\nshow Map\nshow Bullets\nshow CrackPoint\nshow BossMouth\n");
		Host.InOrder(output, "\n55\n", "PlayerTriggers [off]", "BatBoss (-7, 9.75, 0) animator AnimationID=2", "MainCamera (-7, 3, 0)", "PlayerTriggers (0, 0, 0)",
			"Bullets (0, 0, 0)\nCrackPoint (-7, 0, 0)\nBossMouth (-7, 5, 0)\n");
		Assert.EndsWith("BossMouth (-7, 5, 0)\n", output);
		Assert.Matches("MainCamera \\(-(6\\.9\\d|7\\.0\\d)", output);
		MatchCollection map = Regex.Matches(output, "Map \\(0, (-[\\d.]+), 0\\)");
		// The second and third Map y values must differ, so the map's position changes during the
		// 20 s watch.
		Assert.NotEqual(map[1].Groups[1].Value, map[2].Groups[1].Value);
	}

	[Fact]
	public void In_game_texts_follow_the_stored_language()
	{
		string[] expected = { "Text0 (0, 0, 0) text=\"P A U S E\"", "Text0 (0, 0, 0) text=\"일 시 정 지\"", "Text0 (0, 0, 0) text=\"暫 停\"", "Text0 (0, 0, 0) text=\"\"" };
		for (int language = 0; language < 4; language++)
		{
			// Language index 3 leaves Text0 empty and swaps which of Text14 and the NGUI label is
			// filled.
			string output = Host.Run("Main", "call InGameLanguage LanguagemgrChange\nshow InGameLanguage\n", Host.NewDir("{\"UserLanguage\":" + language + "}"));
			Assert.Contains(expected[language], output);
			Assert.Contains(language < 3 ? "Text14 (0, 0, 0) text=\"Light Object\"" : "NguiLabel (0, 0, 0) label=\"label\"", output);
			Assert.Contains(language < 3 ? "NguiLabel (0, 0, 0) label=\"\"" : "Text14 (0, 0, 0) text=\"\"", output);
		}
	}

	[Fact]
	public void Image_fades_in_and_out_and_resets()
	{
		string output = Host.Run("Main", "call FadeImage StartFadeIn\nwait 0.5\nshow FadeImage\nwait 1\nshow FadeImage\ncall FadeImage StartFadeOut\nwait 1.5\nshow FadeImage\n" +
			"call FadeImage StartFadeIn\nwait 1.5\ncall FadeImage ReSetting\nshow FadeImage\n");
		// alpha=0. matches only a fraction, the mid-fade value; ReSetting brings a finished
		// fade-in back to 0.
		Host.InOrder(output, "FadeImage (0, 0, 0) image alpha=0.", "FadeImage (0, 0, 0) image alpha=1\n", "FadeImage (0, 0, 0) image alpha=0\n",
			"FadeImage (0, 0, 0) image alpha=0\n");
	}
}
