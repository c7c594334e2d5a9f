/*
 * Checks the level exit. A locked door opens only after the key is picked up, and leaving through
 * the door logs achievements, loads map02 and stores the level's status and caps in the save slot
 * and in PlayerPrefs. A second test calls SaveMaster directly to check the slot's counts, that
 * saved data is read back, and that reset clears it.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 12: the exit door, and the progress it records.</summary>
public class DoorTest : EngineTest
{
	[Fact]
	public void aKeyOpensTheLockedDoorAndLeavingRecordsTheLevel()
	{
		play("editor", "touch:doorLocked(Clone)");
		NpcDoor locked = find("doorLocked(Clone)").GetComponent<NpcDoor>();
		Assert.True(locked.locked);
		run("untouch:player.body,doorLocked(Clone)", "touch:key(Clone)", "touch:doorLocked(Clone)");
		Assert.False(locked.locked);
		Assert.Equal("0", one<HUD>().key.text);
		Assert.True(locked.unlockAnim.gameObject.activeSelf);

		SavePoint.numCaps = 3;
		run("untouch:player.body,doorLocked(Clone)", "touch:door(Clone)", "DownArrow");
		Assert.Contains("Achievement: 1", log);
		Assert.Contains("Achievement: 44", log);
		Assert.Equal("map02", Application.loadedLevelName);
		Assert.Equal(new Level { status = 2, caps = 3 }, SaveMaster.saveSlot.normalLevels[0]);
		Assert.Contains("\"normalLevels\":[{\"status\":2,\"caps\":3}", PlayerPrefs.GetString("save0"));
	}

	[Fact]
	public void theSlotKeepsTheBestCapsAndCountsLevelsInOrder()
	{
		SaveMaster.loadNextLevel(2);
		SaveMaster.currentLevel = 0;
		SaveMaster.loadNextLevel(1);
		Assert.Equal(new Level { status = 1, caps = 2 }, SaveMaster.saveSlot.normalLevels[0]);
		SaveMaster.saveSlot.normalLevels[2].status = 1;
		SaveMaster.saveSlot.normalLevels[2].caps = 3;
		Assert.Equal(1, SaveMaster.countUnlockedLevel());
		// 5 is level 0's 2 caps plus level 2's 3.
		Assert.Equal(5, SaveMaster.countChests());
		SaveMaster.save();
		set(typeof(SaveMaster), "_saveSlot", null);
		// With _saveSlot set to null just above, the 3 caps read here come from what save()
		// stored.
		Assert.Equal(3, SaveMaster.saveSlot.normalLevels[2].caps);
		SaveMaster.reset();
		Assert.Equal(0, SaveMaster.countChests());
	}
}
