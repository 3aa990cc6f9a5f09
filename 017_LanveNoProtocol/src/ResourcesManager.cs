/*
 * Looks up localized strings by name and culture through one resource manager built once in the
 * static constructor.
 */
using System.Globalization;
using System.Resources;

namespace LanveNo.Protocol
{
    public static class ResourcesManager
    {
        private static ResourceManager resourcemanager;

        static ResourcesManager()
        {
            resourcemanager = new ResourceManager("LanveNo.Protocol.Resources.Resource", typeof(ResourcesManager).Assembly);
        }

        public static string GetString(string name, CultureInfo Culture)
        {
            // Returns null when the name has no entry.
            return resourcemanager.GetString(name, Culture);
        }
    }
}
