// The declared-type record _g640 (ClassContextState.cs) is also spelled DeclarationInfo
// (VariableMapping), ConverterKey (DefinedTypeDirectives) and ConversionContext (the replacement
// rule, CSharpToJavaLogic.cs); CSharpToJavaLogic.GenericParams (DotNetTypeIndexRuntime.cs) is the
// record of a reflected member type, which records no declared type.
global using DeclarationInfo = _g640;
global using ConverterKey = _g640;
