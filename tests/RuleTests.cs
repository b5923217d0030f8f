/*
 * These tests check the edge cases under the job tests with the same Play command driver. They
 * cover showroom wrap-around and a refused purchase, holds too short to toggle the fps counter,
 * the rate panel and ground for every level, how often completion pays, and the level cap of
 * twenty. They also cover the branches for a skipped, failed or unavailable video, a missing
 * network and remove_ads. Some tests steer these branches by setting
 * Application.internetReachability or Monetization.viewerResult before acting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void Showroom_wraps_both_ways_and_refuses_a_car_it_cannot_pay()
	{
		ToMenu();
		// 4999 is one short of the 5000 price, so buying prints Not Enough Money and leaves the
		// coins, the Car2 pref and the Buy button unchanged. Left from the first car wraps to
		// Car2, and right from there wraps back to Car1.
		PlayerPrefs.SetInt("TotalCoins", 4999);
		Run("click MainMenu.Play", "click MainMenu.LeftBtnFuntion");
		Assert.True(Shown("Car2") && !Shown("Car1"));
		Assert.Contains("Not Enough Money", Run("click MainMenu.BuyBtnFunction"));
		Assert.Equal(4999, Pref("TotalCoins"));
		Assert.Equal(0, Pref("Car2"));
		Assert.True(Shown("BuyBtn") && !Shown("SelectBtn"));
		Run("click MainMenu.RightBtnFunction");
		Assert.True(Shown("Car1") && !Shown("Car2"));
		Assert.Equal(0, Pref("BikeValue"));
	}

	[Fact]
	public void Short_holds_leave_the_fps_counter_as_it_was()
	{
		ToMenu();
		// Two holds of 1.5 s each leave the counter off, so the hold threshold lies above 1.5 s
		// and hold time does not add up across holds.
		Run("click MainMenu.Fps_On_Btn", "wait 1.5", "click MainMenu.Fps_off_Btn", "click MainMenu.Fps_On_Btn", "wait 1.5", "click MainMenu.Fps_off_Btn");
		Assert.False(Shown("Fps"));
		Assert.Equal(0, Pref("SetFps"));
	}

	[Fact]
	public void Rate_panel_and_ground_follow_the_level_number()
	{
		// For n from 0 to 20, Next_Level loads Levels n with Ground n mod 7 (13 → Ground6), and
		// exactly one level object is active. The rate panel shows only on 2, 6, 10, 14 and 18.
		ToLevel(0);
		for (int n = 0; n <= 20; n++)
		{
			PlayerPrefs.SetInt("levelnumber", n);
			Run("click Gameply_Menu.Next_Level");
			Assert.Equal(n == 2 || n == 6 || n == 10 || n == 14 || n == 18, Shown("RateUsPannel"));
			Assert.True(Shown("Levels" + n) && Shown("Ground" + n % 7));
			Assert.Single(Enumerable.Range(0, 21), i => Shown("Levels" + i));
		}
	}

	[Fact]
	public void Completion_pays_once_a_load_and_parking_counts_on_levels_4_and_10_only()
	{
		ToLevel(1);
		// On level 1, entering Clear pays 225 from zero, stores LevelID 1 and unlocks the next
		// level. A later Complete and a second Clear entry in the same load pay nothing.
		Run("enter Car1 Clear");
		Assert.Equal(225, Pref("TotalCoins"));
		Assert.Equal(1, Pref("LevelID"));
		Assert.Equal(2, Pref("locknumber1"));
		Run("collide Car1 Complete", "exit Car1 Clear", "enter Car1 Clear");
		Assert.Equal(225, Pref("TotalCoins"));
		// With LevelID 3 the parking boxes pay nothing. With LevelID 4 one box alone pays nothing,
		// while both boxes pay 175 once (225 → 400) and show the complete panel, even after
		// leaving and re-entering them.
		PlayerPrefs.SetInt("LevelID", 3);
		Run("click Gameply_Menu.Next_Level", "wait 0.1", "enter Car1 Box1", "enter Car1 Box2", "wait 0.1", "exit Car1 Box1", "exit Car1 Box2");
		Assert.Equal(225, Pref("TotalCoins"));
		PlayerPrefs.SetInt("LevelID", 4);
		Run("click Gameply_Menu.Next_Level", "wait 0.1", "enter Car1 Box1", "wait 0.1");
		Assert.Equal(225, Pref("TotalCoins"));
		Run("enter Car1 Box2", "wait 0.1", "exit Car1 Box1", "exit Car1 Box2", "enter Car1 Box1", "enter Car1 Box2", "wait 0.1");
		Assert.Equal(400, Pref("TotalCoins"));
		Assert.True(Shown("levelcomplete"));
		Assert.Equal(2, Pref("levelnumber"));
	}

	[Fact]
	public void Level_numbers_stop_at_twenty()
	{
		// At level 20, completion leaves levelnumber at 20, and Clear keeps LevelID at 20 while
		// storing locknumber20 = 2.
		PlayerPrefs.SetInt("LevelID", 20);
		ToLevel(20);
		Run("collide Car1 Complete");
		Assert.Equal(20, Pref("levelnumber"));
		Run("click Gameply_Menu.Next_Level", "wait 0.1", "enter Car1 Clear");
		Assert.Equal(20, Pref("LevelID"));
		Assert.Equal(2, Pref("locknumber20"));
	}

	[Fact]
	public void A_video_not_finished_or_not_ready_shows_the_not_available_panel()
	{
		// With no network the revive video is unavailable: the availability panel opens over the
		// revive panel and no bar comes back. Once back online, each Skipped or Failed result
		// still plays the video, then shows the panel over the fail panel until OK_AD closes it.
		Application.internetReachability = NetworkReachability.NotReachable;
		ToLevel(3);
		Run("collide Car1 Finish", "collide Car1 Finish", "collide Car1 Finish", "click CanvasControl.show_revive_ad");
		Assert.True(Shown("Ad_Availability_Pannel") && Shown("RevivePanel") && !Shown("bar1"));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Run("click CanvasControl.OK_AD", "click CanvasControl.Pause");
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
		{
			Monetization.viewerResult = result;
			Assert.Contains("[ads] unity rewardedVideo shown", Run("click CanvasControl.show_revive_ad"));
			Assert.True(Shown("Ad_Availability_Pannel") && Shown("levelfail") && !Shown("bar1"));
			Run("click CanvasControl.OK_AD");
			Assert.False(Shown("Ad_Availability_Pannel"));
		}
	}

	[Fact]
	public void Ads_wait_for_the_network_and_remove_ads_keeps_only_the_rewarded_video()
	{
		// With no network the menu starts no ads. Online, the first ShowInterstitial only starts
		// the ad SDK and the second shows the ad. With remove_ads = 1 every show call and the
		// level's banner and completion ads stay silent, while the rewarded revive video still
		// plays.
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.DoesNotContain("[ads]", ToMenu());
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		string said = Run("click Ads_Manager.ShowInterstitial");
		Assert.Contains("[ads] admob started", said);
		Assert.DoesNotContain("interstitial shown", said);
		Assert.Contains("[ads] interstitial shown", Run("click Ads_Manager.ShowInterstitial"));
		PlayerPrefs.SetInt("remove_ads", 1);
		said = Run("click Ads_Manager.ShowInterstitial", "click Ads_Manager.ShowSmallAdmobBanner", "click Ads_Manager.ShowLargeAdmobBanner",
			"click Ads_Manager.Show_Unity", "click Ads_Manager.Show_Unity_Admob", "click Ads_Manager.Show_Admob_Unity",
			"click MainMenu.Select_Level 1", "wait 6", "collide Car1 Complete");
		Assert.DoesNotContain("[ads]", said);
		Assert.Contains("[ads] unity rewardedVideo shown", Run("click CanvasControl.show_revive_ad"));
	}
}
