/*
 * Reads a resource embedded in the running assembly, named by the namespace prefix plus the given
 * name, and returns its whole text.
 */
using System.IO;
using System.Reflection;

namespace Zaltenor.Export.Resources
{
    /// <summary>
    /// Reads a text file embedded in this assembly under Resources.
    /// </summary>
    internal static class BundledText
    {
        public static string Get(string name)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zaltenor.Export.Resources." + name))
            {
                // A name with no matching resource gives a null stream and is reported as
                // FileNotFoundException.
                if (stream == null)
                {
                    throw new FileNotFoundException(name);
                }
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
