using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class AdsTimeTests
{
	[Fact]
	public void Cooldown_counts_down_is_saved_at_quit_and_resumes_less_the_time_away()
	{
		string dir = Host.NewDir();
		string output = Host.Run("Title", "wait 3\ncall UserData GetTime\nset UserData maxCoin 0\nwait 1.1\ncall UserData GetTime\nwait 2\ncall UserData GetTime\n", dir);
		Host.InOrder(output, "00:00\n", "14:59\n", "14:57\n");

		// The save is moved three minutes into the past, as if the game had been closed that long.
		Dictionary<string, JsonElement> prefs = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(Host.Prefs(dir));
		Dictionary<string, JsonElement> saved = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(prefs["SaveAdsTimeData"].GetString());
		Assert.Equal(14, saved["saveNowMin"].GetInt32());
		DateTime before = DateTime.UtcNow.AddMinutes(-3);
		Dictionary<string, object> moved = new Dictionary<string, object>
		{
			["saveNowMin"] = 14, ["saveNowSec"] = saved["saveNowSec"].GetInt32(), ["saveYear"] = before.Year, ["saveMonth"] = before.Month,
			["saveDay"] = before.Day, ["saveHour"] = before.Hour, ["saveMin"] = before.Minute, ["saveSec"] = before.Second,
			["saveisAdsPlayEnabled"] = false, ["savemaxCoin"] = 1,
		};
		File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), JsonSerializer.Serialize(new Dictionary<string, string> { ["SaveAdsTimeData"] = JsonSerializer.Serialize(moved) }));
		output = Host.Run("Title", "wait 0.1\ncall UserData GetTime\n", dir);
		Assert.Matches("\n11:5\\d\n", output);
	}

	static AdsTimeData ads;

	/// <summary>Loads a saved cooldown of min:sec that was saved at the given moment.</summary>
	static void Load(int min, int sec, int maxCoin, DateTime savedAt)
	{
		if (ads == null)
		{
			ads = new GameObject("Ads").AddComponent<AdsTimeData>();
			Engine.Tick();
		}
		PlayerPrefs.SetString("SaveAdsTimeData", JsonUtility.ToJson(new AdsTimeData.U_AdsTimeData
		{
			saveNowMin = min, saveNowSec = sec, savemaxCoin = maxCoin, saveYear = savedAt.Year, saveMonth = savedAt.Month,
			saveDay = savedAt.Day, saveHour = savedAt.Hour, saveMin = savedAt.Minute, saveSec = savedAt.Second,
		}));
		ads.TimeStart();
	}

	[Fact]
	public void Time_away_is_the_difference_of_the_saved_moment_and_now()
	{
		// 59 s away borrows a minute from the seconds whatever the clock reads.
		Load(10, 20, 1, DateTime.UtcNow.AddSeconds(-59));
		Assert.Matches("^09:2[01]$", AdsTimeData.GetTime());
		// Away for as long as the minutes left or longer: the cooldown is over.
		Load(5, 0, 1, DateTime.UtcNow.AddMinutes(-7));
		Assert.Equal("00:00", AdsTimeData.GetTime());
		Assert.True(ads.isAdsPlayEnabled);
	}

	[Fact]
	public void A_tick_counts_down_and_starts_a_new_cooldown_once_an_ad_is_used()
	{
		Load(1, 0, 1, DateTime.UtcNow);
		AdsTimeData.UpdateTime();
		Assert.Equal("00:59", AdsTimeData.GetTime());
		Load(0, 0, 0, DateTime.UtcNow);
		ads.isAdsPlayEnabled = false;
		AdsTimeData.UpdateTime();
		Assert.Equal("14:59", AdsTimeData.GetTime());
		Assert.Equal(1, ads.maxCoin);
		Assert.False(ads.isAdsPlayEnabled);
	}
}
