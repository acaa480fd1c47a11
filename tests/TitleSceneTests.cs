/*
 * Exercises the Title scene end to end through Host. Each test builds a newline-separated command
 * script and runs it with Host.Run on "Title", sometimes against a prefs directory made by
 * Host.NewDir. The script's commands are wait, key, show, call, set, swipe, tap and net. The
 * returned text is checked with Host.InOrder, Assert.Contains, Assert.Matches or Count, and saved
 * prefs are read back through Host.Prefs. Timings in the scripts are seconds of scene time, so
 * changing a transition's duration can move a dump to the wrong side of it.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class TitleSceneTests
{
	// Skips the opening once the video plays; the first loading takes 5 s, then the title starts.
	const string Skip = "wait 7\nkey escape\nwait 5.2\n";
	/// <summary>
	/// Starts most chapter tests from the chapter panel: it skips the opening, opens the chapter
	/// panel, then waits 2.2 s so that panel's transition has settled before any paging or buying.
	/// </summary>
	const string Chapters = Skip + "call TitleSystem ChpterPanelSetActive true\nwait 2.2\n";

	/// <summary>
	/// Counts how often a literal fragment occurs in the output. Escaping keeps "(" and "."
	/// literal, and Regex.Matches counts only non-overlapping hits.
	/// </summary>
	static int Count(string output, string fragment)
	{
		return Regex.Matches(output, Regex.Escape(fragment)).Count;
	}

	[Fact]
	public void Opening_plays_logo_video_and_cues_then_loading_then_title()
	{
		// The escape at 0.6 s comes before the video, so the second dump still shows the logo
		// running. The later dumps at 28.6 s, 83.6 s and 90.6 s catch the cue, the loading screen
		// and then the title.
		string output = Host.Run("Title",
			"wait 0.3\nshow PlayGroundLogo\nwait 0.3\nkey escape\nshow PlayGroundLogo\nwait 6\nshow OpeningSystem\nshow NewSoundMgr\n" +
			"wait 22\nshow Effect\nwait 55\nshow OpeningLoading\nwait 2\nshow OpeningLoading\nshow Music\nwait 5\nshow OpeningSystem\nshow TitleTouch\nshow UserData\n");
		Host.InOrder(output, "PlayGroundLogo [off]", "PlayGroundLogo (", "OpeningUI (", "OpeningVideoPanel (0, 0, 0) movie playing",
			"Music (0, 0, 0) audio=OpeningStory playing", "Effect (0, 0, 0) audio=OpeningCue playing", "OpeningLoading [off]",
			"OpeningLoading (", "Music (0, 0, 0) audio=LoadingBgm playing", "OpeningSystem [off]", "TitleTouch (0, 0, 0)");
		// A single match means the shown UserData is active, because an inactive one would print
		// "[off]", and it is not listed twice.
		Assert.Equal(1, Count(output, "UserData ("));
	}

	[Fact]
	public void Back_key_skips_the_opening_only_once_the_video_has_started_and_the_title_starts_once()
	{
		// Held for two frames near the story's end: neither the second frame nor the story's own end starts the title early.
		string output = Host.Run("Title", "wait 4\nkey escape\nshow OpeningLoading\nwait 78\nkey escape\nkey escape\nshow OpeningLoading\nwait 4\nshow TitleTouch\n" +
			"wait 1.1\nshow TitleTouch\n");
		// The escape at 4 s leaves loading off. The two escapes at 82 s bring it up. TitleTouch is
		// still off 4 s later and on after another 1.1 s.
		Host.InOrder(output, "OpeningLoading [off]", "OpeningLoading (", "TitleTouch [off]", "TitleTouch (0, 0, 0)");
	}

	[Fact]
	public void Start_type_1_lands_on_the_stored_chapter_with_review_and_pending_store()
	{
		// "%" marks where each variant splices extra keys, and the base run removes it. Two
		// variants repeat a key already present, so the test expects the later value to be the one
		// read.
		const string prefs = "{\"TitleStartType\":1,\"NowChapter\":3,\"UserChapterBuyList\":3,\"NowStage\":5,\"StageClearScore5\":1%}";
		// isShop is set at 0.1 s, before the title loads. After the panels show, the first escape
		// goes to ChapterUI, the store is closed, and the second escape returns to the title.
		const string script = "wait 0.1\nset UserData isShop true\n" + Skip + "wait 2.2\nshow ReviewPanel\nshow StorePanel\nshow Chapter3\nshow Music\n" +
			"key escape\nwait 1.5\nshow ChapterUI\ncall TitleSystem StorePanelSetActive false\nkey escape\nwait 1.5\nshow TitleTouch\n";
		string output = Host.Run("Title", script, Host.NewDir(prefs.Replace("%", "")));
		Host.InOrder(output, "ReviewPanel (", "StorePanel (", "Chapter3 (", "Lock3 [off]", "audio=TitleBgm playing",
			"ChapterUI (", "TitleTouch (0, 0, 0)");

		// No review prompt once reviewed, for an uncleared stage, or for a stage not in 2, 5, 10, 16.
		foreach (string other in new[] { ",\"ReviewCheak\":1", ",\"StageClearScore5\":0", ",\"NowStage\":3,\"StageClearScore3\":1" })
			Assert.Contains("ReviewPanel [off]", Host.Run("Title", script, Host.NewDir(prefs.Replace("%", other))));
	}

	[Fact]
	public void Title_leads_to_chapter_one_with_a_loading_tip_and_the_back_key_returns()
	{
		// LoadingPanel is dumped right after opening the chapter panel. After 2.2 s the title
		// touch is off and chapter 1 is up, and 0.1 s after an escape ChapterUI is off. TitleTouch
		// returns 0.2 s later.
		string output = Host.Run("Title", Skip + "call TitleSystem ChpterPanelSetActive true\nshow LoadingPanel\nwait 2.2\nshow TitleTouch\nshow Chapter1\n" +
			"key escape\nwait 0.1\nshow ChapterUI\nwait 0.2\nshow TitleTouch\n");
		// Requires a non-empty loading tip that ends with the Japanese full stop.
		Assert.Matches("LoadingTip \\(0, 0, 0\\) text=\"[^\"]+。\"", output);
		Host.InOrder(output, "TitleTouch [off]", "Chapter1 (", "ChapterUI [off]", "TitleTouch (0, 0, 0)");
	}

	[Fact]
	public void Swipes_and_arrows_page_through_chapters_with_the_stored_locks()
	{
		// The 100→300 swipe on chapter 1 leaves it there, and 300→100 advances. RightButton then
		// moves from 2 to 3 and from 3 to 4. The final swipe back and LeftButton land on chapter
		// 2.
		string output = Host.Run("Title", Chapters +
			"swipe 100 100 300 100\nwait 1.2\nshow Chapter1\nswipe 300 100 100 100\nwait 1.2\nshow Chapter2\n" +
			"call TitleSystem RightButton\nwait 1.2\nshow Chapter3\ncall TitleSystem RightButton\nwait 1.2\nshow ChapterUI\n" +
			"swipe 300 100 100 100\nwait 1.2\nshow Chapter4\nswipe 100 100 300 100\nwait 1.2\ncall TitleSystem LeftButton\nwait 1.2\nshow Chapter2\n",
			Host.NewDir("{\"UserChapterBuyList\":3}"));
		// With a stored buy list of 3, chapters 2 and 3 are unlocked with their stage buttons on.
		// Chapter 4 shows its lock, and its stage button is off.
		Host.InOrder(output, "Chapter1 (", "Chapter2 (0, 0, 0)\n  StageButton (0, 0, 0)\n  Lock2 [off]",
			"Chapter3 (0, 0, 0)\n  StageButton (0, 0, 0)\n  Lock3 [off]",
			"ChapterBackGround (0, 0, 0) rawimage alpha=0.2", "Chapter4 (0, 0, 0)\n    StageButton [off] (0, 0, 0)\n    Lock4 (0, 0, 0)",
			"RightButton [off]", "Chapter4 (", "Chapter2 (");

		// Back on chapter 1 from a locked chapter 2, its lock is hidden.
		output = Host.Run("Title", Chapters + "call TitleSystem RightButton\nwait 1.2\nshow Lock2\nswipe 100 100 300 100\nwait 1.2\nshow Lock2\n");
		Host.InOrder(output, "Lock2 (", "Lock2 [off]");
	}

	[Fact]
	public void Buying_chapters_takes_stars_or_shows_the_error_panel()
	{
		// Trace: buying 3 first fails with PreviousLocked because 2 is unbought, and the tap
		// closes it. Buying 2 takes 150 of the 160 stars. Buying 3 with 10 left shows TooFewStars,
		// and escape closes that.
		string dir = Host.NewDir("{\"UserStar\":160}");
		string output = Host.Run("Title", Chapters + "call TitleSystem RightButton\nwait 1.2\n" +
			"call TitleSystem ChapterBuy 3\nshow ErrorPanel\ntap 5 5\nshow ErrorPanel\n" +
			"call TitleSystem ChapterBuy 2\nshow Chapter2\ncall TitleSystem ChapterBuy 3\nshow ErrorPanel\nkey escape\nshow ErrorPanel\n", dir);
		Host.InOrder(output, "ErrorPanel (0, 0, 0)\n  TooFewStars [off] (0, 0, 0)\n  ErrorMessage [off] (0, 0, 0)\n  PreviousLocked (0, 0, 0)",
			"ErrorPanel [off]", "Chapter2 (0, 0, 0)\n  StageButton (0, 0, 0)\n  Lock2 [off]",
			"ErrorPanel (0, 0, 0)\n  TooFewStars (0, 0, 0)", "ErrorPanel [off]");
		// 160 − 150 = 10 stars left after the one successful purchase.
		Assert.Contains("\"UserStar\": 10", Host.Prefs(dir));
		Assert.Contains("\"UserChapterBuyList\": 2", Host.Prefs(dir));
	}

	[Fact]
	public void In_app_chapter_unlock_opens_to_chapter_three_and_turns_ads_off()
	{
		string dir = Host.NewDir();
		// InAppChapterBuy runs from an empty prefs directory, yet unlocks chapter 2 straight away
		// with no stars.
		string output = Host.Run("Title", Chapters + "call TitleSystem RightButton\nwait 1.2\ncall TitleSystem InAppChapterBuy\nshow Chapter2\n", dir);
		Assert.Contains("Chapter2 (0, 0, 0)\n  StageButton (0, 0, 0)\n  Lock2 [off]", output);
		// The purchase writes three keys: ads off, buy list 3, and the in-app flag, in that order
		// within the saved prefs.
		Host.InOrder(Host.Prefs(dir), "\"UserIsAds\": 0", "\"UserChapterBuyList\": 3", "\"InAppChapterBuy\": 1");
	}

	[Fact]
	public void Shop_opens_with_its_texts_and_skin_achievements_and_the_back_key_returns()
	{
		// The first OnBoard signs in, so the second lists achievements. With UserLevel 4 those are
		// LV2 to LV4. After the escape the shop closes and clears its star text.
		string output = Host.Run("Title", Chapters + "call TitleSystem OnBoard\ncall TitleSystem ShopUIPanelOn\nshow ShopUI\nshow ChapterUI\n" +
			"call TitleSystem OnBoard\nwait 1.1\nkey escape\nwait 0.2\nshow ShopUI\nshow ChapterUI\n", Host.NewDir("{\"UserStar\":42,\"UserLevel\":4}"));
		Host.InOrder(output, "ShopStar (0, 0, 0) text=\"42\"", "ShopLevel (0, 0, 0) text=\"4\"", "ChapterUI [off]",
			"Achievements: LV2, LV3, LV4\n", "ShopUI [off] (0, 0, 0)\n  ShopStar (0, 0, 0) text=\"\"", "ChapterUI (");
	}

	[Fact]
	public void Ads_panel_swaps_closes_on_the_back_key_and_starts_the_main_scene()
	{
		// NoneAdsButton swaps the ask view for the none view. Escape closes the panel, restores
		// the ask view and brings back ChapterUI. The stage start button shows an ad, then
		// loading, then the Main scene, whose objects are dumped 3.1 s later.
		string output = Host.Run("Title", Chapters + "set AdsPanel active true\ncall TitleSystem NoneAdsButton\nshow AdsPanel\nkey escape\nshow AdsPanel\nshow ChapterUI\n" +
			"wait 1.1\nset AdsPanel active true\ncall TitleSystem AdsPanelStageStartButton\nshow AdsPanel\nshow LoadingPanel\nwait 3.1\nshow UserData\nshow BatBoss\n");
		Host.InOrder(output, "AdsPanel (0, 0, 0)\n  AdsAsk [off] (0, 0, 0)\n  AdsNone (0, 0, 0)",
			"AdsPanel [off] (0, 0, 0)\n  AdsAsk (0, 0, 0)\n  AdsNone [off] (0, 0, 0)", "ChapterUI (",
			"Ad shown", "AdsPanel [off]", "LoadingPanel (", "Scene Main", "UserData (", "BatBoss (");
	}

	[Fact]
	public void Cloud_save_then_load_restores_the_purchase_and_fails_offline_or_signed_out()
	{
		string dir = Host.NewDir("{\"InAppChapterBuy\":1,\"UserChapterBuyList\":3,\"UserIsAds\":0}");
		// Opening the cloud panel mutes Lamp3D, and saving closes it and unmutes. CloudLodingOff
		// then hides the loading frame and clears the result text.
		string output = Host.Run("Title", Skip + "call TitleSystem OnBoard\ncall TitleSystem CloudPanelSetActive true\nshow Lamp3D\n" +
			"call TitleSystem CloudSavePanelSetActive true\ncall TitleSystem CloudSaveButton\nshow CloudPanel\nshow Lamp3D\nshow CloudLoading\n" +
			"call TitleSystem CloudLodingOff\nshow CloudLoading\n", dir);
		Host.InOrder(output, "Lamp3D (0, 0, 0) audio=none muted", "CloudPanel [off]", "Lamp3D (0, 0, 0) audio=none\n",
			"CloudLoading (0, 0, 0)\n  Frame (0, 0, 0)\n    Spinner [off] (0, 0, 0)\n      SaveLoadText (0, 0, 0) text=\"セーブ中\"\n" +
			"    Result (0, 0, 0) text=\"セーブ成功!\"\n    Close (0, 0, 0)",
			"CloudLoading [off] (0, 0, 0)\n  Frame (0, 0, 0)\n    Spinner [off] (0, 0, 0)\n      SaveLoadText (0, 0, 0) text=\"セーブ中\"\n    Result [off] (0, 0, 0) text=\"\"");

		// Deleting local prefs makes the next run's restored values come only from the cloud copy.
		File.Delete(Path.Combine(dir, "PlayerPrefs.json"));
		output = Host.Run("Title", Skip + "call TitleSystem OnBoard\ncall TitleSystem CloudLoadButton\nshow Result\n", dir);
		Assert.Contains("text=\"ロード成功!\"", output);
		Host.InOrder(Host.Prefs(dir), "\"UserChapterBuyList\": 3", "\"UserIsAds\": 0", "\"InAppChapterBuy\": 1");

		// The save fails with the network off. The load succeeds once it is back on, still reading
		// the earlier save.
		output = Host.Run("Title", Skip + "call TitleSystem OnBoard\nnet off\ncall TitleSystem CloudSaveButton\nshow Result\n" +
			"call TitleSystem CloudLodingOff\nnet on\ncall TitleSystem CloudLoadButton\nshow Result\n", dir);
		Host.InOrder(output, "text=\"セーブ失敗…\"", "text=\"ロード成功!\"");
		// Without OnBoard there is no sign-in, so loading fails even online.
		output = Host.Run("Title", Skip + "call TitleSystem CloudLoadButton\nshow Result\n", dir);
		Assert.Contains("text=\"ロード失敗…\"", output);
	}

	[Fact]
	public void Google_play_button_signs_in_when_needed_and_lists_achievements()
	{
		// The offline press fails to log in and the online one succeeds. The third press is
		// already signed in, so only two login lines appear.
		string output = Host.Run("Title", Skip + "net off\ncall TitleSystem OnBoard\nnet on\ncall TitleSystem OnBoard\ncall TitleSystem OnBoard\n");
		Host.InOrder(output, "Achievements: not signed in", "Login failed", "Achievements: not signed in", "Login success", "Achievements: \n");
		Assert.Equal(2, Count(output, "Login "));
	}

	[Fact]
	public void Review_button_opens_the_store_page_online_and_stays_offline()
	{
		string dir = Host.NewDir();
		// The offline ReviewButton leaves the panel open without opening the store page. The
		// online press opens it once and closes the panel, and NoneReviewButton closes a reopened
		// one. Either way ReviewCheak is stored as 1.
		string output = Host.Run("Title", Skip + "call TitleSystem ReviewPanelOn\nnet off\ncall TitleSystem ReviewButton\nshow ReviewPanel\n" +
			"net on\ncall TitleSystem ReviewButton\nshow ReviewPanel\ncall TitleSystem ReviewPanelOn\ncall TitleSystem NoneReviewButton\nshow ReviewPanel\n", dir);
		Host.InOrder(output, "ReviewPanel (", "OpenURL https://play.google.com/store/apps/details?id=com.example.lightgame", "ReviewPanel [off]",
			"ReviewPanel [off]");
		Assert.Equal(1, Count(output, "OpenURL"));
		Assert.Contains("\"ReviewCheak\": 1", Host.Prefs(dir));
	}

	[Fact]
	public void Achievements_unlock_by_their_thresholds_for_the_signed_in_user()
	{
		// Stages 1–11 and 13 at score 3, 12 at 2 and 18 at 0, level 3 and ads off give exactly the
		// achievement list expected at the end.
		const string prefs = "{\"StageClearScore1\":3,\"StageClearScore2\":3,\"StageClearScore3\":3,\"StageClearScore4\":3,\"StageClearScore5\":3,\"StageClearScore6\":3," +
			"\"StageClearScore7\":3,\"StageClearScore8\":3,\"StageClearScore9\":3,\"StageClearScore10\":3,\"StageClearScore11\":3,\"StageClearScore12\":2,\"StageClearScore13\":3," +
			"\"StageClearScore18\":0,\"UserLevel\":3,\"UserIsAds\":0}";
		string output = Host.Run("Title", Skip + "call TitleSystem NormalClearAchievements\ncall TitleSystem OnBoard\n" +
			"call TitleSystem NormalClearAchievements\ncall TitleSystem HardClearAchievements\ncall TitleSystem BuySkinAchievements\n" +
			"call TitleSystem InAppAchievements\ncall TitleSystem OnBoard\n", Host.NewDir(prefs));
		Host.InOrder(output, "Login success", "UnLock CH1CLEAR success", "Achievements: CH1CLEAR, CH2CLEAR, CH1CLEARALL, LV2, LV3, InApp\n");
		// The pre-sign-in NormalClearAchievements call adds no second CH1CLEAR unlock line.
		Assert.Equal(1, Count(output, "UnLock CH1CLEAR success\n"));
	}

	[Fact]
	public void Star_popup_shows_the_count_and_closes_after_a_tap_or_the_back_key()
	{
		// After the tap the panel is still up at 0.1 s and off at 0.2 s with its count cleared. An
		// escape closes the second popup within 0.25 s.
		string output = Host.Run("Title", Skip + "call TitleSystem GetStarPanelSetActive true 30\nshow StarCount\ntap 5 5\nwait 0.1\nshow GetStarPanel\n" +
			"wait 0.1\nshow GetStarPanel\ncall TitleSystem GetStarPanelSetActive true 5\nkey escape\nwait 0.25\nshow GetStarPanel\n");
		Host.InOrder(output, "StarCount (0, 0, 0) text=\"+30個獲得!\"", "GetStarPanel (", "GetStarPanel [off] (0, 0, 0)\n  Panel (0, 0, 0)\n    StarCount (0, 0, 0) text=\"\"",
			"GetStarPanel [off]");
	}
}
