// Names that global-namespace files use for classes declared in a namespace.
global using AppCore = CSharpToJavaLogic.AppCore;
