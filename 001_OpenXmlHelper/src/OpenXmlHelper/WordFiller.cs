/*
 * Fills templates through DOCVARIABLE fields rather than literal placeholders. GetDocVars reads
 * the field codes of a .docx, .dotx or .docm template and returns the variable names, with quotes
 * and backslashes stripped by DeleteQuote. FillDocument copies the template and points each
 * DOCVARIABLE field in the copy at a generated variable VarN, which it creates in the settings
 * part. It then sets the variables' values from the name/value pairs and turns on field updating
 * at open, so the field results are recomputed when the document is opened. The public methods
 * store exception messages in mStrLastError for GetLastError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace OpenXmlHelper
{
    public partial class WordFiller
    {
        /// <summary>
        /// Holds the message of the most recent exception caught by a public method in either part
        /// of the class; successful calls leave it unchanged.
        /// </summary>
        private string mStrLastError;

        /// <summary>
        /// Name-to-value map that FillDocumentEx fills and ProverkaTextKey reads; the DOCVARIABLE
        /// path in this file uses its own local map instead.
        /// </summary>
        private Dictionary<string, string> _KeyFillData;

        /// <summary>
        /// Appends the name of each document variable already stored in the settings part. Nothing
        /// is added when the settings have no variables container.
        /// </summary>
        private void LoadListVar(WordprocessingDocument document, List<string> _ListVar)
        {
            var docVars = document.MainDocumentPart.DocumentSettingsPart.Settings.Elements<DocumentVariables>().FirstOrDefault();
            if (docVars != null)
            {
                for (int i = 0; i < docVars.Count(); i++)
                {
                    _ListVar.Add(docVars.Elements<DocumentVariable>().ElementAt(i).Name.ToString());
                }
            }
        }

        public static WordFiller CreateInstance()
        {
            return new WordFiller();
        }

        /// <summary>
        /// Collects DOCVARIABLE names from the FieldCode elements of the main part, in document
        /// order, and handles two layouts. When a FieldCode is exactly "DOCVARIABLE", the following
        /// pieces, minus pure spacing and the switch marker, are joined until a piece equal to
        /// "MERGEFORMAT" ends the name. When one FieldCode holds the whole code, the name is cut
        /// out between its first two double spaces. Duplicates are kept.
        /// </summary>
        private void LoadListFields(WordprocessingDocument document, List<string> _arrNamePole, bool bAddVars)
        {
            List<FieldCode> fc = document.MainDocumentPart.RootElement.Descendants<FieldCode>().ToList();
            bool bVariable = false;
            string strKey = "";
            for (int i = 0; i < fc.Count; i++)
            {
                string sVar = fc[i].Text;
                if (sVar == "DOCVARIABLE")
                {
                    bVariable = true;
                }
                else if(bVariable)
                {
                    if (sVar == "MERGEFORMAT")
                    {
                        bVariable = false;
                        _arrNamePole.Add(strKey);
                        strKey = "";
                    }
                    if (sVar != "  " && sVar != " " &&
                        sVar != "MERGEFORMAT" && sVar != "  \\* ")
                    {
                        strKey += sVar;
                    }
                }
                else if (sVar.Length != 1 && sVar.Contains("DOCVARIABLE")) // другие поля (PAGE ...) - не переменные
                {
                    // Example: "DOCVARIABLE  Name  \* MERGEFORMAT" has double spaces at 11 and 17,
                    // so iLenStr is 4 and the name is "Name". A code lacking two double spaces
                    // makes Substring throw, and the public callers catch that.
                    int posFirst = sVar.IndexOf("  ", 1);
                    int posSecond = sVar.IndexOf("  ", posFirst + 1);
                    int iLenStr = posSecond - posFirst - 2;
                    string strName = sVar.Substring(posFirst+2,iLenStr);
                    _arrNamePole.Add(strName);
                    strKey = "";
                }
            }
            // Raw names are kept when bAddVars is true, because DoFillDocument searches for them
            // verbatim inside the field codes. Otherwise they are cleaned for display.
            if (!bAddVars)
            {
                for (int i = 0; i < _arrNamePole.Count; i++)
                {
                    _arrNamePole[i] = DeleteQuote(_arrNamePole[i]);
                }
            }
        }

        /// <summary>
        /// Adds a document variable whose name and value are both strVar, creating the variables
        /// container first if the settings have none. Until a value is set, the variable's value is
        /// its own name.
        /// </summary>
        private void AddVar(WordprocessingDocument document, string strVar)
        {
            var docVars = document.MainDocumentPart.DocumentSettingsPart.Settings.Elements<DocumentVariables>().FirstOrDefault();
            if (docVars == null)
            {
                docVars = new DocumentVariables();
                document.MainDocumentPart.DocumentSettingsPart.Settings.AddChild(docVars); // на своё место по схеме: после compat, если он есть
            }
            DocumentVariable docVar = new DocumentVariable();
            docVar.Name = strVar;
            docVar.Val = strVar;
            docVars.Append(docVar);
        }

        /// <summary>
        /// Вытаскиваем docVars из шаблона
        /// </summary>
        /// <param name="sTemplate"> путь к шаблону</param>
        /// <returns>массив с названием </returns>
        public string[] GetDocVars(string sTemplate)
        {
            try
            {
                // Unlike GetDocVarsEx, names come from DOCVARIABLE field codes rather than from
                // <<key>> text, and a name used by several fields can appear more than once.
                string strExp = Path.GetExtension(sTemplate);
                strExp = strExp.ToLower();
                if ((strExp == ".docx") ||
                    (strExp == ".dotx") ||
                    (strExp == ".docm"))
                {
                    // Open the document read-only ("false"): the template stays as it is.
                    using (WordprocessingDocument document = WordprocessingDocument.Open(sTemplate, false))
                    {
                        List<string> listVar = new List<string>();
                        LoadListFields(document, listVar, false);
                        if (listVar.Count > 0)
                        {
                            return listVar.ToArray();
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                mStrLastError = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Builds a local name/value map under the same rules as FillDocumentEx: a repeated name,
        /// or a short or null values array, throws and yields false. The shared _KeyFillData is not
        /// touched.
        /// </summary>
        public bool FillDocument(string[] names, string[] values, string sTemplate, string sOutFileName)
        {
            try
            {
                int iSize = names == null ? 0 : names.Length;
                Dictionary<string, string> _DictData;

                if (iSize > 0)
                {
                    _DictData = new Dictionary<string, string>(iSize);
                    int i = 0;
                    foreach (var name in names)
                    {
                        _DictData.Add(name, values[i++]);
                    }
                }
                else
                {
                    _DictData = new Dictionary<string, string>();
                }

                return DoFillDocument(_DictData, sTemplate, sOutFileName);
            }
            catch (Exception e)
            {
                mStrLastError = e.Message;
                return false;
            }
        }

        public string GetLastError()
        {
            return mStrLastError;
        }

        /// <summary>
        /// Strips one leading and one trailing double quote, then deletes backslashes. After each
        /// removal the search skips the next character, so an escaped pair keeps one backslash:
        /// a\\b becomes a\b, and "My\Name" becomes MyName. An empty string, or a lone quote, throws
        /// from the second IndexOf because its start index is then -1.
        /// </summary>
        public string DeleteQuote(string str)
        {
            string strRet = str;
            int index = strRet.IndexOf("\"", 0);
            if (index == 0)
            {
                strRet = strRet.Remove(0, 1);
            }
            index = strRet.IndexOf("\"", strRet.Length-1);
            if (index == (strRet.Length-1))
            {
                strRet = strRet.Remove(strRet.Length-1 , 1);
            }

            int stepSearch = 0;
            do
            {
                index = -1;
                if (stepSearch < strRet.Length)
                {
                    index = strRet.IndexOf("\\", stepSearch);
                    if (index > -1)
                    {
                        strRet = strRet.Remove(index, 1);
                        stepSearch = index + 1;
                    }
                }
            } while (index != -1);

            return strRet;
        }

        /// <summary>
        /// Works on a copy at sOutFileName, as DoFillDocumentEx does. A missing template or another
        /// extension gives false with no error message.
        /// </summary>
        private bool DoFillDocument(Dictionary<string, string> _DictData, string sTemplate, string sOutFileName)
        {
            if (!File.Exists(sTemplate))
            {
                return false;
            }
            string strExp = Path.GetExtension(sTemplate);
            strExp = strExp.ToLower();
            if ((strExp == ".docx") ||
                (strExp == ".dotx") ||
                (strExp == ".docm"))
            {
                // File.Copy does not overwrite an existing output file; the exception reaches
                // FillDocument, which returns false.
                File.Copy(sTemplate, sOutFileName);
                // Open the document for read-write ("true").
                using (WordprocessingDocument document = WordprocessingDocument.Open(sOutFileName, true))
                {
                    document.ChangeDocumentType(WordprocessingDocumentType.Document);
                    // проверяем, что вытаскиваемые значения создаются через VARIABLE
                    {
                        List<string> listVar = new List<string>();
                        LoadListFields(document, listVar, true);

                        Dictionary<string, string> _FieldDict;

                        _FieldDict = new Dictionary<string, string>();
                        //убираем DocVar
                        IEnumerable<FieldCode> descendants = document.MainDocumentPart.RootElement.Descendants<FieldCode>();
                        // Each raw name i is matched to the first FieldCode that contains it after
                        // position 0; a match at index 0 does not count. The first time, the name
                        // in that code is replaced by "Var" + i and a variable of that name is
                        // created. A repeated name finds its earlier field already renamed, moves
                        // on to the next field containing it and reuses the same VarN. Example:
                        // the names A, B, A give Var0 and Var1, and the second A field also refers
                        // to Var0.
                        for (int i = 0; i < listVar.Count; i++)
                        {
                            foreach (FieldCode docVariable in descendants)
                            {
                                if (docVariable.Text.IndexOf(listVar[i], 0) > 0)
                                {
                                    bool bLoop = false;
                                    foreach (KeyValuePair<string, string> kvp1 in _FieldDict)
                                    {
                                        if (kvp1.Key == listVar[i])
                                        {
                                            docVariable.Text = docVariable.Text.Replace(listVar[i], kvp1.Value);
                                            bLoop = true;
                                        }
                                    }
                                    if (bLoop)
                                    {
                                        break;
                                    }
                                    string Var = "Var" + i.ToString();
                                    docVariable.Text = docVariable.Text.Replace(listVar[i], Var);
                                    _FieldDict.Add(listVar[i], Var);
                                    AddVar(document, Var);
                                    break;
                                }
                            }
                        }
                        // меняем значения DocVar
                        foreach (KeyValuePair<string, string> kvp in _DictData)
                        {
                            // Input names are compared case-sensitively with the quote-stripped
                            // form of each field name. Inputs without a matching field are
                            // ignored, and variables without a matching input keep their own name
                            // as their value.
                            foreach (KeyValuePair<string, string> kvp1 in _FieldDict)
                            {
                                string sNameVar = DeleteQuote(kvp1.Key);
                                if (kvp.Key == sNameVar)
                                {
                                    DocumentVariable oldVar = GetVariableByName(kvp1.Value, document);
                                    if (oldVar != null)
                                    {
                                        if ((kvp.Value != null) && (kvp.Value.Length > 0))
                                        {
                                            SetDocumentVariableValue(oldVar, kvp.Value);
                                        }
                                        else
                                        {
                                            // An empty or null input value is stored as the fixed
                                            // text "_x0000_" instead of as an empty value.
                                            SetDocumentVariableValue(oldVar, "_x0000_");
                                        }
                                    }
                                }
                            }
                        }
                        // заставляем обновить поля при открытии
                        DocumentSettingsPart settings = document.MainDocumentPart.GetPartsOfType<DocumentSettingsPart>().First();
                        UpdateFieldsOnOpen upd = new UpdateFieldsOnOpen();
                        upd.Val = new DocumentFormat.OpenXml.OnOffValue(true);
                        // The flag is inserted as the first child of the settings. First() throws
                        // when the package has no settings part, and FillDocument then returns
                        // false.
                        settings.Settings.PrependChild<UpdateFieldsOnOpen>(upd);
                        settings.Settings.Save();

                        document.MainDocumentPart.Document.Save();
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first variable whose Name equals name exactly, or null when there is none or
        /// the settings have no variables container.
        /// </summary>
        private static DocumentVariable GetVariableByName(string name, WordprocessingDocument document)
        {
            var docVars = document.MainDocumentPart.DocumentSettingsPart.Settings.Elements<DocumentVariables>().FirstOrDefault();
            if (docVars != null)
            {
                var selectedVariable = docVars.Elements<DocumentVariable>().Where(v => (string)v.Name == name).FirstOrDefault();
                return selectedVariable;
            }
            return null;
        }

        private void SetDocumentVariableValue(DocumentVariable variable, string value)
        {
            variable.Val = value;
        }

    }
}
