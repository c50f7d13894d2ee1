namespace MiteVex.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   The resource manager part of the strongly-typed resource class, and the images of the
    ///   crane drawing and the dialogs.
    /// </summary>
    internal partial class Resources {

        /// <summary>
        /// Created on first use and reused after that.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Null by default; lookups then use the current UI culture.
        /// </summary>
        private static CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's full name. After renaming
                    // the namespace or resource file, lookups throw
                    // MissingManifestResourceException.
                    resourceMan = new ResourceManager("MiteVex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap _base {
            get {
                // GetObject returns null for a missing name, so every image property here yields
                // null rather than throwing when a name is absent.
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("_base", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap hook {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hook", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap arm1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arm1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap arm2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arm2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap arm3 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arm3", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap armtele {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("armtele", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap armtele1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("armtele1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap armtele2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("armtele2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap IconConfigure {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("IconConfigure", resourceCulture)));
            }
        }
    }
}
