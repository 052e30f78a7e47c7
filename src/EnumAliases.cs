// Other names the code uses for the existing enum PrimitiveKind (basic type kind of a type or an
// expression). Each alias is the same enum, so values compare and convert freely.
// PrimitiveKind has no NotAvailable member: CommonTypes.NotAvailable (JavaConversionRules) is
// the "no basic type" value that PrimitiveKind spells None.
global using CommonTypes = PrimitiveKind;
global using BuiltInType = PrimitiveKind;
global using BasicType = PrimitiveKind;
global using Known_Types = PrimitiveKind;
global using DataType = PrimitiveKind;
