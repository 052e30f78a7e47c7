/// <summary>
/// Code origins; UserCode comes first, so it is the zero default value.
/// </summary>
enum CodeOrigin
{
	UserCode, CustomAssemblyCode, SystemAssemblyCode
}
