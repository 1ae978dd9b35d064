/*
 * Drives the plug-in through the stubbed host and checks the colours it leaves on the count texts.
 * Grid builds a storage grid from item ids, Press sets the stubbed key and invokes Update by
 * reflection, and Colours reads the private numTexts back as one word per slot. The plug-in
 * instance, UIRoot and IdentifyMode are static and shared by all tests, so each test sets
 * IdentifyMode and builds its own grids before acting.
 */
using System.Linq;
using HarmonyLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace DSPFuelIdentifier
{
    // Does the host's part; Awake runs once, as the patches stay for the process.
    public class PluginTests
    {
        static readonly DSPFuelIdentifier Plugin = new();

        static PluginTests()
        {
            Inventory();
            Plugin.Awake();
        }

        /// <summary>
        /// In the stub table, items 1006, 1001, 1802 and 1803 have FuelType 1, 0, 2 and 4, and item
        /// 0 has no proto, so each of modes 1 to 3 matches at most one slot.
        /// </summary>
        static UIStorageGrid Inventory() => UIRoot.instance.uiGame.inventory = Grid(1006, 1001, 1802, 1803, 0);

        static UIStorageGrid Grid(params int[] itemIds)
        {
            // Counts stay 0, since only item ids matter for the colours.
            UIStorageGrid grid = new(new(itemIds.Length));
            for(int i = 0; i < itemIds.Length; i++) {
                grid.storage.grids[i].itemId = itemIds[i];
            }
            return grid;
        }

        /// <summary>
        /// Each text gives fuel or normal by an exact colour match, and none when it matches
        /// neither colour.
        /// </summary>
        static string Colours(UIStorageGrid grid) => string.Join(" ", AccessTools.FieldRefAccess<UIStorageGrid, Text[]>(grid, "numTexts").Select(text =>
            text.color.Equals(DSPFuelIdentifier.FuelColor) ? "fuel" : text.color.Equals(DSPFuelIdentifier.NormalColor) ? "normal" : "none"));

        /// <summary>
        /// Input.KeyDown is not reset afterwards, so the key stays pressed until the next Press.
        /// </summary>
        static void Press(KeyCode key)
        {
            Input.KeyDown = key;
            AccessTools.Method(typeof(DSPFuelIdentifier), "Update").Invoke(Plugin, null);
        }

        [Fact]
        public void OpeningTheInventoryColoursTheCountsOfTheModesFuel()
        {
            DSPFuelIdentifier.IdentifyMode = 1;
            UIStorageGrid inventory = Inventory();
            inventory._Open();
            // In mode 1 the fuel bit is 1 << 0 = 1, so only 1006 (FuelType 1) matches, and 1001,
            // 1802, 1803 and the empty slot stay normal.
            Assert.Equal("fuel normal normal normal normal", Colours(inventory));
        }

        [Fact]
        public void TheKeyCyclesTheModeAndRecoloursTheOpenGrids()
        {
            DSPFuelIdentifier.IdentifyMode = 1;
            UIStorageGrid inventory = Inventory();
            inventory._Open();
            // F5 is expected to leave the mode alone, and each F4 to step it from 1 to 2 to 3 and
            // back to 0, moving the fuel mark from 1802 (bit 2) to 1803 (bit 4) and then off.
            Press(KeyCode.F5);
            Assert.Equal(1, DSPFuelIdentifier.IdentifyMode);
            Press(KeyCode.F4);
            Assert.Equal("normal normal fuel normal normal", Colours(inventory));
            Press(KeyCode.F4);
            Assert.Equal("normal normal normal fuel normal", Colours(inventory));
            Press(KeyCode.F4);
            Assert.Equal(0, DSPFuelIdentifier.IdentifyMode);
            Assert.Equal("normal normal normal normal normal", Colours(inventory));
        }

        [Fact]
        public void AContentChangeRecoloursEveryOpenGridButNotInMode0()
        {
            DSPFuelIdentifier.IdentifyMode = 1;
            UIGame ui = UIRoot.instance.uiGame;
            UIStorageGrid[] grids = { ui.inventory = Grid(1006), ui.mechaWindow.fuelGrid = Grid(1006), ui.storageWindow.storageUI = Grid(1006),
                ui.minerWindow.playerInventory = Grid(1006), ui.assemblerWindow.playerInventory = Grid(1006) };
            // Every window and grid is marked active so that all five grids count as open.
            foreach(ManualBehaviour open in new ManualBehaviour[] { ui.mechaWindow, ui.storageWindow, ui.minerWindow, ui.assemblerWindow }.Concat(grids)) {
                open.active = true;
            }
            // One change on the inventory alone is expected to recolour all five grids, since each
            // holds 1006.
            grids[0].OnStorageContentChanged();
            Assert.Equal(Enumerable.Repeat("fuel", 5), grids.Select(Colours));
            DSPFuelIdentifier.IdentifyMode = 0;
            // With mode 0 the expected colours stay fuel, so the change must not recolour; a
            // recolour in mode 0 would turn all five normal.
            grids[0].OnStorageContentChanged();
            Assert.Equal(Enumerable.Repeat("fuel", 5), grids.Select(Colours));
        }
    }
}
