// The declared-type record _g640 (ClassContextState.cs) is also spelled GenericParams
// (DotNetTypeIndex), DeclarationInfo (VariableMapping) and ConverterKey (DefinedTypeDirectives).
global using GenericParams = _g640;
global using DeclarationInfo = _g640;
global using ConverterKey = _g640;
