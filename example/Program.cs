// Does the host's part: opens an inventory of the ID:COUNT arguments after Awake, then runs a frame
// (Update) for each line of input, the key pressed in it, and prints the mode and the counts' colours.
using System;
using System.Linq;
using HarmonyLib;
using UnityEngine;
using UnityEngine.UI;
using Plugin = DSPFuelIdentifier.DSPFuelIdentifier;

UIStorageGrid inventory = new(new(args.Length));
for(int i = 0; i < args.Length; i++) {
    string[] slot = args[i].Split(':');
    inventory.storage.grids[i] = new() { itemId = int.Parse(slot[0]), count = int.Parse(slot[1]) };
}
UIRoot.instance.uiGame.inventory = inventory;
Plugin plugin = new();
plugin.Awake();
inventory._Open();
Print();
for(string line; (line = Console.ReadLine()) != null;) {
    Input.KeyDown = Enum.Parse<KeyCode>(line);
    AccessTools.Method(typeof(Plugin), "Update").Invoke(plugin, null);
    Print();
}

void Print()
{
    Text[] numTexts = AccessTools.FieldRefAccess<UIStorageGrid, Text[]>(inventory, "numTexts");
    Console.WriteLine($"mode {Plugin.IdentifyMode}: " + string.Join(", ", inventory.storage.grids.Select((slot, i) =>
        $"{slot.itemId} x{slot.count} {(numTexts[i].color.Equals(Plugin.FuelColor) ? "fuel" : "normal")}")));
}
