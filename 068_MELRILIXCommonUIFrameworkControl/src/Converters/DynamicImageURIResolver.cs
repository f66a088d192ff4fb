/*
 * Resolves image names to URIs for WPF bindings by searching a semicolon-separated routing list
 * read once from the "ImageResolveRouting" app setting. Each entry is treated as an assembly to
 * probe through a pack URI, a folder to probe on disk, or both, and the executing assembly is
 * probed along the way. Convert and GetImage go through a static, case-insensitive cache that also
 * remembers misses. Names that resolve nowhere fall back to a default URI chosen in the static
 * constructor. Dispose empties that shared cache.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace MELRILIX.CommonUIFramework.Controls.Converters
{
    /// <summary>
    /// Stateless apart from the static cache, so every instance and every direct caller of GetImage
    /// share the same resolved results.
    /// </summary>
    public class DynamicImageURIResolver : IValueConverter, IDisposable
    {
        #region Constants
        private const string DEFAULT_FALLBACK_IMAGE_KEY = "DEFAULT_FALLBACK_IMAGE";
        private const string DEFAULT_FALLBACK_IMAGE = "placeholder_24.png";
        /// <summary>
        /// Set only when the routing list has entries; otherwise it stays null and unresolved names
        /// yield null.
        /// </summary>
        private static readonly Uri DEFAULT_FALLBACK_IMAGE_URI;
        private static readonly string DEFAULT_FALLBACK_IMAGE_COMPONENT;
        #endregion

        #region Instance Variable
        /// <summary>
        /// Routing entries in their configured order and original case; an empty array when the
        /// setting is missing or empty.
        /// </summary>
        private static readonly string[] _resolvingImagePaths;
        /// <summary>
        /// Keys are lowercased image names. A null value records a name that was already searched
        /// for and not found.
        /// </summary>
        private static readonly Dictionary<string, Uri> _imagesCache;
        private const string ImageResolveRoutingKey = "ImageResolveRouting";
        private const char SemiColonCharacter = ';';
        #endregion

        #region Properties
        private const string BasePackUriString = "pack://application:,,,/{0};component/Images/{1}";
        #endregion

        #region Constructors

        static DynamicImageURIResolver()
        {
            // The short assembly name is used as the component segment of pack URIs for built-in
            // images.
            DEFAULT_FALLBACK_IMAGE_COMPONENT = Assembly.GetExecutingAssembly().GetName().Name;
            _imagesCache = new Dictionary<string, Uri>();
            _imagesCache = new Dictionary<string, Uri>();
            // Read after the component name is set, because the lookup below already probes that
            // component.
            string routingSetting = ConfigurationManager.AppSettings["ImageResolveRouting"];
            if (string.IsNullOrEmpty(routingSetting))
            {
                _resolvingImagePaths = new string[0];
            }
            else
            {
                _resolvingImagePaths = routingSetting.Split(new char[] { ';' });
            }
            Uri imageUri = null;
            if (_resolvingImagePaths != null && _resolvingImagePaths.Length != 0)
            {
                // If the last routing entry names an image file, it is resolved like any other
                // image and becomes the fallback. For example, with
                // "Other.dll;C:\Images;logo.png", "logo.png" is looked up first, and only on a
                // miss is the built-in placeholder used.
                string lastEntry = _resolvingImagePaths[_resolvingImagePaths.Length - 1].ToLower();
                if (lastEntry.Contains(".jpg") || lastEntry.Contains(".jpeg") || lastEntry.Contains(".ico") || lastEntry.Contains(".png"))
                {
                    imageUri = GetImageFromCache(lastEntry);
                }
                if (imageUri == null)
                {
                    DEFAULT_FALLBACK_IMAGE_URI = GetDefaultFallbackImageUri();
                }
                else
                {
                    DEFAULT_FALLBACK_IMAGE_URI = imageUri;
                }
                // Caches the fallback under its own key so it can be looked up like any other
                // image.
                _imagesCache["DEFAULT_FALLBACK_IMAGE"] = DEFAULT_FALLBACK_IMAGE_URI;
            }
        }

        /// <summary>
        /// Returns the placeholder image from this assembly's Images folder as a pack URI, or null
        /// if WPF cannot load it.
        /// </summary>
        private static Uri GetDefaultFallbackImageUri()
        {
            string path = GetImagePathFromComponent("placeholder_24.png", DEFAULT_FALLBACK_IMAGE_COMPONENT);
            return string.IsNullOrEmpty(path) ? null : new Uri(path);
        }

        /// <summary>
        /// Builds the pack URI and keeps it only if a BitmapImage can be created from it. Otherwise
        /// it returns an empty string, which callers treat as a miss.
        /// </summary>
        private static string GetImagePathFromComponent(string imageName, string resolvingImagePath)
        {
            if (string.IsNullOrEmpty(imageName))
            {
                throw new ArgumentNullException("imageName");
            }
            if (string.IsNullOrEmpty(resolvingImagePath))
            {
                throw new ArgumentNullException("resolvingImagePath");
            }
            string packUri = DynamicImageURIResolver.ConstructPackUri(resolvingImagePath, imageName);
            if (DynamicImageURIResolver.CanCreateImageFrom(new Uri(packUri)))
            {
                return packUri;
            }
            return string.Empty;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2002:DoNotLockOnObjectsWithWeakIdentity")]
        private static Uri GetImageFromCache(string imageName)
        {
            if (string.IsNullOrEmpty(imageName))
            {
                throw new ArgumentNullException("imageName");
            }
            // The lowercased key makes "Save.PNG" and "save.png" share one entry, while routing
            // still receives the name as given.
            string key = imageName.ToLower();
            lock (imageName)
            {
                if (!_imagesCache.ContainsKey(key))
                {
                    string imageURIFromRouting = DynamicImageURIResolver.GetImageURIFromRouting(imageName);
                    if (string.IsNullOrEmpty(imageURIFromRouting))
                    {
                        // Caching the miss means a failed search is not repeated on later
                        // bindings; GetImage turns the null into the fallback.
                        _imagesCache.Add(key, null);
                        return null;
                    }
                    _imagesCache.Add(key, new Uri(imageURIFromRouting));
                    return _imagesCache[key];
                }
                return _imagesCache[key];
            }
        }

        private static string GetImageURIFromRouting(string imageName)
        {
            if (string.IsNullOrEmpty(imageName))
            {
                throw new ArgumentNullException("imageName");
            }
            // The first hit wins. For each entry, the assembly check runs first, then the folder
            // check, then this assembly's component, so an image built into this assembly is found
            // before any later entry is tried.
            string[] resolvingImagePaths = _resolvingImagePaths;
            for (int i = 0; i < resolvingImagePaths.Length; i++)
            {
                string entry = resolvingImagePaths[i].ToLower();
                if (entry.Contains(".dll") || entry.Contains(".exe"))
                {
                    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(entry);
                    string imagePathFromComponent = DynamicImageURIResolver.GetImagePathFromComponent(imageName, fileNameWithoutExtension);
                    if (!string.IsNullOrEmpty(imagePathFromComponent))
                    {
                        return imagePathFromComponent;
                    }
                }
                if (entry.Contains("\\") || entry.Contains("/"))
                {
                    // Uses the entry in its original case as the folder and combines it with the
                    // image name; an entry containing both ".dll" and a slash is probed both ways.
                    string imagePathFromDirectory = DynamicImageURIResolver.GetImagePathFromDirectory(imageName, resolvingImagePaths[i]);
                    if (!string.IsNullOrEmpty(imagePathFromDirectory))
                    {
                        return imagePathFromDirectory;
                    }
                }
                if (!string.IsNullOrEmpty(DEFAULT_FALLBACK_IMAGE_COMPONENT))
                {
                    string defaultComponentImagePath = DynamicImageURIResolver.GetImagePathFromComponent(imageName, DEFAULT_FALLBACK_IMAGE_COMPONENT);
                    if (!string.IsNullOrEmpty(defaultComponentImagePath))
                    {
                        return defaultComponentImagePath;
                    }
                }
            }
            return null;
        }

        private static string GetImagePathFromDirectory(string imageName, string resolvingImagePath)
        {
            if (string.IsNullOrEmpty(imageName))
            {
                throw new ArgumentNullException("imageName");
            }
            if (string.IsNullOrEmpty(resolvingImagePath))
            {
                throw new ArgumentNullException("resolvingImagePath");
            }
            // Only existence on disk is checked, and the plain file path is returned rather than a
            // file URI string.
            string filePath = Path.Combine(resolvingImagePath, imageName);
            if (File.Exists(filePath))
            {
                return filePath;
            }
            return string.Empty;
        }

        /// <summary>
        /// Loadable means the BitmapImage was constructed and reports the same UriSource.
        /// Exceptions count as not loadable unless their Source is "-1", in which case they
        /// propagate.
        /// </summary>
        private static bool CanCreateImageFrom(Uri uri)
        {
            bool result;
            try
            {
                BitmapImage bitmapImage = new BitmapImage(uri);
                result = (bitmapImage.UriSource == uri);
            }
            catch (Exception ex)
            {
                if (ex.Source == "-1")
                {
                    throw;
                }
                result = false;
            }
            return result;
        }

        private static string ConstructPackUri(string component, string image)
        {
            if (string.IsNullOrEmpty(component))
            {
                throw new ArgumentNullException("component");
            }
            if (string.IsNullOrEmpty(image))
            {
                throw new ArgumentNullException("image");
            }
            string result = string.Empty;
            if (!string.IsNullOrEmpty(component) && !string.IsNullOrEmpty(image))
            {
                result = string.Format("pack://application:,,,/{0};component/Images/{1}", component, image);
            }
            return result;
        }
        #endregion

        #region Public Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string binding value becomes null here, so it gets the fallback URI.
            return DynamicImageURIResolver.GetImage(value as string);
        }

        /// <summary>
        /// Never throws for an empty name; it returns the fallback, which may itself be null when
        /// no routing is configured.
        /// </summary>
        public static Uri GetImage(string imageName)
        {
            if (string.IsNullOrEmpty(imageName))
            {
                return DEFAULT_FALLBACK_IMAGE_URI;
            }
            return DynamicImageURIResolver.GetImageFromCache(imageName) ?? DEFAULT_FALLBACK_IMAGE_URI;
        }

        /// <summary>
        /// The conversion is one-way; binding back from a URI to a name is rejected.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        protected virtual void Dispose(bool disposing)
        {
            // The cache is static, so disposing any instance clears results for all users. Later
            // lookups search again, but the fallback field itself is kept.
            if (disposing && DynamicImageURIResolver._imagesCache != null)
            {
                DynamicImageURIResolver._imagesCache.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
