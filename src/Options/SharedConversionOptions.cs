namespace Options
{
	/// <summary>
	/// General conversion options.
	/// </summary>
	public static class SharedConversionOptions
	{
		private const string GenerateOverloadsForOptionalParametersKey = "generate_overloads_for_optional_parameters";
		/// <summary>
		/// If true, generate overloads for methods defined with optional parameters,
		/// otherwise mirror C# functionality.
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool GenerateOverloadsForOptionalParameters
		{
			get
			{
				return OptionStore.GetBool(GenerateOverloadsForOptionalParametersKey, true);
			}
			set
			{
				OptionStore.SetBool(GenerateOverloadsForOptionalParametersKey, value);
			}
		}

		private const string UseTextBlocksKey = "use_text_blocks";
		/// <summary>
		/// If true, use Java text blocks syntax for string literals whenever possible,
		/// otherwise don't. This only applies to Java version 15 or later.
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool UseTextBlocks
		{
			get
			{
				return OptionStore.GetBool(UseTextBlocksKey, true);
			}
			set
			{
				OptionStore.SetBool(UseTextBlocksKey, value);
			}
		}

		/// <summary>
		/// Java's byte, short, int and long are signed only. For example, C# byte 200 held in a
		/// Java byte reads as -56, and masking with 0xFF gives 200 back.
		/// </summary>
		private const string BitMaskUnsignedReferencesKey = "bit_mask_unsigned_references";
		/// <summary>
		/// If true, wrap references to unsigned values in a bit mask,
		/// since Java doesn't natively support unsigned types.
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool BitMaskUnsignedReferences
		{
			get
			{
				return OptionStore.GetBool(BitMaskUnsignedReferencesKey, false);
			}
			set
			{
				OptionStore.SetBool(BitMaskUnsignedReferencesKey, value);
			}
		}

		/// <summary>
		/// Worked numbers: the largest uint, 4294967295, is above Java's int maximum of 2147483647
		/// but fits in a long. This is saved separately from BitMaskUnsignedReferences.
		/// </summary>
		private const string UnsignedTypesToNextLargerSignedTypeKey = "unsigned_types_to_next_larger_signed_type";
		/// <summary>
		/// If true, convert unsigned types to the next larger signed types.
		/// <para>For example: C# uint converted to Java long instead of Java int.</para>
		/// <para>If false, convert unsigned types normally.</para>
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool UnsignedTypesToNextLargerSignedType
		{
			get
			{
				return OptionStore.GetBool(UnsignedTypesToNextLargerSignedTypeKey, false);
			}
			set
			{
				OptionStore.SetBool(UnsignedTypesToNextLargerSignedTypeKey, value);
			}
		}

		private const string FunctionalInterfaceAnnotationKey = "functional_interface_annotation";
		/// <summary>
		/// If true, use the Java FunctionalInterface annotation on delegates.
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool FunctionalInterfaceAnnotation
		{
			get
			{
				return OptionStore.GetBool(FunctionalInterfaceAnnotationKey, true);
			}
			set
			{
				OptionStore.SetBool(FunctionalInterfaceAnnotationKey, value);
			}
		}

		private const string GenericTypeInferenceKey = "generic_type_inference";
		/// <summary>
		/// If true, convert generic method calls and implementations as if they're inferred.
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool GenericTypeInference
		{
			get
			{
				return OptionStore.GetBool(GenericTypeInferenceKey, false);
			}
			set
			{
				OptionStore.SetBool(GenericTypeInferenceKey, value);
			}
		}

		/// <summary>
		/// Java allows at most one public top-level type per source file. One output file per C#
		/// file can therefore conflict with that rule when a C# file holds several public types.
		/// </summary>
		private const string FilePerTypeKey = "file_per_type";
		/// <summary>
		/// <para>If true, generates a java file for every type in the C# file.</para>
		/// <para>If false, generates a java file for every C# file.</para>
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool FilePerType
		{
			get
			{
				return OptionStore.GetBool(FilePerTypeKey, true);
			}
			set
			{
				OptionStore.SetBool(FilePerTypeKey, value);
			}
		}

		/// <summary>
		/// When true, a type in package com.example.app is written under com/example/app inside the
		/// output folder.
		/// </summary>
		private const string BaseOutputFolderStructureOnPackageStructureKey = "base_output_folder_structure_on_package_structure";
		/// <summary>
		/// <para>If true, folder structure for output files will match the package structure.</para>
		/// <para>If false, shall be output flat in the base output folder.</para>
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool BaseOutputFolderStructureOnPackageStructure
		{
			get
			{
				return OptionStore.GetBool(BaseOutputFolderStructureOnPackageStructureKey, true);
			}
			set
			{
				OptionStore.SetBool(BaseOutputFolderStructureOnPackageStructureKey, value);
			}
		}

		/// <summary>
		/// Example: namespace MyApp.Data becomes package myapp.data when true and stays MyApp.Data
		/// when false.
		/// </summary>
		private const string LowercasePackageNamesKey = "lowercase_package_names";
		/// <summary>
		/// <para>Java package names should be lowercase, and if this option is true will do just that.</para>
		/// <para>If this option is false, it shall maintain the C# capitalization.</para>
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool LowercasePackageNames
		{
			get
			{
				return OptionStore.GetBool(LowercasePackageNamesKey, true);
			}
			set
			{
				OptionStore.SetBool(LowercasePackageNamesKey, value);
			}
		}

		/// <summary>
		/// Empty by default. The setter stores the value exactly as given, so an empty string stays
		/// a valid setting.
		/// </summary>
		private const string PackageNameIfNoNamespaceKey = "package_name_if_no_namespace";
		/// <summary>
		/// <para>Only relevant for elements in the file that don't have a C# namespace (ex: global classes or static members).</para>
		/// <para>In some languages like Java this is illegal, and a package name is required.</para>
		/// <para>This can be left empty.</para>
		/// </summary>
		public static string PackageNameIfNoNamespace
		{
			get
			{
				return OptionStore.GetString(PackageNameIfNoNamespaceKey, "");
			}
			set
			{
				OptionStore.SetString(PackageNameIfNoNamespaceKey, value);
			}
		}
	}
}
