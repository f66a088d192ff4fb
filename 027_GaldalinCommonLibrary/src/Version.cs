namespace Galdalin.CommonLibrary
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Linq;

	using Galdalin.CommonLibrary.Infrastructure;

	/// <summary>
	/// VersionCompatibilitySpec.
	/// </summary>
	public class VersionCompatibilitySpec
	{
		/// <summary>
		/// Ctor.
		/// </summary>
		VersionCompatibilitySpec()
		{
		}

		/// <summary>
		/// Gets Name.
		/// </summary>
		public string Name {
			get => _name;
			private set => _name = value;
		}
		string _name;

		/// <summary>
		/// Gets Current.
		/// </summary>
		public Version Current {
			get => _current;
			private set => _current = value;
		}
		Version _current;

		/// <summary>
		/// Gets MinimumSupported.
		/// </summary>
		public Version MinimumSupported {
			get => _minimumSupported;
			private set => _minimumSupported = value;
		}
		Version _minimumSupported;

		/// <summary>
		/// Creates a spec from its XML element, or returns null when the name or the minimum supported version is missing.
		/// </summary>
		/// <param name="specXml"></param>
		/// <returns></returns>
		public static VersionCompatibilitySpec Create(XElement specXml)
		{
			// Missing attributes become null rather than throwing, so Create can return null for
			// incomplete elements.
			string name = specXml.Attribute("name")?.Value;
			string minimumSupportedStr = specXml.Attribute("minimumSupported")?.Value;

			// Only name and minimumSupported are read; Current is never set here and stays null.
			return string.IsNullOrEmpty(name) || string.IsNullOrEmpty(minimumSupportedStr)
				? null
				: new VersionCompatibilitySpec {
					Name = name,
					MinimumSupported = Version.Parse(minimumSupportedStr),
				};
		}
	}

	/// <summary>
	/// VersionCompatibilitySpecs - singleton.
	/// </summary>
	public class VersionCompatibilitySpecs : Dictionary<string, VersionCompatibilitySpec>
	{
		/// <summary>
		/// The private constructor keeps the instance created only by Create.
		/// </summary>
		VersionCompatibilitySpecs()
		{
		}

		/// <summary>
		/// Gets the specs loaded once from the deployed file.
		/// </summary>
		public static VersionCompatibilitySpecs Instance => DeployedFile.Get(CreateFromDeployedFile, null);


		/// <summary>
		/// This file is deployed when installing the platform.
		/// </summary>
		const string DeployedFileName = "Galdalin.Engagement.Compatibility.config";


		/// <summary>
		/// Combined once when the type is initialised, from the common path in the registry-backed
		/// settings.
		/// </summary>
		static readonly string DeployedFilePath =
			System.IO.Path.Combine(Engagement.Common.CommonRegistryLocalMachine.CommonPath, DeployedFileName);


		/// <summary>
		/// Instance loads the file through this holder on first access rather than at type
		/// initialisation.
		/// </summary>
		static readonly LazyProperty<VersionCompatibilitySpecs> DeployedFile = new LazyProperty<VersionCompatibilitySpecs>();


		/// <summary>
		/// Creates the specs from the deployed file.
		/// </summary>
		/// <returns></returns>
		public static VersionCompatibilitySpecs CreateFromDeployedFile()
		{
			return CreateFromFile(DeployedFilePath);
		}

		/// <summary>
		/// Creates the specs from the given file.
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		static VersionCompatibilitySpecs CreateFromFile(string filePath)
		{
			// A missing or invalid file throws here; nothing in this class catches it.
			return Create(XDocument.Load(filePath).Root);
		}

		/// <summary>
		/// Creates the specs from all versionCompatibilitySpec elements below the given element.
		/// </summary>
		/// <param name="databaseVersionSpecsXml"></param>
		/// <returns></returns>
		static VersionCompatibilitySpecs Create(XElement databaseVersionSpecsXml)
		{
			var deployedSpecs = new VersionCompatibilitySpecs();

			// Descendants searches at any depth, so spec elements may sit in nested groups under
			// the root.
			foreach (var specXml in
			         from d in databaseVersionSpecsXml.Descendants()
			         where d.Name == "versionCompatibilitySpec"
			         select d)
			{
				var spec = VersionCompatibilitySpec.Create(specXml);

				// Elements lacking a name or minimum are skipped; a duplicate name throws from
				// Add.
				if (spec != null)
					deployedSpecs.Add(spec.Name, spec);
			}

			return deployedSpecs;
		}
	}
}
