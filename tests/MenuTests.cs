/*
 * Drives the main menu through Host and checks it by its effects: which objects are active, what
 * PlayerPrefs and the save file hold, which scene Host reports as loaded, and the state strings on
 * the menu's p1 and c1. Tests set their stored prefs through Restart, which boots, writes the
 * prefs and boots again so the menu reads them at start. Host.Tap acts at once, while Frames
 * advances time for whatever waits on later frames. Menu is read from Scenes on each use, so after
 * a reload it names the new menu object.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Not cached, so Assert.NotSame can tell that the menu was rebuilt after a reload.
    /// </summary>
    mainMenu Menu => Scenes.menu;

    /// <summary>Stores the prefs, then starts the program again, as a player coming back.</summary>
    void Restart(params (string key, int value)[] prefs)
    {
        // One frame lets the program write its own start prefs, which the given pairs then
        // override; Save writes them out so the second Boot, with ten frames, starts from them.
        Boot(1);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        Boot();
    }

    /// <summary>
    /// Assertions compare this with Color.green or Color.white.
    /// </summary>
    static Color Segment(GameObject o) => o.GetComponent<Renderer>().material.GetColor("_Color");

    [Fact]
    public void Start_offers_only_the_language_then_stores_the_defaults_or_continues_a_saved_game()
    {
        // No frame has run yet, and the prefs file already holds NewGame as 0.
        Host.Boot(data);
        Assert.Contains("i NewGame 0", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
        Frames(10);
        Assert.True(Menu.preStart[7].activeSelf);
        Assert.False(Menu.preStart[5].activeSelf);
        // A ray from the camera through preStart[0] hits nothing within 1000 units, so it cannot
        // be tapped yet.
        Assert.False(Physics.Raycast(Camera.main.ScreenPointToRay(Host.ScreenPoint(Menu.preStart[0])), out _, 1000));
        // Fresh prefs give volume 0.9 and quality 2: segment 9 is green, and of the six quality
        // markers only index 2 is active.
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
        Assert.Equal(Color.green, Segment(Menu.VolumeLevel[9]));
        Assert.Equal(new[] { false, false, true, false, false, false }, System.Array.ConvertAll(Menu.QualityLevel, o => o.activeSelf));
        // Even effect buttons shown and odd ones hidden is the same pattern the settings test
        // shows for mb, bloom and dof at 0.
        Assert.True(Menu.Qbuttons[0].activeSelf && Menu.Qbuttons[2].activeSelf && Menu.Qbuttons[4].activeSelf);
        Assert.False(Menu.Qbuttons[1].activeSelf || Menu.Qbuttons[3].activeSelf || Menu.Qbuttons[5].activeSelf);
        Assert.True(Menu.buttons[1].activeSelf);
        Assert.False(Menu.buttons[0].activeSelf);
        // With NewGame at 0 only buttons[1] shows, and tapping it while preStart[7] is active
        // leaves scene 0 loaded.
        Host.Tap(Menu.buttons[1]);
        Assert.Equal(0, Host.LoadedScene);

        // A minimal save with level_int 26; once NewGame is 1, buttons[0] replaces buttons[1] and
        // SaveLoad.level reads 26 from the file.
        File.WriteAllText(SaveFile, "<GameSettings><level_int value=\"26\" /></GameSettings>");
        Restart(("NewGame", 1), ("language", 1));
        Assert.True(Menu.buttons[0].activeSelf);
        Assert.False(Menu.buttons[1].activeSelf);
        Assert.Equal(26, SaveLoad.level);
        Assert.True(Menu.preStart[29].activeSelf);
        // A slow first frame still shows the stored settings.
        Host.Boot(data);
        // Only one 0.2 second frame runs, yet segment 0 must already be green.
        Host.Frame(0.2f);
        Assert.Equal(Color.green, Segment(Menu.VolumeLevel[0]));
    }

    [Fact]
    public void A_flag_wipes_the_prefs_stores_the_language_and_reloads_the_menu_with_its_labels()
    {
        // Each tuple pairs a flag index with the language value it must store and the text
        // expected on preStart[11]; language 1 expects empty text.
        foreach (var (flag, language, credits) in new[] { (6, 1, ""), (8, 2, "Авторы"), (9, 3, "Kredite"), (10, 4, "学分") })
        {
            // levelS 5 is set so that its drop to 0 shows the prefs were wiped, not just the
            // language written.
            Restart(("language", 0), ("levelS", 5));
            Host.Tap(Menu.preStart[flag]);
            Assert.Equal(0, Host.LoadedScene);
            Assert.Equal(0, PlayerPrefs.GetInt("levelS"));
            Assert.Equal(language, PlayerPrefs.GetInt("language"));
            // Ten frames after the reload preStart[5] replaces preStart[7] and the colliders on
            // preStart[0] and preStart[4] are enabled.
            Frames(10);
            Assert.True(Menu.preStart[5].activeSelf);
            Assert.False(Menu.preStart[7].activeSelf);
            Assert.True(Menu.preStart[0].GetComponent<MeshCollider>().enabled && Menu.preStart[4].GetComponent<MeshCollider>().enabled);
            Assert.Equal(credits, Menu.preStart[11].GetComponent<TextMesh>().text);
            Assert.Equal(language == 1, Menu.preStart[26].GetComponent<TextMesh>().text == "");
        }
        // With a language stored the panel is hidden, and its flags with it.
        Restart(("language", 2), ("levelS", 5));
        // Tapping all four flags must leave language 2 and levelS 5 unchanged.
        foreach (int flag in new[] { 6, 8, 9, 10 }) Host.Tap(Menu.preStart[flag]);
        Assert.Equal(2, PlayerPrefs.GetInt("language"));
        Assert.Equal(5, PlayerPrefs.GetInt("levelS"));
    }

    [Fact]
    public void New_game_stores_the_start_and_loads_level_1()
    {
        Restart(("language", 1));
        // Segment 4 is tapped before starting; after buttons[1] the stored Volume is 0.4, whereas
        // in the settings test the same tap alone leaves 0.9 stored.
        Host.Tap(Menu.VolumeLevel[4]);
        // Kept before the scene change so activeSelf is read on this object afterwards.
        GameObject loading = Menu.buttons[5];
        Host.Tap(Menu.buttons[1]);
        Assert.Equal(1, Host.LoadedScene);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Volume"), 4);
        Assert.Equal(1, PlayerPrefs.GetInt("NewGame"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelS"));
        // The tap raises testSave, and the save file exists two frames later.
        Assert.True(SaveLoad.testSave);
        Assert.True(loading.activeSelf);
        Frames(2);
        Assert.True(File.Exists(SaveFile));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void Continue_loads_the_stored_level_and_its_found_items()
    {
        // Level 1 finished, then back to the menu before Final: Continue starts level 2 fresh and it completes.
        Restart(("language", 1));
        Host.Tap(Menu.buttons[1]);
        Frames(2);
        // Tap from Play adds a frame after each tap so the level sees the flags it raises.
        Tap(Scenes.items[0]);
        Tap(Scenes.items[1]);
        // Pause then exit before the final step; ten frames let the menu load again.
        Scenes.models.btn_pause();
        Scenes.models.btn_exitMenu();
        Frames(10);
        Host.Tap(Menu.buttons[0]);
        Frames(2);
        // Continue gives goal 2, and the same two item taps bring up finish[2].
        Assert.Equal(2, SaveLoad.goal);
        Tap(Scenes.items[0]);
        Tap(Scenes.items[1]);
        Assert.True(Scenes.models.finish[2].activeSelf);

        // Two key_array entries, False then True; after Continue items[0] is hidden and items[1]
        // shown, matching them in order.
        File.WriteAllText(SaveFile, "<GameSettings><tmp><key_array value=\"False\" /><key_array value=\"True\" /></tmp></GameSettings>");
        Restart(("language", 1), ("NewGame", 1), ("levelS", 2));
        Host.Tap(Menu.buttons[0]);
        // Conts is 1 right after the tap and 0 two frames into the level.
        Assert.Equal(1, PlayerPrefs.GetInt("Conts"));
        Assert.Equal(2, Host.LoadedScene);
        Frames(2);
        Assert.Equal(0, PlayerPrefs.GetInt("Conts"));
        Assert.False(Scenes.items[0].activeSelf);
        Assert.True(Scenes.items[1].activeSelf);

        // Level 4 has no script of its own: the menu's request to load is carried out there.
        File.WriteAllText(SaveFile, "<GameSettings><tmp><key_array value=\"False\" /><key_array value=\"True\" /></tmp></GameSettings>");
        Restart(("language", 1), ("NewGame", 1), ("levelS", 4));
        Host.Tap(Menu.buttons[0]);
        Frames(2);
        // The False entry again hides items[0] in level 4.
        Assert.False(Scenes.items[0].activeSelf);
    }

    [Fact]
    public void The_level_list_shows_the_passed_levels_and_moves_the_camera()
    {
        Restart(("language", 1), ("levelS", 5));
        // With levelS 5, levelsss[3] shows and levelsss[4] does not.
        Host.Tap(Menu.buttons[3]);
        Host.Tap(Menu.buttons[2]);
        Assert.True(Menu.levelsss[3].activeSelf);
        Assert.False(Menu.levelsss[4].activeSelf);
        Assert.Equal("panelMenuClose", Menu.p1.state);
        Assert.Equal("cameraLevels", Menu.c1.state);
        // buttons[6] moves c1 from cameraLevels to cameraLevelsClose.
        Host.Tap(Menu.buttons[6]);
        Assert.Equal("cameraLevelsClose", Menu.c1.state);
    }

    [Fact]
    public void Settings_change_quality_effects_and_volume()
    {
        Restart(("language", 1));
        // From the stored 2, four steps up would reach 6 and six steps down from 5 would reach -1;
        // the asserts expect 5 and 0, so the quality stays within 0 to 5.
        for (int i = 0; i < 4; i++) Host.Tap(Menu.Qbuttons[8]);
        Assert.Equal(5, PlayerPrefs.GetInt("Quality"));
        Assert.True(Menu.QualityLevel[5].activeSelf);
        for (int i = 0; i < 6; i++) Host.Tap(Menu.Qbuttons[7]);
        Assert.Equal(0, PlayerPrefs.GetInt("Quality"));
        Assert.True(Menu.QualityLevel[0].activeSelf);
        Assert.False(Menu.QualityLevel[1].activeSelf);
        // Qbuttons[9] and Qbuttons[6] move c1 to cameraQuality and then to cameraQualityClose.
        Host.Tap(Menu.Qbuttons[9]);
        Assert.Equal("cameraQuality", Menu.c1.state);
        Host.Tap(Menu.Qbuttons[6]);
        Assert.Equal("cameraQualityClose", Menu.c1.state);

        // MotionBlur and Bloom on the scene camera follow mb and bloom; dof is checked only
        // through its pref and Qbuttons[5].
        var blur = Scenes.camera.GetComponent<UnityStandardAssets.CinematicEffects.MotionBlur>();
        var bloom = Scenes.camera.GetComponent<UnityStandardAssets.CinematicEffects.Bloom>();
        // Tapping 0, 2 and 4 stores 1 for mb, bloom and dof, hides Qbuttons[0] and shows
        // Qbuttons[5]; tapping 1, 3 and 5 stores 0 and hides Qbuttons[5].
        Host.Tap(Menu.Qbuttons[0]);
        Host.Tap(Menu.Qbuttons[2]);
        Host.Tap(Menu.Qbuttons[4]);
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("mb"), PlayerPrefs.GetInt("bloom"), PlayerPrefs.GetInt("dof")));
        Assert.True(blur.enabled && bloom.enabled && Menu.Qbuttons[5].activeSelf);
        Assert.False(Menu.Qbuttons[0].activeSelf);
        Host.Tap(Menu.Qbuttons[1]);
        Host.Tap(Menu.Qbuttons[3]);
        Host.Tap(Menu.Qbuttons[5]);
        Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("mb"), PlayerPrefs.GetInt("bloom"), PlayerPrefs.GetInt("dof")));
        Assert.False(blur.enabled || bloom.enabled || Menu.Qbuttons[5].activeSelf);

        // AudioListener.volume becomes 0.4 at once, segment 4 turns green and 5 white, but the
        // stored Volume stays 0.9.
        Host.Tap(Menu.VolumeLevel[4]);
        Assert.Equal(0.4f, AudioListener.volume, 4);
        Assert.Equal(Color.green, Segment(Menu.VolumeLevel[4]));
        Assert.Equal(Color.white, Segment(Menu.VolumeLevel[5]));
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Volume"));
    }

    [Fact]
    public void Delete_save_asks_first_then_wipes_and_reloads()
    {
        Restart(("language", 1), ("levelS", 5));
        // Kept so the two taps can be told apart: the first shows preStart[26] and wipes nothing,
        // the second clears the prefs and reloads, so Menu names a new object.
        mainMenu first = Menu;
        Host.Tap(Menu.Qbuttons[10]);
        Assert.True(Menu.preStart[26].activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("levelS"));
        Assert.Same(first, Menu);
        Host.Tap(Menu.Qbuttons[10]);
        Assert.Equal(0, PlayerPrefs.GetInt("levelS"));
        Assert.Equal(0, PlayerPrefs.GetInt("language"));
        Assert.NotSame(first, Menu);
    }

    [Fact]
    public void Panel_credits_exit_and_the_buy_prompt_after_the_free_levels()
    {
        // Both 10 and 11 passed levels show buy1 and hide Continue, and a ray through buttons[0]
        // hits nothing.
        foreach (int passed in new[] { 10, 11 })
        {
            Restart(("language", 1), ("NewGame", 1), ("levelS", passed));
            Assert.True(Menu.buy1.activeSelf);
            Assert.False(Menu.buttons[0].activeSelf);
            Assert.False(Physics.Raycast(Camera.main.ScreenPointToRay(Host.ScreenPoint(Menu.buttons[0])), out _, 1000));
        }
        // The loading cover takes a tap on Continue in the first frame, before the buy prompt replaces it.
        Host.Boot(data);
        Host.Tap(Menu.buttons[0]);
        Assert.Equal(0, Host.LoadedScene);
        Frames(10);
        // The buy tap opens exactly one URL.
        Host.Tap(Menu.buy);
        Assert.Single(Host.openedUrls);

        // buttons[3] toggles p1 between panelMenu and panelMenuClose.
        Host.Tap(Menu.buttons[3]);
        Assert.Equal("panelMenu", Menu.p1.state);
        Host.Tap(Menu.buttons[3]);
        Assert.Equal("panelMenuClose", Menu.p1.state);
        // buttons[8] shows preStart[27] and raises Models.testSoundWork; preStart[28] hides it
        // again.
        Host.Tap(Menu.buttons[8]);
        Assert.True(Menu.preStart[27].activeSelf);
        Assert.True(Models.testSoundWork);
        Host.Tap(Menu.preStart[28]);
        Assert.False(Menu.preStart[27].activeSelf);

        // levelS changes only in memory, so the prefs file can hold 9 only if quitting through
        // buttons[4] writes the prefs out.
        PlayerPrefs.SetInt("levelS", 9);
        Host.Tap(Menu.buttons[4]);
        Assert.True(Host.quit);
        Assert.Contains("i levelS 9", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
    }
}
