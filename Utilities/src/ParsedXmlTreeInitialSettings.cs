/*
 * Holds the options read by ParsedXmlTree's settings constructor, which copies the key name, the
 * key map reference and the three flags when the tree is built.
 */
using System.Collections.Generic;

namespace Utilities
{
	public class ParsedXmlTreeInitialSettings
	{
		private string defaultKeyName;

		private IReadOnlyDictionary<string, string> keyMap;

		private bool ignoreValueCase;

		private bool ignoreNameCase;

		private bool ignoreWhiteSpaces;

		public ParsedXmlTreeInitialSettings()
		{
			// These match the defaults ParsedXmlTree uses when built from just a document, so an
			// untouched settings object gives the same tree.
			this.DefaultKeyName = null;
			this.KeyMap = null;
			this.IgnoreValueCase = false;
			this.IgnoreNameCase = false;
			this.IgnoreWhiteSpaces = false;
		}

		/// <summary>
		/// If provided, every XML record should hold an attribute with that key name
		/// </summary>
		public string DefaultKeyName 
		{ 
			// ParsedXmlTree uses this name only for elements that carry such an attribute; the
			// rest fall back to KeyMap or a content hash.
			get { return this.defaultKeyName; }
			set { this.defaultKeyName = value; }
		}

		/// <summary>
		/// if exsists, holds {[recordElementPath:string, keyName:string]}
		/// </summary>
		public IReadOnlyDictionary<string, string> KeyMap
		{
			get { return this.keyMap; }
			set { this.keyMap = value; }
		}

		public bool IgnoreValueCase
		{
			get { return this.ignoreValueCase; }
			set { this.ignoreValueCase = value; }
		}

		public bool IgnoreNameCase
		{
			get { return this.ignoreNameCase; }
			set { this.ignoreNameCase = value; }
		}

		public bool IgnoreWhiteSpaces
		{
			get { return this.ignoreWhiteSpaces; }
			set { this.ignoreWhiteSpaces = value; }
		}
	}
}
