using HarmonyLib;
using UnityEngine.UI;

namespace DSPFuelIdentifier
{
    public partial class DSPFuelIdentifier
    {
        /// <summary>
        /// Colours the counts of the mode's fuel kind (FuelType bit 1 << (mode - 1)) orange, the rest normal.
        /// </summary>
        public static void SetColorNumTexts(UIStorageGrid grid)
        {
            Text[] numTexts = AccessTools.FieldRefAccess<UIStorageGrid, Text[]>(grid, "numTexts");
            for(int i = 0; i < grid.storage.size; i++) {
                ItemProto item = LDB.items.Select(grid.storage.grids[i].itemId);
                bool fuel = IdentifyMode != 0 && item != null && (item.FuelType & (1 << (IdentifyMode - 1))) != 0;
                numTexts[i].color = fuel ? FuelColor : NormalColor;
            }
        }
    }
}
