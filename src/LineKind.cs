enum LineKind
{
	/// <summary>
	/// Line kinds; MethodLogic comes before None, so the zero default value is MethodLogic rather
	/// than None.
	/// </summary>
	MethodLogic, None, StandardMethodHeader, ConstructorMethodHeader, PartialConstructorDefinition, OperatorMethodHeader, PropertyMethodHeader, ExtensionBlock, ClassHeader, StructureHeader, InterfaceHeader, EnumHeader, RecordHeader, DelegateDeclaration, APIDeclaration, EventDeclaration, CustomEventHeader, FieldDeclaration, UsingDirective, NamespaceStatement
}
