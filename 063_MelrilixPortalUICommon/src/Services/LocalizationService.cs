/*
 * Looks up localized strings by key from a named resource file inside a named assembly, through
 * one ResourceManager shared by all instances. Setting ResourceAssembly or the first GetString
 * call loads that manager, and SetCulture picks the culture that look-ups use.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Resources;

namespace Melrilix.Portal.UI.Common.Services
{
	internal class LocalizationService
	{
		#region Member Variables
		/// <summary>
		/// Only GetCulture reports this value; look-ups pass _objRequestedCulture instead, so this
		/// en-US default never changes which strings come back.
		/// </summary>
		CultureInfo _objCultureInfo = new CultureInfo("en-US");
		// Null until SetCulture is called; look-ups then follow the thread's UI culture.
		CultureInfo _objRequestedCulture;
		#endregion Member Variables
		
		#region Properties
		private string resourceAssembly;

        private string resourceFilename;

		/// <summary>
		/// Static, so each instance reads whichever manager was loaded last by any instance.
		/// </summary>
		private static ResourceManager resourceManager;
		#endregion Properties
		
		#region Methods
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public CultureInfo GetCulture()
		{
			return _objCultureInfo;
		}
		
		public CultureInfo GetCulture(Assembly assembly)
		{
			return _objCultureInfo;
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public string GetString(string resourceKey)
        {
			// Double-checked lock: the outer test skips locking once a manager exists, and the
			// inner test stops two waiting threads from both loading one.
			if (resourceManager == null)
			{
				lock (typeof(LocalizationService))
				{
					if (resourceManager == null)
					{
						resourceManager = LoadResourceManager();
					}
				}
			}

			string resourceString;
			try
			{
				resourceString = resourceManager.GetString(resourceKey, _objRequestedCulture);
				// A missing or empty value causes one reload and retry; a key that is still
				// missing yields an empty string.
				if (string.IsNullOrEmpty(resourceString))
				{
                    resourceManager = LoadResourceManager();
					resourceString = resourceManager.GetString(resourceKey, _objRequestedCulture);
				}

				return resourceString ?? string.Empty;
			}
			catch (Exception)
			{
				return "";
			}
		}

		private ResourceManager LoadResourceManager()
		{
			ResourceManager resources = null;
			Assembly execAssembly = Assembly.Load(resourceAssembly);
			if (execAssembly != null)
			{
				resources = new ResourceManager(resourceFilename, execAssembly);
			}

			return resources;
		}

		public void SetCulture(CultureInfo culture)
		{
			_objCultureInfo = _objRequestedCulture = culture;
		}

		public void SetCulture(CultureInfo culture, Assembly assembly)
		{
			_objCultureInfo = _objRequestedCulture = culture;
		}
		#endregion Methods
		
		/// <summary>
		/// Sets (reflection) and Gets the resource assembly name
		/// </summary>
		public string ResourceAssembly
		{
			get
			{
				return resourceAssembly;
			}

            set
            {
                resourceAssembly = value;
                // Loads at once with the current resourceFilename, so set ResourceFilename before
                // this property.
                resourceManager = LoadResourceManager();
            }
        }

		/// <summary>
		/// Sets (filename) and Gets the underlying resource file name.
		/// </summary>
        public string ResourceFilename
		{
			get
			{
                return resourceFilename;
			}

			set
			{
                resourceFilename = value;
			}
		}
	}
}
