/*
 * Converts whole sources to check that decimal arithmetic becomes BigDecimal method calls, that
 * compound assignments and declared operators become explicit calls, and that event subscription
 * and raising go through the helper event's listener methods. Every assertion names a full output
 * line, so indentation and "\r\n" endings must match exactly.
 */
using Xunit;

namespace CSharpToJava.Tests;

public class DecimalAndEventCaseTests : SingleFileTest
{
    [Fact]
    public void DecimalArithmeticBecomesBigDecimalCallsAndStringConcatenationStays()
    {
        string java = Convert("namespace Shop\n{\n    public class Money\n    {\n        private decimal total;\n        public string Sum(decimal a, decimal b, decimal c)\n        {\n            decimal x = a + b;\n            decimal y = total + c;\n            decimal z = a * b - c;\n            decimal n = -a;\n            string s = \"Total: \" + a + \" and \" + b;\n            return s;\n        }\n    }\n}\n");

        Assert.Contains("            BigDecimal x = a.add(b);\r\n", java);
        Assert.Contains("            BigDecimal y = total.add(c);\r\n", java);
        // Multiplication binds first, so a.multiply(b) becomes the receiver of subtract(c).
        Assert.Contains("            BigDecimal z = a.multiply(b).subtract(c);\r\n", java);
        Assert.Contains("            BigDecimal n = a.negate();\r\n", java);
        // A string literal heads the expression, so + stays string concatenation even though its
        // operands are decimals.
        Assert.Contains("            String s = \"Total: \" + a + \" and \" + b;\r\n", java);
    }

    [Fact]
    public void ACompoundAssignmentOfADecimalOrADeclaredOperatorBecomesTheOperatorCallAndNumbersBesideADecimalAreBigDecimals()
    {
        string java = Convert("namespace Shop\n{\n    public class Coins\n    {\n        public int Cents;\n        public Coins(int c) { Cents = c; }\n        public static Coins operator +(Coins a, Coins b) { return new Coins(a.Cents + b.Cents); }\n    }\n    public class Till\n    {\n        private decimal total = 0m;\n        public void Add(decimal amount, Coins cash)\n        {\n            total += amount;\n            if (amount > 10)\n                total = total + 1;\n            total -= amount * 2;\n            total *= amount - 1.5m;\n            total = total + 2.5m;\n            if (amount == 4)\n                total = 2 * amount;\n            cash += new Coins(7);\n        }\n    }\n}\n");

        // total += amount is expanded to total = total.add(amount).
        Assert.Contains("            total = total.add(amount);\r\n", java);
        // Comparisons become compareTo against zero. An int literal beside a decimal becomes new
        // BigDecimal(10).
        Assert.Contains("            if (amount.compareTo(new BigDecimal(10)) > 0)\r\n", java);
        Assert.Contains("                total = total.add(new BigDecimal(1));\r\n", java);
        Assert.Contains("            total = total.subtract(amount.multiply(new BigDecimal(2)));\r\n", java);
        // The right side of *= is wrapped in parentheses before it becomes the argument, which
        // gives the doubled parentheses. 1.5m is built from the string "1.5" so its decimal value
        // stays exact.
        Assert.Contains("            total = total.multiply((amount.subtract(new BigDecimal(\"1.5\"))));\r\n", java);
        Assert.Contains("            total = total.add(new BigDecimal(\"2.5\"));\r\n", java);
        Assert.Contains("            if (amount.compareTo(new BigDecimal(4)) == 0)\r\n", java);
        // A literal on the left is parenthesised so it can serve as the receiver of multiply.
        Assert.Contains("                total = (new BigDecimal(2)).multiply(amount);\r\n", java);
        // cash += uses Coins' declared +, so it becomes cash = Coins.opAdd(cash, ...).
        Assert.Contains("            cash = Coins.opAdd(cash, new Coins(7));\r\n", java);
    }

    [Fact]
    public void AnEventHandlerSubscriptionTakesTheHelperEventArgsAndKeepsTheStatementBesideIt()
    {
        string java = Convert("using System;\nclass Model\n{\n    public event EventHandler Changed;\n    public Model() { int n = 1; Changed += OnChanged; }\n    void OnChanged(object sender, EventArgs e) { }\n}\n");

        // Subscription becomes addListener keyed by the handler's name, with a lambda typed like
        // the handler. The statement int n = 1, which shared the source line, keeps its own line
        // before it.
        Assert.Contains("        int n = 1;\r\n        Changed.addListener(\"OnChanged\", (Object sender, helperclasses.EventArgs e) -> OnChanged(sender, e));\r\n", java);
    }

    [Fact]
    public void AnEventOfADelegateDeclaredAfterItIsRaisedAndSubscribedThroughTheHelperEvent()
    {
        // The delegate Notify is declared after the class that uses it, so its signature must
        // still be known when Sensor is converted.
        string java = Convert("class Sensor\n{\n    public event Notify Changed;\n    public void Set(int v) { Changed(\"level \" + v); }\n    public void Init() { Changed += Print; }\n    void Print(string m) { }\n}\nclass User\n{\n    void Hook(Sensor s) { s.Changed -= Write; }\n    void Write(string m) { }\n}\npublic delegate void Notify(string message);\n");

        // Raising the event loops over the listeners and calls invoke on each one.
        Assert.Contains("for (Notify listener : Changed.listeners())", java);
        Assert.Contains("listener.invoke(\"level \" + v);", java);
        Assert.Contains("Changed.addListener(\"Print\", (String message) -> Print(message));", java);
        // Unsubscribing from another object's event becomes removeListener with the handler's
        // name.
        Assert.Contains("s.Changed.removeListener(\"Write\");", java);
    }
}
