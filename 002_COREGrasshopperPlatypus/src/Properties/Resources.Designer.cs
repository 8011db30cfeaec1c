namespace CORE.Grasshopper.Platypus.Properties
{
    /// <summary>
    ///   A strongly-typed resource class for the Platypus icons.
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("CORE.Grasshopper.Platypus.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static System.Drawing.Bitmap Platypus_pushGH
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Platypus_pushGH", resourceCulture); }
        }

        public static System.Drawing.Bitmap platypusBrowserLogo_003_GH
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("platypusBrowserLogo_003_GH", resourceCulture); }
        }

        public static System.Drawing.Bitmap PlatypusSlidersIcon_gh
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PlatypusSlidersIcon_gh", resourceCulture); }
        }
    }
}
