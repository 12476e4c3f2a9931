/*
 * Helpers for LINQ to XML objects and caption text. One routes an XObject to an element or
 * attribute handler, and another reads an element's leading text. AdjustCaption lowercases letters
 * and strips whitespace from strings, and its XName overload applies the string version to both
 * the local name and the namespace.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Utilities
{
    public static class MiscUtils
    {
        /// <summary>
        /// Calls at most one worker, chosen by runtime type; any other XObject, and null, is
        /// silently ignored because both casts yield null.
        /// </summary>
        public static void ExecuteOnXmlObject(
            XObject executingXmlObject, 
            Action<XElement> elementWorker,
            Action<XAttribute> attributeWorker)
        {
            var element = executingXmlObject as XElement;
            if (element != null)
            {
                elementWorker(element);
            }
            else
            {
                var attribute = executingXmlObject as XAttribute;
                if (attribute != null)
                {
                    attributeWorker(attribute);
                }
            }
        }

        public static string GetElementSingleValue(XElement element)
        {
            var result = element.Value;
            if (element.Elements().Any())
            {
                // With child elements, only text nodes before the first child are joined, so for
                // <a>x<b/>y</a> the result is x rather than xy.
                result = string.Concat(element.Elements().First().NodesBeforeSelf().OfType<XText>().Select(text => text.Value));
            }
            return result;
        }

        public static string AdjustCaption(string input, bool toLower, bool removeWhiteSpaces)
        {
            if (!toLower && !removeWhiteSpaces)
                return input;

            var characters = input.Select(
                ch =>
                {
                    if (removeWhiteSpaces)
                        switch (ch)
                        {
                            case ' ':
                            case '\t':
                            case '\n':
                            case '\r':
                                // Whitespace becomes a NUL marker that the loop below drops, which
                                // also drops any NUL already present in the input.
                                return '\0';
                        }

                    return toLower && Char.IsLetter(ch)
                               ? Char.ToLower(ch)
                               : ch;
                }
                );

            var builder = new StringBuilder();
            foreach (var character in characters)
            {
                if(character != '\0')
                    builder.Append(character);
            }

            return builder.ToString();
        }

        public static XName AdjustCaption(XName input, bool toLower, bool removeWhiteSpaces)
        {
            // Local name and namespace are adjusted separately, so {Urn:X}My Name with both
            // options gives {urn:x}myname.
            return XName.Get(
                AdjustCaption(input.LocalName, toLower, removeWhiteSpaces),
                AdjustCaption(input.NamespaceName, toLower, removeWhiteSpaces)
            );
        }
    }
}
