/*
 * Runs one command a process: the first argument picks a handler, which reads its input files,
 * drives the OpenXmlHelper generators, fillers and updaters or the IFC commands, prints a result
 * line and returns the exit code (0 done, 1 failed, 2 usage). The excel and word commands share
 * Fill, which feeds the same row file to either generator through dynamic calls. A command given
 * too few arguments ends in the usage text rather than a crash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OpenXmlHelper;

// Plays the calling program (the CAD plug-in): one command a job, input from files/arguments.
class Program
{
    static int Main(string[] args)
    {
        // Every handler indexes args directly, so a missing argument throws
        // IndexOutOfRangeException; it is caught below and falls through to the usage text, as
        // does an unknown or empty command.
        try
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "excel": return Excel(args[1], "", args[2]);
                case "excel-tpl": return Excel(args[1], args[2], args[3]);
                case "read-xlsx": return ReadXlsx(args[1]);
                // The template is the optional fourth argument but is passed second, to match
                // Excel's parameter order (rows, template, out).
                case "word": return Word(args[1], args.Length > 3 ? args[3] : "", args[2]);
                case "word-vars": return WordVars(args[1]);
                // Only the exact word "fields" selects FillDocument; anything else, or nothing,
                // uses FillDocumentEx.
                case "word-fill": return WordFill(args[1], args[2], args[3], args.Length > 4 && args[4] == "fields");
                case "xlsx-update": return XlsxUpdate(args[1], args[2], args.Length > 3 ? args[3] : "");
                case "export": return IfcCommands.Export(File.ReadAllText(args[1]), args[2], Console.Out, args.Length > 3 && args[3] == "keep-empty") ? 0 : 1;
                case "import": return IfcCommands.Import(args[1], args.Skip(2).ToArray(), Console.Out) ? 0 : 1;
            }
        }
        catch (IndexOutOfRangeException)
        {
        }
        Console.WriteLine("usage: example <command> ...\n"
            + "  excel <rows.txt> <out.xlsx>\n"
            + "  excel-tpl <rows.txt> <template.xlsx> <out.xlsx>\n"
            + "  read-xlsx <in.xlsx>\n"
            + "  word <rows.txt> <out.docx> [template.docx|.dotx]\n"
            + "  word-vars <template.docx>\n"
            + "  word-fill <template.docx> <values.txt> <out.docx> [fields]\n"
            + "  xlsx-update <book.xlsx> <cells.txt> [string|value|<template row>]\n"
            + "  export <drawing.txt> <out.ifc> [keep-empty]\n"
            + "  import <file.ifc> [no-empty-params] [no-asm] [module=<dir>,<version>] [filter=<IFC class>] [param=<name>|<value>|<condition>] [group=...]\n"
            + "rows.txt: a line a row, cells split by ';' or tab, cell options after '|': b,i,u,bg=RRGGBB,fg=RRGGBB,list=a/b/c;\n"
            + "  a line starting with '+' is merged. values.txt / cells.txt: lines name=value / B2=text.\n"
            + "drawing.txt: see the README (IFC export and import).");
        return 2;
    }

    /// <summary>
    /// Prints either the success text or "Error: " plus the error, and turns ok into exit code 0 or
    /// 1; what or error may be null on the branch that is not printed.
    /// </summary>
    static int Result(bool ok, string what, string error)
    {
        Console.WriteLine(ok ? what : "Error: " + error);
        return ok ? 0 : 1;
    }

    // Sends the rows file to an ExcelGenerator or a WordGenerator (same calls on both).
    static void Fill(dynamic gen, string rowsFile)
    {
        // Rows are numbered from 0 and cells from 1 (c + 1), so "a;b" on the first line writes row
        // 0, cells 1 and 2.
        string[] lines = File.ReadAllLines(rowsFile);
        for (int r = 0; r < lines.Length; r++)
        {
            gen.SetCurrentRow((uint)r);
            string[] cells = lines[r].TrimStart('+').Split(';', '\t');
            for (int c = 0; c < cells.Length; c++)
            {
                // Only the text before the first '|' and the options between the first and second
                // '|' are used: "Total|b,bg=FF0000" gives bold text "Total" with a red background.
                string[] parts = cells[c].Split('|');
                string[] opts = parts.Length > 1 ? parts[1].Split(',') : new string[0];
                gen.SetCurrentCell((uint)(c + 1));
                gen.SetCurrentCellText(parts[0], opts.Contains("b"), opts.Contains("i"), opts.Contains("u"), Color(opts, "bg="), Color(opts, "fg="));
                string list = opts.FirstOrDefault(o => o.StartsWith("list="));
                // Drop-down lists are applied only for Excel; for Word the option is read and
                // ignored. Substring(5) drops "list=", so "list=a/b/c" gives {a, b, c}.
                if (list != null && gen is ExcelGenerator)
                {
                    gen.SetCurrentCellValidTextValues(list.Substring(5).Split('/'));
                }
            }
            if (lines[r].StartsWith("+"))
            {
                gen.MergeCurrentRow();
            }
        }
    }

    // RRGGBB from the user -> the host's colour (0x00BBGGRR); none -> uint.MaxValue
    static uint Color(string[] opts, string key)
    {
        // The key carries its '=' ("bg="), so a bare "bg" option does not match and yields no
        // colour.
        string hex = opts.FirstOrDefault(o => o.StartsWith(key));
        if (hex == null)
        {
            return uint.MaxValue;
        }
        // A value that is not hex throws FormatException, which Main does not catch.
        uint rgb = Convert.ToUInt32(hex.Substring(key.Length), 16);
        // Swaps the red and blue bytes: FF8000 gives 0x0080FF, that is BB=00, GG=80, RR=FF.
        return ((rgb & 0xFF) << 16) | (rgb & 0xFF00) | (rgb >> 16);
    }

    static Dictionary<string, string> ReadPairs(string file)
    {
        // Splits at the first '=', so values may contain '='; lines without '=' are skipped, and a
        // repeated name throws ArgumentException from ToDictionary.
        return File.ReadAllLines(file).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
    }

    static int Excel(string rowsFile, string template, string outFile)
    {
        ExcelGenerator gen = ExcelGenerator.CreateInstance();
        int firstLine = 0;
        // A non-empty template switches on template mode; firstLine is passed by reference but not
        // used afterwards.
        if (!gen.Connect(true, outFile, template.Length > 0, template, 0, 0, ref firstLine))
        {
            return Result(false, null, gen.GetLastError());
        }
        Fill(gen, rowsFile);
        return Result(gen.SaveAs(outFile), "Saved " + outFile, gen.GetLastError());
    }

    static int ReadXlsx(string file)
    {
        ExcelGenerator gen = ExcelGenerator.CreateInstance();
        if (!gen.OpenTable(file))
        {
            return Result(false, null, gen.GetLastError());
        }
        int rows = 0, cols = 0;
        // The returned flag only adds the "(empty)" note; the loop below relies on rows and cols
        // alone.
        bool any = gen.GetTableSize(ref rows, ref cols);
        Console.WriteLine("{0} rows x {1} columns{2}", rows, cols, any ? "" : " (empty)");
        for (int r = 0; r < rows; r++)
        {
            // Prints each row as its cells joined by ';', read by zero-based row and column.
            Console.WriteLine(string.Join(";", Enumerable.Range(0, cols).Select(c => gen.GetCellValueAt(r, c))));
        }
        return 0;
    }

    static int Word(string rowsFile, string template, string outFile)
    {
        WordGenerator gen = WordGenerator.CreateInstance();
        int firstLine = 0;
        if (!gen.Connect(true, outFile, template.Length > 0, template, 0, 0, ref firstLine))
        {
            return Result(false, null, gen.GetLastError());
        }
        Fill(gen, rowsFile);
        return Result(gen.SaveAs(outFile), "Saved " + outFile, gen.GetLastError());
    }

    static int WordVars(string template)
    {
        WordFiller filler = WordFiller.CreateInstance();
        string[] vars = filler.GetDocVars(template);
        // A null result means no fields were found or reading failed; the filler's last error is
        // printed in its place.
        Console.WriteLine("DOCVARIABLE fields: " + (vars == null ? "(none) " + filler.GetLastError() : string.Join(", ", vars)));
        string[] keys = filler.GetDocVarsEx(template);
        Console.WriteLine("<<name>> fields: " + (keys == null ? "(none) " + filler.GetLastError() : string.Join(", ", keys)));
        return 0;
    }

    static int WordFill(string template, string valuesFile, string outFile, bool fields)
    {
        WordFiller filler = WordFiller.CreateInstance();
        Dictionary<string, string> values = ReadPairs(valuesFile);
        // Keys and Values of one Dictionary enumerate in matching order, so names[i] pairs with
        // vals[i].
        string[] names = values.Keys.ToArray(), vals = values.Values.ToArray();
        bool ok = fields ? filler.FillDocument(names, vals, template, outFile) : filler.FillDocumentEx(names, vals, template, outFile);
        return Result(ok, "Saved " + outFile, filler.GetLastError());
    }

    static int XlsxUpdate(string book, string cellsFile, string how)
    {
        Dictionary<string, string> cells = ReadPairs(cellsFile);
        try
        {
            int templateRow;
            // Only the third mode needs an updater instance; a template row argument that is not a
            // number, including none, becomes -1.
            ExcelUpdater updater = (how == "string" || how == "value") ? null : new ExcelUpdater(book, false, int.TryParse(how, out templateRow) ? templateRow : -1);
            foreach (KeyValuePair<string, string> cell in cells)
            {
                // "b12" splits into column "B" and row 12; a key without digits makes int.Parse
                // throw, which is reported as an error below.
                string col = new string(cell.Key.TakeWhile(char.IsLetter).ToArray()).ToUpperInvariant();
                int row = int.Parse(cell.Key.Substring(col.Length));
                if (how == "string")
                {
                    ExcelUpdater.UpdateExistCellString(book, cell.Value, row, col);
                }
                else if (how == "value")
                {
                    // Writes to a fixed sheet name, whatever sheets the book has.
                    ExcelUpdater.UpdateCellValue(book, "Лист 1", col, (uint)row, cell.Value);
                }
                else
                {
                    // Turns letters into a zero-based column: "B" gives 2 - 1 = 1, "AA" gives 1*26
                    // + 1 - 1 = 26.
                    updater.SetCurrentCell(col.Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1) - 1, row, cell.Value);
                }
            }
            // The static "string" and "value" modes write on each call, so only the updater needs
            // a final Save.
            updater?.Save();
            return Result(true, "Updated " + book, null);
        }
        catch (Exception ex)
        {
            return Result(false, null, ex.Message);
        }
    }
}
