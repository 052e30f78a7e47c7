/// <summary>
/// Rewrites calls to one method inside a code string, using a parameter list and a Method
/// descriptor built from the constructor's name and counts. The three public entry points each
/// locate a call and check it with TryMatchCall; only on a match do they pass it to FillArguments.
/// FillArguments swaps the text between the call's parentheses for converted arguments, finding the
/// call again if the conversion changed the surrounding code. Unless overloads are generated, it
/// then appends missing trailing defaults, and it handles a single enum parameter last. The code
/// string is rewritten in place through ref, and endPosition is shifted by each change in length.
/// </summary>
internal sealed class OptionalArgumentCallConverter
{
  private readonly string _className;
  /// <summary>
  /// Set only by SetExtraFlag and never cleared; it is passed to every TryMatchCall, so it must be
  /// set before processing for it to affect matching.
  /// </summary>
  private bool _extraFlag;
  public System.Collections.Generic.IReadOnlyList<Copyright_LorriVik_g2806> Parameters { get; }
  public bool IsSpecial { get; }
  public Copyright_LorriVik_g361 Method { get; }
  public OptionalArgumentCallConverter(string name, string className, bool isSpecial, int firstCount, int secondCount, System.Collections.Generic.IReadOnlyList<Copyright_LorriVik_g2806> parameters, bool option)
  {
    Parameters = parameters;
    // Method.MaxArgumentCount, read later, bounds how many defaults FillArguments appends.
    Method = new Copyright_LorriVik_g361(name, false, true, false, firstCount, secondCount, option, false, false);
    IsSpecial = isSpecial;
    _className = className;
  }
  public void SetExtraFlag()
  {
    _extraFlag = true;
  }
  public bool ProcessBaseCall(ref string code, int position, System.Text.StringBuilder output, System.Collections.Generic.List<string> messages, ref int counter, bool option, Copyright_LorriVik_g2601 context)
  {
    string arguments;
    int startPosition;
    int endPosition;
    // position is passed by value here, so any relocation inside FillArguments does not reach the
    // caller, unlike the ref entry below.
    if (!Copyright_LorriVik_g1586.TryMatchCall(code, KeywordTexts.This, position, out arguments, out startPosition, out endPosition, option, Method, Parameters, _extraFlag, false))
      return false;
    return FillArguments(ref code, KeywordTexts.This, arguments, output, messages, ref counter, ref position, ref endPosition, context);
  }
  public bool ProcessThisCall(ref string code, ref int position, System.Text.StringBuilder output, string className, System.Collections.Generic.List<string> messages, ref int counter, bool option, Copyright_LorriVik_g2601 context)
  {
    string arguments;
    int startPosition;
    int endPosition;
    // Short-circuits: a differing class name returns false without trying to match, and a matched
    // call is filled against the Super keyword.
    return _className == className && (Copyright_LorriVik_g1586.TryMatchCall(code, KeywordTexts.Super, position, out arguments, out startPosition, out endPosition, option, Method, Parameters, _extraFlag, false) && FillArguments(ref code, KeywordTexts.Super, arguments, output, messages, ref counter, ref position, ref endPosition, context));
  }
  public bool ProcessCall(ref string code, string callName, int startIndex, System.Text.StringBuilder output, System.Collections.Generic.List<string> messages, ref int counter, bool option, Copyright_LorriVik_g2601 context)
  {
    // The search starts at startIndex, so an earlier occurrence of callName is not examined.
    int position = OrdinalText.Copyright_LorriVik_g741(code, callName, startIndex);
    string arguments;
    int startPosition;
    int endPosition;
    if (!Copyright_LorriVik_g1586.TryMatchCall(code, callName, position, out arguments, out startPosition, out endPosition, option, Method, Parameters, _extraFlag, false))
      return false;
    return FillArguments(ref code, callName, arguments, output, messages, ref counter, ref position, ref endPosition, context);
  }
  private bool FillArguments(ref string code, string callName, string arguments, System.Text.StringBuilder output, System.Collections.Generic.List<string> messages, ref int counter, ref int position, ref int endPosition, Copyright_LorriVik_g2601 context)
  {
    // When Parameters is null or callName is not at position, nothing is changed and true is still
    // returned; only a missing parenthesis or a failed conversion yields false.
    if (Parameters != null && position < code.Length && CodeTextSearch.MatchesAt(code, position, callName, false, true))
    {
      string prefix;
      int openParen = ExpressionNavigator.FindArgumentListStart(code, position, callName, out prefix);
      if (openParen == -1)
        return false;
      int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
      if (closeParen == -1)
        return false;
      string argumentText = BracketMatcher.Copyright_LorriVik_g306(code, openParen, closeParen);
      // An empty argument list skips conversion, but missing defaults may still be appended below.
      if (argumentText.Length > 0)
      {
        // Counts the characters strictly between the parentheses: openParen 10 and closeParen 15
        // give 4.
        int originalLength = closeParen - openParen - 1;
        string convertedArguments = "";
        bool firstChange = false;
        bool secondChange = false;
        bool failed = false;
        string codeBefore = code;
        convertedArguments = FunctionsForwarder.Copyright_LorriVik_g2666(ref code, Method, Parameters, argumentText, output, messages, ref counter, arguments, prefix, out firstChange, out secondChange, out failed, context);
        if (convertedArguments.Length == 0)
          return false;
        if (failed)
          return false;
        // When the conversion reported a change, the call is located again from its previous
        // position, moved past a statement put before the old code, and its parentheses
        // recomputed, since the earlier openParen and endPosition may no longer point at this call.
        if (firstChange | secondChange)
        {
          // Math.Max turns a -1 from IndexOf, when the old code no longer appears whole, into 0,
          // so the search then starts at the old position.
          position = CodeTextSearch.IndexOfCode(code, callName, position + System.Math.Max(code.IndexOf(codeBefore, System.StringComparison.Ordinal), 0), true);
          if (position == -1)
            return false;
          openParen = ExpressionNavigator.FindArgumentListStart(code, position, callName, out prefix);
          endPosition = BracketMatcher.IndexOfMatchingClose(code, openParen) + 1;
        }
        // Replaces the originalLength characters after openParen. Example: 4 characters replaced
        // by 9 moves endPosition 5 further right.
        code = OrdinalText.ReplaceRange(code, openParen + 1, originalLength, convertedArguments);
        endPosition = endPosition + (convertedArguments.Length - originalLength);
      }
      if (!Options.SharedConversionOptions.GenerateOverloadsForOptionalParameters)
      {
        // closeParen is found again because the replacement may have moved it.
        closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
        string remainingArguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
        // Only top-level commas split the text, so commas inside nested calls are not counted;
        // empty text counts as zero arguments.
        int argumentCount = remainingArguments.Length == 0 ? 0 : CodeTextSearch.SplitTopLevel(remainingArguments, ',', false).Count;
        // When fewer arguments were written than Method.MaxArgumentCount, the missing trailing ones are
        // appended from Parameters in order, because Java has no optional parameters. Example: two
        // arguments written and MaxArgumentCount of four adds Parameters[2] and Parameters[3] before the
        // closing parenthesis.
        if (argumentCount < Method.MaxArgumentCount)
        {
          string defaultValues = "";
          for (int index = argumentCount; index < Method.MaxArgumentCount; index++)
          {
            // No separator goes before the first value when no arguments were written; otherwise
            // ", " follows the last written argument.
            if (index > 0)
            {
              defaultValues += ", ";
            }
            defaultValues += Parameters[index].DefaultArgument;
          }
          // Inserting at closeParen puts the defaults inside the parentheses.
          code = code.Insert(closeParen, defaultValues);
          endPosition = endPosition + defaultValues.Length;
        }
      }
      // C# passes the literal 0 for an enum parameter; a Java enum needs its forValue.
      if (Parameters.Count == 1 && SymbolTable.IsEnumType(Parameters[0].TypeName))
      {
        // Reached only when the method has exactly one parameter, whether or not defaults were
        // added.
        CSharpToJavaLogic.JavaConversionRules.ConvertEnumZeroConstruction(ref code, callName, Parameters[0].TypeName);
      }
    }
    return true;
  }
}
