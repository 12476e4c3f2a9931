/*
 * Parses an XDocument into keyed records. The constructors store the key settings and the case and
 * white-space flags first. CreateXmlRecords then walks the elements depth-first, building each
 * element's path with CombinePath. It registers each element that qualifies as a record in two
 * maps: one from RecordPath to the set of records sharing it, and one from the element to its
 * record. KeyedXmlRecord reads this tree's flags, key settings and ElementRecords while being
 * built, so the walk must come last in construction. The comparer methods pair origin and target
 * records and compare their adjusted attribute dictionaries, and SplitPath breaks paths apart
 * while keeping braced namespace parts whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text;

namespace Utilities
{
	/// <summary>
	/// Represents Xml files as list of XmlRecord objects
	/// </summary>
	public class ParsedXmlTree
	{
		/// <summary>
		/// path separator used by this module
		/// </summary>
		public const char PathSeparator = '/';

		private XDocument inputXml;

		private string defaultKeyName;

		/// <summary>
		/// Keys are element paths as CreateXmlRecords builds them after name adjustment, e.g.
		/// "/root/item"; values name the key attribute for records at that path.
		/// </summary>
		private IReadOnlyDictionary<string, string> keyMap;

		/// <summary>
		/// Keyed by RecordPath, e.g. "/root/item(42)"; records with the same path and key value
		/// land in one set.
		/// </summary>
		private Dictionary<string, ComparableSet<KeyedXmlRecord>> treeRecords;

		/// <summary>
		/// Filled in document order during the walk; it lets an attribute-less, childless element
		/// take its parent's key value.
		/// </summary>
		private Dictionary<XElement, KeyedXmlRecord> elementRecords;

		private bool ignoreValueCase;
		private bool ignoreNameCase;
		private bool ignoreWhiteSpaces;

		public ParsedXmlTree(XDocument xmlInput, string defaultKeyName = null, IReadOnlyDictionary<string, string> keyMap = null)
		{
			this.treeRecords = new Dictionary<string, ComparableSet<KeyedXmlRecord>>();
			this.elementRecords = new Dictionary<XElement, KeyedXmlRecord>();
			this.InputXml = xmlInput;
			this.DefaultKeyName = defaultKeyName;
			this.KeyMap = keyMap;
			this.IgnoreValueCase = false;
			this.IgnoreNameCase = false;
			this.IgnoreWhiteSpaces = false;
			// Runs last because each KeyedXmlRecord built during the walk reads the flags, key
			// settings and ElementRecords from this object. XDocument.Elements() yields just the
			// root element, so the walk starts at "/".
			this.CreateXmlRecords(this.InputXml.Elements(), ParsedXmlTree.PathSeparator.ToString());
		}

		/// <summary>
		/// A null settings object throws NullReferenceException at the first property read.
		/// </summary>
		public ParsedXmlTree(XDocument xmlInput, ParsedXmlTreeInitialSettings settings)
		{
			this.treeRecords = new Dictionary<string, ComparableSet<KeyedXmlRecord>>();
			this.elementRecords = new Dictionary<XElement, KeyedXmlRecord>();
			this.InputXml = xmlInput;
			this.DefaultKeyName = settings.DefaultKeyName;
			this.KeyMap = settings.KeyMap;
			this.IgnoreValueCase = settings.IgnoreValueCase;
			this.IgnoreNameCase = settings.IgnoreNameCase;
			this.IgnoreWhiteSpaces = settings.IgnoreWhiteSpaces;
			this.CreateXmlRecords(this.InputXml.Elements(), ParsedXmlTree.PathSeparator.ToString());
		}

		/// <summary>
		/// Parsed XML
		/// </summary>
		public XDocument InputXml
		{
			get { return this.inputXml; }
			private set { this.inputXml = value; }
		}

		public string DefaultKeyName
		{
			get { return this.defaultKeyName; }
			private set { this.defaultKeyName = value; }
		}

		public	IReadOnlyDictionary<string, string> KeyMap
		{
			get { return this.keyMap; }
			private set { this.keyMap = value; }
		}

		/// <summary>
		/// Dictionary<xmlRecordFullPath, {repeatingXmlRecord1, repeatingXmlRecord2, ... repeatingXmlRecordN}>
		/// </summary>
		public Dictionary<string, ComparableSet<KeyedXmlRecord>> TreeRecords
		{
			get { return this.treeRecords; }
			private set { this.treeRecords = value; }
		}

		public Dictionary<XElement, KeyedXmlRecord> ElementRecords
		{
			get { return this.elementRecords; }
			private set { this.elementRecords = value; }
		}

		public bool IgnoreValueCase
		{
			get { return this.ignoreValueCase; }
			private set { this.ignoreValueCase = value; }
		}

		public bool IgnoreNameCase
		{
			get { return this.ignoreNameCase; }
			private set { this.ignoreNameCase = value; }
		}

		public bool IgnoreWhiteSpaces
		{
			get { return this.ignoreWhiteSpaces; }
			private set { this.ignoreWhiteSpaces = value; }
		}

		/// <summary>
		/// Creates the additional (difference) comparer. Note the param order: origin-target OR new-old for preferred order
		/// </summary>
		/// <returns><c>true</c> if xmlOnlyOrigin and xmlOnlyTarget would succedd, otherwise- <c>false</c></returns>
		/// <param name="parentXmlPath">Parent xml path.</param>
		/// <param name="xmlOnlyOrigin">Xml only origin.</param>
		/// <param name="xmlOnlyTarget">Xml only target.</param>
		/// <param name="additionComparer">Addition comparer.</param>
		public bool CreateAdditionComparer(
			string parentXmlPath, 
			IReadOnlyDictionary<string, ComparableSet<KeyedXmlRecord>> xmlOnlyOrigin,
			IReadOnlyDictionary<string, ComparableSet<KeyedXmlRecord>> xmlOnlyTarget, 
			out CollectionComparer<XName, string> additionComparer)
		{
			// For "/root/item(7)" this gives path "/root/item" and key "7".
			string potentialPath = KeyedXmlRecord.GetElementPathWithoutFirstKey(parentXmlPath);
			string key = KeyedXmlRecord.GetKeyFromElementPath(parentXmlPath);

			// Collects the entries on each side whose path, with its key removed, equals that
			// path, whatever their key values.
			List<KeyValuePair<string, ComparableSet<KeyedXmlRecord>>> originMatchingKey = 
				xmlOnlyOrigin.Where(
					item => KeyedXmlRecord.GetElementPathWithoutFirstKey(item.Key).Equals(potentialPath))
				.ToList();
			List<KeyValuePair<string, ComparableSet<KeyedXmlRecord>>> targetMatchingKey = xmlOnlyTarget.Where(
				item => KeyedXmlRecord.GetElementPathWithoutFirstKey(item.Key).Equals(potentialPath))
				.ToList();
			// Pairs only when each side has exactly one such entry and the requested key is the
			// key of at least one of them. For example, origin "/root/item(7)" and target
			// "/root/item(9)" pair for key "7", which covers a record whose key value changed.
			bool subresult = originMatchingKey.Count == 1 && targetMatchingKey.Count == 1 &&
			(key.Equals(KeyedXmlRecord.GetKeyFromElementPath(originMatchingKey.First().Key)) ||
				key.Equals(KeyedXmlRecord.GetKeyFromElementPath(targetMatchingKey.First().Key)));
			// The out value stays null whenever the method returns false.
			additionComparer = null;
			if (subresult)
			{
				// Only the first record of each matching set is compared.
				KeyedXmlRecord originRecord = originMatchingKey.First().Value.First();
				KeyedXmlRecord targetRecord = targetMatchingKey.First().Value.First();
				additionComparer = new CollectionComparer<XName, string>(
						this.GetAdjustedAttributes(originRecord),
						this.GetAdjustedAttributes(targetRecord));
			}
			return subresult;
		}

		/// <param name="parentXmlPath"></param>
		/// <param name="xmlDifferences"></param>
		/// <param name="diffComparer"></param>
		/// <returns></returns>
		public bool CreateDifferenceComparer(
			string parentXmlPath, 
			IReadOnlyDictionary<string, Tuple<ComparableSet<KeyedXmlRecord>, ComparableSet<KeyedXmlRecord>>> xmlDifferences, 
			out CollectionComparer<XName, string> diffComparer)
		{
			// Needs an exact path match, key included; a null dictionary just gives false.
			bool subresult = xmlDifferences != null && xmlDifferences.ContainsKey(parentXmlPath);
			diffComparer = null;
			if (subresult)
			{
				// Item1 is the origin side and Item2 the target side; only the first record of
				// each is compared.
				KeyedXmlRecord originRecord = xmlDifferences[parentXmlPath].Item1.First();
				KeyedXmlRecord targetRecord = xmlDifferences[parentXmlPath].Item2.First();
				diffComparer = new CollectionComparer<XName, string>(
						this.GetAdjustedAttributes(originRecord),
						this.GetAdjustedAttributes(targetRecord));
			}
			return subresult;
		}

		/// <summary>
		/// The record's attributes by adjusted name, with adjusted values. Two attributes that become
		/// the same name after case or white-space adjustment count once, with the first one's value.
		/// </summary>
		private Dictionary<XName, string> GetAdjustedAttributes(KeyedXmlRecord record)
		{
			return record.Element.Attributes().ToLookup(
				recordAttribute => MiscUtils.AdjustCaption(
					recordAttribute.Name, 
					this.IgnoreNameCase,
					this.IgnoreWhiteSpaces),
				recordAttribute => MiscUtils.AdjustCaption(
					recordAttribute.Value, 
					this.IgnoreValueCase,
					this.IgnoreWhiteSpaces)).ToDictionary(group => group.Key, group => group.First());
		}

		/// <param name="links"></param>
		/// <returns></returns>
		public static string CombinePath(params string[] links)
		{
			// Catches an empty argument list; a null array fails inside Any with
			// ArgumentNullException instead.
			if (!links.Any())
			{
				throw new ArgumentException("There must be atleast one parameter to the path-combine.");
			}

			// Several links are joined with the separator, and a single link gets a leading one.
			// Then each non-overlapping "//" is collapsed in one pass, so CombinePath("/root/",
			// "item") goes "/root//item" to "/root/item", and CombinePath("/", "root") gives
			// "/root".
			string result = (links.Count() > 1) ? 
				string.Join(ParsedXmlTree.PathSeparator.ToString(), links) : 
				ParsedXmlTree.PathSeparator + links[0];
			return result.Replace(ParsedXmlTree.PathSeparator.ToString() + ParsedXmlTree.PathSeparator, ParsedXmlTree.PathSeparator.ToString());
		}

		/// <param name="path"></param>
		/// <param name="partsCount"></param>
		/// <returns></returns>
		public static string[] SplitPath(string path, int partsCount = int.MaxValue)
		{
			List<string> result = new List<string>();
			// Zero parts gives an empty array. A negative count never reaches 1, so, like the
			// default, it returns every part.
			if (partsCount == 0)
			{
				return result.ToArray();
			}
			int currentChunkStart = 0;
			foreach (var tuple in EnumerateSplitPath(path))
			{
				// Once only one part is left, the rest of the path from just after the last
				// consumed separator is returned whole, so SplitPath("/a/b/c", 2) yields "a" then
				// "b/c".
				if (partsCount == 1)
				{
					result.Add(path.Substring(currentChunkStart));
					break;
				}
				result.Add(tuple.Item2);
				// Item1 is one past the separator that ended the segment, which is where the next
				// chunk starts.
				currentChunkStart = tuple.Item1;
				partsCount--;
			}
			return result.ToArray();
		}

		/// <param name="path"></param>
		/// <param name="ignoreEmpty"></param>
		/// <returns></returns>
		private static IEnumerable<Tuple<int, string>> EnumerateSplitPath(string path, bool ignoreEmpty = true)
		{
			StringBuilder stringBuilder = new StringBuilder();
			bool isInQuote = false; //single-quote scope
			bool isInDoubleQuote = false; //double-quote scope
			int curlyBracesCounter = 0; //extended-path-location scope (when index > 0, then assume that we are inside a scope, thus we can not have an empty path in any case.)
			int charIndex = 0; // string travel index
			foreach (char currentChar in path)
			{
				charIndex++;
				// With ignoreEmpty, a leading or doubled separator yields no empty segment;
				// charIndex has already moved past the separator here.
				if (currentChar == PathSeparator && curlyBracesCounter == 0 && (!ignoreEmpty || stringBuilder.Length > 0))
				{
					yield return new Tuple<int, string>(charIndex, stringBuilder.ToString());
					stringBuilder.Clear();
				}
				else
				{
					switch (currentChar)
					{
						case '\'':
							isInQuote = !isInQuote;
							break;
						case '\"':
							isInDoubleQuote = !isInDoubleQuote;
							break;
						case '{':
							curlyBracesCounter += (!isInQuote && !isInDoubleQuote) ? 1 : 0;
							break;
						case '}':
							curlyBracesCounter -= (!isInQuote && !isInDoubleQuote) ? 1 : 0;
							break;
					}
					// A separator that did not split is kept only inside braces, so outside braces
					// it is dropped.
					if (currentChar != PathSeparator || curlyBracesCounter > 0)
					{
						stringBuilder.Append(currentChar);
					}
				}
			}
			// Because this is an iterator, an unclosed brace throws only when the caller
			// enumerates to the end, after earlier segments were already yielded; a SplitPath call
			// that stops early never reaches it.
			if (curlyBracesCounter > 0)
			{
				throw new InvalidOperationException("Lexing the XML path ended within curly braces.");
			}
			if (stringBuilder.Length > 0)
			{
				// The last segment's index is the path length, since no separator follows it.
				yield return new Tuple<int, string>(charIndex, stringBuilder.ToString());
			}
		}

		/// <param name="parentElements"></param>
		/// <param name="parentPath"></param>
		private void CreateXmlRecords(IEnumerable<XElement> parentElements, string parentPath)
		{
			if (parentElements == null)
				return;
			foreach (var element in parentElements)
			{
				string currentNameCompensatedCasing = MiscUtils.AdjustCaption(
					element.Name.ToString(), 
					this.IgnoreNameCase, 
					this.IgnoreWhiteSpaces);
				// parentPath already ends with the separator, e.g. "/root/", and CombinePath
				// removes the doubled separator.
				string currentXmlRecordFullPath = ParsedXmlTree.CombinePath(parentPath, currentNameCompensatedCasing);
				// Elements that are not records get no entry, but their children are still
				// visited, so nested records keep their full path.
				if (KeyedXmlRecord.IsRecord(element))
				{
					KeyedXmlRecord candidateRecord = new KeyedXmlRecord(
						this, 
						currentXmlRecordFullPath, 
						element);
					// Records with the same RecordPath, such as keyless siblings with equal
					// content, share one set.
					if (!this.TreeRecords.ContainsKey(candidateRecord.RecordPath))
					{
						this.TreeRecords.Add(candidateRecord.RecordPath, new ComparableSet<KeyedXmlRecord>());
					}
					this.TreeRecords[candidateRecord.RecordPath].Add(candidateRecord);
					// Registered before recursing so that leaf children find this record as their
					// parent. Dictionary.Add would throw on a repeated element, but the walk
					// visits each element once.
					this.ElementRecords.Add(element, candidateRecord);
				}
				// The trailing separator is what CombinePath joins onto for the children.
				this.CreateXmlRecords(element.Elements(), currentXmlRecordFullPath + ParsedXmlTree.PathSeparator);
			}
		}
	}
}
