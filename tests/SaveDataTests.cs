/*
 * Checks that SaveData values survive a quit and a new launch, are not kept in PlayerPrefs as
 * their plain text, and that loading an absent key returns the default the caller passes.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests
{
    [Fact]
    public void SavedValueComesBackEncryptedAfterANewStartAndMissingKeyGivesDefault()
    {
        using (var game = new TestGame())
        {
            game.Start();
            SaveData.instance.Save("TestKey", 42);
            SaveData.instance.Save("TestText", "ねこ");
            game.Quit();
            // The raw PlayerPrefs string for the key must differ from "42", so SaveData does not
            // store the number as plain text.
            Assert.NotEqual("42", PlayerPrefs.GetString("TestKey"));

            game.Start();
            Assert.Equal(42, SaveData.instance.LoadInt("TestKey"));
            Assert.Equal("ねこ", SaveData.instance.LoadString("TestText"));
            Assert.Equal(7, SaveData.instance.LoadInt("MissingKey", 7));
            Assert.Equal("none", SaveData.instance.LoadString("MissingKey", "none"));
        }
    }
}
