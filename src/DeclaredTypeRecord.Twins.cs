// The declared-type record DeclaredTypeRecord (ClassContextState.cs) is also spelled DeclarationInfo
// (VariableMapping), ConverterKey (DefinedTypeDirectives) and ConversionContext (the replacement
// rule, CSharpToJavaLogic.cs); CSharpToJavaLogic.GenericParams (DotNetTypeIndexRuntime.cs) is the
// record of a reflected member type, which records no declared type.
global using DeclarationInfo = DeclaredTypeRecord;
global using ConverterKey = DeclaredTypeRecord;
