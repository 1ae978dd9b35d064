/*
 * Holds the plugin name, which is used as the Harmony instance id.
 */
namespace DSPFuelIdentifier
{
    public static class Utils
    {
        public const string PluginName = "DSPFuelIdentifier";
    }
}
