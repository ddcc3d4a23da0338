/*
 * Appends JSON text to a caller's StringBuilder in small steps rather than building an object
 * tree. A caller writes WriteObjectStart, then member writers, then WriteObjectEnd.
 * WriteStringMember leaves a trailing comma after each member, and WriteObjectEnd turns that final
 * comma into the closing brace, so no first-member or last-member tracking is needed.
 */
namespace Core2
{
    using System;
    using System.Globalization;
    using System.Text;
    using App.Strings;

    internal static class JsonWriter
    {
        public static void WriteObjectStart(StringBuilder builder)
        {
            builder.Append('{');
        }

        public static void WriteStringMember(StringBuilder builder, string name, string value)
        {
            WriteString(builder, name);
            builder.Append(':');
            WriteString(builder, value);
            builder.Append(',');
        }

        public static void WriteDateMember(StringBuilder builder, string name, DateTime value)
        {
            WriteString(builder, name);
            builder.Append(StringTable.En());
            // Formatting with the invariant culture keeps the date text the same whatever culture
            // the current thread uses.
            builder.Append(value.ToString(StringTable.EO(), CultureInfo.InvariantCulture));
            builder.Append(StringTable.Eo());
        }

        public static void WriteGuidMember(StringBuilder builder, string name, Guid value)
        {
            WriteString(builder, name);
            builder.Append(StringTable.En());
            builder.Append(value.ToString(StringTable.EP(), CultureInfo.InvariantCulture));
            builder.Append(StringTable.Eo());
        }

        public static void WriteObjectEnd(StringBuilder builder)
        {
            // Example: after WriteObjectStart and one string member the builder ends in "b", and
            // that comma becomes the brace; with no members it ends in { and a brace is appended,
            // giving {}.
            if (builder.Length > 0 && builder[builder.Length - 1] == ',')
            {
                builder[builder.Length - 1] = '}';
            } else
            {
                builder.Append('}');
            }
        }

        public static void WriteString(StringBuilder builder, string text)
        {
            builder.Append('"');
            // Null and empty text both produce an empty quoted string.
            if (!string.IsNullOrEmpty(text))
            {
                for (int index = 0; index < text.Length; index++)
                {
                    char current = text[index];
                    switch (current)
                    {
                        case '\n':
                            builder.Append('\\').Append('n');
                            break;
                        case '\r':
                            builder.Append('\\').Append('r');
                            break;
                        case '\t':
                            builder.Append('\\').Append('t');
                            break;
                        case '\b':
                            builder.Append('\\').Append('b');
                            break;
                        case '\f':
                            builder.Append('\\').Append('f');
                            break;
                        case '"':
                            builder.Append('\\').Append('"');
                            break;
                        case '\\':
                            if (index + 5 < text.Length && ('u' == text[index + 1] && IsHexDigit(text[index + 2]) && IsHexDigit(text[index + 3]) && IsHexDigit(text[index + 4]) && IsHexDigit(text[index + 5])))
                            {
                                builder.Append(current);
                            } else
                            {
                                builder.Append(current);
                                builder.Append(current);
                            }

                            break;
                        default:
                            builder.Append(current);
                            break;
                    }
                }
            }

            builder.Append('"');
        }

        private static bool IsHexDigit(char current)
        {
            return ('0' <= current && '9' >= current)
                   || ('A' <= current && 'F' >= current)
                   || ('a' <= current && 'f' >= current);
        }
    }
}
