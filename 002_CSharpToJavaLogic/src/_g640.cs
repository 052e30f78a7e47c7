// The declared-type record is spelled GenericParams (DotNetTypeIndex), DeclarationInfo
// (VariableMapping) and ConverterKey (DefinedTypeDirectives) as well as by number.
global using GenericParams = _g640;
global using DeclarationInfo = _g640;
global using ConverterKey = _g640;

/// <summary>
/// How a member's type was declared, kept beside the converted type so that it can be worked
/// out again: the type as written with its type arguments ("List", "&lt;T&gt;"), for a library
/// member the position of the generic parameter its type is (-1: not a generic parameter), and
/// the index under which the current class context keeps the declaration's type or initializer
/// text (_g593; -1: none, e.g. an implicitly typed variable already resolved).
/// </summary>
internal sealed class _g640
{
	public _g640() : this(-1, -1)
	{
	}

	public _g640(int genericParameterPosition, int declarationIndex)
	{
		Name = "";
		GenericArguments = "";
		GenericParameterPosition = genericParameterPosition;
		_g593 = declarationIndex;
	}

	public _g640(string name, string genericArguments)
	{
		Name = name;
		GenericArguments = genericArguments;
		GenericParameterPosition = -1;
		_g593 = -1;
	}

	/// <summary>
	/// The type name as declared ("List", "T"); "" when not recorded.
	/// </summary>
	public string Name { get; }

	/// <summary>
	/// The type arguments as declared ("&lt;T&gt;", "&lt;K, V&gt;"); "" for none.
	/// </summary>
	public string GenericArguments { get; }

	public int GenericParameterPosition { get; }

	/// <summary>
	/// Index of the declaration's type or initializer text in the class context (_g712); -1 for
	/// none.
	/// </summary>
	public int _g593 { get; private set; }

	public int SignaturelessIndex => _g593;

	/// <summary>
	/// A copy that can be reset without changing this one.
	/// </summary>
	public _g640 _g644 => (_g640)MemberwiseClone();

	/// <summary>
	/// Forgets the declaration index, once the type has been worked out from it.
	/// </summary>
	public void _g645()
	{
		_g593 = -1;
	}
}
