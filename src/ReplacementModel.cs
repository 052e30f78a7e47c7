// The replacement sets behind ReplacementSetManager: a set is the type index of one .NET assembly
// (CSharpToJavaLogic.DotNetTypeIndex), and its members are the index's own members, some under
// their numbers: _g2486 GetEnumUnderlyingType, _g131 IsDotNetProperty, _g1006 MethodHasNParams and
// _g2516 TryApplyDotNetFieldRecipes, slot for slot.

using System.Collections.Generic;
using System.Text;
using CSharpToJavaLogic;

/// <summary>
/// Base of ReplacementSetManager: the replacement sets in two groups. The primary group (PrimarySets)
/// holds the indexes of the reference assemblies of the converted project, which the project
/// conversion hands in (UseProjectReferences); until it does, the group is empty. It is one
/// group for every owner of sets. The secondary group (CoreLibrarySets) holds the indexes of the .NET core
/// library, read on first use. Reset drops the sets read, so the next use reads them again.
/// </summary>
public abstract class ReplacementSetManagerBase
{
	private static ReplacementSetGroup primarySets = new ReplacementSetGroup();
	private ReplacementSetGroup secondarySets;

	/// <summary>
	/// Makes the indexes of the converted project's reference assemblies the primary sets, in
	/// place of those handed in before.
	/// </summary>
	internal static void UseProjectReferences(IEnumerable<DotNetTypeIndex> sets)
	{
		ReplacementSetGroup group = new ReplacementSetGroup();
		foreach (DotNetTypeIndex set in sets)
			group.Add(set);
		primarySets = group;
	}

	private protected ReplacementSetGroup PrimarySets => primarySets;

	/// <summary>The indexes of the converted project's reference assemblies (the primary sets).</summary>
	internal static IReadOnlyList<DotNetTypeIndex> ProjectReferences => primarySets.Sets;

	private protected ReplacementSetGroup CoreLibrarySets
	{
		get
		{
			if (secondarySets == null)
			{
				secondarySets = new ReplacementSetGroup();
				foreach (System.Reflection.Assembly assembly in CoreLibraryAssemblies())
					secondarySets.Add(new DotNetTypeIndex(assembly, assembly.Location, false));
			}
			return secondarySets;
		}
	}

	/// <summary>
	/// The .NET core library as C# code sees it: the assemblies System.Runtime (the assembly code
	/// is compiled against for System.Object, System.Uri, ...) forwards its types to, the one of
	/// System.Object first.
	/// </summary>
	private static List<System.Reflection.Assembly> CoreLibraryAssemblies()
	{
		List<System.Reflection.Assembly> assemblies = new List<System.Reflection.Assembly> { typeof(object).Assembly };
		System.Type[] forwarded;
		try
		{
			forwarded = System.Reflection.Assembly.Load("System.Runtime").GetForwardedTypes();
		}
		catch (System.Reflection.ReflectionTypeLoadException exception)
		{
			forwarded = exception.Types;
		}
		foreach (System.Type type in forwarded)
		{
			if (type != null && !assemblies.Contains(type.Assembly))
				assemblies.Add(type.Assembly);
		}
		return assemblies;
	}

	public virtual void Reset()
	{
		secondarySets = null;
	}

	/// <summary>
	/// Every set, the primary ones first: the library type index (LibraryTypeIndex) answers from them.
	/// </summary>
	internal IEnumerable<DotNetTypeIndex> Sets
	{
		get
		{
			foreach (DotNetTypeIndex set in PrimarySets.Sets)
				yield return set;
			foreach (DotNetTypeIndex set in CoreLibrarySets.Sets)
				yield return set;
		}
	}
}

/// <summary>
/// One group of replacement sets, in the order they were added; Sets lists them.
/// </summary>
internal sealed class ReplacementSetGroup
{
	private readonly List<DotNetTypeIndex> sets = new List<DotNetTypeIndex>();

	public IReadOnlyList<DotNetTypeIndex> Sets => sets;

	public void Add(DotNetTypeIndex set)
	{
		sets.Add(set);
	}
}

/// <summary>
/// The numbered spellings ReplacementSetManager calls a set (DotNetTypeIndex) by: forwards to
/// the index's members. The qualifier's type (QualifierType) is the index's Variable and the conversion
/// context its ParameterListInfo; the static flag of the use is the one the rules are filtered
/// by (TraceOnly).
/// </summary>
internal static class ReplacementSetSpellings
{
	extension(DotNetTypeIndex set)
	{
		public bool Copyright_LorriVik_g1006(string name, int arity) => set.MethodHasNParams(name, arity);
		public PrimitiveKind Copyright_LorriVik_g2486(string name) => set.GetEnumUnderlyingType(name);
		public bool IsDotNetAccessor(string name, string typeName) => set.IsDotNetAccessor(name, typeName);
		public bool Copyright_LorriVik_g131(string name, string callType, QualifierType variable, string refName, out bool isStatic, out string typeName, bool isCall) => set.IsDotNetProperty(name, callType, variable, refName, out isStatic, out typeName, isCall);
		public bool TryApplyMethodRecipes(ref string line, StringBuilder output, List<string> lines, ref int lineIndex, ConversionContext context, string strippedName, string typeName, int parenIndex) => set.TryApplyMethodRecipes(ref line, output, lines, ref lineIndex, context, strippedName, typeName, parenIndex);
		public bool TryApplyMethodRecipesWithParams(ref string line, QualifierType typeInfo, StringBuilder output, List<string> lines, ref int lineIndex, bool flag, string text, string memberName, int memberStart, int level, ConversionContext context, bool isStatic) => set.TryApplyMethodRecipesWithParams(ref line, typeInfo, output, lines, ref lineIndex, flag, text, memberName, memberStart, level, context, isStatic);
		public bool TryApplyDotNetMethodRecipes(ref string line, QualifierType typeInfo, bool flag, string text, StringBuilder output, List<string> lines, ref int lineIndex, string memberName, ref int memberStart, ConversionContext context, bool isStatic) => set.TryApplyDotNetMethodRecipes(ref line, typeInfo, flag, text, output, lines, ref lineIndex, memberName, ref memberStart, context, isStatic);
		public bool TryApplyDotNetPropertyRecipes(ref string line, QualifierType typeInfo, bool flag, string text, StringBuilder output, List<string> lines, ref int lineIndex, string memberName, ref int memberStart, ConversionContext context, bool isStatic) => set.TryApplyDotNetPropertyRecipes(ref line, typeInfo, flag, text, output, lines, ref lineIndex, memberName, ref memberStart, context, isStatic);
		public bool Copyright_LorriVik_g2516(ref string line, QualifierType typeInfo, bool flag, string text, StringBuilder output, List<string> lines, ref int lineIndex, string memberName, ref int memberStart, ConversionContext context, bool isStatic) => set.TryApplyDotNetFieldRecipes(ref line, typeInfo, flag, text, output, lines, ref lineIndex, memberName, ref memberStart, context, isStatic);
	}
}
