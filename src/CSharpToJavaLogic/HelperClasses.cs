using System;
using System.Collections.Generic;
using static CSharpToJavaLogic.AppCore;

namespace CSharpToJavaLogic
{
	internal static class HelperClasses
	{
		/// <summary>
		/// This is the field name used in OutObjectText. TryParseHelperText spells "outArgValue"
		/// and "OutObject" literally, so a change here must be mirrored there.
		/// </summary>
		public static string OutArgValueFieldName
		{
			get
			{
				return "outArgValue";
			}
		}

		public static string OutObjectClassName
		{
			get
			{
				return "OutObject";
			}
		}

		/// <summary>
		/// Example: with a helper package of "com.acme.helpers" this yields
		/// "com.acme.helpers.OutObject". With an empty package name it yields just "OutObject".
		/// </summary>
		public static string OutObjectClassNamePackageQualified
		{
			get
			{
				if(AppCore.HelperClassPackageName.Length > 0)
				{
					return AppCore.HelperClassPackageName + "." + OutObjectClassName;
				}
				else
				{
					return OutObjectClassName;
				}
			}
		}

		/// <summary>
		/// The class is generic, so one class can carry an out value of any reference type.
		/// Primitive values travel in their Java wrapper types, as the OutObject&lt;Integer&gt; and
		/// similar parameters in TryParseHelperText show.
		/// </summary>
		public static string OutObjectText
		{
			get
			{
				// The OutObject class holds one value of any type, which a Java method sets to
				// stand in for a C# out argument.
				return "package " + AppCore.HelperClassPackageName + ";\r\n" +
					"\r\n// ----------------------------------------------------------------------------------------" +
					"\r\n// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Company" +
					"\r\n// This class can be used by anyone provided that the copyright notice remains intact." +
					"\r\n//" +
					"\r\n// This class is used to replicate the ability to have 'out' parameters in Java." +
					"\r\n// ----------------------------------------------------------------------------------------" +
					"\r\npublic final class " + OutObjectClassName + "<T>" +
					"\r\n{" +
					"\r\n\t" + "public T " + OutArgValueFieldName + ";" +
					"\r\n}";
			}
		}

		public static string TryParseHelperClassName
		{
			get
			{
				return "TryParseHelper";
			}
		}

		/// <summary>
		/// Holds six numeric parse methods plus tryParseBoolean. Each takes the input string and an
		/// OutObject of the matching wrapper type, qualified with the helper package, so the
		/// package name is read at the moment this text is built.
		/// </summary>
		public static string TryParseHelperText
		{
			get
			{
				// Every method returns false and sets the out value to zero, as C# TryParse does, when
				// parsing throws NumberFormatException; parseBoolean never throws, so tryParseBoolean
				// always returns true and yields false for any text other than "true" ignoring case.
				return "package " + AppCore.HelperClassPackageName + ";\r\n" +
					"\r\n// ----------------------------------------------------------------------------------------" +
					"\r\n// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Company" +
					"\r\n// This class can be used by anyone provided that the copyright notice remains intact." +
					"\r\n//" +
					"\r\n// This class is used to convert some of the C# TryParse methods to Java." +
					"\r\n// ----------------------------------------------------------------------------------------" +
					"\r\npublic final class " + TryParseHelperClassName +
					"\r\n{" +
					"\r\n\t" + "public static boolean tryParseInt(String s, " + AppCore.HelperClassPackageName + ".OutObject<Integer> result)" +
					"\r\n\t{" +
					"\r\n\t\t" + "try" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = Integer.parseInt(s);" +
					"\r\n\t\t\t" + "return true;" +
					"\r\n\t\t}" +
					"\r\n\t\t" + "catch (NumberFormatException e)" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = 0;" +
					"\r\n\t\t\t" + "return false;" +
					"\r\n\t\t}" +
					"\r\n\t}" +
					"\r\n" +
					"\r\n\t" + "public static boolean tryParseShort(String s, " + AppCore.HelperClassPackageName + ".OutObject<Short> result)" +
					"\r\n\t{" +
					"\r\n\t\t" + "try" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = Short.parseShort(s);" +
					"\r\n\t\t\t" + "return true;" +
					"\r\n\t\t}" +
					"\r\n\t\t" + "catch (NumberFormatException e)" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = (short)0;" +
					"\r\n\t\t\t" + "return false;" +
					"\r\n\t\t}" +
					"\r\n\t}" +
					"\r\n" +
					"\r\n\t" + "public static boolean tryParseLong(String s, " + AppCore.HelperClassPackageName + ".OutObject<Long> result)" +
					"\r\n\t{" +
					"\r\n\t\t" + "try" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = Long.parseLong(s);" +
					"\r\n\t\t\t" + "return true;" +
					"\r\n\t\t}" +
					"\r\n\t\t" + "catch (NumberFormatException e)" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = 0L;" +
					"\r\n\t\t\t" + "return false;" +
					"\r\n\t\t}" +
					"\r\n\t}" +
					"\r\n" +
					"\r\n\t" + "public static boolean tryParseByte(String s, " + AppCore.HelperClassPackageName + ".OutObject<Byte> result)" +
					"\r\n\t{" +
					"\r\n\t\t" + "try" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = Byte.parseByte(s);" +
					"\r\n\t\t\t" + "return true;" +
					"\r\n\t\t}" +
					"\r\n\t\t" + "catch (NumberFormatException e)" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = (byte)0;" +
					"\r\n\t\t\t" + "return false;" +
					"\r\n\t\t}" +
					"\r\n\t}" +
					"\r\n" +
					"\r\n\t" + "public static boolean tryParseDouble(String s, " + AppCore.HelperClassPackageName + ".OutObject<Double> result)" +
					"\r\n\t{" +
					"\r\n\t\t" + "try" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = Double.parseDouble(s);" +
					"\r\n\t\t\t" + "return true;" +
					"\r\n\t\t}" +
					"\r\n\t\t" + "catch (NumberFormatException e)" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = 0.0;" +
					"\r\n\t\t\t" + "return false;" +
					"\r\n\t\t}" +
					"\r\n\t}" +
					"\r\n" +
					"\r\n\t" + "public static boolean tryParseFloat(String s, " + AppCore.HelperClassPackageName + ".OutObject<Float> result)" +
					"\r\n\t{" +
					"\r\n\t\t" + "try" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = Float.parseFloat(s);" +
					"\r\n\t\t\t" + "return true;" +
					"\r\n\t\t}" +
					"\r\n\t\t" + "catch (NumberFormatException e)" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = 0.0f;" +
					"\r\n\t\t\t" + "return false;" +
					"\r\n\t\t}" +
					"\r\n\t}" +
					"\r\n" +
					"\r\n\t" + "public static boolean tryParseBoolean(String s, " + AppCore.HelperClassPackageName + ".OutObject<Boolean> result)" +
					"\r\n\t{" +
					"\r\n\t\t" + "try" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "result.outArgValue = Boolean.parseBoolean(s);" +
					"\r\n\t\t\t" + "return true;" +
					"\r\n\t\t}" +
					"\r\n\t\t" + "catch (NumberFormatException e)" +
					"\r\n\t\t{" +
					"\r\n\t\t\t" + "return false;" +
					"\r\n\t\t}" +
					"\r\n\t}" +
					"\r\n}";
			}
		}

		public static string EventArgsClassName
		{
			get
			{
				return "EventArgs";
			}
		}

		/// <summary>
		/// Declares a public no-argument constructor and a static Empty field of its own type.
		/// EventHandlerText bounds its type parameter by this class name.
		/// </summary>
		public static string EventArgsText
		{
			get
			{
				return "package " + AppCore.HelperClassPackageName + ";\r\n" +
					"\r\npublic class " + EventArgsClassName +
					"\r\n{" +
					"\r\n\tpublic static " + EventArgsClassName + " Empty;" +
					"\r\n" +
					"\r\n\tpublic " + EventArgsClassName + "()" +
					"\r\n\t{" +
					"\r\n\t}" +
					"\r\n}";
			}
		}

		public static string EventHandlerClassName
		{
			get
			{
				return "EventHandler";
			}
		}

		/// <summary>
		/// It is a functional interface, so a lambda or method reference taking (sender, e) can
		/// serve as a handler. T is limited to EventArgs or its subclasses.
		/// </summary>
		public static string EventHandlerText
		{
			get
			{
				return "package " + AppCore.HelperClassPackageName + ";\r\n" +
					"\r\n@FunctionalInterface" +
					"\r\npublic interface " + EventHandlerClassName + "<T extends " + EventArgsClassName + ">" + "\r\n{" +
					"\r\n\t" + "void invoke(Object sender, T e);" +
					"\r\n}";
			}
		}

		public static string EventSimulationClassName
		{
			get
			{
				return "Event";
			}
		}

		/// <summary>
		/// Named listeners are kept in a HashMap keyed by method name. Adding an existing name
		/// keeps the first handler, and removeListener affects only named listeners, so anonymous
		/// ones cannot be removed. listeners() returns a fresh list: named handlers first, in
		/// HashMap iteration order, which Java leaves unspecified, then anonymous ones in the order
		/// added. Invoking them is left to the caller.
		/// </summary>
		public static string EventSimulationText
		{
			get
			{
				return "package " + AppCore.HelperClassPackageName + ";\r\n" +
					"\r\n// ----------------------------------------------------------------------------------------" +
					"\r\n// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Company" +
					"\r\n// This class can be used by anyone provided that the copyright notice remains intact." +
					"\r\n//" +
					"\r\n// This class is used to convert C# events to Java." +
					"\r\n// ----------------------------------------------------------------------------------------" +
					"\r\npublic final class " + EventSimulationClassName + "<T>" +
					"\r\n{" +
					"\r\n\t" + "private java.util.Map<String, T> namedListeners = new java.util.HashMap<String, T>();" +
					"\r\n\t" + "private java.util.List<T> anonymousListeners = new java.util.ArrayList<T>();" +
					"\r\n" +
					"\r\n\t" + "public void addListener(String methodName, T namedEventHandlerMethod)" +
					"\r\n\t" + "{" +
					"\r\n\t\t" + "if (!namedListeners.containsKey(methodName))" +
					"\r\n\t\t\t" + "namedListeners.put(methodName, namedEventHandlerMethod);" +
					"\r\n\t" + "}" +
					"\r\n" +
					"\r\n\t" + "public void addListener(T unnamedEventHandlerMethod)" +
					"\r\n\t" + "{" +
					"\r\n\t\t" + "anonymousListeners.add(unnamedEventHandlerMethod);" +
					"\r\n\t" + "}" +
					"\r\n" +
					"\r\n\t" + "public void removeListener(String methodName)" +
					"\r\n\t" + "{" +
					"\r\n\t\t" + "if (namedListeners.containsKey(methodName))" +
					"\r\n\t\t\t" + "namedListeners.remove(methodName);" +
					"\r\n\t" + "}" +
					"\r\n" +
					"\r\n\t" + "public java.util.List<T> listeners()" +
					"\r\n\t" + "{" +
					"\r\n\t\t" + "java.util.List<T> allListeners = new java.util.ArrayList<T>();" +
					"\r\n\t\t" + "allListeners.addAll(namedListeners.values());" +
					"\r\n\t\t" + "allListeners.addAll(anonymousListeners);" +
					"\r\n\t\t" + "return allListeners;" +
					"\r\n\t" + "}" +
					"\r\n}";
			}
		}
	}
}
