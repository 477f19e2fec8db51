// Stands in for the class JSE of the maker's paper catalog engine JSEmanaged, which cannot be
// had: a small engine written from the catalog tool's calls. It holds one catalog in memory and
// reads and writes it as three tab-separated text files of its own format:
//   <name>.cat      "default<TAB>name" and one "paper<TAB>name<TAB>colour<TAB>weight<TAB>type
//                   <TAB>mode<TAB>punch<TAB>precollated<TAB>size index" line a paper;
//   <name>.cat.atr  "weight<TAB>value", "type<TAB>value" and "color<TAB>value" lines, in list order;
//   <name>.def      "size<TAB>alias<TAB>width<TAB>length<TAB>in|mm" lines, in list order.
// Blank lines and lines starting with '#' are skipped. Numbers use '.' as decimal point.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace JSEmanaged
{
    public class JSE
    {
        // Error codes: they stay set until Clear_JSE_Controller_Error.
        public const int ErrorFileRead = 1, ErrorFileFormat = 2, ErrorFileWrite = 3, ErrorBadIndex = 4,
            ErrorNoSuchSize = 5, ErrorNoSuchAttribute = 6, ErrorBadKind = 7, ErrorBadUnit = 8, ErrorNoSuchPaper = 9;
        // Warning code: a size name holds a space or a parenthesis, which a size's display text
        // cannot carry.
        public const int WarningSizeName = 1;

        class Media
        {
            public string Name, Color, Type;
            public int Weight, Mode, Punch, Precollated, Definition;
        }

        class Definition
        {
            public string Alias;
            public decimal Width, Length;
            public JSE_Namespace Unit;      // Inches or MilliMeters
        }

        class Catalog
        {
            public List<Media> Media = new List<Media>();
            public string Default = "";
            public List<string> Weights = new List<string>(), Types = new List<string>(), Colors = new List<string>();
            public List<Definition> Definitions = new List<Definition>();
        }

        static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        Catalog cat = new Catalog();
        int error, warning;

        /// <summary>
        /// Loads the catalog at catPath with its .cat.atr and .def files; on failure the engine
        /// is left empty with the error set. The language and the flag change nothing here.
        /// </summary>
        public JSE(string catPath, string language, bool flag)
        {
            LoadCatalogSafe(catPath);
        }

        public int CheckForError() { return error; }
        public void Clear_JSE_Controller_Error() { error = 0; }
        public int CheckForWarning() { return warning; }
        public void Clear_JSE_Controller_Warning() { warning = 0; }

        bool Fail(int code)
        {
            error = code;
            return false;
        }

        /// <summary>The .def file of a catalog: its last ".cat" (any case) becomes ".def".</summary>
        static string DefPath(string catPath)
        {
            int pos = catPath.ToUpperInvariant().LastIndexOf(".CAT");
            return (pos < 0 ? catPath : catPath.Substring(0, pos)) + ".def";
        }

        #region files
        /// <summary>Replaces the catalog held with the one on file; on failure the old one stays.</summary>
        public bool LoadCatalogSafe(string catPath)
        {
            Catalog c = new Catalog();
            string[][] catLines, atrLines, defLines;
            try
            {
                catLines = ReadLines(catPath);
                atrLines = ReadLines(catPath + ".atr");
                defLines = ReadLines(DefPath(catPath));
            }
            catch (Exception)
            {
                return Fail(ErrorFileRead);
            }
            try
            {
                foreach (string[] f in catLines)
                {
                    if (f[0] == "default" && f.Length == 2)
                        c.Default = f[1];
                    else if (f[0] == "paper" && f.Length == 9)
                        c.Media.Add(new Media
                        {
                            Name = f[1], Color = f[2], Weight = int.Parse(f[3], inv), Type = f[4], Mode = int.Parse(f[5], inv),
                            Punch = int.Parse(f[6], inv), Precollated = int.Parse(f[7], inv), Definition = int.Parse(f[8], inv)
                        });
                    else
                        return Fail(ErrorFileFormat);
                }
                foreach (string[] f in atrLines)
                {
                    List<string> list = f[0] == "weight" ? c.Weights : f[0] == "type" ? c.Types : f[0] == "color" ? c.Colors : null;
                    if (list == null || f.Length != 2)
                        return Fail(ErrorFileFormat);
                    list.Add(f[1]);
                }
                foreach (string[] f in defLines)
                {
                    if (f[0] != "size" || f.Length != 5 || (f[4] != "in" && f[4] != "mm"))
                        return Fail(ErrorFileFormat);
                    c.Definitions.Add(new Definition
                    {
                        Alias = f[1], Width = decimal.Parse(f[2], inv), Length = decimal.Parse(f[3], inv),
                        Unit = f[4] == "in" ? JSE_Namespace.Inches : JSE_Namespace.MilliMeters
                    });
                }
            }
            catch (FormatException)
            {
                return Fail(ErrorFileFormat);
            }
            catch (OverflowException)
            {
                return Fail(ErrorFileFormat);
            }
            cat = c;
            foreach (Definition d in cat.Definitions)
                CheckAlias(d.Alias);
            return true;
        }

        static string[][] ReadLines(string path)
        {
            List<string[]> lines = new List<string[]>();
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                if (line.Trim() != "" && !line.StartsWith("#"))
                    lines.Add(line.Split('\t'));
            return lines.ToArray();
        }

        string CatText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("default\t").Append(cat.Default).Append('\n');
            foreach (Media m in cat.Media)
                sb.Append(string.Join("\t", new string[] { "paper", m.Name, m.Color, m.Weight.ToString(inv), m.Type,
                    m.Mode.ToString(inv), m.Punch.ToString(inv), m.Precollated.ToString(inv), m.Definition.ToString(inv) })).Append('\n');
            return sb.ToString();
        }

        string AttributesText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string w in cat.Weights) sb.Append("weight\t").Append(w).Append('\n');
            foreach (string t in cat.Types) sb.Append("type\t").Append(t).Append('\n');
            foreach (string c in cat.Colors) sb.Append("color\t").Append(c).Append('\n');
            return sb.ToString();
        }

        string DefinitionsText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Definition d in cat.Definitions)
                sb.Append("size\t").Append(d.Alias).Append('\t').Append(d.Width.ToString(inv)).Append('\t')
                  .Append(d.Length.ToString(inv)).Append(d.Unit == JSE_Namespace.Inches ? "\tin\n" : "\tmm\n");
            return sb.ToString();
        }

        /// <summary>
        /// Writes each text to a temporary file beside its path first, then puts them in place,
        /// so a failed write leaves the files as they were.
        /// </summary>
        bool Write(string[] paths, string[] texts)
        {
            try
            {
                for (int i = 0; i < paths.Length; i++)
                    File.WriteAllText(paths[i] + ".tmp", texts[i], new UTF8Encoding(false));
                for (int i = 0; i < paths.Length; i++)
                {
                    File.Delete(paths[i]);
                    File.Move(paths[i] + ".tmp", paths[i]);
                }
                return true;
            }
            catch (Exception)
            {
                foreach (string p in paths)
                    try { File.Delete(p + ".tmp"); } catch (Exception) { }
                return Fail(ErrorFileWrite);
            }
        }

        /// <summary>Writes the papers and default, the attributes and the sizes: all three files.</summary>
        public bool SaveCatalogSafe(string catPath)
        {
            return Write(new string[] { catPath, catPath + ".atr", DefPath(catPath) },
                         new string[] { CatText(), AttributesText(), DefinitionsText() });
        }

        /// <summary>Writes the papers and the default paper to catPath.</summary>
        public bool SaveCatalog(string catPath)
        {
            return Write(new string[] { catPath }, new string[] { CatText() });
        }

        /// <summary>Writes the attribute lists to the catalog's catPath + ".atr".</summary>
        public bool SaveAttributes(string catPath)
        {
            return Write(new string[] { catPath + ".atr" }, new string[] { AttributesText() });
        }

        /// <summary>Writes the size definitions to defPath.</summary>
        public bool SavePaperDefinitions(string defPath)
        {
            return Write(new string[] { defPath }, new string[] { DefinitionsText() });
        }
        #endregion

        #region papers
        public int GetNumOfMedia() { return cat.Media.Count; }

        Media GetMedia(int i)
        {
            if (i >= 0 && i < cat.Media.Count)
                return cat.Media[i];
            Fail(ErrorBadIndex);
            return null;
        }

        public bool GetMediaName(int i, ref string name)
        {
            Media m = GetMedia(i);
            if (m != null) name = m.Name;
            return m != null;
        }

        public bool GetMediaColor(int i, ref string color)
        {
            Media m = GetMedia(i);
            if (m != null) color = m.Color;
            return m != null;
        }

        /// <summary>The weight in g/m², 0 for any weight ("*").</summary>
        public bool GetMediaWeight(int i, ref int weight)
        {
            Media m = GetMedia(i);
            if (m != null) weight = m.Weight;
            return m != null;
        }

        public bool GetMediaType(int i, ref string type)
        {
            Media m = GetMedia(i);
            if (m != null) type = m.Type;
            return m != null;
        }

        /// <summary>The mode (a JSE_PropertyValues value from 0 to 2), or -1 for no such paper.</summary>
        public int GetMediaMode(int i)
        {
            Media m = GetMedia(i);
            return m != null ? m.Mode : -1;
        }

        public int GetMediaPunchable(int i)
        {
            Media m = GetMedia(i);
            return m != null ? m.Punch : -1;
        }

        public int GetMediaPrecollated(int i)
        {
            Media m = GetMedia(i);
            return m != null ? m.Precollated : -1;
        }

        /// <summary>The index of the paper's size in the size definitions.</summary>
        public int GetDefinitionIndex(int i)
        {
            Media m = GetMedia(i);
            return m != null ? m.Definition : -1;
        }

        /// <summary>
        /// Appends a paper. Its size is the definition nearest to width x length in unit, within
        /// 5 points; with none that near, the paper is refused.
        /// </summary>
        public bool AddPaper(string name, string color, string type, float width, float length, int unit,
                             int weight, int mode, int precollated, int punch)
        {
            decimal w = ToPoints((decimal)width, unit), l = ToPoints((decimal)length, unit);
            if (w < 0)
                return Fail(ErrorBadUnit);
            int found = -1;
            decimal best = 0;
            for (int d = 0; d < cat.Definitions.Count; d++)
            {
                Definition def = cat.Definitions[d];
                decimal dist = Math.Max(Math.Abs(ToPoints(def.Width, (int)def.Unit) - w), Math.Abs(ToPoints(def.Length, (int)def.Unit) - l));
                if (dist <= 5 && (found < 0 || dist < best))
                {
                    best = dist;
                    found = d;
                }
            }
            if (found < 0)
                return Fail(ErrorNoSuchSize);
            cat.Media.Add(new Media
            {
                Name = name, Color = color, Type = type, Weight = weight, Mode = mode,
                Punch = punch != 0 ? 1 : 0, Precollated = precollated != 0 ? 1 : 0, Definition = found
            });
            return true;
        }

        /// <summary>Removes paper i; the later papers move down one.</summary>
        public bool DeletePaper(int i)
        {
            if (GetMedia(i) == null)
                return false;
            cat.Media.RemoveAt(i);
            return true;
        }

        public void GetDefault(ref string name) { name = cat.Default; }

        /// <summary>Makes the named paper the default; "" means no default.</summary>
        public bool SetDefaultPaper(string name)
        {
            if (name != "" && !cat.Media.Exists(m => m.Name == name))
                return Fail(ErrorNoSuchPaper);
            cat.Default = name;
            return true;
        }
        #endregion

        #region sizes
        /// <summary>A value in unit (a JSE_Namespace value) in points; -1 for an unknown unit.</summary>
        static decimal ToPoints(decimal v, int unit)
        {
            switch ((JSE_Namespace)unit)
            {
                case JSE_Namespace.Inches: return v * 72;
                case JSE_Namespace.MilliMeters: return v * 72 / 25.4m;
                case JSE_Namespace.Points: return v;
                default: return -1;
            }
        }

        void CheckAlias(string alias)
        {
            if (alias.IndexOfAny(new char[] { ' ', '\t', '(', ')' }) >= 0)
                warning = WarningSizeName;
        }

        public int GetNumberOfDefinitions() { return cat.Definitions.Count; }

        /// <summary>
        /// Size definition d: width and length as text in its own unit, inches with two decimals
        /// and millimetres whole (with ".00"), the unit (Namespace_ImperialSizes or
        /// Namespace_MetricSizes) and the alias. Returns 0 (success), or -1 for no such size.
        /// </summary>
        public int GetPaperDisplaySizeFromDefFile(int d, ref string width, ref string length, ref int units, ref string alias)
        {
            if (d < 0 || d >= cat.Definitions.Count)
            {
                Fail(ErrorBadIndex);
                return (int)JSE_ReturnResult.failure;
            }
            Definition def = cat.Definitions[d];
            int places = def.Unit == JSE_Namespace.Inches ? 2 : 0;
            width = decimal.Round(def.Width, places).ToString("0.00", inv);
            length = decimal.Round(def.Length, places).ToString("0.00", inv);
            units = (int)def.Unit;
            alias = def.Alias;
            return (int)JSE_ReturnResult.success;
        }

        /// <summary>
        /// Appends a size definition, kept in inches or millimetres; points are kept as inches.
        /// </summary>
        public bool AddPaperDefinition(float width, float length, int unit, string alias)
        {
            decimal w = (decimal)width, l = (decimal)length;
            JSE_Namespace u = (JSE_Namespace)unit;
            if (u == JSE_Namespace.Points)
            {
                w = w / 72;
                l = l / 72;
                u = JSE_Namespace.Inches;
            }
            else if (u != JSE_Namespace.Inches && u != JSE_Namespace.MilliMeters)
                return Fail(ErrorBadUnit);
            cat.Definitions.Add(new Definition { Alias = alias, Width = w, Length = l, Unit = u });
            CheckAlias(alias);
            return true;
        }

        /// <summary>Removes size definition d; the papers' indexes of later sizes move down one.</summary>
        public bool DeletePaperDefinition(int d)
        {
            if (d < 0 || d >= cat.Definitions.Count)
                return Fail(ErrorBadIndex);
            cat.Definitions.RemoveAt(d);
            foreach (Media m in cat.Media)
                if (m.Definition > d)
                    m.Definition--;
            return true;
        }
        #endregion

        #region attributes
        public int GetNumOfWeightAttributes() { return cat.Weights.Count; }
        public int GetNumOfTypeAttributes() { return cat.Types.Count; }
        public int GetNumOfColorAttributes() { return cat.Colors.Count; }

        int GetAttribute(List<string> list, int i, ref string value)
        {
            if (i < 0 || i >= list.Count)
            {
                Fail(ErrorBadIndex);
                return -1;
            }
            value = list[i];
            return 0;
        }

        /// <summary>Weight i in g/m² as text; the first may be "*" (any weight). -1 for no such entry.</summary>
        public int GetWeightAttribute(int i, ref string value) { return GetAttribute(cat.Weights, i, ref value); }
        public int GetTypeAttribute(int i, ref string value) { return GetAttribute(cat.Types, i, ref value); }
        public int GetColorAttribute(int i, ref string value) { return GetAttribute(cat.Colors, i, ref value); }

        List<string> AttributeList(int kind)
        {
            switch ((JSE_PropertyValues)kind)
            {
                case JSE_PropertyValues.printerMediaColor: return cat.Colors;
                case JSE_PropertyValues.printerMediaWeight: return cat.Weights;
                case JSE_PropertyValues.printerMediaType: return cat.Types;
                default: Fail(ErrorBadKind); return null;
            }
        }

        /// <summary>Appends value to the list of kind (printerMediaColor, -Weight or -Type).</summary>
        public bool AddAttribute(int kind, string value)
        {
            List<string> list = AttributeList(kind);
            if (list == null)
                return false;
            list.Add(value);
            return true;
        }

        /// <summary>Removes value from the list of kind.</summary>
        public bool DeleteAttribute(int kind, string value)
        {
            List<string> list = AttributeList(kind);
            if (list == null)
                return false;
            return list.Remove(value) || Fail(ErrorNoSuchAttribute);
        }
        #endregion
    }
}
