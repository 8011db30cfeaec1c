using System;
using System.Drawing;
using System.Reflection;

namespace Almemex
{
    public static class IconLoader
    {
        public static Bitmap LoadIcon(string resourceName)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The resource name is the Almemex.Icons prefix plus the file name, so each icon must
            // be embedded under that path.
            var fullName = $"Almemex.Icons.{resourceName}";

            using (var stream = assembly.GetManifestResourceStream(fullName))
            {
                // A missing resource throws instead of returning null, so a misnamed icon fails
                // loudly.
                if (stream == null)
                    throw new Exception("❌ Could not load embedded resource: " + fullName);

                // Copied, since a Bitmap needs its source stream for as long as it lives.
                return new Bitmap(new Bitmap(stream));
            }
        }
    }
}
