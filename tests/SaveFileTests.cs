/*
 * Checks the save round trip in level 1: raising SaveLoad.testSave for one frame writes GActive,
 * goal and goldModels to SaveData.xml, and raising testLoad for one frame reads them back and
 * clears the flag. A cut-off file or a missing one leaves GActive as it was.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveFileTests : Play
{
    [Fact]
    public void Save_writes_the_state_and_load_restores_it_while_a_damaged_file_changes_nothing()
    {
        Level<level1>(1);
        Models.GActive = new[] { false, true };
        SaveLoad.goal = 1;
        SaveLoad.goldModels[3] = true;
        SaveLoad.testSave = true;
        Host.Frame();
        Assert.True(File.Exists(SaveFile));

        // Changed after saving, so the load has to bring back false/true, goal 1 and goldModels[3]
        // true.
        Models.GActive = new[] { true, false };
        SaveLoad.goal = 5;
        SaveLoad.goldModels[3] = false;
        SaveLoad.testLoad = true;
        Host.Frame();
        Assert.Equal(new[] { false, true }, Models.GActive);
        Assert.Equal(1, SaveLoad.goal);
        Assert.True(SaveLoad.goldModels[3]);
        Assert.False(SaveLoad.testLoad);

        Models.GActive = new[] { true, false };
        // null means the file is deleted rather than written.
        foreach (string damaged in new[] { "<GameSettings><tmp><key_array value=\"True\" /><key_array value=", null })
        {
            if (damaged == null) File.Delete(SaveFile);
            else File.WriteAllText(SaveFile, damaged);
            SaveLoad.testLoad = true;
            Host.Frame();
            Assert.Equal(new[] { true, false }, Models.GActive);
        }
    }
}
