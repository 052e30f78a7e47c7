/*
 * Performs the last line-by-line pass that turns intermediate converted text into Java, and
 * provides the enum and multi-interface method writers used earlier in conversion.
 * FinalPass.Execute walks the split lines once. Comment lines, annotation-like lines and code
 * lines each go through their own chain of rewrites, and every result is appended to one
 * StringBuilder. Execute then strips temporary marker text, collapses blank lines and inserts the
 * user's file header. EnumConverter keeps per-enum state across calls: BeginEnum runs on the
 * declaration line, ConvertMemberLine on each member line, and EndEnum last, which also resets
 * that state. InterfaceMethodDispatcher entries that share a list are written together, once, as
 * one dispatching method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static CSharpToJavaLogic.AppCore;

namespace CSharpToJavaLogic
{
	/// <summary>
	/// Holds the state of the enum currently being converted. One instance can serve successive
	/// enums because EndEnum resets every field that BeginEnum and ConvertMemberLine set.
	/// </summary>
	internal sealed class EnumConverter
	{
		/// <summary>
		/// MemberwiseClone alone would leave the copy sharing _memberValues with this instance, so
		/// the clone's dictionary reference is replaced by the result of CollectionCopier.Copy. The
		/// string and bool fields need no extra step because strings are immutable.
		/// </summary>
		public EnumConverter Clone
		{
			get
			{
				EnumConverter clone = (EnumConverter) this.MemberwiseClone();
				clone._memberValues = CollectionCopier.Copy<string, string>(_memberValues);
				return clone;
			}
		}

		/// <summary>
		/// Writes the closing members of the Java enum from the gathered state, then clears that
		/// state. The reset must come after the append, which still reads the name, underlying
		/// type, assignment and flags fields.
		/// </summary>
		public void EndEnum(string line, System.Text.StringBuilder output)
		{
			ConversionRules.AppendEnumValueMembers(output, line, _name, _underlyingType, _hasAssignedValue, _isFlags);
			
			_name = "";
			_hasAssignedValue = false;
			_lastValue = "";
			_memberValues.Clear();
			_isFlags = false;
			_underlyingType = "";
		}

		/// <summary>
		/// Reads the enum name and flags state from the declaration, removes any underlying type
		/// from the line and pushes an EnumBlock onto context.OpenBlocks at the line's indentation.
		/// Example: "enum Color : byte {" sets _underlyingType to "byte" and leaves "enum Color {".
		/// </summary>
		public void BeginEnum(ref string line, ElvaLin_g2601 context, AttributeFlags attributes)
		{
			_name = DeclarationHeaderParser.ElvaLin_g981(line);
			_isFlags = attributes.HasFlagsAttribute;
			_hasAssignedValue = false;
			_lastValue = "";
			ConversionRules.WarnIfKeywordName(_name);
			
			FunctionsForwarder.ConvertAccessModifiers(ref line, ActiveClassContext.Current.IsTopLevel, true);

			// The colon is searched for after access modifiers are converted. If no brace follows
			// the colon on the line, everything after the colon becomes the underlying type and
			// the line is cut at the colon.
			int nextOpenParen = line.IndexOf(':');

			if(nextOpenParen > -1)
			{
				int openBrace = line.IndexOf('{', nextOpenParen);
				_underlyingType = (openBrace > -1 ? line.Substring(nextOpenParen + 1, openBrace - nextOpenParen - 1) : line.Substring(nextOpenParen + 1)).Trim();
				ElvaLin_g1136.WarnUnsignedTypes(_underlyingType);
				line = line.Substring(0, nextOpenParen) + (openBrace > -1 ? line.Substring(openBrace) : "");
			}
			else
			{
				_underlyingType = "";
			}

			FunctionsForwarder.RemoveNewModifier(ref line);
			
			// A flags enum is declared as a class, matching the "public static final Name X = new
			// Name(value)" fields that ConvertMemberLine writes in place of enum constants.
			if(_isFlags)
			{
				line = CodeTextSearch.ReplaceWholeWord(line, KeywordTexts.Enum, KeywordTexts.Class, false, true);
			}
			
			context.OpenBlocks.Push(new CodeBlock(BlockKind.EnumBlock, CodeTextSearch.GetIndentation(line)));

			// The rename only changes the line text; _name keeps the C# name, which member values
			// and generated members go on using.
			if(JavaNameRules.TryRenameType(_name, out string replacementName))
			{
				line = CodeTextSearch.ReplaceWholeWord(line, _name, replacementName, false, true);
			}
		}
		
		/// <summary>
		/// C# name of the current enum, read from its declaration before any Java rename.
		/// </summary>
		private string _name = "";
		private bool _isFlags;
		/// <summary>
		/// Set once any member has been given a value, either explicitly or through the implicit 0
		/// given to a leading unassigned member.
		/// </summary>
		private bool _hasAssignedValue;
		/// <summary>
		/// Text after the colon in the declaration, or empty when no underlying type was given.
		/// </summary>
		private string _underlyingType = "";
		/// <summary>
		/// Maps each member's C# name to the value text written for it. Later initializers that
		/// mention earlier members are rewritten with these values.
		/// </summary>
		private Dictionary<string, string> _memberValues = new Dictionary<string, string>();
		/// <summary>
		/// Value text of the most recent member. It seeds the value of the next unassigned member
		/// and stays empty while no member has been assigned.
		/// </summary>
		private string _lastValue = "";

		/// <summary>
		/// Converts one enum body line, which may hold several comma-separated members, and appends
		/// the Java text to output. handled stays false for blank lines and lone braces, leaving
		/// them to the caller. Example with the lines "A,", "B = 5," and "C": A has no '=' but the
		/// lookahead finds one, so it becomes "A(0)"; B becomes "B(5)"; C takes its value from B's.
		/// </summary>
		public void ConvertMemberLine(ref string line, System.Text.StringBuilder output, List<string> lines, int lineIndex, AttributeFlags attributes, ref string trailingComment, out bool handled)
		{
			handled = false;

			if(!String.IsNullOrWhiteSpace(line) && (line.Trim() != "{") && (line.Trim() != "}"))
			{
				string leadingWhitespace = CodeTextSearch.GetIndentation(line);

				ElvaLin_g1136.WarnUnsignedTypes(line);

				ConversionIssueCollector.WritePendingIssues(output);

				bool hasAssignment = (line.IndexOf('=') > -1);

				// A member with no '=' that ends in a comma scans forward to the first line
				// containing '}' for any '='. If a later member is assigned, the unassigned
				// members before it must get a value as well.
				if((hasAssignment == false) && line.EndsWith(','))
				{
					for(int j = lineIndex + 1; j < lines.Count; j++)
					{
						if(lines[j].TrimStart().IndexOf('}') > -1)
						{
							break;
						}

						if(lines[j].IndexOf('=') > -1)
						{
							hasAssignment = true;
							break;
						}
					}
				}

				
				// The next significant line is checked so that the constant list can be closed
				// with ';' when the enum body ends there.
				int nextLineIndex = ExpressionNavigator.FindSignificantLine(lines, lineIndex + 1, true);
				bool nextLineIsCloseBrace;
				if(CodeTextSearch.MatchesAt(lines[nextLineIndex], 0, '}', true))
				{
					nextLineIsCloseBrace = true;
				}
				else
				{
					nextLineIsCloseBrace = false;
				}
				
				bool isSingleMember;
				EnumMemberLines.TidyMemberLine(ref line, out isSingleMember);
				
				// An attribute on the whole line becomes one @Deprecated annotation ahead of the
				// line's first member.
				if(attributes.IsDeprecated)
				{
					output.Append("\r\n" + leadingWhitespace + "@Deprecated");
				}

				List<string> dec_list = CodeTextSearch.SplitTopLevel(line, ',', false); // handles multiple declarations

				for(int d = 0; d < dec_list.Count; d++)
				{
					string singleDec = dec_list[d].Trim();

					// An empty piece is skipped, but it still counts toward dec_list.Count below,
					// so the member before it is still written with a trailing comma.
					if(singleDec.Length == 0)
					{
						continue;
					}

					// A member with its own attribute list gets its own @Deprecated. When the
					// checked attribute text is non-empty, an Attributes issue is recorded and
					// written at once, so it appears next to that member.
					if(singleDec.StartsWith('['))
					{
						AttributeFlags memberAttributes;
						string attribTag;
						FunctionsForwarder.ConvertAttributes(ref singleDec, out memberAttributes, out attribTag);

						if(memberAttributes.IsDeprecated)
						{
							output.Append("\r\n" + leadingWhitespace + "@Deprecated");
						}

						if(memberAttributes.ElvaLin_g2546.Length > 0)
						{
							ConversionIssueCollector.RecordIssue(ConversionIssue.Attributes);
							ConversionIssueCollector.WritePendingIssues(output);
							ConversionIssueCollector.ClearPendingIssues();
						}
					}
						
					string member = IdentifierReader.Copyright_LorriVik_g1396(singleDec, 0);
					
					// displayMember keeps the C# name as the _memberValues key, because later C#
					// initializers refer to members by that name even after member is renamed for
					// Java.
					string displayMember = member;
					if(JavaNameRules.TryRenameDataMember(member, out string renamedMember))
					{
						member = renamedMember;
					}
						
					int memberAssignmentIndex = singleDec.IndexOf('=');
						
					string memberEnum;
						
					if(memberAssignmentIndex > -1)
					{
						_lastValue = singleDec.Substring(memberAssignmentIndex + 1).TrimStart();
							
						// Each earlier member name in the value is replaced by its stored value.
						// Example: with A stored as "1", "A | 4" becomes "1 | 4". The exact forms
						// "A + 1" and "A+1" instead become A's stored value passed through the
						// same helper call used for implicit successors.
						foreach(string currentMemberName in _memberValues.Keys)
						{
							if((_lastValue == (currentMemberName + " + 1")) || (_lastValue == (currentMemberName + "+1")))
							{
								_lastValue = NumericLiteralHelpers.ElvaLin_g1776(_memberValues[currentMemberName]);
							}
							else
							{
								_lastValue = CodeTextSearch.ReplaceWholeWord(_lastValue, currentMemberName, _memberValues[currentMemberName], true, true);
							}
						}

						FunctionsForwarder.ConvertAttributeArgument(ref _lastValue);

						// Flags members become static final instances of the class declared in
						// BeginEnum. Other members become enum constants whose value is a
						// constructor argument; when an underlying type was given, the value is
						// first converted as a literal of that type.
						if(_isFlags)
						{
							memberEnum = "public static final " + _name + " " + member + " = new " + _name + "(" + _lastValue + ")";
						}
						else
						{
							if(_underlyingType.Length > 0)
							{
								TargetTypeLiteralConverter typeConverter = new TargetTypeLiteralConverter(_underlyingType, "", "");
								typeConverter.ElvaLin_g2796(ref _lastValue, "", true, false);
							}
							memberEnum = member + "(" + _lastValue + ")";
						}
						
						_hasAssignedValue = true;
					}
					else if(hasAssignment && (_hasAssignedValue == false))
					{
						_lastValue = "0";
						memberEnum = member + "(0)";
						_hasAssignedValue = true;
					}
					else if(_lastValue.Length > 0) // if there was a previous declaration that was assigned a value
					{
						string memberAssignment = NumericLiteralHelpers.ElvaLin_g1776(_lastValue);
						memberEnum = member + "(" + memberAssignment + ")";
						_lastValue = memberAssignment;
					}
					else
					{
						memberEnum = member;
					}

					// If a name repeats, TryAdd keeps its first value. The stored value is empty
					// while nothing has been assigned.
					_memberValues.TryAdd(displayMember, _lastValue);
						
					// Under a naming convention, qualified and nested field references inside the
					// member text are converted through the current SymbolTable, with _name as the
					// enclosing type.
					if(JavaNameRules.NamingStyle != NamingConvention.None)
					{
						int parenIndex = -1;
						SymbolTable.Current.ConvertQualifiedFieldAccess(ref memberEnum, false, "", null, null, ref parenIndex, false, out bool hasConversion, null);
						SymbolTable.Current.ConvertNestedFieldReferences(ref memberEnum, _name);
					}
						
					// Flags members are separate statements, each ending in ';'. Enum constants on
					// one line are separated by commas, and the last piece on the line gets none.
					if(_isFlags)
					{
						output.Append("\r\n" + leadingWhitespace + memberEnum + ";");
					}
					else if(d < dec_list.Count - 1)
					{
						output.Append("\r\n" + leadingWhitespace + memberEnum + ",");
					}
					else
					{
						output.Append("\r\n" + leadingWhitespace + memberEnum);
					}
				}

				// Java needs ';' after the last enum constant before any further members of the
				// body. Flags classes already end each member with ';'.
				if(nextLineIsCloseBrace && (_isFlags == false))
				{
					output.Append(';');
				}
					
				// The trailing comment is consumed and cleared here so the caller does not write
				// it again.
				if(trailingComment.Length > 0)
				{
					output.Append(" " + LineComments.LineCommentToken + trailingComment);
					trailingComment = "";
				}

				handled = true;
			}
		}
	}

	/// <summary>
	/// Records one interface's implementation of a method. The entries gathered in one list are
	/// written together by WriteDispatchMethod.
	/// </summary>
	internal sealed class InterfaceMethodDispatcher
	{		
		private readonly string _methodName;
		private readonly string _interfaceName;
		/// <summary>
		/// Only the first entry's flag is checked before writing, and every entry's flag is set as
		/// it is written, so a list is emitted at most once.
		/// </summary>
		private bool _isWritten;

		public InterfaceMethodDispatcher(string methodName, string interfaceName)
		{
			_methodName = methodName;
			_interfaceName = interfaceName;
		}
		
		/// <summary>
		/// When more than one implementation is listed, writes one method with the given
		/// declaration. Its body tests "this instanceof" each interface in list order and calls
		/// InterfaceName_MethodName with the parameter names as arguments. Example: entries for IA
		/// and IB of Run, with parameters x and y, produce "if (this instanceof IA) IA_Run(x, y);",
		/// "else if (this instanceof IB) IB_Run(x, y);" and a final else that throws
		/// UnsupportedOperationException.
		/// </summary>
		public static void WriteDispatchMethod(string declarationLine, IReadOnlyList<Copyright_LorriVik_g2806> parameters, System.Text.StringBuilder output, List<InterfaceMethodDispatcher> implementations)
		{
			if((implementations != null) && (implementations.Count > 1) && (implementations[0]._isWritten == false))
			{
				string bases = "";

				if(parameters != null)
				{
					for(int i = 0; i < parameters.Count; i++)
					{
						if(i > 0)
						{
							bases += ", ";
						}
						bases += parameters[i]._name;
					}
				}

				// The declaration drops "java.util." prefixes and gets an extra keyword after
				// public. A whole-word void anywhere in it makes each branch a plain call instead
				// of a return.
				string methodDeclaration = declarationLine;
				methodDeclaration = CodeTextSearch.ReplaceWholeWord(methodDeclaration, "java.util.", "", true, true);
				methodDeclaration = CodeTextSearch.ReplaceWholeWord(methodDeclaration, KeywordTexts.Public, KeywordTexts.Public + " " + KeywordTexts.Copyright_LorriVik_g456, false, true);
					
				bool isVoid = CodeTextSearch.IndexOfWholeWord(methodDeclaration, KeywordTexts.Void, 0, true) > -1;
				string leadingWhitespace = CodeTextSearch.GetIndentation(declarationLine);

				output.Append("\r\n" + methodDeclaration);
				output.Append("\r\n" + leadingWhitespace + "{");

				for(int i = 0; i < implementations.Count; i++)
				{
					if(i == 0)
					{
						output.Append("\r\n" + leadingWhitespace + FinalPassIndentation.Step + "if (this instanceof " + implementations[i]._interfaceName + ")");
					}
					else
					{
						output.Append("\r\n" + leadingWhitespace + FinalPassIndentation.Step + "else if (this instanceof " + implementations[i]._interfaceName + ")");
					}

					if(isVoid == true)
					{
						output.Append("\r\n" + leadingWhitespace + FinalPassIndentation.Step + FinalPassIndentation.Step + implementations[i]._interfaceName + "_" + implementations[i]._methodName + "(" + bases + ");");
					}
					else
					{
						output.Append("\r\n" + leadingWhitespace + FinalPassIndentation.Step + FinalPassIndentation.Step + KeywordTexts.Return + " " + implementations[i]._interfaceName + "_" + implementations[i]._methodName + "(" + bases + ");");
					}

					implementations[i]._isWritten = true;
				}

				output.Append("\r\n" + leadingWhitespace + FinalPassIndentation.Step + "else");
				output.Append("\r\n" + leadingWhitespace + FinalPassIndentation.Step + FinalPassIndentation.Step + "throw new UnsupportedOperationException(\"No interface found.\");");
				output.Append("\r\n" + leadingWhitespace + "}");
				output.Append("\r\n");
			}
		}
	}

	public static class FinalPass
	{
		/// <summary>
		/// Prefix removed from the whole output only after all lines have been written in Execute.
		/// </summary>
		internal const string TempPrivatePrefix = "tempDorbevoPrivatePrefix";

		/// <summary>
		/// Converts the whole text line by line and returns the Java result, or an empty string as
		/// soon as AppCore.IsCancelled is seen. A line whose text is exactly "ignore" is dropped.
		/// An exception on any line writes an unconverted-line note to output and moves on to the
		/// next line instead of ending the run.
		/// </summary>
		public static string Execute(string code, string fileName, bool skipLineLimit = false)
		{
			int statementStart = Environment.TickCount;
			System.Text.StringBuilder output = new System.Text.StringBuilder(code.Length);

			List<string> lines = CodeTextSearch.SplitLines(code);
			
			string originalWhitespace = "";
			bool awaitingClose = false;
			int foreachAssignedVarCount = 0;
			
			bool isLogToFile = StopwatchDiagnostics.ShowStopWatches;

			int lineIndex = -1;

			while(lineIndex < lines.Count - 1)
			{
				if(AppCore.IsCancelled)
				{
					return "";
				}

				lineIndex++;

				int originalLineIndex = lineIndex;
				string currentLine = lines[lineIndex];
				
				if(currentLine == "ignore")
				{
					continue;
				}
							
				if(isLogToFile)
				{
					StopwatchDiagnostics.StartLineTimer(currentLine, "FinalPass.Execute", fileName, false);
				}

				// Issues are kept per line, so anything left over from the previous line is
				// discarded before this one is processed.
				ConversionIssueCollector.ClearPendingIssues();

				bool lineStartsWithAwaitingClose = false;
				string leadingComment = "";

				try
				{
					bool isDocCommentComplete = false;
					bool isLineComplete = false;
															
					if(String.IsNullOrWhiteSpace(currentLine) == false)
					{
						_g387.CurrentRawLine = currentLine;
						if(currentLine.Trim().Length > 1)
						{
							// awaitingClose comes from the previous line's block-comment split.
							// Noting it here makes this line join the output without a leading
							// line break.
							if(awaitingClose == true)
							{
								lineStartsWithAwaitingClose = true;
								awaitingClose = false;
							}

							bool isMultiLineCommentLine;
							BlockComments.SplitBlockComment(ref currentLine, out originalWhitespace, out isMultiLineCommentLine, out awaitingClose);

							if(isMultiLineCommentLine)
							{
								isLineComplete = true;
							}
							else
							{
								LineIndentation.ExpandTabIndentation(ref currentLine);

								if(CodeTextSearch.MatchesAt(currentLine, 0, LineComments.LineCommentToken, true, true))
								{
									if(BlockComments.IsMergedDocCommentLine(lines, currentLine, lineIndex))
									{
										continue;
									}
																
									isDocCommentComplete = true;
									ConversionRules.ConvertDocumentationComment(ref currentLine);
																			
									currentLine = currentLine.Replace(LineComments.LineCommentToken + "Dorbevo_doc_comment_start", "/**");
									currentLine = currentLine.Replace(LineComments.LineCommentToken + "Dorbevo_doc_comment_body", "");
									currentLine = currentLine.Replace(LineComments.LineCommentToken + "Dorbevo_doc_comment_end", "*/");

									DocCommentLayout.LayoutDocCommentLine(ref currentLine, ref leadingComment);
								}
								else
								{
									// While that mode is on, each code line raises
									// foreachAssignedVarCount. Once AppCore._g23 returns true for
									// the count, AppCore._g24 writes to output and the loop stops,
									// so later lines are not converted.
									if((skipLineLimit == false) && _g387._g392)
									{
										if(AppCore._g23(++foreachAssignedVarCount))
										{
											AppCore._g24(output);
											break;
										}
									}
														
									LineComments.SplitTrailingComment(ref currentLine, ref leadingComment);
																
									_g387.CurrentLine = currentLine;
										
									JavaNameRules.ApplyRenames(ref currentLine);
									// The "java.util." prefix is stripped from the literal first,
									// so the whole word replaced is "ArrayList_readonly", which
									// becomes "List"; likewise "HashMap_readonly" becomes "Map".
									currentLine = CodeTextSearch.ReplaceWholeWord(currentLine, "java.util.ArrayList_readonly".Replace("java.util.", ""), "List", true, true);
									currentLine = CodeTextSearch.ReplaceWholeWord(currentLine, "java.util.HashMap_readonly".Replace("java.util.", ""), "Map", true, true);

									// Annotation and package lines only get trailing whitespace
									// trimmed. They skip every later rewrite, including the
									// preprocessor call further down.
									if((CodeTextSearch.MatchesAt(currentLine, 0, "@Deprecated", true, true)) || (CodeTextSearch.MatchesAt(currentLine, 0, "@WebService", true, true)) || (CodeTextSearch.MatchesAt(currentLine, 0, "@WebMethod", true, true)) || (CodeTextSearch.MatchesAt(currentLine, 0, "package ", true, true)))
									{
										currentLine = CodeTextSearch.TrimTrailingWhitespace(currentLine);
										isLineComplete = true;
									}
									else
									{
										currentLine = CodeTextSearch.Copyright_LorriVik_g2241(currentLine, "=>", "->", true, true);
										ConversionRules.ConvertHexEscapeSequences(ref currentLine);
										currentLine = CodeTextSearch.ReplaceWholeWord(currentLine, KeywordTexts.Virtual + " ", "", false, true);

										// A C# override becomes an @Override line written to
										// output ahead of this line, at its indentation, unless
										// attribute conversion is bypassed. The keyword itself is
										// removed either way.
										if(CodeTextSearch.IndexOfWholeWord(currentLine, KeywordTexts.Override, 0, true) > -1)
										{	
											currentLine = CodeTextSearch.ReplaceWholeWord(currentLine, KeywordTexts.Override + " ", "", false, true);
											
											if(Options.CSharpToJavaOptions.BypassAttributeConversion == false)
											{
												output.Append("\r\n" + CodeTextSearch.TrimTrailingWhitespace(CodeTextSearch.GetIndentation(currentLine) + "@Override"));
											}
										}

										ModifierRewrites.ElvaLin_g1286(ref currentLine);
										ConversionRules.ElvaLin_g1481(ref currentLine);
										ConversionRules.BoxPrimitiveTypeArguments(ref currentLine);
										ElvaLin_g1136.ConvertLiteralToString(ref currentLine);
										ConversionRules.MoveGenericMethodTypeArguments(ref currentLine);
										NumericLiteralHelpers.ConvertNumericLiterals(ref currentLine);
										ExpressionNavigator.RemoveNullForgivingOperators(ref currentLine);

										// A yield statement records an issue, but an assignment to
										// something named yield does not.
										if((CodeTextSearch.MatchesAt(currentLine, 0, "yield ", true, true)) && (CodeTextSearch.MatchesAt(currentLine, 0, "yield =", true, true) == false))
										{
											ConversionIssueCollector.RecordIssue(ConversionIssue.YieldKeyword);
										}

										// A line ending in ':' whose next code line starts with
										// '}' gets " ;" added. Example: "done:" before "}" becomes
										// "done: ;", so a statement follows the colon.
										if(currentLine.EndsWith(':'))
										{
											int nextLineIndex = ExpressionNavigator.ElvaLin_g2021(lines, lineIndex + 1);
											if((nextLineIndex > -1) && CodeTextSearch.MatchesAt(lines[nextLineIndex], 0, '}', true))
											{
												currentLine += " ;";
											}
										}

										ElvaLin_g1136.ReplaceNewMapEntry(ref currentLine);
										NullPatternSyntax.ConvertNullPatterns(ref currentLine);
										ConversionRules.ElvaLin_g1506(ref currentLine);
										ConversionRules.ReplaceUnsignedTypes(ref currentLine);
										UnsupportedKeywordIssues.ReportUnsupportedKeywords(ref currentLine);

										// When this line continues on the next one, it is merged
										// there and nothing is written for it now.
										if(ExpressionNavigator.JoinContinuedLine(currentLine, lines, ref originalLineIndex, leadingComment))
										{
											continue;
										}

										Options.ElvaLin_g1056.CommentOutPreprocessorLine(ref currentLine);
										ConversionIssueCollector.WritePendingIssues(output);
									}
								}
							}
						}

						if(isLineComplete == false)
						{
							if(isDocCommentComplete == false)
							{
								Options.ElvaLin_g1056.ElvaLin_g1071(ref currentLine, lines, lineIndex, false);
							}

							currentLine = CodeTextSearch.TrimTrailingWhitespace(currentLine);
						}
					}

					// The global-scope qualifier is dropped from any dotted line longer than the
					// qualifier's name.
					if(currentLine.IndexOf('.') > -1)
					{
						if(currentLine.Length > "DorbevoGlobalScope".Length)
						{
							currentLine = CodeTextSearch.ReplaceWholeWord(currentLine, "DorbevoGlobalScope.", "", true, true);
						}
					}
							
					ConvertVerbatimStrings(ref currentLine);

					// Documentation comments only get comment formatting. Other lines can have
					// blank lines after an opening brace removed and the user's replacements
					// applied. They can also be joined with a following line; in that case nothing
					// is written now, and lineIndex may have advanced.
					if(isDocCommentComplete == true)
					{
						currentLine = Options.ElvaLin_g1056.FormatComment(currentLine);
					}
					else
					{
						if(Options.ElvaLin_g1056.RemoveBlankLinesAfterOpeningBrace)
						{
							Options.ElvaLin_g1056.TrimBlankLinesAfterOpeningBrace(currentLine, lines, lineIndex);
						}

						Options.ElvaLin_g1056.JoinClosingBraceWithNextLine(ref currentLine, lines, ref lineIndex, out bool append);
						if(append)
						{
							continue;
						}
						
						Options.UserCustomizationOptions.ApplyReplacements(ref currentLine, lines, lineIndex);
					}

					// The first line, and a line that continues an open block comment, are
					// appended without a line break.
					if((output.Length == 0) | lineStartsWithAwaitingClose)
					{
						output.Append(currentLine);
					}
					else
					{
						output.Append("\r\n" + currentLine);
					}

					// A comment split off the line is added back after it. Otherwise, whitespace
					// saved by the block-comment split is restored once and then cleared.
					if(leadingComment.Length > 0)
					{
						output.Append(" " + Options.ElvaLin_g1056.FormatComment(LineComments.LineCommentToken + leadingComment));
					}
					else if(originalWhitespace.Length > 0)
					{
						output.Append(" " + originalWhitespace);
						originalWhitespace = "";
					}
				}
				catch
				{
					ConversionIssueCollector.WriteUnconvertedLine(output);
				}
			}

			if((_g387.ElvaLin_g396 == false) && (OrdinalText.EndsWithOrdinal(output.ToString(), "\r\n") == false))
			{
				output.Append("\r\n");
			}

			// Temporary marker prefixes are removed only after all lines are written, so every
			// rewrite above still sees them.
			output.Replace("DorbevoTempFlag_", "");
			output.Replace(TempPrivatePrefix, "");
			output.Replace("tempPrivateFieldPrefix", "");
			_g387.CurrentRawLine = "";

			if(isLogToFile)
			{
				StopwatchDiagnostics.ElvaLin_g1106(fileName, Environment.TickCount - statementStart, "FP");
			}

			string final = output.ToString();

			FinalTextCleanup.CollapseBlankLines(ref final);

			// The header goes after a leading package declaration. Example: "package a;\r\nclass
			// X" becomes "package a;\r\n\r\n" + header + "class X". The header is joined directly
			// to the remaining text, so any break after it must come from the header itself.
			if((fileName.Length > 0) && (Options.UserCustomizationOptions.FileHeader.Length > 0))
			{
				if(OrdinalText.StartsWithOrdinal(final, "package "))
				{
					int firstSemicolon = final.IndexOf(';');
					if(firstSemicolon > -1)
					{
						string packageDeclaration = final.Substring(0, firstSemicolon + 1);

						if(firstSemicolon + 1 < final.Length)
						{
							final = packageDeclaration + "\r\n\r\n" + Options.UserCustomizationOptions.FileHeader + final.Substring(firstSemicolon + 1).TrimStart();
						}
						else
						{
							final = packageDeclaration + "\r\n\r\n" + Options.UserCustomizationOptions.FileHeader;
						}
					}
					else
					{
						final = Options.UserCustomizationOptions.FileHeader + final;
					}
				}
				else
				{
					final = Options.UserCustomizationOptions.FileHeader + final;
				}
			}

			if((_g387._g392) && (_g387.ElvaLin_g396 == false))
			{
				return AppCore._g25 + final;
			}

			return final;
		}

		/// <summary>
		/// Rewrites each verbatim string marked by the open and close tags into a Java literal.
		/// When UseTextBlocks is set it becomes a text block; otherwise it becomes an ordinary
		/// string with escapes and explicit "\r\n" pieces. A marked string with no close tag, or no
		/// quote after the close tag, ends the scan and is left unchanged.
		/// </summary>
		private static void ConvertVerbatimStrings(ref string line)
		{
			bool haveVerbatimOpen = false;
			int verbatimOpenTagIndex = -1;

			// Each search starts one past the previous opening; a rewritten string no longer holds
			// the open tag, so it is not found again.
			while((verbatimOpenTagIndex = OrdinalText.Copyright_LorriVik_g741(line, "\"" + "DorbevoTempVerbatimOpenTag", verbatimOpenTagIndex + 1)) > -1)
			{
				if(AppCore.IsCancelled)
				{
					return;
				}

				haveVerbatimOpen = true;
				int verbatimCloseTagIndex = OrdinalText.Copyright_LorriVik_g741(line, "DorbevoTempVerbatimCloseTag", verbatimOpenTagIndex + "DorbevoTempVerbatimOpenTag".Length);

				if(verbatimCloseTagIndex == -1)
				{
					break;
				}

				int nextEndQuote = OrdinalText.Copyright_LorriVik_g741(line, "\"", verbatimCloseTagIndex);

				if(nextEndQuote == -1)
				{
					break;
				}

				// The contents lie between the quote plus open tag and the close tag. The replaced
				// range runs from the opening quote through the quote after the close tag.
				int stringInnerContentsStart = verbatimOpenTagIndex + "\"".Length + "DorbevoTempVerbatimOpenTag".Length;
				string stringInnerContents = line.Substring(stringInnerContentsStart, verbatimCloseTagIndex - stringInnerContentsStart);
				
				if(Options.SharedConversionOptions.UseTextBlocks)
				{
					stringInnerContents = stringInnerContents.Replace("DorbevoTempVerbatimDoubleQuote", "\"");

					int quoteIndex = -1;
					// Runs of more than two quotes, and a run that ends the contents, are escaped
					// quote by quote, because either would be read as a delimiter in a text block.
					// Example: a"""b becomes a\"\"\"b, and quoteIndex moves 6 past the run's start
					// to skip the escapes.
					while((quoteIndex < stringInnerContents.Length) && ((quoteIndex = stringInnerContents.IndexOf('"', quoteIndex + 1)) > -1))
					{
						int consecutiveQuotes = 1;
						for(int i = quoteIndex + 1; i < stringInnerContents.Length; i++)
						{
							if(stringInnerContents[i] != '"')
							{
								break;
							}
							consecutiveQuotes++;
						}

						if((quoteIndex + consecutiveQuotes) == stringInnerContents.Length)
						{
							stringInnerContents = OrdinalText.ReplaceRange(stringInnerContents, quoteIndex, consecutiveQuotes, CodeTextSearch.Repeat(consecutiveQuotes, "\\\""));
							break;
						}
						else if(consecutiveQuotes > 2)
						{
							stringInnerContents = OrdinalText.ReplaceRange(stringInnerContents, quoteIndex, consecutiveQuotes, CodeTextSearch.Repeat(consecutiveQuotes, "\\\""));
							quoteIndex += (consecutiveQuotes * 2); // to skip over the escapement
						}
						else
						{
							quoteIndex += consecutiveQuotes;
						}
					}

					stringInnerContents = stringInnerContents.Replace("DorbevoTempVerbatimBackslash", "\\\\");
					stringInnerContents = stringInnerContents.Replace("DorbevoTempVerbatimStringLiteralLineJoin", "\r\n");
					// Contents that start indented get the closing delimiter at column 0 on its
					// own line, so Java strips no indentation as incidental whitespace.
					// stripTrailing() then removes the extra line break this adds.
					if(CodeTextSearch.GetIndentation(stringInnerContents.TrimStart('\r')).Length == 0)
					{
						line = OrdinalText.ReplaceRange(line, verbatimOpenTagIndex, 1 + nextEndQuote - verbatimOpenTagIndex, "\"\"\"" + "\r\n" + stringInnerContents + "\"\"\"");
					}
					else
					{
						line = OrdinalText.ReplaceRange(line, verbatimOpenTagIndex, 1 + nextEndQuote - verbatimOpenTagIndex, "\"\"\"" + "\r\n" + stringInnerContents + "\r\n" + "\"\"\".stripTrailing()");
					}
				}
				else
				{
					// This index is just past the close tag and its quote; a '.' there means a
					// member is accessed on the string.
					int charAfterVerbatimClose = verbatimCloseTagIndex + "DorbevoTempVerbatimCloseTag".Length + 1;
					bool followedByMemberAccess = (charAfterVerbatimClose < line.Length) && (line[charAfterVerbatimClose] == '.');

					// Each line-join marker becomes a separate "\r\n" piece. Example: ab<join>cd
					// becomes "ab" + "\r\n" + "cd". A join at the very end leaves a dangling ""
					// piece, which is trimmed below.
					stringInnerContents = stringInnerContents.Replace("DorbevoTempVerbatimDoubleQuote", "\\\"");
					stringInnerContents = stringInnerContents.Replace("DorbevoTempVerbatimStringLiteralLineJoin", "\"" + " + " + "\"\\r\\n\"" + " + " + "\"");
					stringInnerContents = stringInnerContents.Replace("DorbevoTempVerbatimBackslash", "\\\\");
					stringInnerContents = stringInnerContents.Replace(" + \"\" + ", " + ");

					if(OrdinalText.EndsWithOrdinal(stringInnerContents, "\"" + " + " + "\""))
					{
						stringInnerContents = stringInnerContents.Substring(0, stringInnerContents.Length - ("\"" + " + " + "\"").Length);
					}
				
					if(followedByMemberAccess) // if a method/property/etc. is being accessed from the string, enclose the entire string with parentheses
					{
						line = OrdinalText.ReplaceRange(line, verbatimOpenTagIndex, 1 + nextEndQuote - verbatimOpenTagIndex, "(\"" + stringInnerContents + "\")");
					}
					else
					{
						line = OrdinalText.ReplaceRange(line, verbatimOpenTagIndex, 1 + nextEndQuote - verbatimOpenTagIndex, "\"" + stringInnerContents + "\"");
					}
				}
			}

			// In ordinary strings a real line break follows each "\r\n" piece, so multi-line
			// verbatim text stays multi-line in the output.
			if(haveVerbatimOpen && (Options.SharedConversionOptions.UseTextBlocks == false))
			{
				line = line.Replace("\"" + "\\r\\n" + "\"" + " + ", "\"" + "\\r\\n" + "\"" + " + " + "\r\n");
			}
		}
	}
}
