/*
 * Checks the save layer over PlayerPrefs: player, item and equipment data survive Engine.Reset and
 * ReloadSave, Serialize.Load refuses a serialized List<string> stored under the player key while
 * SaveData.Load logs the failure and carries on, and MASTER returns names and texts in the
 * language chosen by LangType.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void SavedPlayerItemsAndEquipmentComeBackAfterARestart()
	{
		SaveData.Player().Name = "テスト";
		SaveData.Player().UserId = 42;
		SaveData.Player().Exp = 120;
		SaveData.Item().Add(3, "dress", 2);
		SaveData.Equip().Set(0, 3);
		// Save writes everything to PlayerPrefs before the reset drops the in-memory data.
		SaveData.Save();

		// a new start: PlayerPrefs read back from its file, the in-memory save data dropped
		Engine.Reset();
		ReloadSave();

		Assert.Equal("テスト", SaveData.Player().Name);
		Assert.Equal(42, SaveData.Player().UserId);
		Assert.Equal(120, SaveData.Player().Exp);
		Assert.Equal(2, SaveData.GetDressId(3).value);
		Assert.Equal(3, SaveData.Equip().GetIndex(0).DressId);
	}

	[Fact]
	public void LoadRefusesATypeFromOutsideTheGameAndSaveDataSurvivesIt()
	{
		var stream = new MemoryStream();
		new BinaryFormatter().Serialize(stream, new System.Collections.Generic.List<string> { "x" });
		// Stores a type the game never saves, base64-encoded under the key that Load reads for the
		// player.
		PlayerPrefs.SetString("SavePlayerData", Convert.ToBase64String(stream.ToArray()));

		Assert.Throws<SerializationException>(() => Serialize.Load<SavePlayerData>("SavePlayerData"));
		// Load still returns true after the failed read and logs a line with that prefix.
		Assert.True(SaveData.Load());
		Assert.Contains(Engine.Log, l => l.StartsWith("セーブデータ読込失敗"));
		// After the failed read UserId is -1.
		Assert.Equal(-1, SaveData.Player().UserId);
	}

	[Fact]
	public void MasterHandsOutThePlayersLanguage()
	{
		// LangType 0 picks TEXT and 1 picks TEXT_E for the same key.
		SaveData.Player().LangType = 0;
		Assert.Equal("旅人シリーズ", MASTER.GET_DRESS_M("dress1").Name);
		Assert.Equal(MASTER.TEXT["gacha_info1"], MASTER.GET_TEXT_M("gacha_info1"));
		SaveData.Player().LangType = 1;
		Assert.Equal("Traveler Style", MASTER.GET_DRESS_M("dress1").Name);
		Assert.Equal(MASTER.TEXT_E["gacha_info1"], MASTER.GET_TEXT_M("gacha_info1"));
	}
}
