// The declared-type record _g640 (ClassContextState.cs) is also spelled DeclarationInfo
// (VariableMapping) and ConverterKey (DefinedTypeDirectives). GenericParams is another thing:
// the generic-parameter position of a reflected member (CSharpToJavaLogic.GenericParams,
// DotNetTypeIndexRuntime.cs), which is what DotNetTypeIndex and DotNetRecipes bind to.
global using DeclarationInfo = _g640;
global using ConverterKey = _g640;
