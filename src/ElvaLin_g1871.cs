using System.Collections.Generic;

/// <summary>
/// A static member of a type declaration (TypeDeclaration): code outside the type refers to it
/// through the type name ("Type.Member"), code inside it by the bare name. QualifyReferences qualifies the
/// bare uses of the member in a line, UnqualifyReferences strips the qualification again.
/// </summary>
internal sealed class ElvaLin_g1871
{
    private readonly string _name;

    public ElvaLin_g1871(string name)
    {
        _name = name;
    }

    /// <summary>
    /// Outside the declaring type, every bare use of the member (a whole word outside literals,
    /// not right after '.') becomes typeName + typeSuffix + "." + name; in the declaring type the
    /// line is left alone. A member declared on the line ("int Member;", "Member(int x) {") is not
    /// a use.
    /// </summary>
    public void QualifyReferences(ref string line, string typeName, string typeSuffix, bool isDeclaringType)
    {
        if (isDeclaringType || _name.Length == 0)
            return;
        string qualifier = typeName + typeSuffix + ".";
        for (int index = -1; (index = CodeTextSearch.IndexOfWholeWord(line, _name, index + 1, true)) > -1; )
        {
            if (AppCore.IsCancelled)
                return;
            if (IsDeclaration(line, index))
                continue;
            line = line.Insert(index, qualifier);
            index += qualifier.Length + _name.Length - 1;
        }
    }

    /// <summary>
    /// Every "typeName + typeSuffix + '.' + name" (whole words, outside literals) becomes the bare
    /// name.
    /// </summary>
    public void UnqualifyReferences(ref string line, string typeName, string typeSuffix)
    {
        if (_name.Length == 0)
            return;
        string qualified = typeName + typeSuffix + "." + _name;
        for (int index = -1; (index = CodeTextSearch.IndexOfWholeWord(line, qualified, index + 1, true)) > -1; )
        {
            if (AppCore.IsCancelled)
                return;
            line = OrdinalText.ReplaceRange(line, index, qualified.Length, _name);
        }
    }

    /// <summary>
    /// The name at index is the one being declared: a type name or modifier comes right before it
    /// and it is followed by ';', '=', '{', ',' or '(' of a parameter list.
    /// </summary>
    private bool IsDeclaration(string line, int index)
    {
        char before = CodeTextSearch.PreviousNonWhitespaceChar(line, index - 1);
        if (!(IdentifierReader.IsIdentifierChar(before) || before == '>' || before == ']' || before == '?'))
            return false;
        if (IdentifierReader.IsIdentifierChar(before))
        {
            string wordBefore = IdentifierReader.ReadWordEndingAt(line, index - 1);
            if (wordBefore == "return" || wordBefore == "new" || wordBefore == "case" || wordBefore == "in" || wordBefore == "throw" || wordBefore == "yield" || wordBefore == "await")
                return false;
        }
        char after = CodeTextSearch.NextNonWhitespaceChar(line, index + _name.Length);
        return after == ';' || after == '=' || after == '{' || after == ',' || after == '(' || after == '\0';
    }
}
