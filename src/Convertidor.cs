/*
 * Turns C or C++ source text into Spanish pseudocode, one output line per kept statement.
 * Convertido first has FormatCode break the text so that semicolons end lines and braces and
 * directives sit on lines of their own. It then classifies each trimmed line by keyword tests in a
 * fixed order and rewrites it through one of the Formats helpers, or blanks it. Two passes then
 * run over the whole array: ForFormats(ref) folds the split for header into one Para line, and
 * Llaves turns closing braces into the matching Fin words by counting nested openers. The array is
 * passed by ref through these passes because inserting lines replaces it. Nonblank lines are
 * finally trimmed and joined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Extensiones;


namespace C__ToPseudoCode
{
    public static class Convertidor
    {
        /// <summary>
        /// Upper-case keywords. Convertido tests upper-cased lines against them to spot
        /// declarations, and they are stripped from function headers and array declarations.
        /// </summary>
        public static string[] tiposDeDatos = { "INT", "FLOAT", "DOUBLE", "CHAR","SHORT","SIGNED","UNSIGNED","LONG","BOOL","CONST","USING NAMESPACE","HANDLE","HWND","VOID","DWORD WINAPI","WNDCLASS","RECT","*SIZE" };
        /// <summary>
        /// Returns the pseudocode text, with nombre as the algorithm name written in place of the
        /// line that holds main. Throws when the user declines the warning dialog. In the keyword
        /// chain below, the first matching branch wins, so the order of the tests decides how a
        /// line that holds two keywords is treated.
        /// </summary>
        public static string Convertido(string original, string nombre)
        {
            // The dialog appears only when the counts of '{' and '}' differ. Any answer but Yes,
            // including Cancel, stops the conversion with an exception.
            if(original.Count("{") != original.Count("}"))
                if(System.Windows.MessageBox.Show($"El recuento de llaves que abren los bloques '{{' es diferente que el recuento de las llaves que cierran los mismos '}}'\nEsto puede causar probelmas cuando intentemos convertir su codigo fuente...\nSe recomienda no evitar las llaves en los codigos que pretenda convertir a pseudocodigo con este programa en instrucciones que lo perimtan como 'for,if...'\nDesea continuar de todos modos (Puede que necesita revisar el Pséudocodigo despues si continua)","Atención!",System.Windows.MessageBoxButton.YesNoCancel)!= System.Windows.MessageBoxResult.Yes)
                {
                    throw new Exception("Conversion cancelada por el usuario...");
                }
            var code = original;
            // FormatCode reassigns its ref argument, so the split and reformatted text lands in
            // code.
            FormatCode(ref code);
            // Lines are joined with Environment.NewLine, so splitting on '\n' alone can leave a
            // '\r' at the end of each piece; the next step strips it.
            string[] arr = code.Split('\n');
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = arr[i].Trim().ReplaceAll(string.Empty, false,"\r","\n");
                // Empty lines, line comments and lone braces are left as they are and skipped. The
                // brace lines must survive, because Llaves later matches each '}' to its opener.
                switch (arr[i])
                {
                    case string a when a == string.Empty:
                        continue;
                    case string a when a.StartsWith("//"):
                        continue;
                    case string a when a == "{":
                        continue;
                    case string a when a == "}":
                        continue;
                }
                // Preprocessor lines such as includes are blanked. The length check keeps the [0]
                // index in range.
                if (arr[i].Length>0)
                if (arr[i][0] == '#')
                {
                    arr[i] = string.Empty;
                    continue;
                }
                // Text holding SI, HACER or REPETIR is renamed so it is not later taken for the
                // pseudocode words Si or Hacer that Llaves matches at line starts. printf lines
                // are left out so printed messages keep their wording.
                if (!arr[i].ToUpper().ContainsExactMatch("PRINTF") && arr[i].ToUpper().ContainsAny("SI", "HACER","REPETIR"))
                {
                    arr[i] = arr[i].ReplaceAll("variableReservada", false, "SI");
                    arr[i] = arr[i].ReplaceAll("variableReservada2", false, "HACER");
                    arr[i] = arr[i].ReplaceAll("variableReservada3", false, "REPETIR");
                }
                // The main header becomes the Algoritmo line. Llaves later removes its opening
                // brace and turns its closing brace into FinAlgoritmo.
                if (arr[i].ToUpper().ContainsExactMatch("MAIN"))
                {
                        arr[i] = "Algoritmo "+nombre;
                    continue;
                }
                // FormatCode has already split the header at its semicolons, so this line holds
                // only the initialisation part. For example, for(i=0;i<10;i++) arrives as
                // "for(i=0;", "i<10;" and "i++)", and ForFormats(ref) joins the three after this
                // loop.
                if (arr[i].ToUpper().ContainsExactMatch("FOR") && !arr[i].ToUpper().ContainsExactMatch("PRINTF"))
                {
                    arr[i] = ForFormats(arr[i]);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("PRINTF"))
                {
                    // A message containing ';' is cut apart by FormatCode. Unbalanced parentheses
                    // and no closing ");" mark such a first piece, so the overload joins the
                    // following pieces back into this line.
                    if (arr[i].Count("(") != arr[i].Count(")")&&!arr[i].EndsWith(");"))
                    {
                        PrintfFormats(ref arr,i);
                        continue;
                    }
                    // A printf that fits on one line is rewritten in place.
                    arr[i] = PrintfFormats(arr[i]);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("SCANF"))
                {
                    arr[i] = ScanfFormats(arr[i]);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("SWITCH"))
                {
                    arr[i] = SwitchFormats(arr[i]);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("CASE"))
                {
                    arr[i] = CaseFormats(arr[i]);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("BREAK"))
                {
                    // The word break and its semicolon are removed. A bare break leaves an empty
                    // line, which the final join skips.
                    arr[i]=System.Text.RegularExpressions.Regex.Replace(arr[i],"break",string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";");
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("DEFAULT"))
                {
                    // default becomes "De Otro Modo" with any colon or semicolon removed, then
                    // exactly one colon is appended.
                    arr[i]=System.Text.RegularExpressions.Regex.Replace(arr[i],"default", "De Otro Modo", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Remove(":")+":";
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("SYSTEM"))
                {
                    arr[i] = SystemFormats(arr[i]);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsAny(true, tiposDeDatos))
                {
                    if (arr[i].Contains("(") && arr[i].Contains(")") && !arr[i].Contains("="))
                    {
                        // FormatCode normally leaves the opening brace on the next line. That
                        // brace is blanked here, so the Llaves scan for the SubProceso end sees
                        // only its closing brace.
                        if (arr[i + 1].Contains("{") || arr[i].Contains("{"))
                        {
                            if (arr[i + 1].Contains("{"))
                                arr[i + 1] = string.Empty;
                            else if (arr[i].Contains("{"))
                                arr[i] = string.Empty;
                            // The header is upper-cased, its semicolon is removed and the type
                            // keywords are stripped. A prototype ending in ';' has no brace after
                            // it, so it never reaches this line and is blanked as a plain
                            // declaration instead.
                            arr[i] = "SubProceso "+arr[i].ToUpper().Replace(";",string.Empty).ReplaceAll(string.Empty,true,tiposDeDatos);
                            continue;
                        }
                    }
                    // Arrays are tested before '='. For a plain declaration with a value, take
                    // "int x = 5;": the text before '=' trims to "int x", its last space is at 3,
                    // and the substring from 4 gives "x = 5;". The ';' is removed later by Llaves.
                    if (arr[i].Contains("[") && arr[i].Contains("]"))
                    {
                        arr[i] = FormatArrays(arr[i]);
                    }
                    // A declaration with a value keeps its assignment, from the variable's name on.
                    else if (arr[i].Contains("="))
                        arr[i] = arr[i].Substring(arr[i].Substring(0, arr[i].IndexOf("=")).Trim().LastIndexOf(' ') + 1);
                    else
                        arr[i] = string.Empty;
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("DO") && (!arr[i].Contains(";") && !arr[i].Contains("PRINTF")))
                {
                    arr[i] = DoFormat(arr[i]);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("SLEEP") && arr[i].Contains("(") && arr[i].Contains(")"))
                {
                    arr[i] = SleepFormats(arr[i]);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("IF"))
                {
                    // else if lines also land here, because IF is tested before ELSE. For "else
                    // if(a>b)", the word-bounded replace gives "else Si (a>b)", and IFFormats then
                    // turns the leading else into SiNo, giving "SiNo Si (a>b)".
                    arr[i] = IFFormats(arr[i]);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("ELSE"))
                {
                    arr[i] = ELSEFormats(arr[i]);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("WHILE") && arr[i - 1].Contains("}") && arr[i].EndsWith(";"))
                {
                    arr[i - 1] = arr[i - 1].ReplaceLast("}", string.Empty);
                    arr[i] = WhileFormats(arr[i], true);
                    continue;
                }
                else if (arr[i].ToUpper().ContainsExactMatch("WHILE"))
                {
                    arr[i] = WhileFormats(arr[i],false);
                    continue;
                }
                else if(arr[i].ToUpper().ContainsExactMatch("GETCH") || arr[i].ToUpper().ContainsExactMatch("_GETCH"))
                {
                    // A getch that sits alone between braces loses them. The neighbouring lines
                    // are trimmed because the next line has not yet been through this loop.
                    if(arr[i-1].Trim()=="{" && arr[i+1].Trim() == "}")
                    {
                        arr[i-1] = string.Empty;
                        arr[i+1] = string.Empty;
                    }
                    arr[i] = GetchFormats(arr[i]);
                    continue;
                }
                else if(arr[i].ToUpper().ContainsExactMatch("RETURN") || arr[i].ToUpper().ContainsExactMatch("CONTINUE"))
                {
                    arr[i] = string.Empty;
                    continue;
                }
                // Anything not caught above goes through the general rewrites.
                arr[i]=AdvancedFormats(arr[i]);
            }
            // This pass must come before Llaves. It needs the condition line still ending in ';',
            // and Llaves strips trailing semicolons. Llaves's Para handling also expects the
            // header folded onto one line.
            ForFormats(ref arr);
            Llaves(ref arr);
            code = string.Empty;
            // Lines that are blank after trimming are left out, as are lines starting with the
            // characters \n") as written in source. Every kept line is trimmed, which also drops
            // the "\r\n" prefix that ELSEFormats adds.
            foreach (string a in arr)
            {
                if(a.Trim()!=string.Empty)
                if (!a.StartsWith("\\n\")"))
                    code += a.Trim() + Environment.NewLine;
            }
            return code;
        }
        /// <summary>
        /// Closes blocks in three passes. The first strips each line's last ';' and removes the
        /// opening brace after Algoritmo, Mientras or Si lines. The second scans forward from each
        /// opener, counting nested openers and consuming '}' lines until a '}' at depth zero, which
        /// gets the matching Fin word. The third adds a FinAlgoritmo if none was placed.
        /// </summary>
        private static void Llaves(ref string[] lineas)
        {
            bool FinAlgoritmo = false;
            // A line starting with any of these counts as a nested opener. "\r\nSiNo" is listed
            // because ELSEFormats prefixes its lines with a line break. "Si" also matches every
            // line starting with SiNo.
            string[] exceptions = new string[] { "Mientras", "Si", "SiNo","\r\nSiNo", "Para", "Segun", "SubProceso","SiNo Si"};
            for (int iEtiqueta = 0; iEtiqueta < lineas.Length; iEtiqueta++)
            {
                lineas[iEtiqueta] = lineas[iEtiqueta].ReplaceLast(";", string.Empty);
                if (lineas[iEtiqueta].Trim() == string.Empty) continue;
                if (lineas[iEtiqueta].StartsWith("//")) continue;
                // This is a Contains test, so any line holding "Si" anywhere has the first '{' of
                // its next line removed.
                if (lineas[iEtiqueta].ContainsAny(new string[] { "Algoritmo ", "Mientras", "Si" }))
                {
                    if (lineas[iEtiqueta + 1].Contains("{"))
                        lineas[iEtiqueta + 1]= lineas[iEtiqueta + 1].ReplaceFirst("{", string.Empty);
                }
            }
            for (int i = 0; i < lineas.Length; i++)
            {
                if (lineas[i].Trim() == string.Empty) continue;
                if (lineas[i].StartsWith("//")) continue;
                // Convertido writes "Algoritmo " followed by the user's name. The fallback pass at
                // the end uses the same prefix.
                if (lineas[i].StartsWith("Algoritmo "))
                {
                    // Depth of openers seen since the Algoritmo line. Each '}' met while it is
                    // above zero belongs to one of them.
                    int _repeticiones = 0;
                    for (int iFinAlgoritmo = i + 1; iFinAlgoritmo < lineas.Length; iFinAlgoritmo++)
                    {
                        if (lineas[iFinAlgoritmo].Trim() == string.Empty) continue;
                        if (lineas[iFinAlgoritmo].StartsWith("//")) continue;
                        // Besides raising the depth, the index skips ahead one line. That line is
                        // normally the opener's brace line or the blank left where it was, so the
                        // '}' check just below looks at it rather than at the opener itself.
                        if (lineas[iFinAlgoritmo].Replace("\r\n", string.Empty).StartsWithAny(exceptions))
                        {
                            _repeticiones += 1;
                            iFinAlgoritmo += 1;
                        }
                        // A '}' at depth zero is this block's own end.
                        if (lineas[iFinAlgoritmo].Contains("}"))
                        {
                            if (_repeticiones > 0)
                                _repeticiones -= 1;
                            else
                            {
                                lineas[iFinAlgoritmo] = "FinAlgoritmo";
                                break;
                            }
                        }
                    }
                }
                if (lineas[i].StartsWith("Mientras"))
                {
                    int _repeticiones = 0;
                    for (int iFinMientras = i + 1; iFinMientras < lineas.Length; iFinMientras++)
                    {
                        if (lineas[iFinMientras].Trim() == string.Empty) continue;
                        if (lineas[iFinMientras].StartsWith("//")) continue;
                        if (lineas[iFinMientras].StartsWithAny(exceptions))
                        {
                            _repeticiones += 1;
                            iFinMientras += 1;
                        }
                        if (lineas[iFinMientras].Contains("}"))
                        {
                            if (_repeticiones > 0)
                                _repeticiones -= 1;
                            else
                            {
                                lineas[iFinMientras]="FinMientras";
                                break;
                            }
                        }
                    }
                }
                // An else-if chain. When a depth-zero '}' is followed by a SiNo line, the brace is
                // blanked and the depth drops to -1. The SiNo line then counts as an opener and
                // brings it back to 0, so the chain keeps going at the same level. At the last
                // '}', that line becomes FinSi and a second FinSi is inserted there, giving two
                // lines.
                if (lineas[i].Replace("\r\n", string.Empty).StartsWith("SiNo Si"))
                {
                    int _repeticiones = 0;
                    for (int iFinSi = i + 1; iFinSi < lineas.Length; iFinSi++)
                    {
                        if (lineas[iFinSi].Trim() == string.Empty) continue;
                        if (lineas[iFinSi].StartsWith("//")) continue;
                        if (lineas[iFinSi].StartsWithAny(exceptions))
                        {
                            _repeticiones += 1;
                            iFinSi += 1;
                        }
                        if (lineas[iFinSi].Contains("}"))
                        {
                            if (_repeticiones > 0)
                                _repeticiones -= 1;
                            else
                            {
                                if (lineas[iFinSi + 1].Replace("\r\n", string.Empty).Contains("SiNo"))
                                {
                                    lineas[iFinSi] = string.Empty;
                                    _repeticiones -= 1;
                                }
                                else
                                {
                                    lineas[iFinSi] = "FinSi";
                                    lineas = lineas.Insert("FinSi", iFinSi);
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (lineas[i].StartsWith("Si"))
                {
                    // A Si whose next line is itself an opener had no braces of its own.
                    // AnidadoFormats writes the Fin words for that chain and moves i past them.
                    if (lineas[i + 1].StartsWithAny(exceptions))
                    {
                        AnidadoFormats(ref lineas, ref i);
                        continue;
                    }
                    int _repeticiones = 0;
                    for (int iFinSi = i + 1; iFinSi < lineas.Length; iFinSi++)
                    {
                        if (lineas[iFinSi].Trim() == string.Empty) continue;
                        if (lineas[iFinSi].StartsWith("//")) continue;
                        if (lineas[iFinSi].StartsWithAny(exceptions))
                        {
                            _repeticiones += 1;
                            iFinSi += 1;
                        }
                        // A brace-less Si inside a do body can end at the Hasta Que line. If at
                        // most one nonblank line lies between them and the line just before is
                        // blank, a FinSi is inserted at that index.
                        if (lineas[iFinSi].ContainsExactMatch("Hasta Que") && _repeticiones == 0)
                        {
                            int instrucciones = 0;
                            for (int iInstruccion = i + 1; iInstruccion < iFinSi; iInstruccion++)
                            {
                                if (lineas[iInstruccion].Trim() != string.Empty)
                                    instrucciones += 1;
                            }
                            if (instrucciones <= 1 && lineas[iFinSi - 1].Trim() == string.Empty)
                            {
                                lineas = lineas.Insert("FinSi", iFinSi);
                                break;
                            }
                        }

                        if (lineas[iFinSi].Contains("}"))
                        {
                            if (_repeticiones > 0)
                                _repeticiones -= 1;
                            else
                            {
                                // If a SiNo follows, the brace is blanked and the SiNo branch
                                // writes the FinSi later.
                                if (lineas[iFinSi + 1].Contains("SiNo"))
                                {
                                    lineas[iFinSi] = string.Empty;
                                    break;
                                }
                                else
                                {
                                    lineas[iFinSi] = "FinSi";
                                    break;
                                }
                            }
                        }
                    }
                }
                // Plain SiNo, with or without the "\r\n" prefix, but not the start of an else-if
                // chain.
                if (!lineas[i].Replace("\r\n", string.Empty).StartsWith("SiNo Si") && lineas[i].Replace("\r\n", string.Empty).StartsWith("SiNo"))
                {
                    int _repeticiones = 0;
                    for (int iFinSi = i + 1; iFinSi < lineas.Length; iFinSi++)
                    {
                        if (lineas[iFinSi].Trim() == string.Empty) continue;
                        if (lineas[iFinSi].StartsWith("//")) continue;
                        if (lineas[iFinSi].StartsWithAny(exceptions))
                        {
                            _repeticiones += 1;
                            iFinSi += 1;
                        }
                        if (lineas[iFinSi].Contains("}"))
                        {

                            if (lineas[iFinSi].Contains("FinSi\r\nFinSi\r\n"))
                                break;
                            if (_repeticiones > 0)
                            {
                                _repeticiones -= 1;
                            }
                            else
                            {
                                lineas[iFinSi] = "FinSi";
                                break;
                            }
                        }
                    }
                }
                // Same handling as Si: a brace-less Para whose next line opens another block goes
                // to AnidadoFormats.
                if (lineas[i].StartsWith("Para"))
                {
                    if (lineas[i + 1].StartsWithAny(exceptions))
                    {
                        AnidadoFormats(ref lineas, ref i);
                        continue;
                    }
                    int _repeticiones = 0;
                    for (int iFinPara = i + 1; iFinPara < lineas.Length; iFinPara++)
                    {
                        if (lineas[iFinPara].Trim() == string.Empty) continue;
                        if (lineas[iFinPara].StartsWith("//")) continue;
                        if (lineas[iFinPara].StartsWithAny(exceptions))
                        {
                            _repeticiones += 1;
                            iFinPara += 1;
                        }
                        if (lineas[iFinPara].Contains("}"))
                        { 
                            if (_repeticiones > 0)
                                _repeticiones -= 1;
                            else
                            {
                                lineas[iFinPara]="FinPara";
                                break;
                            }
                        }
                    }
                }
                // Inside a Segun, every line containing '{' is blanked rather than counted. Only
                // the other lines are checked for openers and for the closing brace.
                if (lineas[i].StartsWith("Segun"))
                {
                    int _repeticiones = 0;
                    for (int iFinSegun = i + 1; iFinSegun < lineas.Length; iFinSegun++)
                    {
                        if (lineas[iFinSegun].Trim() == string.Empty) continue;
                        if (lineas[iFinSegun].StartsWith("//")) continue;
                        if (lineas[iFinSegun].Contains("{"))
                        {
                            lineas[iFinSegun] = string.Empty;
                        }
                        else
                        {
                            if (lineas[iFinSegun].StartsWithAny(exceptions))
                            {
                                _repeticiones += 1;
                                iFinSegun += 1;
                            }
                            if (lineas[iFinSegun].Contains("}"))
                            {
                                if (_repeticiones > 0)
                                    _repeticiones -= 1;
                                else
                                {
                                    lineas[iFinSegun] = "FinSegun";
                                    break;
                                }
                            }
                        }
                    }
                }
                // This scan has no stop condition, so it blanks every later line that contains
                // '{'. The do's closing brace was already removed in Convertido, together with its
                // while tail.
                if (lineas[i].StartsWith("Hacer"))
                {
                    for (int iFinHacer = i + 1; iFinHacer < lineas.Length; iFinHacer++)
                    {
                        if (lineas[iFinHacer].Trim() == string.Empty) continue;
                        if (lineas[iFinHacer].StartsWith("//")) continue;
                        if (lineas[iFinHacer].Contains("{"))
                            lineas[iFinHacer] = string.Empty;
                    }
                }
                if (lineas[i].StartsWith("SubProceso")) 
                {
                    int _repeticiones = 0;
                    for (int iFinSubProceso = i + 1; iFinSubProceso < lineas.Length; iFinSubProceso++)
                    {
                        if (lineas[iFinSubProceso].Trim() == string.Empty) continue;
                        if (lineas[iFinSubProceso].StartsWith("//")) continue;
                        if (lineas[iFinSubProceso].StartsWithAny(exceptions))
                        {
                            _repeticiones += 1;
                            iFinSubProceso += 1;
                        }
                        if (lineas[iFinSubProceso].Contains("}"))
                        {
                            if (_repeticiones > 0)
                                _repeticiones -= 1;
                            else
                            {
                                lineas[iFinSubProceso]="FinSubProceso";
                                break;
                            }
                        }
                    }
                }
            }
            // Checks whether the counted scans placed a FinAlgoritmo.
            for (int i = 0; i < lineas.Length; i++)
            {
                if (lineas[i].Trim() == string.Empty) continue;
                if (lineas[i].StartsWith("//")) continue;
                if (lineas[i].Contains("FinAlgoritmo"))
                {
                    FinAlgoritmo = true;
                    break;
                }
            }
            // Fallback: the first '}' after each Algoritmo line becomes FinAlgoritmo, without any
            // depth counting.
            if (!FinAlgoritmo)
            {
                for (int i = 0; i < lineas.Length; i++)
                {
                    if (lineas[i].StartsWith("Algoritmo "))
                    {
                        for (int iFinAlgoritmo = i + 1; iFinAlgoritmo < lineas.Length; iFinAlgoritmo++)
                        {
                            if (lineas[iFinAlgoritmo].Trim() == string.Empty) continue;
                            if (lineas[iFinAlgoritmo].StartsWith("//")) continue;
                            if (lineas[iFinAlgoritmo].Contains("}"))
                            {
                                lineas[iFinAlgoritmo] = "FinAlgoritmo";
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles a brace-less opener followed by more openers. It collects one Fin word per line
        /// that starts with Si, SiNo or Para; dropping "No" makes both Si and SiNo give FinSi. It
        /// then finds the next line holding an opener or '}', inserts the words one index before
        /// it, and leaves i at the first inserted line.
        /// </summary>
        public static void AnidadoFormats(ref string[] lineas, ref int i)
        {
            int _i = i;
            string[] addExceptions = new string[] { "Si", "SiNo","\r\nSiNo", "Para" };
            string[] exceptions = new string[] { "Mientras", "Si", "SiNo","\r\nSiNo", "Para", "Segun", "Hacer","SubProceso" , "SiNo Si"};
            string endExceptions = string.Empty;
            // The walk goes on while the following line contains Si, SiNo or Para anywhere. The
            // final line of the chain is handled once more below.
            while (lineas[_i + 1].ContainsAny(addExceptions) && _i < lineas.Length)
            {
                foreach (string e in addExceptions)
                {
                    if (lineas[_i].StartsWith(e))
                    {
                        endExceptions += "Fin" + e.Replace("No", string.Empty) + Environment.NewLine;
                        break;
                    }
                }
                _i += 1;
            }
            if (lineas[_i].ContainsAny(addExceptions))
            {
                foreach (string e in addExceptions)
                {
                    if (lineas[_i].StartsWith(e))
                    {
                        endExceptions += "Fin" + e.Replace("No", string.Empty) + Environment.NewLine;
                        _i += 1;
                        break;
                    }
                }
            }
            int _j = _i;
            List<string> listaExcepciones = exceptions.ToList();
            // A closing brace also stops the search for the insertion point.
            listaExcepciones.Add("}");
            exceptions = listaExcepciones.ToArray();
            while (!lineas[_j].ContainsAny(exceptions) && _j < lineas.Length)
            {
                _j += 1;
            }
            List<string> aux = lineas.ToList();
            _j -= 1;
            // The text ends with a newline, so the split also yields an empty string, which is
            // inserted too. Each insertion goes at the same index, so the order reverses:
            // collecting FinSi then FinPara leaves "", FinPara, FinSi from top to bottom.
            foreach (string s in endExceptions.Split(Environment.NewLine))
            {
                aux.Insert(_j, s);
            }
            lineas = aux.ToArray();
            i = _j;
        }
        /// <summary>
        /// Puts one statement per line. Every ';' and every ".h&gt;" ends a line, '#' starts one,
        /// and each brace stands alone. Semicolons inside strings and for headers are split as
        /// well; Convertido rejoins both. Block comments are then removed or turned into line
        /// comments.
        /// </summary>
        public static void FormatCode(ref string code)
        {
            string[] patt = { ";", "{", "}", "#", ".h>" };
            foreach (string s in patt)
            {
                if (s == "#")
                    code = code.Replace(s, Environment.NewLine + s);
                else if (s == "{" || s == "}")
                    code = code.Replace(s, Environment.NewLine + s + Environment.NewLine);
                else
                    code = code.Replace(s, s + Environment.NewLine);
            }
            code = code.RemoveBlankLines();
            // Each '\r' becomes a space, so lines can end in spaces. Convertido trims them.
            string[] arr = code.Replace('\r', ' ').Split('\n');
            code = string.Empty;
            for (int i = 0; i < arr.Length; i++)
            {
                // A comment that closes on its own line is cut out here; only the others span lines.
                arr[i] = System.Text.RegularExpressions.Regex.Replace(arr[i], @"/\*.*?\*/", string.Empty);
                // An unclosed comment: the opening line is blanked whole, along with any code
                // before the comment. Inner lines get "//" so later steps skip them and they are
                // kept as comments, and the closing line is blanked.
                if (arr[i].Contains("/*"))
                {
                    arr[i] = string.Empty;
                    i += 1;
                    while (!arr[i].Contains("*/"))
                    {
                        arr[i] = "//" + arr[i];
                        i += 1;
                    }
                    arr[i] = string.Empty;
                }
            }
            // Rejoined with a newline after every line, the last one included.
            for (int i = 0; i < arr.Length; i++)
            {
                code += arr[i] + Environment.NewLine;
            }
        }
        /// <summary>
        /// For printf("Suma: %d\n", s); the steps give "Escribir 'Suma: ', s". Apostrophes are
        /// removed before the double quotes become single ones, so the text keeps exactly two
        /// delimiters. "%" comes last so it catches any percent sign left behind. Specifiers listed
        /// with a trailing space match only when a space follows them.
        /// </summary>
        public static string PrintfFormats(string code)
        {
            string[] especificadores = { "%d", "%i", "%u ", "%o ", "%x ", "%X ", "%f", "%F ", "%e ", "%E ", "%g ", "%G", "%a ", "%A ", "%c", "%s", "%p", "%n", "%" };
            return System.Text.RegularExpressions.Regex.Replace(code, "printf", "Escribir ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Remove("(").Remove(")").Replace("\\n",string.Empty).Remove("'").Replace("\"","'").Trim().ReplaceAll(string.Empty,false,especificadores);
        }
        /// <summary>
        /// Appends each following line to line i and blanks it, stopping after the first line with
        /// unbalanced parentheses that ends in ");". Only the last ';' is removed, so semicolons
        /// inside the message survive.
        /// </summary>
        public static void PrintfFormats(ref string[] lineas,int i)//metodo sobre-cargado
        {
            for (int j = i + 1; j<lineas.Length; j++)
            {
                if (lineas[j].Count("(") != lineas[j].Count(")")&&lineas[j].Trim().EndsWith(");"))
                {
                    lineas[i] = lineas[i].Trim() + lineas[j].Trim();
                    lineas[j] = string.Empty;
                    break;
                }
                lineas[i] = lineas[i].Trim() + lineas[j].Trim();
                lineas[j] = string.Empty;
            }
            string[] especificadores = { "%d", "%i", "%u ", "%o ", "%x ", "%X ", "%f", "%F ", "%e ", "%E ", "%g ", "%G", "%a ", "%A ", "%c", "%s", "%p", "%n", "%" };
            string newLine = System.Text.RegularExpressions.Regex.Replace(lineas[i], "printf", "Escribir ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).ReplaceLast(";",string.Empty).Remove("(").Remove(")").Replace("\\n",string.Empty).Remove("'").Replace("\"","'").Trim();
            newLine = newLine.ReplaceAll(string.Empty, false, especificadores);
            lineas[i] = newLine;
        }
        /// <summary>
        /// With scanf("%d", &amp;n); the removals give "Leer%dn". Each specifier is then replaced
        /// by a space, giving "Leer n". The loop stays on one specifier until no copy of it
        /// remains, then moves to the next.
        /// </summary>
        public static string ScanfFormats(string code)
        {
            string formatted = System.Text.RegularExpressions.Regex.Replace(code, "scanf", "Leer ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Remove("(").Remove(")").Replace("\\n",string.Empty).Replace("\"","'").Remove(",").Remove("&").Remove("'").Remove(" ").Trim();
            string[] especificadores = { "%d", "%i", "%u ", "%o ", "%x ", "%X ", "%f", "%F ", "%e ", "%E ", "%g ", "%G", "%a ", "%A ", "%c", "%s", "%p", "%n", "%" };
            int i = 0;
            while (i < especificadores.Length)
            {
                if (formatted.Contains(especificadores[i]))
                    formatted = formatted.Replace(especificadores[i], " ");
                else
                    i+=1;
            }
                return formatted;
        }
        /// <summary>
        /// "switch(op)" becomes "Segun op Hacer". Braces are removed, so a brace on the same line
        /// does not reach Llaves.
        /// </summary>
        public static string SwitchFormats(string code)
        {
            return System.Text.RegularExpressions.Regex.Replace(code, "switch", "Segun ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Remove("(").Remove(")").Replace("\\n",string.Empty).Replace("\"","'").Remove(",").Remove("&").Remove("'").Remove("{").Remove("}").Trim()+" Hacer";
        }
        /// <summary>
        /// Unlike the other helpers, the match uses word boundaries, so names containing "if" are
        /// not touched. Parentheses are kept, "&amp;&amp;" becomes " y " and tolower becomes
        /// Minusculas. Quotes are first turned into apostrophes, then all apostrophes are removed.
        /// </summary>
        public static string IFFormats(string code)
        {
            string replace = System.Text.RegularExpressions.Regex.Replace(code, @"\bif\b", "Si ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Replace("\\n",string.Empty).Replace("\"","'").Remove(",").Replace("&&"," y ").Remove("'").Remove("{").Remove("}").ReplaceAll("Minusculas", false, "tolower").Trim();
            if(replace.ToUpper().StartsWith("ELSE"))
            {
                replace = replace.ReplaceAll("SiNo",false, "else");
            }
            return replace;
        }
        /// <summary>
        /// Only the initialisation piece of the header reaches here. "for(i=0;" becomes "Para
        /// (i=0;", and its ';' tells ForFormats(ref) where the header starts.
        /// </summary>
        public static string ForFormats(string code)
        {
            return System.Text.RegularExpressions.Regex.Replace(code, "for", "Para ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Replace("\\n",string.Empty).Replace("\"","'").Remove(",").Replace("&&"," y ").Remove("'").Remove("{").Remove("}").Trim();
        }
        /// <summary>
        /// Expects the Para line to be followed by the condition line and the step line. By now the
        /// step has been through AdvancedFormats: "i++)" has become "i=i+1", which gives paso 1,
        /// and "i--)" has become "i=i-1", which gives -1. A step that is not numeric once its sign
        /// is dropped falls back to 1 or -1.
        /// </summary>
        public static void ForFormats(ref string[] lineas)
        {
            for (int i = 0; i < lineas.Length; i++)
            {
                if (lineas[i].Trim() == string.Empty) continue;
                if (lineas[i].StartsWith("//")) continue;
                if (lineas[i].ContainsExactMatch("Para") && lineas[i + 1].Contains(";"))
                {
                    string paso = lineas[i + 2].Replace(")", string.Empty);
                    if (paso.Contains("+1"))
                        paso = "1";
                    else if (paso.Contains("-1"))
                        paso = "-1";
                    else if (paso.Contains("+"))
                    {
                        paso = paso.Replace("+", string.Empty);
                        if (!paso.IsNumeric())
                            paso = "1";
                    }
                    else if (paso.Contains("-"))
                    {
                        paso = paso.Replace("-", string.Empty);
                        if (!paso.IsNumeric())
                            paso = "-1";
                    }
                    else
                        paso = "1";
                    // For "i<10;" the spaces are removed, the text from '<' gives "<10", and
                    // splitting and joining give "10". For "i<=10" the '<' step leaves "=10" and
                    // the '=' step then leaves "10". The result is "Para i=0 Hasta 10 Con Paso 1".
                    string clean = lineas[i + 1].Remove(";");
                    if (clean.ContainsAny(new string[] { ">", "<", "==", "=" }))
                    {
                        foreach (string comparacion in new string[] { ">", "<", "==", "=" })
                        {
                            if (clean.Contains(comparacion))
                            {
                                clean=clean.Replace(" ", string.Empty);
                                string[] arr = clean.Substring(clean.IndexOf(comparacion)).Trim().Split(comparacion);
                                clean = string.Empty;
                                foreach (string j in arr)
                                    clean += j;
                            }
                        }
                    }
                    lineas[i] = lineas[i].ReplaceAll(string.Empty, true, new string[]{"(", ";"})+" Hasta "+clean+" Con Paso "+paso;
                    // The condition and step lines are blanked, along with the brace line after
                    // them if there is one.
                    lineas[i+1] = string.Empty;
                    lineas[i+2] = string.Empty;
                    if (lineas[i + 3].Contains("{"))
                        lineas[i + 3] = string.Empty;
                }
            }
        }
        /// <summary>
        /// The leading "\r\n" lets Llaves tell a plain SiNo from a Si line and match it as
        /// "\r\nSiNo". The final trim in Convertido removes it from the output.
        /// </summary>
        public static string ELSEFormats(string code)
        {
            string replace = System.Text.RegularExpressions.Regex.Replace(code, "else", "SiNo ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Remove("(").Remove(")").Replace("\\n",string.Empty).Replace("\"","'").Remove(",").Remove("&").Remove("'").Remove("{").Remove("}").Trim();
            return "\r\n" + replace;
        }
        /// <summary>
        /// The match has no word boundaries, so any "do" in the line becomes Hacer. Only a line
        /// with no ';' reaches here.
        /// </summary>
        public static string DoFormat(string code)
        {
            return System.Text.RegularExpressions.Regex.Replace(code, "do", "Hacer ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove("(").Remove(")").Replace("\\n",string.Empty).Replace("\"","'").Remove(",").Remove("&").Remove("'").Remove("{").Remove("}").Trim();
        }
        /// <summary>
        /// "case 1:" loses its colon, gets exactly one colon back and drops the word case, giving
        /// "1:".
        /// </summary>
        public static string CaseFormats(string code)
        {
            string replaced = System.Text.RegularExpressions.Regex.Replace(code, "switch", "Segun ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Remove("(").Remove(")").Replace("\\n",string.Empty).Replace("\"","'").Remove(",").Remove("&").Remove("'").Remove(":").Trim() + ":";
            return System.Text.RegularExpressions.Regex.Replace(replaced, "case", string.Empty,System.Text.RegularExpressions.RegexOptions.IgnoreCase).Trim();
        }
        /// <summary>
        /// For system("pause"); the removals leave "systempause", and dropping "system" leaves
        /// "pause", which yields an empty line. "cls" gives "Borrar Pantalla", and any other
        /// command is returned as its remaining text.
        /// </summary>
        public static string SystemFormats(string code)
        {
            string replace = System.Text.RegularExpressions.Regex.Replace(code, "switch", "Segun ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Remove("(").Remove(")").Replace("\\n",string.Empty).Replace("\"","'").Remove(",").Remove("&").Remove("'").Trim();
            replace = System.Text.RegularExpressions.Regex.Replace(replace, "system", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            switch (replace.ToUpper().Trim())
            {
                case "PAUSE":
                    replace = string.Empty;
                    break;
                case "CLS":
                    replace = "Borrar Pantalla";
                    break;
            }
            return replace;
        }
        /// <summary>
        /// The argument is not read; every getch or _getch line gives the same text.
        /// </summary>
        public static string GetchFormats(string code)
        {
            return "Esperar Tecla";
        }
        /// <summary>
        /// A call whose argument is not a number, such as a variable, fails to parse and gives
        /// "Esperar 0 segundos".
        /// </summary>
        public static string SleepFormats(string code)
        {
            string replace = System.Text.RegularExpressions.Regex.Replace(code, "switch", "Segun ",System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Remove("(").Remove(")").Replace("\"","'").Remove(",").Remove("&").Remove("'").Trim();
            // Spaces are removed so that the rest parses as a number. TryParse leaves 0 when
            // parsing fails.
            replace = System.Text.RegularExpressions.Regex.Replace(replace,"sleep","Esperar ",System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(" ");
            float milisegundos;
            float.TryParse(replace.Remove("Esperar"), out milisegundos);
            // Milliseconds are turned into seconds: 1500 gives 1.5, written with a point.
            return "Esperar "+(milisegundos / 1000d).ToString(System.Globalization.CultureInfo.InvariantCulture)+" segundos";
        }
        /// <summary>
        /// Called with true only for the while line that closes a do block. Otherwise
        /// "while(x&lt;5)" becomes "Mientras x&lt;5".
        /// </summary>
        public static string WhileFormats(string code, bool HastaQue = false)
        {
            string final = string.Empty;
            if (HastaQue)
            {
                // Hasta Que ends the loop where while goes on, so the condition is negated with
                // "no"; its parentheses are kept for that, unlike the plain Mientras case.
                final = System.Text.RegularExpressions.Regex.Replace(code, "while", "Hasta Que no ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Replace("\"","'").Remove(",").Remove("'").Trim();
                return final;
            }
            final = System.Text.RegularExpressions.Regex.Replace(code, "while", "Mientras ", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Remove(";").Remove("(").Remove(")").Replace("\"","'").Remove(",").Remove("'").Trim();
            return final;
        }
        /// <summary>
        /// Splits the declaration on commas and writes a "Dimension" line for each piece that has
        /// brackets, dropping pieces without them. Several arrays therefore share one array
        /// element, joined by newlines, and the trailing newline is trimmed.
        /// </summary>
        public static string FormatArrays(string code)
        {
            string arreglo = string.Empty;
            code=code.ReplaceAll(string.Empty, false, tiposDeDatos);
            foreach (string var in code.Split(','))
            {
                if (var.Contains("[") && var.Contains("]"))
                {
                    arreglo += "Dimension " + var + Environment.NewLine;
                }
            }
            return arreglo.ReplaceLast("\r\n",string.Empty);
        }
        /// <summary>
        /// Fallback rewrites for lines no keyword branch claimed; the first matching test returns.
        /// </summary>
        public static string AdvancedFormats(string code)
        {
            if (code.ToUpper().Contains("FFLUSH(STDIN)"))
            {
                return string.Empty;
            }
            if (code.ToUpper().Contains("SRAND"))
            {
                return string.Empty;
            }
            // For "x=rand()%10+1;" the removals leave "x=Azar10+1", and opening after Azar and
            // closing before '+' give "x=Azar(10)+1". Without a '+', as in "x=rand()%6;", the
            // result "x=Azar(6" gets a closing parenthesis appended.
            if (code.ToUpper().ContainsExactMatch("RAND"))
            {
                string aux = code;
                aux = System.Text.RegularExpressions.Regex.Replace(aux,"rand","Azar",System.Text.RegularExpressions.RegexOptions.IgnoreCase).Replace(";", string.Empty).Replace("\"", "'").Replace(",", string.Empty).Replace("'", string.Empty).Replace("rand", string.Empty).Replace("%", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace("Azar", "Azar(").Replace("+", ")+").Replace(" ",string.Empty).Trim();
                if (!aux.Contains(")"))
                {
                    aux += ")";
                }
                return aux;
            }
            if (code.ToUpper().ContainsExactMatch("TOLOWER"))
                return code.ReplaceAll("Minusculas",false, "tolower");
            if (code.ToUpper().StartsWith("GOTO"))
                return string.Empty;
            if (code.ToUpper().StartsWith("TEXTBACKGROUND"))
                return string.Empty;
            // True when the line ends with ':', so labels are dropped. Empty lines never reach
            // here, because Convertido skips them first.
            if(code == code.Remove(code.Length - 1) + ":")
            {
                return string.Empty;
            }
            // "cont++;" becomes "cont" and then "cont=cont+1"; "--" gives "-1" the same way.
            if (code.ContainsAny("++", "--"))
            {
                string aux = code.Remove("(").Remove(")").Remove(";");
                if (aux.Contains("++"))
                {
                    aux = (aux.Remove("++"));
                    aux += ("=" + aux + "+1");
                    return aux;
                }
                else if (aux.Contains("--"))
                {
                    aux = (aux.Remove("--"));
                    aux += ("=" + aux + "-1");
                    return aux;
                }
            }
            // Any other line loses its first '(' and last ')'.
            return code.ReplaceFirst("(", string.Empty).ReplaceLast(")", string.Empty);
        }
    }
}
