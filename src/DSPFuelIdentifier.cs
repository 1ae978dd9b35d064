/*
 * Registers a configurable key that cycles a mode value, applies every Harmony patch in this
 * assembly, and recolors the number texts in storage grids. Each key press advances IdentifyMode
 * and refreshes each open grid through CheckStorages. Opening a grid or changing its contents also
 * triggers a refresh, through Harmony postfixes. The mode and both colors are static fields shared
 * by all of these paths.
 */
using System.Reflection;
using BepInEx;
using HarmonyLib;
using UnityEngine;



namespace DSPFuelIdentifier
{
    public class LogManager
    {
        /// <summary>
        /// Static so that the static patch methods can log; it is assigned in Awake.
        /// </summary>
        public static BepInEx.Logging.ManualLogSource Logger;
    }

    [BepInPlugin("Zalvebex.DSP.plugin.FuelIdentifier", "DSPFuelIdentifier", "1.0.0.0")]
    public partial class DSPFuelIdentifier : BaseUnityPlugin
    {
        /// <summary>
        /// Current mode, cycled 1, 2, 3, 0 by the key; 0 turns off refreshes on content changes.
        /// </summary>
        public static int IdentifyMode = 1;
        public static int IdentifyModeMax = 3;
        public static UnityEngine.Color FuelColor;
        public static UnityEngine.Color NormalColor;
        public static BepInEx.Configuration.ConfigEntry<KeyCode> KeyConfig;
        
        public void Awake()
        {
            LogManager.Logger = Logger;
            // Harmonyの初期化
            new Harmony(Utils.PluginName).PatchAll(Assembly.GetExecutingAssembly());

            // Bound in config section "key" and defaults to F4.
            KeyConfig = Config.Bind("key", "key", KeyCode.F4, "key to change identify mode.");
            NormalColor.r = 0.3820755f;
            NormalColor.g = 0.8455189f;
            NormalColor.b = 1f;
            // Alpha is 200/255, about 0.78.
            NormalColor.a = 200f / 255;

            FuelColor.r = 1f;
            FuelColor.g = 153f / 255;
            FuelColor.b = 0f;
            FuelColor.a = 0.9f;
        }

        private void Update()
        {
            if (!Input.GetKeyDown(KeyConfig.Value))
                return;

            // Wraps past IdentifyModeMax: 3 becomes 4, which resets to 0, so the next press gives
            // 1.
            IdentifyMode++;
            if(IdentifyMode > IdentifyModeMax) {
                IdentifyMode = 0;
            }
            // Runs even when the new mode is 0, so open grids are redrawn right after the switch.
            CheckStorages();
        }

        [HarmonyPatch(typeof(UIStorageGrid), "_OnOpen")]
        public static class UIStorageGrid_OnOpen_patch
        {
            [HarmonyPostfix]
            public static void Postfix() {
                // Only the inventory grid is refreshed here, whatever the IdentifyMode.
                if(UIRoot.instance.uiGame.inventory.active) {
                    SetColorNumTexts(UIRoot.instance.uiGame.inventory);
                }
            }
        }

        [HarmonyPatch(typeof(UIStorageGrid), "OnStorageContentChanged")]
        public static class UIStorageGrid_OnStorageContentChanged_patch
        {
            [HarmonyPostfix]
            public static void Postfix() {
                if(IdentifyMode == 0)
                    return;
                CheckStorages();
            }
        }
        public static void CheckStorages()
        {
            if(UIRoot.instance.uiGame.inventory.active) {
                SetColorNumTexts(UIRoot.instance.uiGame.inventory);
            }
            if(UIRoot.instance.uiGame.mechaWindow.active) {
                // fuelGrid is read as a field by name; both the window and the grid must be active
                // before it is redrawn.
                UIStorageGrid fuelGrid = AccessTools.FieldRefAccess<UIMechaWindow, UIStorageGrid>(UIRoot.instance.uiGame.mechaWindow, "fuelGrid");
                if(fuelGrid.active) {
                    SetColorNumTexts(fuelGrid);
                }
            }
            if(UIRoot.instance.uiGame.storageWindow.active) {
                UIStorageGrid storageUI = AccessTools.FieldRefAccess<UIStorageWindow, UIStorageGrid>(UIRoot.instance.uiGame.storageWindow, "storageUI");
                if(storageUI.active) {
                    SetColorNumTexts(storageUI);
                }
            }
            if(UIRoot.instance.uiGame.minerWindow.active) {
                // The miner and assembler windows each hold their own playerInventory grid, so
                // each is checked separately.
                UIStorageGrid playerInventory = AccessTools.FieldRefAccess<UIMinerWindow, UIStorageGrid>(UIRoot.instance.uiGame.minerWindow, "playerInventory");
                if(playerInventory.active) {
                    SetColorNumTexts(playerInventory);
                }
            }
            if(UIRoot.instance.uiGame.assemblerWindow.active) {
                UIStorageGrid playerInventory = AccessTools.FieldRefAccess<UIAssemblerWindow, UIStorageGrid>(UIRoot.instance.uiGame.assemblerWindow, "playerInventory");
                if(playerInventory.active) {
                    SetColorNumTexts(playerInventory);
                }
            }
        }
    }
}
