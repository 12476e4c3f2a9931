/*
 * Wraps one XML element as a keyed record. The constructor picks a key attribute name from the
 * owning ParsedXmlTree's DefaultKeyName or KeyMap. It reads the key value from that attribute or
 * falls back to a content hash, then builds a RecordPath of the form path(keyValue). The tree's
 * case and white-space flags are read through the stored tree reference both at construction and
 * on every hash, so the tree must have its flags and ElementRecords ready before records are
 * built. The static helpers split the "(key)" part off such paths.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Utilities
{
	/// <summary>
	/// Records are equal when their KeyValue and their content hash (GetHashCode) are both equal,
	/// so a record whose other attributes changed differs from the one with the same key.
	/// </summary>
	public sealed class KeyedXmlRecord : System.IEquatable<KeyedXmlRecord>
	{
		/// <summary>
		/// Read on every GetHashCode call, not only in the constructor, so hashes always use the
		/// tree's current flags.
		/// </summary>
		private readonly ParsedXmlTree m_containerXmlTree;

		/// <param name="containerXmlTree"></param>
		/// <param name="elementPath"></param>
		/// <param name="element"></param>
		public KeyedXmlRecord(ParsedXmlTree containerXmlTree, string elementPath, XElement element)
		{
			this.m_containerXmlTree = containerXmlTree;
			this.Element = element;
			// An element with neither attributes nor children has no attribute to key on, so its
			// element name becomes the key. It also takes its parent's key value when the parent
			// is already a record: for <price>5</price> under a record with key value 7, the
			// RecordPath becomes "/root/item/price(7)".
			if (this.Element.HasAttributes == false && this.Element.HasElements == false)
			{
				XName key = MiscUtils.AdjustCaption(
					this.Element.Name, 
					containerXmlTree.IgnoreNameCase, 
					containerXmlTree.IgnoreWhiteSpaces);
				// The parent can be found here because CreateXmlRecords registers each record
				// before visiting its children.
				if (this.Element.Parent != null && containerXmlTree.ElementRecords.ContainsKey(this.Element.Parent))
				{
					this.Key = key;
					this.KeyValue = containerXmlTree.ElementRecords[this.Element.Parent].KeyValue;
				}
				else
				{
					this.Key = key;
					// Without a recorded parent, the key value is the invariant decimal text of
					// the adjusted name's hash.
					this.KeyValue = key.GetHashCode().ToString(CultureInfo.InvariantCulture);
				}
			}
			else
			{
				XName tempKey = null;
				// DefaultKeyName wins only when this element actually carries that attribute.
				// Otherwise the KeyMap entry for this exact element path, if any, names the key
				// attribute. With neither, the key stays null.
				if (string.IsNullOrEmpty(this.m_containerXmlTree.DefaultKeyName) == false && 
					this.Element.Attributes(this.m_containerXmlTree.DefaultKeyName).Any())
				{
					tempKey = MiscUtils.AdjustCaption(
						this.m_containerXmlTree.DefaultKeyName, 
						containerXmlTree.IgnoreNameCase,
						containerXmlTree.IgnoreWhiteSpaces);
				}
				else
				{
					string keyName = (this.m_containerXmlTree.KeyMap != null &&
						this.m_containerXmlTree.KeyMap.ContainsKey(elementPath)) ? 
						this.m_containerXmlTree.KeyMap[elementPath] : 
						null;
					tempKey = (keyName == null) ? 
						null : 
						MiscUtils.AdjustCaption(
							keyName, 
							containerXmlTree.IgnoreNameCase,
							containerXmlTree.IgnoreWhiteSpaces);
				}
				// Key is assigned before the fallback hash below, because GetHashCode reads Key to
				// decide which attribute to leave out.
				this.Key = tempKey;
				// The attribute is looked up by the adjusted key name. When no attribute of that
				// name exists, or Key is null, the key value becomes this record's content hash as
				// invariant text.
				string tempKeyValue = (this.Key != null && this.Element.Attributes(tempKey).Any()) ? 
					this.Element.Attributes(tempKey).First().Value : 
					this.GetHashCode().ToString(CultureInfo.InvariantCulture);  // default key = current xml record hashcode
				this.KeyValue = MiscUtils.AdjustCaption(
					tempKeyValue, 
					containerXmlTree.IgnoreValueCase, 
					containerXmlTree.IgnoreWhiteSpaces);
			}
			// For elementPath "/root/item" and KeyValue "42" this gives "/root/item(42)"; only the
			// first parenthesised part of the path is removed before the key is appended.
			this.RecordPath = string.Format(
				CultureInfo.InvariantCulture, 
				"{0}({1})", 
				GetElementPathWithoutFirstKey(MiscUtils.AdjustCaption(
					elementPath, 
					this.m_containerXmlTree.IgnoreNameCase,
					this.m_containerXmlTree.IgnoreWhiteSpaces)), 
				this.KeyValue);
		}

		/// <param name="element"></param>
		/// <returns></returns>
		public static bool IsRecord(XElement element)
		{
			// True for an element with attributes, for an element without children, and for one
			// whose children are all bare leaves. So <p><n>x</n><a>3</a></p> is a record, while
			// <list><item id="1"/></list> is not, because a child has an attribute.
			return element.HasAttributes == true || element.HasElements == false || (
				element.HasElements == true &&
				element.Elements().Any(
					childElement => childElement.HasElements == true || childElement.HasAttributes == true) == false);
		}

		/// <param name="elementPath"></param>
		/// <returns></returns>
		public static string GetElementPathWithoutFirstKey(string elementPath)
		{
			// Drops the span from the first '(' through the first ')', so "/a(1)/b" becomes
			// "/a/b"; a path without '(' is returned unchanged.
			int keyIndexStart = elementPath.IndexOf('(');
			int keyIndexEnd = elementPath.IndexOf(')');
			return (keyIndexStart == -1) ? elementPath : elementPath.Substring(0, keyIndexStart) + elementPath.Substring(keyIndexEnd + 1);
		}

		/// <param name="elementPath"></param>
		/// <returns></returns>
		public static string GetKeyFromElementPath(string elementPath)
		{
			// Returns the text between the first '(' and the first ')', so "/a/b(42)" gives "42";
			// with no '(' the whole path comes back, not an empty string.
			int keyIndexStart = elementPath.IndexOf('(');
			int keyIndexEnd = elementPath.IndexOf(')');
			return (keyIndexStart == -1) ? elementPath : elementPath.Substring(keyIndexStart + 1, keyIndexEnd - keyIndexStart - 1);
		}

		public XName Key { get; private set; }

		public string KeyValue { get; private set; }

		public string RecordPath { get; private set; }

		public XElement Element { get; private set; }

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			KeyedXmlRecord other = obj as KeyedXmlRecord;
			if (other == null)
			{
				return false;
			}
			return this.Equals(other);
		}

		/// <returns></returns>
		public override int GetHashCode()
		{
			// compare to m_containerXmlTree namespacing variables
			var adjustmentBag = new
			{
				ignoreNameCase = this.m_containerXmlTree.IgnoreNameCase,
				ignoreValueCase = this.m_containerXmlTree.IgnoreValueCase,
				ignoreWhiteSpaces = this.m_containerXmlTree.IgnoreWhiteSpaces,
				adjustedKey = 
					this.Key == null ? 
					string.Empty : 
					MiscUtils.AdjustCaption(
						this.Key.ToString(), 
						this.m_containerXmlTree.IgnoreNameCase,
						this.m_containerXmlTree.IgnoreWhiteSpaces)
			};
			// Starts from the hash of the element's adjusted single value, then XORs in the
			// adjusted name and value hashes of each attribute except the key attribute. XOR makes
			// the result independent of attribute order, and leaving the key out lets records with
			// different keys but the same content hash alike.
			int initialValue = MiscUtils.AdjustCaption(
				MiscUtils.GetElementSingleValue(this.Element),
				adjustmentBag.ignoreValueCase,
				adjustmentBag.ignoreWhiteSpaces).GetHashCode();
			// The filter compares the raw attribute name text with the adjusted key text, so under
			// name adjustments only an attribute whose raw name already matches the adjusted key
			// is left out.
			return this.Element
				.Attributes()
				.Where(contained => contained.Name.ToString().Equals(adjustmentBag.adjustedKey) == false)
				.Aggregate(
					initialValue, 
					(current, attribute) => current ^ 
						MiscUtils.AdjustCaption(
							attribute.Name.ToString(),
							adjustmentBag.ignoreNameCase,
							adjustmentBag.ignoreWhiteSpaces).GetHashCode() ^ 
						MiscUtils.AdjustCaption(attribute.Value,
							adjustmentBag.ignoreValueCase,
							adjustmentBag.ignoreWhiteSpaces).GetHashCode()); // XOR
		}

		public override string ToString()
		{
			StringBuilder result = new StringBuilder();
			// XName.ToString writes namespaced names as {uri}local, so each braced namespace in
			// the path is collapsed to "{}" for printing.
			string currentXmlRecordRawPath = Regex.Replace(this.RecordPath, "{[^\\{\\}]+}", "{}");
			// The element's text is printed only for elements without children. The attributes
			// follow, one " - name=value" line each, with raw names and values.
			result.AppendFormat(
				CultureInfo.InvariantCulture, 
				"[{0}] path: {1} ({2})", 
				this.Key, 
				currentXmlRecordRawPath, 
				this.Element.HasElements ? string.Empty : this.Element.Value);
			result.AppendLine();
			foreach (XAttribute recordAttribute in this.Element.Attributes())
			{
				result.AppendFormat(
					CultureInfo.InvariantCulture, 
					" - {0}={1}", 
					recordAttribute.Name, 
					recordAttribute.Value);
				result.AppendLine();
			}
			return result.ToString();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="other">The <see cref="T:Utilities.KeyedXmlRecord"/> to compare with the current object.</param>
		/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
		public bool Equals(KeyedXmlRecord other)
		{
			// Both hashes are computed afresh, each with its own record's tree flags.
			return other != null && this.KeyValue == other.KeyValue && this.GetHashCode() == other.GetHashCode();
		}
	}
}
