using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Supplies each Java helper class in two parts. One is the class name that converted code refers
/// to. The other is the full source text written out as a separate file. A name property and the
/// matching text property must stay in step, because the text declares its class by reading that
/// same name property. Every text begins with a package line built from
/// AppCore.HelperClassPackageName and uses AppCore.endOfLine for line breaks. The emitted files
/// therefore follow the package and line-ending settings in force when the property is read.
/// </summary>
internal static class DotNetToJavaHelperClasses
{
	/// <summary>
	/// DateHelperText declares its class with this value, and DateHelperClassNamePackageQualified
	/// appends it after the package, so one edit here renames both the emitted class and the
	/// references built from the qualified name. The emitted class is public, and Java requires a
	/// public top-level class to sit in a source file of the same name, so whatever file receives
	/// the text must be named after this value.
	/// </summary>
	public static string DateHelperClassName { get { return "DateHelper"; } }
	/// <summary>
	/// The name is always joined to AppCore.HelperClassPackageName with a dot.
	/// </summary>
	public static string DateHelperClassNamePackageQualified { get { return AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.DateHelperClassName; } }
	/// <summary>
	/// The emitted dateForYMDHMS clears the Calendar before setting fields, so the milliseconds are
	/// zero instead of carried over from the moment getInstance ran. Without clear(), two calls
	/// with the same arguments could return different Date values. dateForYMD passes zeros for the
	/// time. today() reads the current year, month and day and adds 1 to the month only so that
	/// dateForYMDHMS can subtract it again, giving midnight of the current day in the default time
	/// zone.
	/// </summary>
	public static string DateHelperText
	{
		// The emitted datePart copies the Date into a Calendar from getInstance, so fields such as
		// HOUR_OF_DAY follow the JVM's default time zone. For a date in March, c.get(MONTH) gives
		// 2 and datePart returns 3. daysInMonth builds a GregorianCalendar on the first of the
		// month and asks for the largest DAY_OF_MONTH, so daysInMonth(y, 2) gives 29 in a leap
		// year and 28 otherwise. A default Calendar is lenient, so month 13 becomes Calendar month
		// 12 and rolls into January of year y + 1 instead of throwing.
		get
		{
			// The emitted DateHelper takes and returns months in .NET's 1 to 12 range, while
			// java.util.Calendar holds them as 0 to 11. Every place that moves a month between the
			// two must add or subtract exactly 1. datePart adjusts only Calendar.MONTH. Any other
			// field, such as DAY_OF_WEEK, is returned exactly as Calendar numbers it.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to replicate some .NET System.Date members with java.util.Date." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.DateHelperClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces various System.Date instance properties, such as 'Hour'." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static int datePart(int calendarDatePart, java.util.Date date)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tjava.util.Calendar c = java.util.Calendar.getInstance();" + AppCore.endOfLine +
	"\t\tc.setTime(date);" + AppCore.endOfLine +
	"\t\tif (calendarDatePart == java.util.Calendar.MONTH)" + AppCore.endOfLine +
	"\t\t\t// Month in java.util.Calendar is 0-based, so add 1 to replicate .NET:" + AppCore.endOfLine +
	"\t\t\treturn c.get(calendarDatePart) + 1;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn c.get(calendarDatePart);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the static System.Date method 'DaysInMonth'. We follow the" + AppCore.endOfLine +
	"\t// .NET convention of using 1 to 12 for months, not 0 to 11 as is common in Java." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static int daysInMonth(int year, int month)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\t// Month in java.util.Calendar is 0-based, so subtract 1:" + AppCore.endOfLine +
	"\t\tjava.util.Calendar cal = new java.util.GregorianCalendar(year, month - 1, 1);" + AppCore.endOfLine +
	"\t\treturn cal.getActualMaximum(java.util.Calendar.DAY_OF_MONTH);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the static System.Date property 'Today'." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static java.util.Date today()" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tjava.util.Calendar now = java.util.Calendar.getInstance();" + AppCore.endOfLine +
	"\t\t// Month in java.util.Calendar is 0-based, so add 1 to replicate .NET:" + AppCore.endOfLine +
	"\t\treturn dateForYMDHMS(now.get(java.util.Calendar.YEAR), now.get(java.util.Calendar.MONTH) + 1, now.get(java.util.Calendar.DATE), 0, 0, 0);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// Replaces the deprecated constructor of java.util.Date which takes a year, month," + AppCore.endOfLine +
	"\t// and day, and sets everything else to zero. We follow the .NET convention of" + AppCore.endOfLine +
	"\t// using 1 to 12 for months, not 0 to 11 as is common in Java." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static java.util.Date dateForYMD(int year, int month, int day)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\treturn dateForYMDHMS(year, month, day, 0, 0, 0);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// Replaces the deprecated constructor of java.util.Date which takes a year, month," + AppCore.endOfLine +
	"\t// day, hour, minute, and second. We follow  the .NET convention of using 1 to 12" + AppCore.endOfLine +
	"\t// for months, not 0 to 11 as is common in Java." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static java.util.Date dateForYMDHMS(int year, int month, int day, int hour, int minute, int second)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tjava.util.Calendar cal = java.util.Calendar.getInstance();" + AppCore.endOfLine +
	"\t\tcal.clear();" + AppCore.endOfLine +
	"\t\t// Month in java.util.Calendar is 0-based, so subtract 1:" + AppCore.endOfLine +
	"\t\tcal.set(year, month - 1, day, hour, minute, second);" + AppCore.endOfLine +
	"\t\treturn cal.getTime();" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// FloatingPointToIntegerHelperClassText declares its class with this value, and the qualified
	/// property appends it after the package and a dot, so both change together when this string
	/// changes.
	/// </summary>
	public static string FloatingPointToIntegerHelperClassName { get { return "FloatingPointToInteger"; } }
	/// <summary>
	/// The name is always joined to AppCore.HelperClassPackageName with a dot.
	/// </summary>
	public static string FloatingPointToIntegerHelperClassNamePackageQualified { get { return AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.FloatingPointToIntegerHelperClassName; } }
	/// <summary>
	/// The emitted Java rounds a double to the nearest integer, and an exact half goes to the even
	/// neighbour, as System.Convert does in .NET. All four methods share one body and differ only
	/// in the result type. If the distance from floor is exactly 0.5, an even floor is kept and an
	/// odd floor moves up to ceil. For example, 2.5 has floor 2, which is even, so the result is 2.
	/// For 3.5 the floor is 3, which is odd, so ceil gives 4. For -2.5 the floor is -3, and Java's
	/// -3 % 2 is -1, not 0, so it too takes the ceil branch and gives -2. A distance below 0.5
	/// keeps the floor, and anything above 0.5 takes the ceil, so 2.4 gives 2 and 2.6 gives 3. The
	/// floor is already narrowed by the cast before the half test, so the comparison uses the cast
	/// value, not Math.floor's double. Keep the four bodies identical when one is changed, so the
	/// rounding rule stays the same for every width.
	/// </summary>
	public static string FloatingPointToIntegerHelperClassText
	{
		// Each emitted method takes a double, so a float argument is widened exactly before
		// rounding. toSByte returns Java's byte, which is signed and ranges from -128 to 127.
		// Tracing toInt32(-2.4): the floor is -3 and the distance is about 0.6, more than 0.5, so
		// ceil gives -2. For -2.6 the distance is about 0.4 and the floor -3 is kept. An input
		// that is already whole, such as 7.0, has distance 0 and returns the floor unchanged.
		get
		{
			// Java's % keeps the sign of the dividend, so for a negative odd floor the test gives
			// -1. The even test must stay "== 0" and not "== 1", or negative halves would round
			// the wrong way.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to convert System.Convert methods which convert from" + AppCore.endOfLine +
	"// floating point types to integral types." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.FloatingPointToIntegerHelperClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static byte toSByte(double source)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tbyte floor = (byte)Math.floor(source);" + AppCore.endOfLine +
	"\t\tif (Math.abs(source - floor) == 0.5)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (floor % 2 == 0)" + AppCore.endOfLine +
	"\t\t\t\treturn floor;" + AppCore.endOfLine +
	"\t\t\telse" + AppCore.endOfLine +
	"\t\t\t\treturn (byte)Math.ceil(source);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\telse if (Math.abs(source - floor) < 0.5)" + AppCore.endOfLine +
	"\t\t\treturn floor;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn (byte)Math.ceil(source);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static short toInt16(double source)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tshort floor = (short)Math.floor(source);" + AppCore.endOfLine +
	"\t\tif (Math.abs(source - floor) == 0.5)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (floor % 2 == 0)" + AppCore.endOfLine +
	"\t\t\t\treturn floor;" + AppCore.endOfLine +
	"\t\t\telse" + AppCore.endOfLine +
	"\t\t\t\treturn (short)Math.ceil(source);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\telse if (Math.abs(source - floor) < 0.5)" + AppCore.endOfLine +
	"\t\t\treturn floor;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn (short)Math.ceil(source);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static int toInt32(double source)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tint floor = (int)Math.floor(source);" + AppCore.endOfLine +
	"\t\tif (Math.abs(source - floor) == 0.5)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (floor % 2 == 0)" + AppCore.endOfLine +
	"\t\t\t\treturn floor;" + AppCore.endOfLine +
	"\t\t\telse" + AppCore.endOfLine +
	"\t\t\t\treturn (int)Math.ceil(source);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\telse if (Math.abs(source - floor) < 0.5)" + AppCore.endOfLine +
	"\t\t\treturn floor;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn (int)Math.ceil(source);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static long toInt64(double source)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tlong floor = (long)Math.floor(source);" + AppCore.endOfLine +
	"\t\tif (Math.abs(source - floor) == 0.5)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (floor % 2 == 0)" + AppCore.endOfLine +
	"\t\t\t\treturn floor;" + AppCore.endOfLine +
	"\t\t\telse" + AppCore.endOfLine +
	"\t\t\t\treturn (long)Math.ceil(source);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\telse if (Math.abs(source - floor) < 0.5)" + AppCore.endOfLine +
	"\t\t\treturn floor;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn (long)Math.ceil(source);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// RefObjectText declares the generic class under this name and names its constructor with it
	/// too, since a Java constructor must carry its class's name. Changing this value renames both
	/// together.
	/// </summary>
	public static string RefObjectClassName { get { return "RefObject"; } }
	/// <summary>
	/// Qualifies the RefObject name for references from converted code. This getter and the later
	/// qualified-name getters test for an empty package before adding the dot, whereas the
	/// DateHelper and FloatingPointToInteger versions always add it.
	/// </summary>
	public static string RefObjectClassNamePackageQualified
	{
		// HelperClassPackageName must not be null here, because reading Length on a null string
		// throws NullReferenceException. An empty string is the value that selects the bare name.
		get
		{
			// When no helper package is set, the bare class name is used, so references match a
			// helper in the default package. Otherwise the name is prefixed with the package and a
			// dot.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.RefObjectClassName :
				DotNetToJavaHelperClasses.RefObjectClassName;
		}
	}
	/// <summary>
	/// Converted code reads and writes this field by name. Changing it renames the field in the
	/// emitted class too, because RefObjectText reads this property.
	/// </summary>
	public static string RefArgValueFieldName { get { return "refArgValue"; } }
	/// <summary>
	/// Java generics take only reference types, so a converted int value is carried as
	/// RefObject&lt;Integer&gt;. It is boxed when the field is written and unboxed when it is read
	/// as an int. The emitted class is final, so no subclass can change how the value is stored.
	/// </summary>
	public static string RefObjectText
	{
		// Only the field name follows RefArgValueFieldName. The constructor's parameter name
		// refArg is fixed text, and nothing outside the constructor refers to it. Every wrapper
		// starts with the value handed to the constructor, which may be null when T is a reference
		// type.
		get
		{
			// The emitted RefObject wraps one value in a public field. A method can then assign a
			// new value that the caller reads after the call, which stands in for a C# ref or out
			// argument. The field name comes from RefArgValueFieldName, so the emitted class and
			// the converter's generated accesses always use the same name.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to replicate the ability to pass arguments by reference in Java." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.RefObjectClassName + "<T>" + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic T " + DotNetToJavaHelperClasses.RefArgValueFieldName + ";" + AppCore.endOfLine +
	"\tpublic " + DotNetToJavaHelperClasses.RefObjectClassName + "(T refArg)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\t" + DotNetToJavaHelperClasses.RefArgValueFieldName + " = refArg;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// ListHelperText declares its class with this value, and ListHelperClassNamePackageQualified
	/// builds on it, so renaming here changes the emitted class and the qualified references
	/// together.
	/// </summary>
	public static string ListHelperClassName { get { return "ListHelper"; } }
	/// <summary>
	/// Computed afresh on each read, so a change to HelperClassPackageName between reads gives
	/// different qualified names for the same helper.
	/// </summary>
	public static string ListHelperClassNamePackageQualified
	{
		get
		{
			// When no helper package is set, the bare class name is used. Otherwise the name is
			// prefixed with the package and a dot.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.ListHelperClassName :
				DotNetToJavaHelperClasses.ListHelperClassName;
		}
	}
	/// <summary>
	/// In the emitted class, findIndex(source, start, count) checks indices from start up to start
	/// + count - 1, so start 2 with count 3 tests 2, 3 and 4. findLastIndex(source, start, count)
	/// walks downward while i &gt; start - count, so start 5 with count 3 tests 5, 4 and 3. The
	/// start-only overloads run to the end, or down to index 0. A count of 0 tests nothing and
	/// gives -1, while an index outside the list makes ArrayList.get throw
	/// IndexOutOfBoundsException. find and findLast return null when nothing matches.
	/// </summary>
	public static string ListHelperText
	{
		// The emitted exists returns false and trueForAll returns true for an empty list, since
		// their loops never run. findAll builds and returns a new ArrayList and leaves source
		// untouched, keeping the matches in source order. exists, find, findAll and trueForAll
		// walk the list with a for-each iterator, while the index-based methods use get(i).
		get
		{
			// The emitted ListHelper gives Java ArrayList the predicate searches of .NET List<T>.
			// removeAll steps i back after each remove, because ArrayList.remove(int) shifts the
			// later elements left. Without the step back, the element moved into slot i would be
			// skipped, and two matches side by side would leave the second one in place. The
			// returned count is the number of elements taken out, as in .NET RemoveAll.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to convert some of the .NET List methods to Java." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"import java.util.*;" + AppCore.endOfLine +
	"import java.util.function.*;" + AppCore.endOfLine +
	AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.ListHelperClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static <T> boolean exists(ArrayList<T> source, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (T element : source)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(element))" + AppCore.endOfLine +
	"\t\t\t\treturn true;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn false;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> T find(ArrayList<T> source, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (T element : source)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(element))" + AppCore.endOfLine +
	"\t\t\t\treturn element;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn null;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> ArrayList<T> findAll(ArrayList<T> source, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tArrayList<T> dest = new ArrayList<T>();" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\tfor (T element : source)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(element))" + AppCore.endOfLine +
	"\t\t\t\tdest.add(element);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn dest;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> int findIndex(ArrayList<T> source, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < source.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(source.get(i)))" + AppCore.endOfLine +
	"\t\t\t\treturn i;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn -1;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> int findIndex(ArrayList<T> source, int start, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = start; i < source.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(source.get(i)))" + AppCore.endOfLine +
	"\t\t\t\treturn i;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn -1;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> int findIndex(ArrayList<T> source, int start, int count, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = start; i < start + count; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(source.get(i)))" + AppCore.endOfLine +
	"\t\t\t\treturn i;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn -1;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> T findLast(ArrayList<T> source, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = source.size() - 1; i > -1; i--)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(source.get(i)))" + AppCore.endOfLine +
	"\t\t\t\treturn source.get(i);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn null;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> int findLastIndex(ArrayList<T> source, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = source.size() - 1; i > -1; i--)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(source.get(i)))" + AppCore.endOfLine +
	"\t\t\t\treturn i;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn -1;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> int findLastIndex(ArrayList<T> source, int start, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = start; i > -1; i--)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(source.get(i)))" + AppCore.endOfLine +
	"\t\t\t\treturn i;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn -1;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> int findLastIndex(ArrayList<T> source, int start, int count, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = start; i > start - count; i--)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(source.get(i)))" + AppCore.endOfLine +
	"\t\t\t\treturn i;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn -1;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> int removeAll(ArrayList<T> source, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tint removed = 0;" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < source.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (predicate.test(source.get(i)))" + AppCore.endOfLine +
	"\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\tsource.remove(i);" + AppCore.endOfLine +
	"\t\t\t\ti--;" + AppCore.endOfLine +
	"\t\t\t\tremoved++;" + AppCore.endOfLine +
	"\t\t\t}" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn removed;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static <T> boolean trueForAll(ArrayList<T> source, Predicate<T> predicate)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (T element : source)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif ( ! predicate.test(element))" + AppCore.endOfLine +
	"\t\t\t\treturn false;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn true;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// IntegerListsText declares its class with this value, and the qualified property below adds
	/// the package when one is set.
	/// </summary>
	public static string IntegerListsClassName { get { return "IntegerLists"; } }
	/// <summary>
	/// Read afresh each time, like the other qualified names, so it reflects the package setting at
	/// the moment the converter asks for it.
	/// </summary>
	public static string IntegerListsClassNamePackageQualified
	{
		// HelperClassPackageName must be non-null, since its Length is read before either branch
		// is chosen.
		get
		{
			// When no helper package is set, the bare class name is used. Otherwise the name is
			// prefixed with the package and a dot.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.IntegerListsClassName :
				DotNetToJavaHelperClasses.IntegerListsClassName;
		}
	}
	/// <summary>
	/// Every primitive list class emits its add methods under this one name. A change here renames
	/// them all at once, and so stays consistent with the calls that use this property.
	/// </summary>
	public static string AddPrimitiveArrayToListMethodName { get { return "addPrimitiveArrayToList"; } }
	/// <summary>
	/// Both emitted add overloads rely on autoboxing: list.add(array[i]) wraps each int as an
	/// Integer. The index overload calls List.add(int, E), which accepts positions from 0 to the
	/// list's size. An index equal to size appends the array at the end, and anything larger throws
	/// IndexOutOfBoundsException on the first element.
	/// </summary>
	public static string IntegerListsText
	{
		// The emitted toArray sizes the result from list.size() and copies element i into slot i,
		// so an empty list gives a zero-length array. It reads through get(i), which takes
		// constant time on an ArrayList but walks the list on each call for a LinkedList.
		get
		{
			// The emitted class converts between List<Integer> and int[]. toArray unboxes each
			// element, so a null element throws NullPointerException. The index overload inserts
			// each element at index + i, which keeps the array's order. For example, index 2 with
			// {7, 8} puts 7 at 2 and 8 at 3, and moves the old element at 2 to 4. An empty array
			// leaves the list unchanged.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to convert between Integer Lists and int arrays." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.IntegerListsClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static int[] toArray(java.util.List<Integer> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tint[] array = new int[list.size()];" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < list.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tarray[i] = list.get(i).intValue();" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn array;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(int[] array, java.util.List<Integer> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(int index, int[] array, java.util.List<Integer> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(index + i, array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// ShortListsText declares its class with this value, so it must stay a valid Java identifier
	/// and match the references built from it.
	/// </summary>
	public static string ShortListsClassName { get { return "ShortLists"; } }
	/// <summary>
	/// Qualified form of the ShortLists name, built the same way as the IntegerLists one.
	/// </summary>
	public static string ShortListsClassNamePackageQualified
	{
		get
		{
			// An empty HelperClassPackageName selects the bare name. Any other value is followed
			// by a dot and the class name, so a package p gives p.ShortLists.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.ShortListsClassName :
				DotNetToJavaHelperClasses.ShortListsClassName;
		}
	}
	/// <summary>
	/// Each short from the array is boxed to Short by list.add, and toArray unboxes with
	/// shortValue. The index overload's position parameter stays an int, because List indices are
	/// int whatever the element type.
	/// </summary>
	public static string ShortListsText
	{
		// As in the other list helpers, the one-argument add overload appends in array order, so
		// adding {1, 2} to [9] gives [9, 1, 2].
		get
		{
			// The emitted class has the same shape as IntegerLists, for Short and short[]. A null
			// element makes toArray throw when it unboxes. Insertion at an index keeps the array's
			// order.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to convert between Short Lists and short arrays." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.ShortListsClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static short[] toArray(java.util.List<Short> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tshort[] array = new short[list.size()];" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < list.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tarray[i] = list.get(i).shortValue();" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn array;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(short[] array, java.util.List<Short> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(int index, short[] array, java.util.List<Short> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(index + i, array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// LongListsText declares its class with this value, and the qualified property builds on it.
	/// </summary>
	public static string LongListsClassName { get { return "LongLists"; } }
	/// <summary>
	/// Qualified form of the LongLists name, computed from HelperClassPackageName on every read.
	/// </summary>
	public static string LongListsClassNamePackageQualified
	{
		get
		{
			// A package q yields q.LongLists, and an empty package yields LongLists alone.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.LongListsClassName :
				DotNetToJavaHelperClasses.LongListsClassName;
		}
	}
	/// <summary>
	/// long values are boxed to Long one at a time by list.add and read back with longValue in
	/// toArray. Inserting at index 0 puts the whole array in front of the existing elements, in
	/// array order.
	/// </summary>
	public static string LongListsText
	{
		// toArray creates the array with list.size() slots before copying, so a list of three
		// Longs gives a long[3] holding the values in list order.
		get
		{
			// The emitted class has the same shape as IntegerLists, for Long and long[]. A null
			// element makes toArray throw when it unboxes. Insertion at an index keeps the array's
			// order.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to convert between Long Lists and long arrays." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.LongListsClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static long[] toArray(java.util.List<Long> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tlong[] array = new long[list.size()];" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < list.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tarray[i] = list.get(i).longValue();" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn array;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(long[] array, java.util.List<Long> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(int index, long[] array, java.util.List<Long> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(index + i, array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// ByteListsText declares its class with this value.
	/// </summary>
	public static string ByteListsClassName { get { return "ByteLists"; } }
	/// <summary>
	/// Qualified form of the ByteLists name, following the same empty-package rule as the other
	/// list helpers.
	/// </summary>
	public static string ByteListsClassNamePackageQualified
	{
		get
		{
			// The choice is made on every read, so with an empty package the references name
			// ByteLists in the default package.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.ByteListsClassName :
				DotNetToJavaHelperClasses.ByteListsClassName;
		}
	}
	/// <summary>
	/// Java's byte is signed, so both the list and the array hold values from -128 to 127.
	/// byteValue and boxing move each value across unchanged.
	/// </summary>
	public static string ByteListsText
	{
		// The index overload inserts at index, then index + 1 and onward, so {5, 6} at index 1 in
		// [0, 9] gives [0, 5, 6, 9].
		get
		{
			// The emitted class has the same shape as IntegerLists, for Byte and byte[]. A null
			// element makes toArray throw when it unboxes. Insertion at an index keeps the array's
			// order.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to convert between Byte Lists and byte arrays." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.ByteListsClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static byte[] toArray(java.util.List<Byte> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tbyte[] array = new byte[list.size()];" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < list.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tarray[i] = list.get(i).byteValue();" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn array;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(byte[] array, java.util.List<Byte> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(int index, byte[] array, java.util.List<Byte> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(index + i, array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// FloatListsText declares its class with this value.
	/// </summary>
	public static string FloatListsClassName { get { return "FloatLists"; } }
	/// <summary>
	/// Qualified form of the FloatLists name.
	/// </summary>
	public static string FloatListsClassNamePackageQualified
	{
		get
		{
			// Chooses between FloatLists and the package-prefixed name at each read.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.FloatListsClassName :
				DotNetToJavaHelperClasses.FloatListsClassName;
		}
	}
	/// <summary>
	/// Boxing and floatValue copy each float as it is, including NaN, the infinities and negative
	/// zero, so a round trip through the list keeps the array's values.
	/// </summary>
	public static string FloatListsText
	{
		// toArray reads list.get(i) once per slot, so a list of n Floats gives a float[n] in list
		// order.
		get
		{
			// The emitted class has the same shape as IntegerLists, for Float and float[]. A null
			// element makes toArray throw when it unboxes. Insertion at an index keeps the array's
			// order.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to convert between Float Lists and float arrays." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.FloatListsClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static float[] toArray(java.util.List<Float> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfloat[] array = new float[list.size()];" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < list.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tarray[i] = list.get(i).floatValue();" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn array;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(float[] array, java.util.List<Float> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(int index, float[] array, java.util.List<Float> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(index + i, array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// DoubleListsText declares its class with this value.
	/// </summary>
	public static string DoubleListsClassName { get { return "DoubleLists"; } }
	/// <summary>
	/// Qualified form of the DoubleLists name.
	/// </summary>
	public static string DoubleListsClassNamePackageQualified
	{
		get
		{
			// With an empty package the bare DoubleLists name is returned. Otherwise the result is
			// the package, a dot and the name.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.DoubleListsClassName :
				DotNetToJavaHelperClasses.DoubleListsClassName;
		}
	}
	/// <summary>
	/// Each double is boxed to Double on the way into the list and unboxed with doubleValue on the
	/// way out, and values such as NaN and negative zero pass through as they are.
	/// </summary>
	public static string DoubleListsText
	{
		// Adding {1.5, 2.5} at index 0 to [9.0] gives [1.5, 2.5, 9.0], since each element goes to
		// index + i.
		get
		{
			// The emitted class has the same shape as IntegerLists, for Double and double[]. A
			// null element makes toArray throw when it unboxes. Insertion at an index keeps the
			// array's order.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to convert between Double Lists and double arrays." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.DoubleListsClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static double[] toArray(java.util.List<Double> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tdouble[] array = new double[list.size()];" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < list.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tarray[i] = list.get(i).doubleValue();" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn array;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(double[] array, java.util.List<Double> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(int index, double[] array, java.util.List<Double> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(index + i, array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// BooleanListsText declares its class with this value.
	/// </summary>
	public static string BooleanListsClassName { get { return "BooleanLists"; } }
	/// <summary>
	/// Qualified form of the BooleanLists name.
	/// </summary>
	public static string BooleanListsClassNamePackageQualified
	{
		get
		{
			// Same empty-package test as the other list helpers.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.BooleanListsClassName :
				DotNetToJavaHelperClasses.BooleanListsClassName;
		}
	}
	/// <summary>
	/// Each boolean is boxed to Boolean by list.add and read back with booleanValue. A new boolean
	/// array starts all false, but toArray writes every slot, so the result follows the list
	/// exactly.
	/// </summary>
	public static string BooleanListsText
	{
		// Appending {true, false} to [false] gives [false, true, false], in array order.
		get
		{
			// The emitted class has the same shape as IntegerLists, for Boolean and boolean[]. A
			// null element makes toArray throw when it unboxes. Insertion at an index keeps the
			// array's order.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to convert between Boolean Lists and boolean arrays." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.BooleanListsClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static boolean[] toArray(java.util.List<Boolean> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tboolean[] array = new boolean[list.size()];" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < list.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tarray[i] = list.get(i).booleanValue();" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn array;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(boolean[] array, java.util.List<Boolean> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(int index, boolean[] array, java.util.List<Boolean> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(index + i, array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// CharacterListsText declares its class with this value.
	/// </summary>
	public static string CharacterListsClassName { get { return "CharacterLists"; } }
	/// <summary>
	/// Qualified form of the CharacterLists name.
	/// </summary>
	public static string CharacterListsClassNamePackageQualified
	{
		get
		{
			// Returns CharacterLists alone for an empty package, and the prefixed form otherwise.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.CharacterListsClassName :
				DotNetToJavaHelperClasses.CharacterListsClassName;
		}
	}
	/// <summary>
	/// A Java char is one UTF-16 code unit. A character outside the Basic Multilingual Plane
	/// therefore takes two list elements and two array slots, and the helpers move each unit
	/// separately.
	/// </summary>
	public static string CharacterListsText
	{
		// charValue unboxes each Character in toArray, and list.add boxes each char from the
		// array, so the list and the array hold the same code units in the same order.
		get
		{
			// The emitted class has the same shape as IntegerLists, for Character and char[]. A
			// null element makes toArray throw when it unboxes. Insertion at an index keeps the
			// array's order.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to convert between Character Lists and char arrays." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.CharacterListsClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static char[] toArray(java.util.List<Character> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tchar[] array = new char[list.size()];" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < list.size(); i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tarray[i] = list.get(i).charValue();" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn array;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(char[] array, java.util.List<Character> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\tpublic static void " + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "(int index, char[] array, java.util.List<Character> list)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tfor (int i = 0; i < array.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tlist.add(index + i, array[i]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// EnumHelperText declares its class with this value.
	/// </summary>
	public static string EnumHelperClassName { get { return "EnumHelper"; } }
	/// <summary>
	/// Qualified form of the EnumHelper name, computed from HelperClassPackageName on every read.
	/// </summary>
	public static string EnumHelperClassNamePackageQualified
	{
		get
		{
			// When no helper package is set, the bare class name is used. Otherwise the name is
			// prefixed with the package and a dot.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.EnumHelperClassName :
				DotNetToJavaHelperClasses.EnumHelperClassName;
		}
	}
	/// <summary>
	/// The bound E extends Enum&lt;E&gt; lets getNames accept only enum classes at compile time.
	/// Each entry comes from name(), the constant's declared identifier, so an enum that overrides
	/// toString still yields its identifiers. For an enum declared with constants A, B and C, the
	/// result is {"A", "B", "C"}.
	/// </summary>
	public static string EnumHelperText
	{
		// Each names[i] is taken from enumValues[i], so the result has one entry per constant and
		// no gaps.
		get
		{
			// The emitted getNames returns the enum constant names in the order the values come
			// back. The result array is sized to match, so an enum with no constants gives an
			// empty array.
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to replicate some .NET enum methods in Java." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.EnumHelperClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\tpublic static <E extends Enum<E>> String[] getNames(java.lang.Class<E> enumClass)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tE[] enumValues = enumClass.getEnumConstants();" + AppCore.endOfLine +
	"\t\tString[] names = new String[enumValues.length];" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\tfor (int i = 0; i < enumValues.length; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tnames[i] = enumValues[i].name();" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn names;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	"}";
		}
	}

	/// <summary>
	/// In the class this name declares, the one-argument indexOfAny asks indexOf for each character
	/// of anyOf and keeps the lowest hit, stopping early once a hit is at 0. For "hello" with {'l',
	/// 'e'}, 'l' gives 2 and then 'e' gives 1, so 1 is returned, and an empty anyOf gives -1. The
	/// startIndex overload searches string.substring(startIndex) and adds startIndex back. For
	/// "hello", {'l'} and 3, it finds 0 in "lo" and returns 3. The count overload first cuts the
	/// window at startIndex + count.
	/// </summary>
	public static string StringHelperClassName { get { return "StringHelper"; } }
	/// <summary>
	/// The emitted lastIndexOf overloads search a window that ends at startIndex and holds count
	/// characters. leftMost is startIndex + 1 - count and rightMost is startIndex + 1, and the
	/// index found in that substring is shifted back by leftMost. For "abcabc", 'a', startIndex 4
	/// and count 3, the window is indices 2 to 4, "cab". 'a' sits at 1 in the window, so the result
	/// is 3. A window that runs past either end of the string makes substring throw an
	/// IndexOutOfBoundsException.
	/// </summary>
	public static string StringHelperClassNamePackageQualified
	{
		// The emitted one-argument lastIndexOfAny keeps the highest lastIndexOf over anyOf and
		// stops once a hit is at the last character, so "hello" with {'h', 'l'} gives 3. The
		// startIndex overload searches string.substring(0, startIndex + 1). That window starts at
		// 0, so its result needs no shift: "hello", {'l'} and 2 search "hel" and return 2. The
		// count overload uses the same window as lastIndexOf and adds leftMost back.
		get
		{
			// When no helper package is set, the bare class name is used. Otherwise the name is
			// prefixed with the package and a dot.
			return AppCore.HelperClassPackageName.Length > 0 ?
				AppCore.HelperClassPackageName + "." + DotNetToJavaHelperClasses.StringHelperClassName :
				DotNetToJavaHelperClasses.StringHelperClassName;
		}
	}
	/// <summary>
	/// The emitted trimEnd scans backwards from the last character and trimStart forwards from the
	/// first, each stopping at the first character it does not trim. An empty charsToTrim trims
	/// Character.isWhitespace characters. Otherwise a character is trimmed when it equals any
	/// listed one. trimEnd("xxabcxx", 'x') keeps length 5 and gives "xxabc", and a string made only
	/// of trimmed characters becomes empty. A null string or null array returns the string as
	/// given. trim runs trimStart and then trimEnd. Each Character is unboxed for ==, so a null
	/// element throws NullPointerException.
	/// </summary>
	public static string StringHelperText
	{
		// The emitted padRight copies the string and appends paddingChar until the length reaches
		// totalWidth, so "ab" with width 5 and '*' gives "ab***". padLeft builds the padding first
		// and appends the string after it, giving "***ab". A width at or below the length returns
		// the text unchanged, and the shorter pad overloads pass a space. repeatChar('-', 3) gives
		// "---", and a count of 0 or less gives "". remove("abcdef", 1, 2) joins "a" and "def"
		// into "adef". isNullOrEmpty tests for null first, so isEmpty never runs on null.
		get
		{
			// The emitted StringHelper holds .NET string operations that Java's String either
			// lacks or gives different argument meanings. substring takes a start and a length,
			// not Java's start and end. The converter calls it when 'start' is a call or an
			// expression, so that expression is evaluated once and not repeated in 'start +
			// length'. A negative length throws before Java's substring is reached, so that case
			// always gives the length message. The two-argument join returns null for a null array
			// and otherwise hands the whole array to the four-argument form. The four-argument
			// join stops at whichever comes first, the end of the array or 'count' items. A
			// separator goes only before the second and later items, a null separator adds
			// nothing, and a null item adds an empty piece. For example, joining {"a", null, "c"}
			// with "," from 0 for 3 gives "a,,c".
			return
	"package " + AppCore.HelperClassPackageName + ";" + AppCore.endOfLine +
	AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"// Copyright © " + CopyrightInfo.CopyrightYearRange(AppCore._currentProductEnum) + " Example Code Works Ltd." + AppCore.endOfLine +
	"// This class can be used by anyone provided that the copyright notice remains intact." + AppCore.endOfLine +
	"//" + AppCore.endOfLine +
	"// This class is used to replicate some .NET string methods in Java." + AppCore.endOfLine +
	"// ----------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"public final class " + DotNetToJavaHelperClasses.StringHelperClassName + AppCore.endOfLine +
	"{" + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'Substring' when 'start' is a method" + AppCore.endOfLine +
	"\t// call or calculated value to ensure that 'start' is obtained just once." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String substring(String string, int start, int length)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tif (length < 0)" + AppCore.endOfLine +
	"\t\t\tthrow new IndexOutOfBoundsException(\"Parameter length cannot be negative.\");" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn string.substring(start, start + length);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET static string method 'IsNullOrEmpty'." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static boolean isNullOrEmpty(String string)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\treturn string == null || string.isEmpty();" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET static string method 'Join' (2 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String join(String separator, String[] stringArray)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tif (stringArray == null)" + AppCore.endOfLine +
	"\t\t\treturn null;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn join(separator, stringArray, 0, stringArray.length);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET static string method 'Join' (4 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String join(String separator, String[] stringArray, int startIndex, int count)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tif (stringArray == null)" + AppCore.endOfLine +
	"\t\t\treturn null;" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\tStringBuilder sb = new StringBuilder();" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\tfor (int index = startIndex; index < stringArray.length && index - startIndex < count; index++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tif (separator != null && index > startIndex)" + AppCore.endOfLine +
	"\t\t\t\tsb.append(separator);" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\t\tif (stringArray[index] != null)" + AppCore.endOfLine +
	"\t\t\t\tsb.append(stringArray[index]);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn sb.toString();" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'Remove' (1 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String remove(String string, int start)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\treturn string.substring(0, start);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'Remove' (2 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String remove(String string, int start, int count)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\treturn string.substring(0, start) + string.substring(start + count);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'TrimEnd'." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String trimEnd(String string, Character... charsToTrim)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tif (string == null || charsToTrim == null)" + AppCore.endOfLine +
	"\t\t\treturn string;" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\tint lengthToKeep = string.length();" + AppCore.endOfLine +
	"\t\tfor (int index = string.length() - 1; index >= 0; index--)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tboolean removeChar = false;" + AppCore.endOfLine +
	"\t\t\tif (charsToTrim.length == 0)" + AppCore.endOfLine +
	"\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\tif (Character.isWhitespace(string.charAt(index)))" + AppCore.endOfLine +
	"\t\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\t\tlengthToKeep = index;" + AppCore.endOfLine +
	"\t\t\t\t\tremoveChar = true;" + AppCore.endOfLine +
	"\t\t\t\t}" + AppCore.endOfLine +
	"\t\t\t}" + AppCore.endOfLine +
	"\t\t\telse" + AppCore.endOfLine +
	"\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\tfor (int trimCharIndex = 0; trimCharIndex < charsToTrim.length; trimCharIndex++)" + AppCore.endOfLine +
	"\t\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\t\tif (string.charAt(index) == charsToTrim[trimCharIndex])" + AppCore.endOfLine +
	"\t\t\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\t\t\tlengthToKeep = index;" + AppCore.endOfLine +
	"\t\t\t\t\t\tremoveChar = true;" + AppCore.endOfLine +
	"\t\t\t\t\t\tbreak;" + AppCore.endOfLine +
	"\t\t\t\t\t}" + AppCore.endOfLine +
	"\t\t\t\t}" + AppCore.endOfLine +
	"\t\t\t}" + AppCore.endOfLine +
	"\t\t\tif ( ! removeChar)" + AppCore.endOfLine +
	"\t\t\t\tbreak;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn string.substring(0, lengthToKeep);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'TrimStart'." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String trimStart(String string, Character... charsToTrim)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tif (string == null || charsToTrim == null)" + AppCore.endOfLine +
	"\t\t\treturn string;" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\tint startingIndex = 0;" + AppCore.endOfLine +
	"\t\tfor (int index = 0; index < string.length(); index++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tboolean removeChar = false;" + AppCore.endOfLine +
	"\t\t\tif (charsToTrim.length == 0)" + AppCore.endOfLine +
	"\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\tif (Character.isWhitespace(string.charAt(index)))" + AppCore.endOfLine +
	"\t\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\t\tstartingIndex = index + 1;" + AppCore.endOfLine +
	"\t\t\t\t\tremoveChar = true;" + AppCore.endOfLine +
	"\t\t\t\t}" + AppCore.endOfLine +
	"\t\t\t}" + AppCore.endOfLine +
	"\t\t\telse" + AppCore.endOfLine +
	"\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\tfor (int trimCharIndex = 0; trimCharIndex < charsToTrim.length; trimCharIndex++)" + AppCore.endOfLine +
	"\t\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\t\tif (string.charAt(index) == charsToTrim[trimCharIndex])" + AppCore.endOfLine +
	"\t\t\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\t\t\tstartingIndex = index + 1;" + AppCore.endOfLine +
	"\t\t\t\t\t\tremoveChar = true;" + AppCore.endOfLine +
	"\t\t\t\t\t\tbreak;" + AppCore.endOfLine +
	"\t\t\t\t\t}" + AppCore.endOfLine +
	"\t\t\t\t}" + AppCore.endOfLine +
	"\t\t\t}" + AppCore.endOfLine +
	"\t\t\tif ( ! removeChar)" + AppCore.endOfLine +
	"\t\t\t\tbreak;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn string.substring(startingIndex);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'Trim' when arguments are used." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String trim(String string, Character... charsToTrim)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\treturn trimEnd(trimStart(string, charsToTrim), charsToTrim);" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'PadRight' (1 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String padRight(String string, int totalWidth)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\treturn padRight(string, totalWidth, ' ');" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'PadRight' (2 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String padRight(String string, int totalWidth, char paddingChar)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tStringBuilder sb = new StringBuilder(string);" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\twhile (sb.length() < totalWidth)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tsb.append(paddingChar);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn sb.toString();" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'PadLeft' (1 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String padLeft(String string, int totalWidth)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\treturn padLeft(string, totalWidth, ' ');" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'PadLeft' (2 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String padLeft(String string, int totalWidth, char paddingChar)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tStringBuilder sb = new StringBuilder(\"\");" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\twhile (sb.length() + string.length() < totalWidth)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tsb.append(paddingChar);" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\tsb.append(string);" + AppCore.endOfLine +
	"\t\treturn sb.toString();" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string constructor which repeats a character." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static String repeatChar(char charToRepeat, int count)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tString newString = \"\";" + AppCore.endOfLine +
	"\t\tfor (int i = 1; i <= count; i++)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tnewString += charToRepeat;" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	"\t\treturn newString;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'LastIndexOf' (char version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static int lastIndexOf(String string, char value, int startIndex, int count)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tint leftMost = startIndex + 1 - count;" + AppCore.endOfLine +
	"\t\tint rightMost = startIndex + 1;" + AppCore.endOfLine +
	"\t\tString substring = string.substring(leftMost, rightMost);" + AppCore.endOfLine +
	"\t\tint lastIndexInSubstring = substring.lastIndexOf(value);" + AppCore.endOfLine +
	"\t\tif (lastIndexInSubstring < 0)" + AppCore.endOfLine +
	"\t\t\treturn -1;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn lastIndexInSubstring + leftMost;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'LastIndexOf' (string version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static int lastIndexOf(String string, String value, int startIndex, int count)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tint leftMost = startIndex + 1 - count;" + AppCore.endOfLine +
	"\t\tint rightMost = startIndex + 1;" + AppCore.endOfLine +
	"\t\tString substring = string.substring(leftMost, rightMost);" + AppCore.endOfLine +
	"\t\tint lastIndexInSubstring = substring.lastIndexOf(value);" + AppCore.endOfLine +
	"\t\tif (lastIndexInSubstring < 0)" + AppCore.endOfLine +
	"\t\t\treturn -1;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn lastIndexInSubstring + leftMost;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'IndexOfAny' (1 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static int indexOfAny(String string, char[] anyOf)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tint lowestIndex = -1;" + AppCore.endOfLine +
	"\t\tfor (char c : anyOf)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tint index = string.indexOf(c);" + AppCore.endOfLine +
	"\t\t\tif (index > -1)" + AppCore.endOfLine +
	"\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\tif (lowestIndex == -1 || index < lowestIndex)" + AppCore.endOfLine +
	"\t\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\t\tlowestIndex = index;" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\t\t\t\tif (index == 0)" + AppCore.endOfLine +
	"\t\t\t\t\t\tbreak;" + AppCore.endOfLine +
	"\t\t\t\t}" + AppCore.endOfLine +
	"\t\t\t}" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn lowestIndex;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'IndexOfAny' (2 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static int indexOfAny(String string, char[] anyOf, int startIndex)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tint indexInSubstring = indexOfAny(string.substring(startIndex), anyOf);" + AppCore.endOfLine +
	"\t\tif (indexInSubstring == -1)" + AppCore.endOfLine +
	"\t\t\treturn -1;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn indexInSubstring + startIndex;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'IndexOfAny' (3 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static int indexOfAny(String string, char[] anyOf, int startIndex, int count)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tint endIndex = startIndex + count;" + AppCore.endOfLine +
	"\t\tint indexInSubstring = indexOfAny(string.substring(startIndex, endIndex), anyOf);" + AppCore.endOfLine +
	"\t\tif (indexInSubstring == -1)" + AppCore.endOfLine +
	"\t\t\treturn -1;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn indexInSubstring + startIndex;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'LastIndexOfAny' (1 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static int lastIndexOfAny(String string, char[] anyOf)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tint highestIndex = -1;" + AppCore.endOfLine +
	"\t\tfor (char c : anyOf)" + AppCore.endOfLine +
	"\t\t{" + AppCore.endOfLine +
	"\t\t\tint index = string.lastIndexOf(c);" + AppCore.endOfLine +
	"\t\t\tif (index > highestIndex)" + AppCore.endOfLine +
	"\t\t\t{" + AppCore.endOfLine +
	"\t\t\t\thighestIndex = index;" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\t\t\tif (index == string.length() - 1)" + AppCore.endOfLine +
	"\t\t\t\t\tbreak;" + AppCore.endOfLine +
	"\t\t\t}" + AppCore.endOfLine +
	"\t\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t\treturn highestIndex;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'LastIndexOfAny' (2 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static int lastIndexOfAny(String string, char[] anyOf, int startIndex)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tString substring = string.substring(0, startIndex + 1);" + AppCore.endOfLine +
	"\t\tint lastIndexInSubstring = lastIndexOfAny(substring, anyOf);" + AppCore.endOfLine +
	"\t\tif (lastIndexInSubstring < 0)" + AppCore.endOfLine +
	"\t\t\treturn -1;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn lastIndexInSubstring;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\t// This method replaces the .NET string method 'LastIndexOfAny' (3 parameter version)." + AppCore.endOfLine +
	"\t// ------------------------------------------------------------------------------------" + AppCore.endOfLine +
	"\tpublic static int lastIndexOfAny(String string, char[] anyOf, int startIndex, int count)" + AppCore.endOfLine +
	"\t{" + AppCore.endOfLine +
	"\t\tint leftMost = startIndex + 1 - count;" + AppCore.endOfLine +
	"\t\tint rightMost = startIndex + 1;" + AppCore.endOfLine +
	"\t\tString substring = string.substring(leftMost, rightMost);" + AppCore.endOfLine +
	"\t\tint lastIndexInSubstring = lastIndexOfAny(substring, anyOf);" + AppCore.endOfLine +
	"\t\tif (lastIndexInSubstring < 0)" + AppCore.endOfLine +
	"\t\t\treturn -1;" + AppCore.endOfLine +
	"\t\telse" + AppCore.endOfLine +
	"\t\t\treturn lastIndexInSubstring + leftMost;" + AppCore.endOfLine +
	"\t}" + AppCore.endOfLine +
	AppCore.endOfLine +
	"}";
		}
	}
}
