internal static class JavaStreamConversion {
	public static string GetJavaStreamClassName(Copyright_LorriVik_g1316 streamType) {
		string result = "";
		if (streamType != Copyright_LorriVik_g1316.None) {
			switch (streamType) {
				case Copyright_LorriVik_g1316.InputStream:
				result = "java.io.InputStream";
				break;
				case Copyright_LorriVik_g1316.OutputStream:
				result = "java.io.OutputStream";
				break;
				case Copyright_LorriVik_g1316.FileInputStream:
				result = "java.io.FileInputStream";
				break;
				case Copyright_LorriVik_g1316.FileOutputStream:
				result = "java.io.FileOutputStream";
				break;
				case Copyright_LorriVik_g1316.ByteArrayInputStream:
				result = "java.io.ByteArrayInputStream";
				break;
				case Copyright_LorriVik_g1316.ByteArrayOutputStream:
				result = "java.io.ByteArrayOutputStream";
				break;
				case Copyright_LorriVik_g1316.FileReader:
				result = "java.io.FileReader";
				break;
				case Copyright_LorriVik_g1316.FileWriter:
				result = "java.io.FileWriter";
				break;
				case Copyright_LorriVik_g1316.InputStreamReader:
				result = "java.io.InputStreamReader";
				break;
				case Copyright_LorriVik_g1316.OutputStreamWriter:
				result = "java.io.OutputStreamWriter";
				break;
			}
		}
		return result;
	}
	/// <summary>
	/// Decides which Java stream class a C# variable should become from how it is used. typeName
	/// selects one of five C# types. The lines from startLine up to the enclosing block end are
	/// then searched for uses of identifier, and the first use that reveals a direction decides the
	/// result. Lines that are blank or start with // are skipped.
	/// </summary>
	public static Copyright_LorriVik_g1316 DetermineStreamType(string typeName, string identifier, System.Collections.Generic.List<string> lines, int startLine) {
		// The chained negations make the five flags mutually exclusive, so at most one is true.
		// Any other typeName skips the scan entirely and returns None.
		bool bool_isStream = typeName == "System.IO.Stream" || typeName == "Stream";
		bool bool_isFileStream = !bool_isStream && (typeName == "System.IO.FileStream" || typeName == "FileStream");
		bool bool_isMemoryStream = !bool_isStream && !bool_isFileStream && (typeName == "System.IO.MemoryStream" || typeName == "MemoryStream");
		bool bool_isStreamWriter = !bool_isStream && !bool_isFileStream && !bool_isMemoryStream && (typeName == "System.IO.StreamWriter" || typeName == "StreamWriter");
		bool bool_isStreamReader = !bool_isStream && !bool_isFileStream && !bool_isMemoryStream && !bool_isStreamWriter && (typeName == "System.IO.StreamReader" || typeName == "StreamReader");
		if (bool_isStream || bool_isFileStream || bool_isMemoryStream || bool_isStreamWriter || bool_isStreamReader) {
			// int_endLine is an exclusive bound for the loop below. When IndexOfBlockEnd returns
			// -1, it becomes the last line index instead.
			int int_endLine = BlockSearch.IndexOfBlockEnd(lines, startLine);
			if (int_endLine == -1) {
				int_endLine = lines.Count - 1;
			}
			for (int int_i = startLine; int_i < int_endLine; int_i++) {
				string string_line = lines[int_i].Trim();
				if (string_line.Length != 0 && !OrdinalText.StartsWithOrdinal(string_line, "//")) {
					int int_matchPosition = -1;
					// Walks every whole-word occurrence of identifier on the line, restarting one
					// character past the previous match. The method returns at the first decisive
					// occurrence, so earlier lines and earlier positions on a line win.
					while ((int_matchPosition = CodeTextSearch.IndexOfWholeWord(string_line, identifier, int_matchPosition + 1, true)) > -1) {
						// On cancellation the result is None, even for StreamReader and
						// StreamWriter types that would otherwise fall back to a reader or writer
						// value.
						if (AppCore.IsCancelled) {
							return Copyright_LorriVik_g1316.None;
						}
						int int_pos = int_matchPosition + identifier.Length;
						// An identifier at the very end of the trimmed line gives no clue, so none
						// of the checks below run for that occurrence.
						if (int_pos < string_line.Length) {
							char char_nextSignificantChar = CodeTextSearch.NextNonWhitespaceChar(string_line, int_pos);
							// This branch handles an assignment, where the text after the
							// identifier is inspected; a leading "==" is excluded so that
							// comparisons are not read as assignments.
							if (char_nextSignificantChar == '=') {
								string string_afterEqual = string_line.Substring(int_pos).TrimStart();
								if (!OrdinalText.StartsWithOrdinal(string_afterEqual, "==")) {
									// File.Open, File.OpenRead and File.OpenText mark input.
									// Stream gives InputStream, FileStream gives FileInputStream,
									// MemoryStream gives ByteArrayInputStream and StreamReader
									// gives FileReader. A StreamWriter falls through and the scan
									// continues.
									if (CodeTextSearch.IndexOfCode(string_afterEqual, "File.Open(", 0, true) > -1 || CodeTextSearch.IndexOfCode(string_afterEqual, "File.OpenRead(", 0, true) > -1 || CodeTextSearch.IndexOfCode(string_afterEqual, "File.OpenText(", 0, true) > -1) {
										if (bool_isStream) {
											return Copyright_LorriVik_g1316.InputStream;
										}
										if (bool_isFileStream) {
											return Copyright_LorriVik_g1316.FileInputStream;
										}
										if (bool_isMemoryStream) {
											return Copyright_LorriVik_g1316.ByteArrayInputStream;
										}
										if (bool_isStreamReader) {
											return Copyright_LorriVik_g1316.FileReader;
										}
									}
									else if (CodeTextSearch.IndexOfCode(string_afterEqual, "File.Create(", 0, true) > -1 || CodeTextSearch.IndexOfCode(string_afterEqual, "File.OpenWrite(", 0, true) > -1 || CodeTextSearch.IndexOfCode(string_afterEqual, "File.CreateText(", 0, true) > -1) {
										// File.Create, File.OpenWrite and File.CreateText mark
										// output, mapped the same way except that StreamWriter
										// gives FileWriter and a StreamReader falls through.
										if (bool_isStream) {
											return Copyright_LorriVik_g1316.OutputStream;
										}
										if (bool_isFileStream) {
											return Copyright_LorriVik_g1316.FileOutputStream;
										}
										if (bool_isMemoryStream) {
											return Copyright_LorriVik_g1316.ByteArrayOutputStream;
										}
										if (bool_isStreamWriter) {
											return Copyright_LorriVik_g1316.FileWriter;
										}
									}
								}
							}
							else if (char_nextSignificantChar == '.' && !bool_isStreamReader && !bool_isStreamWriter) {
								// A member access on a raw stream (readers and writers are
								// excluded) reveals direction from the method name. For example,
								// "fs.ReadByte()" on a FileStream gives FileInputStream, and
								// "ms.Write(buf, 0, n)" on a MemoryStream gives
								// ByteArrayOutputStream. Other member names decide nothing here.
								string string_afterPeriod = string_line.Substring(int_pos).TrimStart();
								if (OrdinalText.StartsWithOrdinal(string_afterPeriod, ".Read(") || OrdinalText.StartsWithOrdinal(string_afterPeriod, ".BeginRead(") || OrdinalText.StartsWithOrdinal(string_afterPeriod, ".EndRead(") || OrdinalText.StartsWithOrdinal(string_afterPeriod, ".ReadByte(") || OrdinalText.StartsWithOrdinal(string_afterPeriod, ".ReadAsync(")) {
									if (bool_isStream) {
										return Copyright_LorriVik_g1316.InputStream;
									}
									if (bool_isFileStream) {
										return Copyright_LorriVik_g1316.FileInputStream;
									}
									if (bool_isMemoryStream) {
										return Copyright_LorriVik_g1316.ByteArrayInputStream;
									}
								}
								if (OrdinalText.StartsWithOrdinal(string_afterPeriod, ".Flush(") || OrdinalText.StartsWithOrdinal(string_afterPeriod, ".Write(") || OrdinalText.StartsWithOrdinal(string_afterPeriod, ".BeginWrite(") || OrdinalText.StartsWithOrdinal(string_afterPeriod, ".EndWrite(") || OrdinalText.StartsWithOrdinal(string_afterPeriod, ".WriteByte(") || OrdinalText.StartsWithOrdinal(string_afterPeriod, ".WriteAsync(")) {
									if (bool_isStream) {
										return Copyright_LorriVik_g1316.OutputStream;
									}
									if (bool_isFileStream) {
										return Copyright_LorriVik_g1316.FileOutputStream;
									}
									if (bool_isMemoryStream) {
										return Copyright_LorriVik_g1316.ByteArrayOutputStream;
									}
								}
							}
							// This check is independent of the ones above. A FileStream assigned
							// from a "new" expression takes its direction from the constructor
							// arguments through GetFileStreamDirection. For example, "fs = new
							// FileStream(p, FileMode.Open, FileAccess.Read)" gives
							// FileInputStream; arguments that decide neither let the scan go on.
							if (bool_isFileStream && char_nextSignificantChar == '=') {
								int int_posEqual = string_line.IndexOf('=', int_pos);
								if (CodeTextSearch.MatchesAt(string_line, int_posEqual + 1, "new ", true, true)) {
									int int_parenPosition = string_line.IndexOf('(', int_pos);
									if (int_parenPosition > -1) {
										int int_closingParenPosition = BracketMatcher.IndexOfMatchingClose(string_line, int_parenPosition);
										if (int_closingParenPosition > -1) {
											bool bool_isInput;
											bool bool_isOutput;
											GetFileStreamDirection(BracketMatcher.GetInnerText(string_line, int_parenPosition, int_closingParenPosition), out bool_isInput, out bool_isOutput);
											if (bool_isInput) {
												return Copyright_LorriVik_g1316.FileInputStream;
											}
											if (bool_isOutput) {
												return Copyright_LorriVik_g1316.FileOutputStream;
											}
										}
									}
								}
							}
							// When the identifier sits inside round brackets, the call it is
							// passed to decides. Text before the enclosing "(" that ends in Reader
							// or Writer, as in "new StreamReader(fs)", marks input or output
							// respectively.
							if (!bool_isStreamReader && !bool_isStreamWriter && BracketMatcher.IsInsideBrackets(string_line, int_matchPosition, BracketKind.Round)) {
								int int_periodPosition = BracketMatcher.FindEnclosingOpener(string_line, int_matchPosition, BracketKind.Round);
								if (int_periodPosition > -1) {
									bool bool_isReader = false;
									bool bool_isWriter = false;
									string string_beforePeriod = string_line.Substring(0, int_periodPosition).TrimEnd();
									if (OrdinalText.EndsWithOrdinal(string_beforePeriod, "Reader")) {
										bool_isReader = true;
									}
									else if (OrdinalText.EndsWithOrdinal(string_beforePeriod, "Writer")) {
										bool_isWriter = true;
									}
									else {
										// Otherwise the text between that bracket and its match is
										// searched for ".Read", then ".Write". For example, an
										// enclosing call whose argument is "fs.Read(buf, 0, 1)"
										// marks input.
										int int_eqPosition = BracketMatcher.IndexOfMatchingClose(string_line, int_periodPosition);
										if (int_eqPosition > -1) {
											string string_afterIdentifier = BracketMatcher.GetInnerText(string_line, int_periodPosition, int_eqPosition);
											if (string_afterIdentifier.Length > 0) {
												if (CodeTextSearch.IndexOfCode(string_afterIdentifier, ".Read", 0, true) > -1) {
													bool_isReader = true;
												}
												else if (CodeTextSearch.IndexOfCode(string_afterIdentifier, ".Write", 0, true) > -1) {
													bool_isWriter = true;
												}
											}
										}
									}
									if (bool_isReader) {
										if (bool_isStream) {
											return Copyright_LorriVik_g1316.InputStream;
										}
										if (bool_isFileStream) {
											return Copyright_LorriVik_g1316.FileInputStream;
										}
										if (bool_isMemoryStream) {
											return Copyright_LorriVik_g1316.ByteArrayInputStream;
										}
									}
									else if (bool_isWriter) {
										if (bool_isStream) {
											return Copyright_LorriVik_g1316.OutputStream;
										}
										if (bool_isFileStream) {
											return Copyright_LorriVik_g1316.FileOutputStream;
										}
										if (bool_isMemoryStream) {
											return Copyright_LorriVik_g1316.ByteArrayOutputStream;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// No decisive use was found. Readers and writers still map to InputStreamReader and
		// OutputStreamWriter, while Stream, FileStream and MemoryStream stay None, for which
		// GetJavaStreamClassName gives an empty name.
		if (bool_isStreamReader) {
			return Copyright_LorriVik_g1316.InputStreamReader;
		}
		if (bool_isStreamWriter) {
			return Copyright_LorriVik_g1316.OutputStreamWriter;
		}
		return Copyright_LorriVik_g1316.None;
	}
	/// <summary>
	/// Rewrites one member access on a reader variable; position is the offset just past the
	/// variable, where a "." or an "=" is expected. The attempts run in order and stop at the first
	/// ReplaceMethodCallAt that returns true. As a result, a three-argument Read becomes read for
	/// every value before any type-specific check is reached.
	/// </summary>
	public static void ConvertReaderMember(ref string line, Copyright_LorriVik_g1316 streamType, string replacement, string originalText, int originalPosition, int position) {
		if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "Close", "close")) {
			return;
		}
		if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "Read", "read", 3)) {
			return;
		}
		// Read with any argument count is renamed only for InputStreamReader and FileReader, whose
		// Java counterparts are character readers.
		if (streamType == Copyright_LorriVik_g1316.InputStreamReader || streamType == Copyright_LorriVik_g1316.FileReader) {
			if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "Read", "read")) {
				return;
			}
		}
		// ReadByte maps to read for every value except InputStreamReader.
		if (streamType != Copyright_LorriVik_g1316.InputStreamReader && Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "ReadByte", "read")) {
			return;
		}
		// The FileReader-only rewrites below need text after position to inspect.
		if (streamType == Copyright_LorriVik_g1316.FileReader && position < line.Length) {
			// ReadLine is renamed only when a non-empty replacement is supplied, and originalText
			// at originalPosition is then also replaced by it. Without a replacement, ReadLine is
			// left unchanged.
			if (replacement != null && replacement.Length > 0 && Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "ReadLine", "readLine")) {
				line = OrdinalText.ReplaceRange(line, originalPosition, originalText.Length, replacement);
				return;
			}
			string string_endOfLine = line.Substring(position).TrimStart();
			// An initializer "= File.OpenText(x)" becomes "= new java.io.FileReader(x)". The span
			// from "=" up to the opening parenthesis is replaced and the argument list is kept.
			// The four accepted spellings differ only in qualification and a space after "=".
			if (OrdinalText.StartsWithOrdinal(string_endOfLine, "= File.OpenText(") || OrdinalText.StartsWithOrdinal(string_endOfLine, "=File.OpenText(") || OrdinalText.StartsWithOrdinal(string_endOfLine, "= System.IO.File.OpenText(") || OrdinalText.StartsWithOrdinal(string_endOfLine, "=System.IO.File.OpenText(")) {
				int int_parenPosition = line.IndexOf('(', position);
				// If the parenthesis has no match on this line, nothing is rewritten, but the
				// method still returns.
				if (BracketMatcher.IndexOfMatchingClose(line, int_parenPosition) > -1) {
					int int_afterEqual = line.IndexOf('=', position);
					line = OrdinalText.ReplaceRange(line, int_afterEqual, int_parenPosition - int_afterEqual, "= new java.io.FileReader");
				}
				return;
			}
		}
	}
	/// <summary>
	/// Works as the writer counterpart of ConvertReaderMember, with position again just past the
	/// variable. Each step ends the method as soon as ReplaceMethodCallAt reports a rewrite.
	/// </summary>
	public static void ConvertWriterMember(ref string line, Copyright_LorriVik_g1316 streamType, int identifierPosition, int position) {
		if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "Close", "close")) {
			return;
		}
		if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "Flush", "flush")) {
			return;
		}
		// These byte-level renames apply to every value except OutputStreamWriter. Three-argument
		// Write and one-argument WriteByte become write, and ReadByte becomes read.
		if (streamType != Copyright_LorriVik_g1316.OutputStreamWriter) {
			if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "Write", "write", 3)) {
				return;
			}
			if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "WriteByte", "write", 1)) {
				return;
			}
			if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "ReadByte", "read")) {
				return;
			}
		}
		if (streamType == Copyright_LorriVik_g1316.FileWriter && position < line.Length) {
			string string_endOfLine = line.Substring(position).TrimStart();
			// Applies the same rewrite as the reader's OpenText case, so "= File.CreateText(x)"
			// becomes "= new java.io.FileWriter(x)" with its argument list kept.
			if (OrdinalText.StartsWithOrdinal(string_endOfLine, "= File.CreateText(") || OrdinalText.StartsWithOrdinal(string_endOfLine, "=File.CreateText(") || OrdinalText.StartsWithOrdinal(string_endOfLine, "= System.IO.File.CreateText(") || OrdinalText.StartsWithOrdinal(string_endOfLine, "=System.IO.File.CreateText(")) {
				int int_parenPosition = line.IndexOf('(', position);
				if (BracketMatcher.IndexOfMatchingClose(line, int_parenPosition) > -1) {
					int int_afterEqual = line.IndexOf('=', position);
					line = OrdinalText.ReplaceRange(line, int_afterEqual, int_parenPosition - int_afterEqual, "= new java.io.FileWriter");
				}
				return;
			}
		}
		// For text writers, calls made through BaseStream are moved onto the writer's own write,
		// with WriteByte tried before Write.
		if (streamType == Copyright_LorriVik_g1316.OutputStreamWriter || streamType == Copyright_LorriVik_g1316.FileWriter) {
			if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "BaseStream.WriteByte", "write", 1)) {
				return;
			}
			if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, position, "BaseStream.Write", "write", 3)) {
				return;
			}
			// Write and WriteLine are told apart by the "(" that follows the name, so ".Write("
			// never matches a WriteLine call.
			bool bool_isWrite = position < line.Length && CodeTextSearch.MatchesAt(line, position, ".Write(", false, true);
			bool bool_isWriteLine = !bool_isWrite && position < line.Length && CodeTextSearch.MatchesAt(line, position, ".WriteLine(", false, true);
			if (bool_isWrite || bool_isWriteLine) {
				int int_parenPosition = line.IndexOf('(', position);
				int int_closingParenPosition = BracketMatcher.IndexOfMatchingClose(line, int_parenPosition);
				if (int_closingParenPosition > -1) {
					string string_arguments = BracketMatcher.GetInnerText(line, int_parenPosition, int_closingParenPosition);
					// An empty argument list, as in WriteLine(), is left unchanged.
					if (string_arguments.Length > 0) {
						System.Collections.Generic.List<string> list_arguments = CodeTextSearch.SplitTopLevel(string_arguments, ',', false);
						// Three arguments fit Java's write(char[], int, int), so only the name is
						// lowered. A three-argument WriteLine is left as written.
						if (list_arguments.Count == 3) {
							if (bool_isWrite) {
								line = OrdinalText.ReplaceRange(line, position, ".Write".Length, ".write");
								return;
							}
						}
						else if (list_arguments.Count == 1) {
							string string_argument = list_arguments[0].Trim();
							string string_name;
							string string_castTo;
							string string_castType;
							// A single argument is classified by TryGetExpressionType. A non-empty
							// string_castTo stops any rewrite.
							Copyright_LorriVik_g2286.TryGetExpressionType(string_argument, out string_name, out string_castTo, out string_castType);
							if (string_castTo.Length == 0) {
								PrimitiveKind enum_type = Copyright_LorriVik_g2286.GetTypeKind(string_name);
								// With a non-empty string_castType, only a Char argument passed to
								// Write is renamed; WriteLine and other types are left as written.
								if (string_castType.Length > 0) {
									if (enum_type == PrimitiveKind.Char) {
										if (bool_isWrite) {
											line = OrdinalText.ReplaceRange(line, position, ".Write".Length, ".write");
											return;
										}
									}
								}
								else if (enum_type == PrimitiveKind.String) {
									// String arguments pass straight to write, which Java writers
									// accept as text.
									if (bool_isWrite) {
										line = OrdinalText.ReplaceRange(line, position, ".Write".Length, ".write");
										return;
									}
									else if (bool_isWriteLine) {
										// Java writers have no WriteLine, so WriteLine(s) becomes
										// write(s + System.lineSeparator()). The replaced span
										// runs from position through the closing parenthesis.
										line = OrdinalText.ReplaceRange(line, position, 1 + int_closingParenPosition - position, ".write(" + string_argument + " + System.lineSeparator())");
										return;
									}
								}
								else {
									// Any other type, including char when no cast type is
									// reported, is wrapped in String.valueOf, because Java's
									// Writer.write(int) emits a single character rather than the
									// number's text. For example, "w.WriteLine(count)" becomes
									// "w.write(String.valueOf(count) + System.lineSeparator())".
									if (bool_isWrite) {
										line = OrdinalText.ReplaceRange(line, position, 1 + int_closingParenPosition - position, ".write(String.valueOf(" + string_argument + "))");
										return;
									}
									else if (bool_isWriteLine) {
										line = OrdinalText.ReplaceRange(line, position, 1 + int_closingParenPosition - position, ".write(String.valueOf(" + string_argument + ") + System.lineSeparator())");
										return;
									}
								}
							}
						}
					}
				}
				// Any Write or WriteLine match ends the method here, whether or not it was
				// rewritten.
				return;
			}
		}
	}
	/// <summary>
	/// Infers direction from substring tests on the raw argument text. FileAccess.Write or
	/// FileMode.Append means output. Input needs FileAccess.Read without FileAccess.ReadWrite,
	/// because the latter contains the former. So "p, FileMode.Open, FileAccess.Read" is input, "p,
	/// FileMode.Append" is output, and "p, FileMode.Open" is neither.
	/// </summary>
	private static void GetFileStreamDirection(string arguments, out bool isInput, out bool isOutput) {
		isOutput = arguments.Contains("FileAccess.Write") || arguments.Contains("FileMode.Append");
		isInput = !isOutput && arguments.Contains("FileAccess.Read") && !arguments.Contains("FileAccess.ReadWrite");
	}
	public static void CheckAmbiguousStreamTypes(string code) {
		if (CodeTextSearch.IndexOfWholeWord(code, "System.IO.Stream", 0, true) > -1) {
			ConversionIssueCollector.RecordIssue(ConversionIssue.StreamAmbiguous);
		}
		else if (CodeTextSearch.IndexOfWholeWord(code, "Stream", 0, true) > -1) {
			if (Copyright_LorriVik_g2286.RefersToType("Stream", "System.IO.Stream") && !SymbolTable.Current.Copyright_LorriVik_g1916("Stream")) {
				ConversionIssueCollector.RecordIssue(ConversionIssue.StreamAmbiguous);
			}
		}
		if (CodeTextSearch.IndexOfWholeWord(code, "System.IO.FileStream", 0, true) > -1) {
			ConversionIssueCollector.RecordIssue(ConversionIssue.FileStreamAmbiguous);
		}
		else if (CodeTextSearch.IndexOfWholeWord(code, "FileStream", 0, true) > -1) {
			if (Copyright_LorriVik_g2286.RefersToType("FileStream", "System.IO.FileStream") && !SymbolTable.Current.Copyright_LorriVik_g1916("FileStream")) {
				ConversionIssueCollector.RecordIssue(ConversionIssue.FileStreamAmbiguous);
			}
		}
		if (CodeTextSearch.IndexOfWholeWord(code, "System.IO.MemoryStream", 0, true) > -1) {
			ConversionIssueCollector.RecordIssue(ConversionIssue.MemoryStreamAmbiguous);
			return;
		}
		else if (CodeTextSearch.IndexOfWholeWord(code, "MemoryStream", 0, true) > -1) {
			if (Copyright_LorriVik_g2286.RefersToType("MemoryStream", "System.IO.MemoryStream") && !SymbolTable.Current.Copyright_LorriVik_g1916("MemoryStream")) {
				ConversionIssueCollector.RecordIssue(ConversionIssue.MemoryStreamAmbiguous);
			}
		}
	}
	public static void ConvertStreamArrayCreation(ref string line, VariableMapping variable, int position) {
		if (position < line.Length && variable.Copyright_LorriVik_g2761 != Copyright_LorriVik_g1316.None) {
			if (OrdinalText.StartsWithWord(line.Substring(position).TrimStart(), "= new " + variable.CSharpTypeName + "[")) {
				int int_startPosition = OrdinalText.IndexOfWord(line, variable.CSharpTypeName, position);
				line = OrdinalText.ReplaceRange(line, int_startPosition, variable.CSharpTypeName.Length, GetJavaStreamClassName(variable.Copyright_LorriVik_g2761));
			}
			else if (variable.CSharpTypeName.IndexOf('.') > -1) {
				// A qualified declared type is retried with the name GetSimpleTypeName returns, so
				// a creation written with a shorter name than the declaration still matches.
				string string_type = ExpressionNavigator.GetSimpleTypeName(variable.CSharpTypeName);
				if (OrdinalText.StartsWithWord(line.Substring(position).TrimStart(), "= new " + string_type + "[")) {
					int int_startPosition = OrdinalText.IndexOfWord(line, string_type, position);
					line = OrdinalText.ReplaceRange(line, int_startPosition, string_type.Length, GetJavaStreamClassName(variable.Copyright_LorriVik_g2761));
				}
			}
		}
	}
	/// <summary>
	/// Runs the four constructor passes over the whole code string in place. Each pass sees the
	/// output of the earlier ones, so FileStream and MemoryStream creations nested inside reader or
	/// writer constructor arguments are already converted when those arguments are copied.
	/// </summary>
	public static void ConvertStreamConstructors(ref string code) {
		ConvertFileStreamConstructors(ref code);
		ConvertMemoryStreamConstructors(ref code);
		ConvertStreamReaderConstructors(ref code);
		ConvertStreamWriterConstructors(ref code);
	}
	private static void ConvertStreamReaderConstructors(ref string code) {
		System.Collections.Generic.List<string> list_classes = new System.Collections.Generic.List<string>();
		list_classes.Add("System.IO.StreamReader");
		list_classes.Add("StreamReader");
		foreach (string string_class in list_classes) {
			int int_matchPosition = -1;
			while ((int_matchPosition = CodeTextSearch.IndexOfWholeWord(code, "new " + string_class + "(", int_matchPosition + 1, true)) > -1) {
				if (AppCore.IsCancelled) {
					return;
				}
				int int_parenPosition = code.IndexOf('(', int_matchPosition);
				int int_closingParenPosition = BracketMatcher.IndexOfMatchingClose(code, int_parenPosition);
				if (int_closingParenPosition != -1) {
					string string_arguments = BracketMatcher.GetInnerText(code, int_parenPosition, int_closingParenPosition);
					// An empty argument list leaves the whole expression, class name included,
					// unchanged.
					if (string_arguments.Length != 0) {
						System.Collections.Generic.List<string> list_arguments = CodeTextSearch.SplitTopLevel(string_arguments, ',', false);
						if (list_arguments.Count > 1) {
							string string_argument2 = list_arguments[1].Trim();
							if (string_argument2.Contains("Encoding.")) {
								string string_encoding = Copyright_LorriVik_g1136.Copyright_LorriVik_g1241(string_argument2);
								if (string_encoding.Length > 0) {
									// The arguments are rewritten before the class name because
									// they lie to its right, so int_matchPosition stays valid for
									// the rename. For example, "new StreamReader(s, Encoding.UTF8,
									// true)" keeps s plus the converted encoding and records the
									// issue for the dropped third argument. If the conversion
									// returns an empty string, the arguments stay as written.
									code = OrdinalText.ReplaceRange(code, int_parenPosition + 1, int_closingParenPosition - int_parenPosition - 1, list_arguments[0].Trim() + ", " + string_encoding);
									if (list_arguments.Count > 2) {
										ConversionIssueCollector.RecordIssue(ConversionIssue.StreamReaderConstructorNotIdentical);
									}
								}
							}
							else {
								code = OrdinalText.ReplaceRange(code, int_parenPosition + 1, int_closingParenPosition - int_parenPosition - 1, list_arguments[0].Trim());
								ConversionIssueCollector.RecordIssue(ConversionIssue.StreamReaderConstructorNotIdentical);
							}
						}
						code = OrdinalText.ReplaceRange(code, OrdinalText.Copyright_LorriVik_g741(code, string_class, int_matchPosition), string_class.Length, "java.io.InputStreamReader");
					}
				}
			}
		}
	}
	/// <summary>
	/// Converts StreamWriter to java.io.OutputStreamWriter in the same way, except that the
	/// encoding may be the second or the third argument, as in a call taking a path, an append flag
	/// and an encoding.
	/// </summary>
	private static void ConvertStreamWriterConstructors(ref string code) {
		System.Collections.Generic.List<string> list_classes = new System.Collections.Generic.List<string>();
		list_classes.Add("System.IO.StreamWriter");
		list_classes.Add("StreamWriter");
		foreach (string string_class in list_classes) {
			int int_matchPosition = -1;
			while ((int_matchPosition = CodeTextSearch.IndexOfWholeWord(code, "new " + string_class + "(", int_matchPosition + 1, true)) > -1) {
				if (AppCore.IsCancelled) {
					return;
				}
				int int_parenPosition = code.IndexOf('(', int_matchPosition);
				int int_closingParenPosition = BracketMatcher.IndexOfMatchingClose(code, int_parenPosition);
				if (int_closingParenPosition != -1) {
					string string_arguments = BracketMatcher.GetInnerText(code, int_parenPosition, int_closingParenPosition);
					if (string_arguments.Length != 0) {
						System.Collections.Generic.List<string> list_arguments = CodeTextSearch.SplitTopLevel(string_arguments, ',', false);
						if (list_arguments.Count > 1) {
							string string_argument2 = list_arguments[1].Trim();
							string string_encoding = "";
							if (string_argument2.Contains("Encoding.")) {
								string_encoding = Copyright_LorriVik_g1136.Copyright_LorriVik_g1241(string_argument2);
							}
							else if (list_arguments.Count > 2) {
								// The third argument is consulted only when the second is not an
								// encoding.
								string string_argument3 = list_arguments[2].Trim();
								if (string_argument3.Contains("Encoding.")) {
									string_encoding = Copyright_LorriVik_g1136.Copyright_LorriVik_g1241(string_argument3);
								}
							}
							// With an encoding, the arguments become "first, encoding", and any
							// dropped argument records StreamWriterConstructorNotIdentical. For
							// example, "new StreamWriter(p, true, Encoding.UTF8)" loses the true
							// flag and records the issue. Without an encoding, only the first
							// argument is kept, and the issue is always recorded.
							if (string_encoding.Length > 0) {
								code = OrdinalText.ReplaceRange(code, int_parenPosition + 1, int_closingParenPosition - int_parenPosition - 1, list_arguments[0].Trim() + ", " + string_encoding);
								if (list_arguments.Count > 2) {
									ConversionIssueCollector.RecordIssue(ConversionIssue.StreamWriterConstructorNotIdentical);
								}
							}
							else {
								code = OrdinalText.ReplaceRange(code, int_parenPosition + 1, int_closingParenPosition - int_parenPosition - 1, list_arguments[0].Trim());
								ConversionIssueCollector.RecordIssue(ConversionIssue.StreamWriterConstructorNotIdentical);
							}
						}
						code = OrdinalText.ReplaceRange(code, OrdinalText.Copyright_LorriVik_g741(code, string_class, int_matchPosition), string_class.Length, "java.io.OutputStreamWriter");
					}
				}
			}
		}
	}
	private static void ConvertMemoryStreamConstructors(ref string code) {
		System.Collections.Generic.List<string> list_classes = new System.Collections.Generic.List<string>();
		list_classes.Add("System.IO.MemoryStream");
		list_classes.Add("MemoryStream");
		foreach (string string_class in list_classes) {
			int int_matchPosition = -1;
			while ((int_matchPosition = CodeTextSearch.IndexOfWholeWord(code, "new " + string_class + "(", int_matchPosition + 1, true)) > -1) {
				if (AppCore.IsCancelled) {
					return;
				}
				if (CodeTextSearch.PreviousNonWhitespaceChar(code, int_matchPosition - 1) == '=') {
					int int_equalPosition = code.LastIndexOf('=', int_matchPosition - 1);
					// The name read backward from just before "=" is looked up in
					// SymbolTable.Current. An unknown name or a None value leaves the creation
					// unchanged.
					string string_identifier = IdentifierReader.ReadQualifiedNameEndingAt(code, int_equalPosition - 1);
					CSharpToJavaLogic.MemberReference object_typeInformation = SymbolTable.Current.LookupVariable(string_identifier);
					if (object_typeInformation != null && object_typeInformation.Copyright_LorriVik_g2886.Copyright_LorriVik_g2761 != Copyright_LorriVik_g1316.None) {
						int int_startPosition = OrdinalText.Copyright_LorriVik_g741(code, string_class, int_matchPosition);
						string string_replaceClass = GetJavaStreamClassName(object_typeInformation.Copyright_LorriVik_g2886.Copyright_LorriVik_g2761);
						if (string_replaceClass.Length > 0) {
							code = OrdinalText.ReplaceRange(code, int_startPosition, string_class.Length, string_replaceClass);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Replaces each new FileStream(...) with a java.io.FileInputStream or java.io.FileOutputStream
	/// creation. Only the first argument is kept, plus a second argument where one can be derived.
	/// </summary>
	private static void ConvertFileStreamConstructors(ref string code) {
		System.Collections.Generic.List<string> list_classes = new System.Collections.Generic.List<string>();
		list_classes.Add("System.IO.FileStream");
		list_classes.Add("FileStream");
		foreach (string string_class in list_classes) {
			int int_matchPosition = -1;
			while ((int_matchPosition = CodeTextSearch.IndexOfWholeWord(code, "new " + string_class + "(", int_matchPosition + 1, true)) > -1) {
				if (AppCore.IsCancelled) {
					return;
				}
				int int_parenPosition = code.IndexOf('(', int_matchPosition);
				int int_closingParenPosition = BracketMatcher.IndexOfMatchingClose(code, int_parenPosition);
				if (int_closingParenPosition != -1) {
					string string_arguments = BracketMatcher.GetInnerText(code, int_parenPosition, int_closingParenPosition);
					if (string_arguments.Length != 0) {
						System.Collections.Generic.List<string> list_arguments = CodeTextSearch.SplitTopLevel(string_arguments, ',', false);
						bool bool_isInput;
						bool bool_isOutput;
						GetFileStreamDirection(string_arguments, out bool_isInput, out bool_isOutput);
						if (!bool_isInput && !bool_isOutput) {
							if (CodeTextSearch.PreviousNonWhitespaceChar(code, int_matchPosition - 1) == '=') {
								int int_equalPosition = code.LastIndexOf('=', int_matchPosition - 1);
								string string_identifier = IdentifierReader.ReadQualifiedNameEndingAt(code, int_equalPosition - 1);
								CSharpToJavaLogic.MemberReference object_typeInformation = SymbolTable.Current.LookupVariable(string_identifier);
								if (object_typeInformation != null && object_typeInformation.Copyright_LorriVik_g2886.Copyright_LorriVik_g2761 != Copyright_LorriVik_g1316.None) {
									if (object_typeInformation.Copyright_LorriVik_g2886.Copyright_LorriVik_g2761 == Copyright_LorriVik_g1316.FileInputStream) {
										bool_isInput = true;
									}
									else if (object_typeInformation.Copyright_LorriVik_g2886.Copyright_LorriVik_g2761 == Copyright_LorriVik_g1316.FileOutputStream) {
										bool_isOutput = true;
									}
								}
							}
						}
						if (bool_isInput || bool_isOutput) {
							string string_argument1 = list_arguments[0].Trim();
							if (bool_isInput) {
								// The whole span from "new" through the closing parenthesis is
								// replaced, so the next search, which starts one past
								// int_matchPosition, cannot match this creation again.
								code = OrdinalText.ReplaceRange(code, int_matchPosition, 1 + int_closingParenPosition - int_matchPosition, "new java.io.FileInputStream(" + string_argument1 + ")");
							}
							else if (bool_isOutput) {
								string string_argument2 = list_arguments[1].Trim();
								// A second argument that is exactly FileMode.Append becomes Java's
								// append flag true. For example, "new FileStream(p,
								// FileMode.Append)" becomes "new java.io.FileOutputStream(p,
								// true)". An expression that merely contains FileMode.Append, or
								// an argument with no FileMode at all, is passed through as the
								// second Java argument with a FileModeAmbiguous issue.
								if (string_argument2.Contains("FileMode.Append")) {
									if (string_argument2 == "FileMode.Append" || string_argument2 == "System.IO.FileMode.Append") {
										code = OrdinalText.ReplaceRange(code, int_matchPosition, 1 + int_closingParenPosition - int_matchPosition, "new java.io.FileOutputStream(" + string_argument1 + ", true)");
									}
									else {
										ConversionIssueCollector.RecordIssue(ConversionIssue.FileModeAmbiguous);
										code = OrdinalText.ReplaceRange(code, int_matchPosition, 1 + int_closingParenPosition - int_matchPosition, "new java.io.FileOutputStream(" + string_argument1 + ", " + string_argument2 + ")");
									}
								}
								else if (!string_argument2.Contains("FileMode")) {
									ConversionIssueCollector.RecordIssue(ConversionIssue.FileModeAmbiguous);
									code = OrdinalText.ReplaceRange(code, int_matchPosition, 1 + int_closingParenPosition - int_matchPosition, "new java.io.FileOutputStream(" + string_argument1 + ", " + string_argument2 + ")");
								}
								else {
									// Any other FileMode, as in "new FileStream(p,
									// FileMode.Create, FileAccess.Write)", keeps only the path and
									// produces "new java.io.FileOutputStream(p)".
									code = OrdinalText.ReplaceRange(code, int_matchPosition, 1 + int_closingParenPosition - int_matchPosition, "new java.io.FileOutputStream(" + string_argument1 + ")");
								}
							}
						}
					}
				}
			}
		}
	}
}
