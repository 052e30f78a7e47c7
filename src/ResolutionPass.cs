/// <summary>
/// Resolution passes; TypesIndexersStaticsAndAssemblyBaseClassMembers is the zero default value.
/// </summary>
public enum ResolutionPass
{
	TypesIndexersStaticsAndAssemblyBaseClassMembers, BaseClasses, Members, UserBaseClassMembers
}
