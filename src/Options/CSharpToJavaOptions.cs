using System;
using System.Collections.Generic;

namespace Options
{
	/// <summary>
	/// Conversion Options specific to C# to Java conversion.
	/// </summary>
	public static class CSharpToJavaOptions
	{
		/// <summary>
		/// Each key string is the name the value is saved under. Changing one makes earlier saved
		/// values unreachable, and the getter falls back to its default.
		/// </summary>
		private const string ConvertAssemblyInfoAttributesToFieldsKey = "convert_assemblyinfo_attributes_to_fields";
		/// <summary>
		/// Convert AssemblyInfo attributes to fields.
		/// <para>When <see cref="ConvertAssemblyInfoAttributesToFields" /> is true, AssemblyInfo attributes are converted to constants.</para>
		/// <para>When <see cref="ConvertAssemblyInfoAttributesToFields" /> is false, AssemblyInfo attributes are left as is and the user must convert them.</para>
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool ConvertAssemblyInfoAttributesToFields
		{
			get
			{
				return OptionStore.GetBool(ConvertAssemblyInfoAttributesToFieldsKey, false);
			}
			set
			{
				OptionStore.SetBool(ConvertAssemblyInfoAttributesToFieldsKey, value);
			}
		}

		private const string ConvertGenericListMethodsUsingPredicatesKey = "convert_generic_list_methods_using_predicates";
		/// <summary>
		/// Convert C# List generic methods that take predicates to Java List methods.
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool ConvertGenericListMethodsUsingPredicates
		{
			get
			{
				return OptionStore.GetBool(ConvertGenericListMethodsUsingPredicatesKey, true);
			}
			set
			{
				OptionStore.SetBool(ConvertGenericListMethodsUsingPredicatesKey, value);
			}
		}

		/// <summary>
		/// Each input folder gets its own key, built by appending the folder text exactly as
		/// passed. Two spellings of the same path therefore give separate entries. For example,
		/// input folder "src" gives the key "helper_class_folder_in_group_conversion_src".
		/// </summary>
		private static string HelperClassFolderKey(string inputFolder)
		{
			return "helper_class_folder_in_group_conversion_" + inputFolder;
		}

		/// <summary>
		/// Get helper class folder for C# input folder in a Group Conversion.
		/// </summary>
		public static string GetHelperClassFolder(string inputFolder)
		{
			// When nothing is stored for this input folder, the empty default comes back and the
			// method returns an empty string.
			string folder = OptionStore.GetString(HelperClassFolderKey(inputFolder), "");
			if (folder.Length > 0)
			{
				return folder;
			}

			return "";
		}

		/// <summary>
		/// Set helper class folder for C# input folder in a Group Conversion.
		/// </summary>
		public static void SetHelperClassFolder(string inputFolder, string helperClassFolder)
		{
			OptionStore.SetString(HelperClassFolderKey(inputFolder), helperClassFolder);
		}

		/// <summary>
		/// Clear helper class folder for C# input folder in a Group Conversion.
		/// </summary>
		public static void ClearHelperClassFolder(string inputFolder)
		{
			// Deletes the key instead of writing an empty value under it.
			OptionStore.Remove(HelperClassFolderKey(inputFolder));
		}

		private const string ConvertAutomaticPropertiesToFieldsKey = "convert_automatic_properties_to_fields";
		/// <summary>
		/// Convert automatic properties to fields.
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool ConvertAutomaticPropertiesToFields
		{
			get
			{
				return OptionStore.GetBool(ConvertAutomaticPropertiesToFieldsKey, false);
			}
			set
			{
				OptionStore.SetBool(ConvertAutomaticPropertiesToFieldsKey, value);
			}
		}

		private const string AdjustSyntaxOfAssemblyPropertyReferencesKey = "adjust_syntax_of_assembly_property_references";
		/// <summary>
		/// <para>Adjust syntax of Assembly Property references to mirror C# accessor methods.</para>
		/// <para>Example: Properties.Resources.CCSymbol -> Properties.Resources.getCCSymbol()</para>
		/// <para>True example: SomeProperty = SomeClass.CSharpPropertyName; gets converted to SomeProperty = SomeClass.getCSharpPropertyName()</para>
		/// <para>False example: SomeProperty = SomeClass.CSharpPropertyName; gets converted to SomeProperty = SomeClass.CSharpPropertyName</para>
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool AdjustSyntaxOfAssemblyPropertyReferences
		{
			get
			{
				return OptionStore.GetBool(AdjustSyntaxOfAssemblyPropertyReferencesKey, false);
			}
			set
			{
				OptionStore.SetBool(AdjustSyntaxOfAssemblyPropertyReferencesKey, value);
			}
		}

		/// <summary>
		/// Saved separately from ConvertDateTimeToJavaUtilDate. With the defaults, this one is true
		/// and that one is false.
		/// </summary>
		private const string ConvertDateTimeToLocalDateTimeKey = "convert_datetime_to_localdatetime";
		/// <summary>
		/// If true, convert datetime to java.time.LocalDateTime.
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool ConvertDateTimeToLocalDateTime
		{
			get
			{
				return OptionStore.GetBool(ConvertDateTimeToLocalDateTimeKey, true);
			}
			set
			{
				OptionStore.SetBool(ConvertDateTimeToLocalDateTimeKey, value);
			}
		}

		private const string ConvertDateTimeToJavaUtilDateKey = "convert_datetime_to_java.util.date";
		/// <summary>
		/// If true, convert datetime to java.util.Date.
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool ConvertDateTimeToJavaUtilDate
		{
			get
			{
				return OptionStore.GetBool(ConvertDateTimeToJavaUtilDateKey, false);
			}
			set
			{
				OptionStore.SetBool(ConvertDateTimeToJavaUtilDateKey, value);
			}
		}

		/// <summary>
		/// Saved separately from ConvertNullableToOptional. By default, wrapper types are on and
		/// Optional is off.
		/// </summary>
		private const string ConvertNullableToWrapperTypesKey = "convert_nullable_to_wrapper_types";
		/// <summary>
		/// If true, nullable primitive types are converted to java wrapper types.
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool ConvertNullableToWrapperTypes
		{
			get
			{
				return OptionStore.GetBool(ConvertNullableToWrapperTypesKey, true);
			}
			set
			{
				OptionStore.SetBool(ConvertNullableToWrapperTypesKey, value);
			}
		}

		private const string ConvertNullableToOptionalKey = "convert_nullable_to_java.util.optional";
		/// <summary>
		/// If true, nullable primitive types are converted to java.util.Optional types.
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool ConvertNullableToOptional
		{
			get
			{
				return OptionStore.GetBool(ConvertNullableToOptionalKey, false);
			}
			set
			{
				OptionStore.SetBool(ConvertNullableToOptionalKey, value);
			}
		}

		private const string UseMethodReferencesKey = "use_method_references";
		/// <summary>
		/// <para>If true, a delegate made from a method group ("new Handler(OnClick)", "h = OnClick")
		/// becomes a Java method reference ("this::OnClick").</para>
		/// <para>If false, it becomes a lambda that calls the method.</para>
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool UseMethodReferences
		{
			get
			{
				return OptionStore.GetBool(UseMethodReferencesKey, true);
			}
			set
			{
				OptionStore.SetBool(UseMethodReferencesKey, value);
			}
		}

		private const string ConvertFrameworkIndexersKey = "convert_framework_indexers";
		/// <summary>
		/// <para>If true, an index on a variable of a .NET library type with an indexer ("list[i]",
		/// "map[key] = v") becomes the Java get/set call.</para>
		/// <para>If false, only indexers of the converted code's own types are rewritten.</para>
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool ConvertFrameworkIndexers
		{
			get
			{
				return OptionStore.GetBool(ConvertFrameworkIndexersKey, true);
			}
			set
			{
				OptionStore.SetBool(ConvertFrameworkIndexersKey, value);
			}
		}

		private const string BypassAttributeConversionKey = "bypass_attribute_conversion";
		/// <summary>
		/// <para>If true, attributes are not converted.</para>
		/// <para>If false, attributes are converted.</para>
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool BypassAttributeConversion
		{
			get
			{
				return OptionStore.GetBool(BypassAttributeConversionKey, false);
			}
			set
			{
				OptionStore.SetBool(BypassAttributeConversionKey, value);
			}
		}

		private const string ConvertEventsKey = "convert_events";
		/// <summary>
		/// <para>If true, events are converted: a raise becomes a loop over the listeners, "+=" and
		/// "-=" become addListener and removeListener calls.</para>
		/// <para>If false, event raises and subscriptions are left as they are.</para>
		/// <para>Default value is true.</para>
		/// </summary>
		public static bool ConvertEvents
		{
			get
			{
				return OptionStore.GetBool(ConvertEventsKey, true);
			}
			set
			{
				OptionStore.SetBool(ConvertEventsKey, value);
			}
		}

		private const string RegionConversionKey = "region_conversion";
		/// <summary>
		/// The getter uses this table to turn stored text into an enum value. Its keys are the
		/// member names of RegionConversionOption, and the default text "CommentRegion" passed
		/// below is one of them. A new enum member has no text mapping until it is added here.
		/// </summary>
		private static readonly IReadOnlyDictionary<string, RegionConversionOption> RegionConversionValues =
			new Dictionary<string, RegionConversionOption>()
			{
				{"CommentRegion", RegionConversionOption.CommentRegion},
				{"RemoveRegion", RegionConversionOption.RemoveRegion}
			};
		/// <summary>
		/// <para>Options:</para>
		/// <para>CommentRegion</para>
		/// <para>RemoveRegion</para>
		/// <para>Default value is CommentRegion.</para>
		/// </summary>
		public static RegionConversionOption RegionConversion
		{
			get
			{
				return OptionStore.GetEnum(RegionConversionKey, "CommentRegion", RegionConversionValues);
			}
			set
			{
				OptionStore.SetEnum(RegionConversionKey, value);
			}
		}
	}
}
