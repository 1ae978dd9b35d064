// Plain stand-ins for the host, which can't be had here: BepInEx, UnityEngine and the game's own
// classes (global namespace), with only the members that the plug-in, the example and the tests use.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace BepInEx
{
    public class BepInPlugin : System.Attribute
    {
        public BepInPlugin(string guid, string name, string version) { }
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected Logging.ManualLogSource Logger = new();
        protected Configuration.ConfigFile Config = new();
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource { }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        /// <summary>
        /// Always returns the default value in this stub, while BepInEx returns the value already
        /// stored in the config file if there is one.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) => new() { Value = defaultValue };
    }

    public class ConfigEntry<T> { public T Value; }
}

namespace UnityEngine
{
    public class MonoBehaviour { }
    public struct Color { public float r, g, b, a; }
    public enum KeyCode { None = 0, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }

    public static class Input
    {
        // The key that the host marks as pressed in this frame.
        public static KeyCode KeyDown;
        /// <summary>
        /// Returns true on every call while the field holds the key, unlike Unity, which reports a
        /// key only in the frame it was pressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => key == KeyDown;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public Color color; }
}

public class ManualBehaviour : UnityEngine.MonoBehaviour
{
    public bool active;
    public void _Open() { active = true; _OnOpen(); }
    public virtual void _OnOpen() { }
}

public struct GRID { public int itemId, count; }

public class StorageComponent(int size)
{
    public int size = size;
    public GRID[] grids = new GRID[size];
}

public class UIStorageGrid(StorageComponent storage) : ManualBehaviour
{
    public StorageComponent storage = storage;
    private Text[] numTexts = Enumerable.Range(0, storage.size).Select(i => new Text()).ToArray();
    public override void _OnOpen() { }
    public void OnStorageContentChanged() { }
}

public class UIMechaWindow : ManualBehaviour { public UIStorageGrid fuelGrid; }
public class UIStorageWindow : ManualBehaviour { public UIStorageGrid storageUI; }
public class UIMinerWindow : ManualBehaviour { public UIStorageGrid playerInventory; }
public class UIAssemblerWindow : ManualBehaviour { public UIStorageGrid playerInventory; }

public class UIGame
{
    public UIStorageGrid inventory;
    public UIMechaWindow mechaWindow = new();
    public UIStorageWindow storageWindow = new();
    public UIMinerWindow minerWindow = new();
    public UIAssemblerWindow assemblerWindow = new();
}

public class UIRoot
{
    public static UIRoot instance = new();
    public UIGame uiGame = new();
}

public class ItemProto(int fuelType) { public int FuelType = fuelType; }

public class ItemProtoSet
{
    private readonly Dictionary<int, ItemProto> items = new() { [1001] = new(0), [1006] = new(1), [1802] = new(2), [1803] = new(4) };
    public ItemProto Select(int id) => items.GetValueOrDefault(id);
}

public static class LDB { public static ItemProtoSet items = new(); }
