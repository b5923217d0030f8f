/*
 * Each test starts the game from fresh prefs and statics through Play, drives it with GameStart
 * command lines ("wait", "click Class.Method" with an optional number, "collide", "enter",
 * "exit"), and then checks which objects are active, the stored prefs and the printed lines tagged
 * [ads], [analytics] or [url]. Most tests begin with ToMenu or ToLevel, which first wait past the
 * ten-second loading screen. Run returns only what its own lines printed, so assertions on its
 * result see just that slice of the log. The waits are sized to fall on either side of the delays
 * being checked.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, driven through the start's scenes and commands.</summary>
public class JobTests : Play
{
	/// <summary>
	/// Splits the captured output into lines and trims a trailing carriage return so that CRLF
	/// output still matches. It keeps only the lines starting with the tag, in print order, so the
	/// array assertions also check order.
	/// </summary>
	static string[] Lines(string said, string prefix) => said.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(prefix)).ToArray();

	[Fact]
	public void Loading_screen_stays_ten_seconds_then_opens_the_menu_and_starts_the_ads()
	{
		// The loading panel is active before any wait. The ads have started by nine seconds, but
		// the menu appears only once the full ten seconds have passed, which the 9 + 1 split pins
		// down.
		Assert.True(Shown("LoadingPanel"));
		string said = Run("wait 9");
		Assert.Contains("[ads] admob started", said);
		Assert.Contains("[ads] unity ads started", said);
		Assert.False(Shown("MainMenu"));
		Run("wait 1");
		Assert.True(Shown("MainMenu"));
		Assert.False(Shown("LoadingPanel"));
	}

	[Fact]
	public void Menu_navigation_goes_forward_and_back()
	{
		ToMenu();
		Animator rig = GameObject.Find("CameraRig").GetComponent<Animator>();
		Run("click MainMenu.Play");
		// Play opens the car showroom ("panel") and sets the camera rig's Start flag. Choosing the
		// car one step to the right stores BikeNumber 1 and moves on to mode selection, which
		// clears the flag again.
		Assert.True(Shown("panel") && !Shown("MainPanel") && rig.GetBool("Start"));
		Run("click MainMenu.RightBtnFunction", "click MainMenu.SelectButton");
		Assert.Equal(1, Pref("BikeNumber"));
		Assert.True(Shown("ModeSelection") && !Shown("panel") && !rig.GetBool("Start"));
		Run("click MainMenu.Beginner_Mode");
		Assert.True(Shown("LevelSelection") && !Shown("ModeSelection"));
		// Each back button returns to the screen that opened it, so going back from mode selection
		// reopens the showroom with the rig flag set again.
		Run("click MainMenu.levelllBack", "click MainMenu.Pro_Mode");
		Assert.True(Shown("ProLevelSelection") && !Shown("LevelSelection"));
		Run("click MainMenu.back_from_pro_Levels", "click MainMenu.Back_From_Mode");
		Assert.True(Shown("panel") && !Shown("ModeSelection") && rig.GetBool("Start"));
		Run("click MainMenu.back", "click MainMenu.Quit");
		Assert.True(Shown("Quitpanel") && !Shown("MainPanel"));
		// No closes the quit panel so Quit can be clicked again, and the Yes click is expected to
		// make GameStart.Run return false.
		Run("click MainMenu.No", "click MainMenu.Quit");
		Assert.False(GameStart.Run("click MainMenu.Yes"));
	}

	[Fact]
	public void Showroom_prices_buys_and_selects_cars()
	{
		ToMenu();
		// 6000 coins cover the second car's price of 5000 and leave the 1000 asserted after
		// buying.
		PlayerPrefs.SetInt("TotalCoins", 6000);
		Run("click MainMenu.Play", "click MainMenu.RightBtnFunction");
		Assert.True(Shown("Car2") && !Shown("Car1") && Shown("BuyBtn") && !Shown("SelectBtn"));
		Assert.Equal("5000", Script<MainMenu>().PriceText.text);
		Run("click MainMenu.BuyBtnFunction");
		Assert.Equal(1000, Pref("TotalCoins"));
		Assert.True(Shown("SelectBtn") && !Shown("BuyBtn") && !Shown("BusPrice"));
		// After stepping left and back right, the owned car still shows Select, so the purchase is
		// kept across showroom moves.
		Run("click MainMenu.LeftBtnFuntion", "click MainMenu.RightBtnFunction");
		Assert.True(Shown("SelectBtn"));
		// Cars switches between the two cars, storing Car as 1 and then 2.
		Run("click MainMenu.Cars");
		Assert.True(Shown("Car1") && !Shown("Car2"));
		Assert.Equal(1, Pref("Car"));
		Run("click MainMenu.Cars");
		Assert.Equal(2, Pref("Car"));
	}

	[Fact]
	public void Menu_shows_the_coins()
	{
		ToMenu();
		PlayerPrefs.SetInt("TotalCoins", 350);
		// The coins are set after the menu is already open, so the label must refresh while the
		// menu runs and not only when it opens.
		Run("wait 0.1");
		Assert.Equal("350", Script<MainMenu>().CoinsText.text);
	}

	[Fact]
	public void Level_lists_follow_progress()
	{
		// locknumber3 = 2 unlocks the beginner button at index 3 and leaves index 4 locked.
		// Locked5 = 2 does the same for pro index 5, while pro index 3 stays locked. Both are set
		// before ToMenu so the menu reads them as it opens.
		PlayerPrefs.SetInt("locknumber3", 2);
		PlayerPrefs.SetInt("Locked5", 2);
		ToMenu();
		MainMenu menu = Script<MainMenu>();
		Assert.True(menu.ButnInt[3].interactable && !menu.Locked[3].activeSelf);
		Assert.True(!menu.ButnInt[4].interactable && menu.Locked[4].activeSelf);
		Assert.True(menu.Pro_Mode_Btns[5].interactable && !menu.Lock_Pro_Mode[5].activeSelf);
		Assert.True(!menu.Pro_Mode_Btns[3].interactable && menu.Lock_Pro_Mode[3].activeSelf);
	}

	[Fact]
	public void Beginner_level_opens_five_seconds_after_its_button()
	{
		ToMenu();
		// One click shows the loading panel, hides the small banner and stores levelnumber 3 at
		// once. The menu is still up at 4.8 s, and the level is up by 5.1 s.
		string said = Run("click MainMenu.Select_Level 3");
		Assert.True(Shown("Loading"));
		Assert.Contains("[ads] banner Banner hidden", said);
		Assert.Equal(3, Pref("levelnumber"));
		Run("wait 4.8");
		Assert.True(Shown("MainMenu"));
		Run("wait 0.3");
		// The ground index is the level number mod 7, as RuleTests checks for every level, so
		// level 3 uses Ground3.
		Assert.True(Shown("Levels3") && Shown("Ground3"));
	}

	[Fact]
	public void Pro_level_opens_with_the_chosen_car_at_its_spawn()
	{
		// BikeNumber 1 picks the second car, so Car1 must stay hidden and Car2 must stand at pro
		// level 5's spawn, where x is 50.
		PlayerPrefs.SetInt("BikeNumber", 1);
		ToMenu();
		Run("click MainMenu.Pro_Level_Selection 5");
		Assert.Equal(5, Pref("LevelID"));
		Run("wait 5.2");
		Assert.True(Shown("ProLevels5") && Shown("D_Light") && Shown("Ground_Plane") && !Shown("Car1"));
		Assert.Equal(50, GameObject.Find("Car2").transform.position.x);
	}

	[Fact]
	public void Next_returns_to_the_level_list_last_played()
	{
		ToLevel(1);
		// Next in gameplay reopens the list the player came from, without the loading panel: the
		// beginner list after a beginner level, the pro list after a pro level.
		Run("click Gameply_Menu.Next", "wait 0.2");
		Assert.True(Shown("LevelSelection") && !Shown("MainPanel") && !Shown("Loading"));
		Run("click MainMenu.Pro_Level_Selection 2", "wait 5.2", "click Gameply_Menu.Next", "wait 0.2");
		Assert.True(Shown("ProLevelSelection") && !Shown("LevelSelection"));
	}

	[Fact]
	public void Sound_buttons_pause_and_resume_audio()
	{
		ToMenu();
		// Each sound button is swapped for the other: SoundOn pauses the audio listener and shows
		// SOundOff, and SoundOff undoes both.
		Run("click MainMenu.SoundOn");
		Assert.True(AudioListener.pause && Shown("SOundOff") && !Shown("SOundOn"));
		Run("click MainMenu.SoundOff");
		Assert.True(!AudioListener.pause && Shown("SOundOn") && !Shown("SOundOff"));
	}

	[Fact]
	public void Long_hold_toggles_the_fps_counter_in_menu_and_gameplay()
	{
		ToMenu();
		// A hold is a down click, a wait of 2.1 s and an up click. A hold stores SetFps 1, and the
		// counter reads 50 FPS both in the menu and after a level loads.
		Run("click MainMenu.Fps_On_Btn", "wait 2.1", "click MainMenu.Fps_off_Btn");
		Assert.Equal(1, Pref("SetFps"));
		Assert.Equal("50 FPS", GameObject.Find("Fps").GetComponent<Text>().text);
		Run("click MainMenu.Select_Level 1", "wait 6");
		Assert.Equal("50 FPS", GameObject.Find("Fps").GetComponent<Text>().text);
		// The second hold switches the counter off once the wait ends, without its up click, and
		// stores SetFps 0.
		Run("click Gameply_Menu.Next", "wait 0.2", "click MainMenu.Fps_On_Btn", "wait 2.1");
		Assert.False(Shown("Fps"));
		Assert.Equal(0, Pref("SetFps"));
	}

	[Fact]
	public void Links_open_their_addresses()
	{
		ToMenu();
		// Each link button prints one [url] line, so the expected array checks both the addresses
		// and the click order.
		string said = Run("click MainMenu.More", "click MainMenu.PrivacyPolicy", "click MainMenu.RateUs");
		Assert.Equal(new[]
		{
			"[url] https://play.google.com/store/apps/developer?id=Sample+Studio",
			"[url] https://studio.example/privacy-policy",
			"[url] https://play.google.com/store/apps/details?id=com.example.parking.game",
		}, Lines(said, "[url]"));
	}

	[Fact]
	public void Level_set_up_shows_the_level_its_ground_and_the_chosen_car()
	{
		PlayerPrefs.SetInt("BikeNumber", 1);
		// LevelTwenty is clicked straight from the menu. Level 20 uses Ground6 (20 mod 7), opens
		// the controls panel rather than the rate panel, and has no D_Light, unlike the pro level.
		Run("wait 10.1", "click MainMenu.LevelTwenty", "wait 6");
		Assert.True(Shown("Levels20") && Shown("Ground6") && Shown("Car2") && !Shown("Car1"));
		Assert.True(Shown("ControlsPannel") && !Shown("RateUsPannel") && !Shown("D_Light"));
	}

	[Fact]
	public void Steering_choice_sets_the_controller_and_cycles()
	{
		ToLevel(1);
		// Opening the controls stores Control 1. Steering stores 2, picks the wheel, closes the
		// panel and restores normal time. Each further change_Controls click cycles to 3
		// (accelerometer), then back to 1 (neither input).
		Run("click Gameply_Menu.change_Controls");
		Assert.Equal(1, Pref("Control"));
		Run("click Gameply_Menu.Steering");
		Assert.True(RCC_Settings.instance.useSteeringWheelForSteering && !RCC_Settings.instance.useAccelerometerForSteering);
		Assert.True(Pref("Control") == 2 && !Shown("ControlsPannel") && Time.timeScale == 1);
		Run("click Gameply_Menu.change_Controls");
		Assert.True(Pref("Control") == 3 && RCC_Settings.instance.useAccelerometerForSteering && !RCC_Settings.instance.useSteeringWheelForSteering);
		Run("click Gameply_Menu.change_Controls");
		Assert.True(Pref("Control") == 1 && !RCC_Settings.instance.useAccelerometerForSteering && !RCC_Settings.instance.useSteeringWheelForSteering);
	}

	[Fact]
	public void Rate_prompt_opens_the_store_only_when_asked()
	{
		// Level 2 opens with the rate panel. May_Be_Later prints no [url] line and switches to the
		// controls panel. Next_Level reloads level 2, because levelnumber is still 2, so the panel
		// is back for Rate_Us_Now, which prints one store address and makes the same switch.
		ToLevel(2);
		Assert.True(Shown("RateUsPannel") && !Shown("ControlsPannel"));
		Assert.Empty(Lines(Run("click CanvasControl.May_Be_Later"), "[url]"));
		Assert.True(Shown("ControlsPannel") && !Shown("RateUsPannel"));
		Run("click Gameply_Menu.Next_Level");
		string said = Run("click CanvasControl.Rate_Us_Now");
		Assert.Equal(new[] { "[url] https://play.google.com/store/apps/details?id=com.example.app" }, Lines(said, "[url]"));
		Assert.True(Shown("ControlsPannel") && !Shown("RateUsPannel"));
	}

	[Fact]
	public void Pause_menu_pauses_resumes_restarts_maps_and_quits()
	{
		ToLevel(3);
		// Pausing logs Pause_ with the level number, shows a video ad and drops timeScale to about
		// zero. Resume sets it back to exactly 1.
		string said = Run("click CanvasControl.Pause");
		Assert.Contains("[analytics] Pause_3", said);
		Assert.Contains("[ads] unity video shown", said);
		Assert.True(Shown("PausePanel") && Time.timeScale < 0.001f);
		Run("click CanvasControl.Resume");
		Assert.True(!Shown("PausePanel") && Time.timeScale == 1);
		Camera map = GameObject.Find("mapcamera").GetComponent<Camera>();
		// The map camera stays on for about ten seconds: it is still enabled at 9.8 s and off by
		// 10.1 s.
		Run("click CanvasControl.map", "wait 9.8");
		Assert.True(map.enabled);
		Run("wait 0.3");
		Assert.False(map.enabled);
		// One crash hides bar1, and Restart must bring it back together with the level and normal
		// time, even when pressed from the pause panel.
		Run("collide Car1 Finish", "click CanvasControl.Pause", "click CanvasControl.Restart");
		Assert.True(Shown("bar1") && Shown("Levels3") && !Shown("PausePanel") && Time.timeScale == 1);
		// Main_Menu logs level_quit with the level number, shows the small banner again and
		// returns to the main panel.
		said = Run("click CanvasControl.Main_Menu", "wait 0.2");
		Assert.Contains("[analytics] level_quit 3", said);
		Assert.Contains("[ads] banner Banner shown", said);
		Assert.True(Shown("MainPanel"));
	}

	[Fact]
	public void Hitting_complete_pays_unlocks_and_advances_the_level()
	{
		ToLevel(1);
		// Completing level 1 from zero coins pays 175, takes control from the car, shows the
		// complete panel with an interstitial, and stores locknumber1 = 2 and levelnumber 2.
		string said = Run("collide Car1 Complete");
		Assert.Equal(175, Pref("TotalCoins"));
		Assert.False(GameObject.Find("Car1").GetComponent<RCC_CarControllerV3>().canControl);
		Assert.True(Shown("levelcomplete"));
		Assert.Contains("[ads] interstitial shown", said);
		Assert.Equal(2, Pref("locknumber1"));
		Assert.Equal(2, Pref("levelnumber"));
	}

	[Fact]
	public void Next_level_opens_the_advanced_level()
	{
		ToLevel(1);
		// CanvasControl.Next and Gameply_Menu.Next_Level both load the level that completion
		// advanced to: first 1 → 2, then 2 → 3.
		Run("collide Car1 Complete", "click CanvasControl.Next", "wait 0.1");
		Assert.True(Shown("Levels2") && !Shown("Levels1"));
		Run("collide Car1 Complete", "click Gameply_Menu.Next_Level");
		Assert.True(Shown("Levels3"));
	}

	[Fact]
	public void Crashes_take_a_bar_each_then_open_the_revive_panel()
	{
		ToLevel(3);
		// The first two crashes each hide one bar, and the revive panel waits for the third.
		// Revive restores both bars, so one more crash leaves only bar2 again.
		Run("collide Car1 Finish");
		Assert.True(!Shown("bar1") && Shown("bar2"));
		Run("collide Car1 Finish");
		Assert.True(!Shown("bar2") && !Shown("RevivePanel"));
		Run("collide Car1 Finish");
		Assert.True(Shown("RevivePanel"));
		Run("click CanvasControl.Revive", "collide Car1 Finish");
		Assert.True(!Shown("bar1") && Shown("bar2") && !Shown("RevivePanel"));
	}

	[Fact]
	public void Revive_after_a_finished_video_or_end_the_level()
	{
		ToLevel(3);
		Run("collide Car1 Finish", "collide Car1 Finish", "collide Car1 Finish");
		// Here the rewarded video counts as finished and restores both bars. OK_AD instead fails
		// the level, logs Fail_3 then level_fail 3, and shows an interstitial.
		string said = Run("click CanvasControl.show_revive_ad");
		Assert.Contains("[ads] unity rewardedVideo shown", said);
		Assert.True(Shown("bar1") && Shown("bar2") && !Shown("RevivePanel"));
		Run("collide Car1 Finish", "collide Car1 Finish", "collide Car1 Finish");
		said = Run("click CanvasControl.OK_AD");
		Assert.True(Shown("levelfail") && !Shown("RevivePanel"));
		Assert.Equal(new[] { "[analytics] Fail_3", "[analytics] level_fail 3" }, Lines(said, "[analytics]"));
		Assert.Contains("[ads] interstitial shown", said);
	}

	[Fact]
	public void Ads_manager_shows_banners_interstitials_and_videos_in_its_orders()
	{
		ToMenu();
		// The expected list fixes the order of every ad event. Each combined Show_ call shows only
		// the network named first: Show_Unity_Admob gives a unity video, Show_Admob_Unity an
		// interstitial. The interstitial is destroyed before the small banner appears.
		string said = Run("click Ads_Manager.ShowLargeAdmobBanner", "click Ads_Manager.HideLargeAdmobBanner", "click Ads_Manager.Show_Unity",
			"click Ads_Manager.Show_Unity_Admob", "click Ads_Manager.Show_Admob_Unity", "click Ads_Manager.ShowSmallAdmobBanner",
			"click Ads_Manager.DestroySmallBanner");
		Assert.Equal(new[]
		{
			"[ads] banner MediumRectangle shown", "[ads] banner MediumRectangle hidden", "[ads] unity video shown",
			"[ads] unity video shown", "[ads] interstitial shown", "[ads] interstitial destroyed", "[ads] banner Banner shown", "[ads] banner Banner destroyed",
		}, Lines(said, "[ads]"));
	}

	[Fact]
	public void Analytics_reports_level_start_pause_fail_complete_and_quit()
	{
		// ToLevel's output is kept so that the opening [analytics] line and level_start 3 are
		// checked. Cancel in the pause menu fails the level. level_quit reports 4 because the
		// completion before it advanced the level number.
		string said = ToLevel(3) + Run("click CanvasControl.Pause", "click CanvasControl.Cancel");
		Assert.True(Shown("levelfail"));
		said += Run("collide Car1 Complete", "click CanvasControl.Main_Menu");
		Assert.Equal(new[]
		{
			"[analytics] 1.0", "[analytics] level_start 3", "[analytics] Pause_3", "[analytics] Fail_3", "[analytics] level_fail 3",
			"[analytics] level_complete 3", "[analytics] level_quit 4",
		}, Lines(said, "[analytics]"));
	}

	[Fact]
	public void Level_props_move_while_the_car_stays_on_them()
	{
		ToLevel(3);
		Transform car = GameObject.Find("Car1").transform;
		// The Marker starts as a child of the car.
		Assert.Equal(car, GameObject.Find("Marker").transform.parent);
		// The props are entered at once, but the lift is still at 0 after 1.5 s, so their movement
		// starts after a delay.
		Run("enter Car1 Lift", "enter Car1 Ferry", "enter Car1 Turntable", "enter Car1 Ramp", "wait 1.5");
		Assert.Equal(0, GameObject.Find("Lift").transform.position.y);
		// Ramp2 is built at run time with a PlaneDown and a disabled Plane, and must still sink to
		// about -2 like the scene's Ramp.
		new GameObject("Ramp2").AddComponent<PlaneDown>().gameObject.AddComponent<Plane>().enabled = false;
		Run("enter Car1 Ramp2");
		Run("wait 2.5");
		// Read four seconds after entering: the lift is near 1 while the ferry has not moved yet.
		// By sixteen seconds the lift is near 2.5, the ferry near 10 and both ramps near -2.
		Assert.InRange(GameObject.Find("Lift").transform.position.y, 0.9f, 1.1f);
		Assert.Equal(0, GameObject.Find("Ferry").transform.position.z);
		Run("wait 12");
		Assert.InRange(GameObject.Find("Lift").transform.position.y, 2.4f, 2.6f);
		Assert.InRange(GameObject.Find("Ferry").transform.position.z, 9.9f, 10.1f);
		Assert.InRange(GameObject.Find("Ramp").transform.position.y, -2.1f, -1.9f);
		Assert.InRange(GameObject.Find("Ramp2").transform.position.y, -2.1f, -1.9f);
		Transform turntable = GameObject.Find("Turntable").transform;
		// While the car is on it, the turntable is parented to the car and turned until its
		// forward z lies between -0.2 and -0.15.
		Assert.Equal(car, turntable.parent);
		Assert.InRange((turntable.rotation * Vector3.forward).z, -0.2f, -0.15f);
		GameObject child = new GameObject("Player");
		child.transform.parent = turntable;
		Run("exit Car1 Turntable");
		// Leaving the turntable detaches it and destroys the child added under it. Unity's
		// overloaded == makes a destroyed object compare equal to null.
		Assert.True(turntable.parent == null && child == null);
	}
}
