/// <summary>
/// Type kinds; None comes last, so the zero default is ClassType.
/// </summary>
public enum TypeKind
{
	ClassType, DotNetStructType, InterfaceType, EnumType, DelegateType, RecordType,  None
}
