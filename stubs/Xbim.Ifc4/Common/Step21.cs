// Stand-in for the xBIM toolkit (STEP ISO 10303-21 reading and writing): written from the calls in 003_dormeTro, not the toolkit's source.
// The attributes of a class are its public properties with a public setter or of type IItemSet<>, base class first, each class in
// declaration order: one fixed order a class, so what the writer writes the reader reads.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Xbim.Common;
using Xbim.Common.Step21;

namespace Xbim.Ifc
{
    internal static class StepSchema
    {
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> s_attributes = new ConcurrentDictionary<Type, PropertyInfo[]>();

        internal static PropertyInfo[] Attributes(Type type)
        {
            return s_attributes.GetOrAdd(type, t =>
            {
                var chain = new List<Type>();
                for (var c = t; c != null && c != typeof(PersistEntity); c = c.BaseType)
                {
                    chain.Insert(0, c);
                }
                return chain.SelectMany(c => c.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(p => p.GetIndexParameters().Length == 0 && (p.SetMethod?.IsPublic == true || IsItemSet(p.PropertyType)))
                    .OrderBy(p => p.MetadataToken)).ToArray();
            });
        }

        internal static bool IsItemSet(Type type) => ItemType(type) != null;

        internal static Type ItemType(Type type)
        {
            var set = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IItemSet<>)
                ? type : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IItemSet<>));
            return set?.GetGenericArguments()[0];
        }

        internal static string SchemaName(XbimSchemaVersion schema)
        {
            return schema == XbimSchemaVersion.Ifc2X3 ? "IFC2X3" : schema == XbimSchemaVersion.Ifc4x3 ? "IFC4X3" : "IFC4";
        }
    }

    internal static class StepWriter
    {
        internal static string Write(IfcStore model)
        {
            var header = model.Header;
            var sb = new StringBuilder();
            sb.Append("ISO-10303-21;\nHEADER;\n");
            sb.Append("FILE_DESCRIPTION(").Append(List(header.FileDescription.Description)).Append(',').Append(Text(header.FileDescription.ImplementationLevel)).Append(");\n");
            var name = header.FileName;
            sb.Append("FILE_NAME(").Append(Text(name.Name)).Append(',').Append(Text(DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"))).Append(',')
                .Append(List(name.AuthorName)).Append(',').Append(List(name.Organization)).Append(',').Append(Text(name.PreprocessorVersion)).Append(',')
                .Append(Text(name.OriginatingSystem)).Append(',').Append(Text(name.AuthorizationName)).Append(");\n");
            sb.Append("FILE_SCHEMA(('").Append(StepSchema.SchemaName(model.SchemaVersion)).Append("'));\nENDSEC;\nDATA;\n");
            foreach (var entity in model.Instances)
            {
                sb.Append('#').Append(entity.EntityLabel).Append('=').Append(entity.GetType().Name.ToUpperInvariant()).Append('(');
                sb.Append(string.Join(",", StepSchema.Attributes(entity.GetType()).Select(p => Value(p.GetValue(entity), p.PropertyType))));
                sb.Append(");\n");
            }
            sb.Append("ENDSEC;\nEND-ISO-10303-21;\n");
            return sb.ToString();
        }

        private static string List(IEnumerable<string> items) => "(" + string.Join(",", items.Select(Text)) + ")";

        private static string Value(object value, Type declared)
        {
            switch (value)
            {
                case null:
                    return "$";
                case IPersistEntity entity:
                    return "#" + entity.EntityLabel;
                case string s:
                    return Text(s);
                case bool b:
                    return b ? ".T." : ".F.";
                case Enum e:
                    return "." + e + ".";
                case double d:
                    return Real(d);
                case float f:
                    return Real(f);
                case int or long or short:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                case IExpressValueType express:
                    var inner = Value(express.Value, typeof(object));
                    var type = Nullable.GetUnderlyingType(declared) ?? declared;
                    return type == value.GetType() ? inner : value.GetType().Name.ToUpperInvariant() + "(" + inner + ")";
                case IEnumerable items:
                    var itemType = StepSchema.ItemType(declared) ?? (value.GetType().IsGenericType ? value.GetType().GetGenericArguments()[0] : typeof(object));
                    var list = items.Cast<object>().ToList();
                    return list.Count == 0 && StepSchema.IsItemSet(declared) ? "$" : "(" + string.Join(",", list.Select(i => Value(i, itemType))) + ")";
                default:
                    return Text(value.ToString());
            }
        }

        private static string Real(double d)
        {
            var s = d.ToString("R", CultureInfo.InvariantCulture);
            return s.Contains('.') || s.Contains('E') || s.Contains('N') || s.Contains('I') ? s : s + ".";
        }

        /// <summary>A quoted STEP string; characters past ASCII are written as \X2\ hex groups, as the format requires.</summary>
        private static string Text(string s)
        {
            if (s == null)
            {
                return "$";
            }
            var sb = new StringBuilder("'");
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c > 126 || c < 32)
                {
                    sb.Append("\\X2\\");
                    for (; i < s.Length && (s[i] > 126 || s[i] < 32); i++)
                    {
                        sb.Append(((int)s[i]).ToString("X4"));
                    }
                    sb.Append("\\X0\\");
                    i--;
                    continue;
                }
                sb.Append(c == '\'' ? "''" : c == '\\' ? "\\\\" : c.ToString());
            }
            return sb.Append('\'').ToString();
        }
    }

    internal static class StepReader
    {
        private sealed class Typed
        {
            public string Name;
            public object Inner;
        }

        private sealed class Ref
        {
            public int Label;
        }

        private sealed class EnumToken
        {
            public string Name;
        }

        // The measure and defined types by name, for values written TYPENAME(value).
        private static readonly Lazy<Dictionary<string, Type>> s_valueTypes = new Lazy<Dictionary<string, Type>>(() =>
            typeof(StepReader).Assembly.GetTypes().Where(x => x.IsValueType).GroupBy(x => x.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase));

        internal static XbimSchemaVersion Schema(StepFileHeader header)
        {
            var schema = header.FileSchema.FirstOrDefault() ?? "IFC4";
            return schema.StartsWith("IFC2X3", StringComparison.OrdinalIgnoreCase) ? XbimSchemaVersion.Ifc2X3
                : schema.StartsWith("IFC4X3", StringComparison.OrdinalIgnoreCase) ? XbimSchemaVersion.Ifc4x3 : XbimSchemaVersion.Ifc4;
        }

        internal static void Read(IfcStore model, string text)
        {
            int pos = text.IndexOf("ISO-10303-21;", StringComparison.Ordinal);
            if (pos < 0)
            {
                throw new FormatException("The file is not a STEP (ISO 10303-21) file.");
            }
            pos += "ISO-10303-21;".Length;
            var records = new List<(int Label, string Name, List<object> Args)>();
            bool data = false;
            while (true)
            {
                Skip(text, ref pos);
                if (pos >= text.Length)
                {
                    throw new FormatException("The STEP file ends before END-ISO-10303-21.");
                }
                int label = -1;
                if (text[pos] == '#')
                {
                    pos++;
                    label = (int)(long)ReadNumberText(text, ref pos, out _);
                    Skip(text, ref pos);
                    Expect(text, ref pos, '=');
                    Skip(text, ref pos);
                }
                string keyword = ReadKeyword(text, ref pos);
                Skip(text, ref pos);
                if (keyword == "END-ISO-10303-21")
                {
                    break;
                }
                if (keyword == "DATA")
                {
                    data = true;
                }
                if (keyword == "HEADER" || keyword == "DATA" || keyword == "ENDSEC")
                {
                    Expect(text, ref pos, ';');
                    continue;
                }
                var args = (List<object>)ReadValue(text, ref pos);
                Skip(text, ref pos);
                Expect(text, ref pos, ';');
                if (data)
                {
                    records.Add((label, keyword, args));
                }
                else
                {
                    ReadHeader(model.Header, keyword, args);
                }
            }
            var types = SchemaTypes(Schema(model.Header));
            var created = new List<(PersistEntity Entity, List<object> Args)>();
            var skipped = new HashSet<int>();
            foreach (var record in records)
            {
                // A class the stand-in does not hold is skipped; references to it read as unset.
                if (!types.TryGetValue(record.Name, out var type))
                {
                    skipped.Add(record.Label);
                    continue;
                }
                var entity = (PersistEntity)Activator.CreateInstance(type);
                model.Entities.Add(entity, record.Label);
                created.Add((entity, record.Args));
            }
            foreach (var (entity, args) in created)
            {
                var props = StepSchema.Attributes(entity.GetType());
                for (int i = 0; i < props.Length && i < args.Count; i++)
                {
                    if (args[i] == null)
                    {
                        continue;
                    }
                    var value = Convert(model, args[i], props[i].PropertyType, skipped);
                    if (props[i].SetMethod?.IsPublic == true)
                    {
                        props[i].SetValue(entity, value);
                    }
                    else
                    {
                        var list = (IList)props[i].GetValue(entity);
                        foreach (var item in (IEnumerable)value)
                        {
                            list.Add(item);
                        }
                    }
                }
            }
        }

        private static Dictionary<string, Type> SchemaTypes(XbimSchemaVersion schema)
        {
            var result = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            var assemblies = new List<Assembly>();
            // When the IFC2X3 or IFC4X3 schema assembly cannot be loaded, the file's entities are
            // read into the IFC4 classes of the same name, and the schema version still comes from
            // the header, whereas the xBIM toolkit reads each schema into its own classes.
            if (schema != XbimSchemaVersion.Ifc4)
            {
                try
                {
                    assemblies.Add(Assembly.Load(schema == XbimSchemaVersion.Ifc2X3 ? "Xbim.Ifc2x3" : "Xbim.Ifc4x3"));
                }
                catch (Exception)
                {
                }
            }
            assemblies.Add(typeof(StepReader).Assembly);
            foreach (var type in assemblies.SelectMany(a => a.GetTypes()))
            {
                if (!type.IsAbstract && typeof(PersistEntity).IsAssignableFrom(type) && !result.ContainsKey(type.Name))
                {
                    result[type.Name] = type;
                }
            }
            return result;
        }

        private static object Convert(IfcStore model, object token, Type target, HashSet<int> skipped = null)
        {
            if (token == null)
            {
                return null;
            }
            target = Nullable.GetUnderlyingType(target) ?? target;
            switch (token)
            {
                case Ref r:
                    var referenced = skipped.Contains(r.Label) ? null : model.Instances[r.Label] ?? throw new FormatException("Reference to a missing entity #" + r.Label + ".");
                    return target.IsInstanceOfType(referenced) ? referenced : null;
                case Typed t:
                    var valueType = s_valueTypes.Value.TryGetValue(t.Name, out var found) ? found : throw new FormatException("Unknown value type " + t.Name + ".");
                    return Convert(model, t.Inner, valueType, skipped);
                case EnumToken e:
                    if (target.IsEnum)
                    {
                        return Enum.Parse(target, e.Name, true);
                    }
                    if (target == typeof(bool) || target == typeof(object))
                    {
                        return e.Name == "T";
                    }
                    return Construct(target, e.Name == "T");
                case List<object> items:
                    var itemType = StepSchema.ItemType(target);
                    if (itemType != null)
                    {
                        var set = (IList)Activator.CreateInstance(typeof(ItemSet<>).MakeGenericType(itemType));
                        foreach (var item in items)
                        {
                            var value = Convert(model, item, itemType, skipped);
                            if (value != null || !(item is Ref))
                            {
                                set.Add(value);
                            }
                        }
                        return set;
                    }
                    if (typeof(IExpressValueType).IsAssignableFrom(target))
                    {
                        return Construct(target, items);
                    }
                    return items;
                default:
                    if (target == typeof(object) || target.IsInstanceOfType(token))
                    {
                        return token;
                    }
                    if (target == typeof(double) || target == typeof(long) || target == typeof(int) || target == typeof(float))
                    {
                        return System.Convert.ChangeType(token, target, CultureInfo.InvariantCulture);
                    }
                    return Construct(target, token);
            }
        }

        /// <summary>A measure or defined type from its primitive value, through its one-argument constructor.</summary>
        private static object Construct(Type target, object primitive)
        {
            foreach (var ctor in target.GetConstructors().Where(c => c.GetParameters().Length == 1))
            {
                var parameter = ctor.GetParameters()[0].ParameterType;
                try
                {
                    if (primitive is List<object> items)
                    {
                        var itemType = parameter.IsGenericType ? parameter.GetGenericArguments()[0] : null;
                        if (itemType == null)
                        {
                            continue;
                        }
                        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                        foreach (var item in items)
                        {
                            list.Add(Convert(null, item, itemType));
                        }
                        return ctor.Invoke(new object[] { list });
                    }
                    if (parameter.IsInstanceOfType(primitive))
                    {
                        return ctor.Invoke(new[] { primitive });
                    }
                    if ((parameter == typeof(double) || parameter == typeof(long) || parameter == typeof(int)) && (primitive is double || primitive is long))
                    {
                        return ctor.Invoke(new[] { System.Convert.ChangeType(primitive, parameter, CultureInfo.InvariantCulture) });
                    }
                }
                catch (OverflowException)
                {
                }
            }
            throw new FormatException("Cannot read " + primitive + " as " + target.Name + ".");
        }

        private static void ReadHeader(StepFileHeader header, string keyword, List<object> args)
        {
            string Str(int i) => i < args.Count ? args[i] as string ?? "" : "";
            IEnumerable<string> Strs(int i) => i < args.Count && args[i] is List<object> l ? l.OfType<string>() : Enumerable.Empty<string>();
            switch (keyword)
            {
                case "FILE_DESCRIPTION":
                    header.FileDescription.Description.AddRange(Strs(0));
                    header.FileDescription.ImplementationLevel = Str(1);
                    break;
                case "FILE_NAME":
                    header.FileName.Name = Str(0);
                    header.FileName.TimeStamp = Str(1);
                    header.FileName.AuthorName.AddRange(Strs(2));
                    header.FileName.Organization.AddRange(Strs(3));
                    header.FileName.PreprocessorVersion = Str(4);
                    header.FileName.OriginatingSystem = Str(5);
                    header.FileName.AuthorizationName = Str(6);
                    break;
                case "FILE_SCHEMA":
                    header.FileSchema.AddRange(Strs(0));
                    break;
            }
        }

        private static void Skip(string text, ref int pos)
        {
            while (pos < text.Length)
            {
                if (char.IsWhiteSpace(text[pos]))
                {
                    pos++;
                }
                else if (text[pos] == '/' && pos + 1 < text.Length && text[pos + 1] == '*')
                {
                    int end = text.IndexOf("*/", pos + 2, StringComparison.Ordinal);
                    pos = end < 0 ? text.Length : end + 2;
                }
                else
                {
                    break;
                }
            }
        }

        private static void Expect(string text, ref int pos, char c)
        {
            if (pos >= text.Length || text[pos] != c)
            {
                throw new FormatException("'" + c + "' expected at position " + pos + " of the STEP file.");
            }
            pos++;
        }

        private static string ReadKeyword(string text, ref int pos)
        {
            int start = pos;
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '-'))
            {
                pos++;
            }
            if (pos == start)
            {
                throw new FormatException("Keyword expected at position " + pos + " of the STEP file.");
            }
            return text.Substring(start, pos - start).ToUpperInvariant();
        }

        private static object ReadNumberText(string text, ref int pos, out bool real)
        {
            int start = pos;
            real = false;
            while (pos < text.Length && (char.IsDigit(text[pos]) || "+-.eE".IndexOf(text[pos]) >= 0))
            {
                real |= text[pos] == '.' || text[pos] == 'e' || text[pos] == 'E';
                pos++;
            }
            var s = text.Substring(start, pos - start);
            if (real)
            {
                return double.Parse(s.EndsWith(".") ? s + "0" : s, CultureInfo.InvariantCulture);
            }
            return long.Parse(s, CultureInfo.InvariantCulture);
        }

        private static object ReadValue(string text, ref int pos)
        {
            Skip(text, ref pos);
            char c = text[pos];
            switch (c)
            {
                case '$':
                case '*':
                    pos++;
                    return null;
                case '#':
                    pos++;
                    return new Ref { Label = (int)(long)ReadNumberText(text, ref pos, out _) };
                case '\'':
                    return ReadString(text, ref pos);
                case '.':
                    int end = text.IndexOf('.', pos + 1);
                    var name = text.Substring(pos + 1, end - pos - 1);
                    pos = end + 1;
                    return new EnumToken { Name = name };
                case '(':
                    pos++;
                    var items = new List<object>();
                    Skip(text, ref pos);
                    if (text[pos] == ')')
                    {
                        pos++;
                        return items;
                    }
                    while (true)
                    {
                        items.Add(ReadValue(text, ref pos));
                        Skip(text, ref pos);
                        if (text[pos] == ',')
                        {
                            pos++;
                            continue;
                        }
                        Expect(text, ref pos, ')');
                        return items;
                    }
                default:
                    if (char.IsDigit(c) || c == '-' || c == '+')
                    {
                        return ReadNumberText(text, ref pos, out _);
                    }
                    var typeName = ReadKeyword(text, ref pos);
                    Skip(text, ref pos);
                    var inner = (List<object>)ReadValue(text, ref pos);
                    return new Typed { Name = typeName, Inner = inner.Count > 0 ? inner[0] : null };
            }
        }

        /// <summary>A quoted STEP string: '' is a quote, \\ a backslash, \X2\ hex groups \X0\ the characters past ASCII.</summary>
        private static string ReadString(string text, ref int pos)
        {
            var sb = new StringBuilder();
            pos++;
            while (true)
            {
                char c = text[pos];
                if (c == '\'')
                {
                    if (pos + 1 < text.Length && text[pos + 1] == '\'')
                    {
                        sb.Append('\'');
                        pos += 2;
                        continue;
                    }
                    pos++;
                    return sb.ToString();
                }
                // Only the \X2\ groups and the doubled backslash are decoded here, so other Part
                // 21 string directives such as \S\ or \X\ stay in the text as written, whereas the
                // xBIM reader decodes them.
                if (c == '\\' && string.CompareOrdinal(text, pos, "\\X2\\", 0, 4) == 0)
                {
                    pos += 4;
                    while (text[pos] != '\\')
                    {
                        sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.HexNumber));
                        pos += 4;
                    }
                    pos += 4;
                    continue;
                }
                if (c == '\\' && pos + 1 < text.Length && text[pos + 1] == '\\')
                {
                    sb.Append('\\');
                    pos += 2;
                    continue;
                }
                sb.Append(c);
                pos++;
            }
        }
    }
}
