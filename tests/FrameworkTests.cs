using System.IO;
using UnityEngine;
using Xunit;

public class FrameworkTests : Play
{
    [Fact]
    public void F1_finding_every_item_completes_the_level()
    {
        Level<level1>(1, ("levelS", 1));
        Tap(Scenes.items[0]);
        Assert.False(Scenes.items[0].activeSelf);
        Assert.Equal(1, SaveLoad.goal);
        Assert.Contains("key_array value=\"False\"", File.ReadAllText(SaveFile));
        Assert.Equal("yes", Scenes.models.sounds.clip.name);

        Tap(Scenes.items[1]);
        Assert.True(Scenes.models.finish[2].activeSelf);
        Assert.False(Scenes.models.finish[0].activeSelf);
        Assert.False(Scenes.models.music.isPlaying);
        Assert.Equal("final", Scenes.models.sounds.clip.name);
        Assert.Equal(2, PlayerPrefs.GetInt("levelS"));
        Assert.Equal(150, Scenes.camera.GetComponent<OrbitCam>().distance);
        // The completion block resets the items before its save: the file holds the fresh state for the next level.
        Assert.DoesNotContain("key_array value=\"False\"", File.ReadAllText(SaveFile));
        Frames(5);
        Assert.Equal(228, SaveLoad.goal);
    }

    [Fact]
    public void F2_the_final_object_loads_the_next_level_or_after_the_last_free_level_the_menu()
    {
        Level<level1>(1, ("levelS", 2));
        Tap(Scenes.final);
        Assert.Equal(2, Host.LoadedScene);
        Assert.IsType<level2>(Scenes.script);

        PlayerPrefs.SetInt("levelS", 11);
        Frames(5);
        Tap(Scenes.final);
        Assert.Equal(0, Host.LoadedScene);
    }
}
