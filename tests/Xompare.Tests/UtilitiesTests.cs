/*
 * Unit tests of the Utilities library that need no window. They cover how ParsedXmlTree keys
 * records and splits paths, the comparers built from keyed records, ComparableSet equality,
 * FilesEnumerator, file change tracking, AppConfigManager and the string helpers. Parse builds
 * each tree from a literal document with chosen key settings. The file tests write into Ui.Folder,
 * and the change tracking test waits on real file events.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Utilities;
using Utilities.FileChangesTracking;
using Xompare.Configuration;
using Xunit;

namespace Xompare.Tests
{
    public class UtilitiesTests
    {
        /// <summary>
        /// By default records are keyed by the id attribute, with no key map, and case is kept.
        /// </summary>
        private static ParsedXmlTree Parse(string xml, string defaultKeyName = "id", IReadOnlyDictionary<string, string> keyMap = null, bool ignoreValueCase = false)
        {
            return new ParsedXmlTree(XDocument.Parse(xml), new ParsedXmlTreeInitialSettings { DefaultKeyName = defaultKeyName, KeyMap = keyMap, IgnoreValueCase = ignoreValueCase });
        }

        [Fact]
        public void Records_AreKeyedByTheDefaultKey_ElseByTheKeyMap_ElseByTheirContent()
        {
            var tree = Parse("<root><item id='1' name='a'/><item name='b'/><item name='b'/><item id='X'><value>v</value></item></root>",
                             keyMap: new Dictionary<string, string> { { "/root/item", "name" } });

            // Ordinal order puts '1' (0x31) before 'X' (0x58) before 'b' (0x62), and item( before
            // item/ since '(' is 0x28 and '/' 0x2F. The two id-less items both take name b through
            // the key map and share one key. The leaf child value becomes its own record, filed
            // under the parent's key X placed at the end of its path.
            Assert.Equal(new[] { "/root/item(1)", "/root/item(X)", "/root/item(b)", "/root/item/value(X)" }, tree.TreeRecords.Keys.OrderBy(key => key, StringComparer.Ordinal));
            Assert.Equal(2, tree.TreeRecords["/root/item(b)"].Count);
            Assert.Equal("value", tree.TreeRecords["/root/item/value(X)"].Single().Key);
            // With ignoreValueCase, the key value X is stored as x.
            Assert.Equal("/root/item(x)", Parse("<root><item id='X' /></root>", ignoreValueCase: true).TreeRecords.Keys.Single());

            var unkeyed = Parse("<root><item name='b'/><item name='b'/><item name='c'/></root>", defaultKeyName: null);
            // Without any key, identical items share a key taken from their content, which gives a
            // group of 2 b items and a group of 1 c; the dictionary order is not fixed, so the
            // counts are sorted.
            Assert.Equal(new[] { 2, 1 }, unkeyed.TreeRecords.Values.Select(records => records.Count).OrderByDescending(count => count));

            // Records with the same key are equal only with the same content, as their hashes are.
            KeyedXmlRecord record = Parse("<root><item id='1' name='a'/></root>").TreeRecords["/root/item(1)"].Single();
            Assert.False(record.Equals(Parse("<root><item id='1' name='b'/></root>").TreeRecords["/root/item(1)"].Single()));
            Assert.True(record.Equals(Parse("<root><item name='a' id='1'/></root>").TreeRecords["/root/item(1)"].Single()));
        }

        [Fact]
        public void IsRecord_HoldsForAttributesOrLeafChildrenOnly()
        {
            // An element with only text or empty children is a record, and so is one with
            // attributes; without attributes of its own, a child that has attributes makes it not
            // a record.
            Assert.True(KeyedXmlRecord.IsRecord(XElement.Parse("<a><b>1</b><c/></a>")));
            Assert.True(KeyedXmlRecord.IsRecord(XElement.Parse("<a x='1'><b y='2'/></a>")));
            Assert.False(KeyedXmlRecord.IsRecord(XElement.Parse("<a><b y='2'/></a>")));
        }

        [Fact]
        public void Paths_CombineAndSplit_KeepingBracesAndQuotesWhole()
        {
            // CombinePath adds the leading slash and merges the slashes between parts; with no
            // parts it throws.
            Assert.Equal("/a", ParsedXmlTree.CombinePath("a"));
            Assert.Equal("/a/b", ParsedXmlTree.CombinePath("/a/", "b"));
            Assert.Throws<ArgumentException>(() => ParsedXmlTree.CombinePath());

            // Empty segments from // are dropped and a {namespace} stays whole despite the slashes
            // inside it; in the second case the quotes keep '}' and '/' from closing the brace.
            Assert.Equal(new[] { "root", "{http://x/y}item", "name" }, ParsedXmlTree.SplitPath("/root//{http://x/y}item/name"));
            Assert.Equal(new[] { "{'}'/x}", "b" }, ParsedXmlTree.SplitPath("/{'}'/x}/b"));
            // A count limits the parts: with 2 the rest stays unsplit, and with 0 nothing comes
            // back. An unclosed brace throws.
            Assert.Equal(new[] { "root", "item/name" }, ParsedXmlTree.SplitPath("/root/item/name", 2));
            Assert.Empty(ParsedXmlTree.SplitPath("/root", 0));
            Assert.Throws<InvalidOperationException>(() => ParsedXmlTree.SplitPath("/root/{item"));

            // The first (key) is cut out of the path, and the key, here 1, can be read on its own.
            Assert.Equal("/root/item/name", KeyedXmlRecord.GetElementPathWithoutFirstKey("/root/item(1)/name"));
            Assert.Equal("1", KeyedXmlRecord.GetKeyFromElementPath("/root/item(1)/name"));
        }

        [Fact]
        public void AdditionAndDifferenceComparers_CompareTheAttributesOfMatchedRecords()
        {
            var origin = Parse("<root><item id='1' name='a' size='1'/><other id='5' x='1'/></root>");
            var target = Parse("<root><item id='2' name='A' size='1'/><other id='5' x='2'/></root>");
            var records = new CollectionComparer<string, ComparableSet<KeyedXmlRecord>>(origin.TreeRecords, target.TreeRecords);

            CollectionComparer<XName, string> attributes;
            // The ids differ, so item(1) is only in the origin and item(2) only in the target. The
            // addition comparer for item(1) compares it with the target's one-sided item: id 1/2
            // and name a/A differ, and size 1/1 does not. A path that is in neither set gives
            // false and a null comparer.
            Assert.True(origin.CreateAdditionComparer("/root/item(1)", records.OnlyOriginal, records.OnlyTarget, out attributes));
            Assert.Equal(new XName[] { "id", "name" }, attributes.Differences.Keys);
            Assert.False(origin.CreateAdditionComparer("/root/item(3)", records.OnlyOriginal, records.OnlyTarget, out attributes));
            Assert.Null(attributes);

            // other(5) is in both trees with x 1 against 2, so the pair comes out as (origin,
            // target); item(1) is not among the differing records.
            Assert.True(origin.CreateDifferenceComparer("/root/other(5)", records.Differences, out attributes));
            Assert.Equal(Tuple.Create("1", "2"), attributes.Differences["x"]);
            Assert.False(origin.CreateDifferenceComparer("/root/item(1)", records.Differences, out attributes));
        }

        [Fact]
        public void CollectionComparer_SplitsOneSidedAndDifferingEntries_AndSwitchesSides()
        {
            var comparer = new CollectionComparer<string, string>(
                new Dictionary<string, string> { { "a", "1" }, { "b", "2" } },
                new Dictionary<string, string> { { "b", "3" }, { "c", "4" } });

            // a is only in the original, c only in the target, and b is in both with 2 against 3.
            Assert.Equal("a", comparer.OnlyOriginal.Keys.Single());
            Assert.Equal("c", comparer.OnlyTarget.Keys.Single());
            Assert.Equal(Tuple.Create("2", "3"), comparer.Differences["b"]);
            // SwitchSides swaps the one-sided collections, while the pair for b keeps its order.
            comparer.SwitchSides();
            Assert.Equal("c", comparer.OnlyOriginal.Keys.Single());
            Assert.Equal("a", comparer.OnlyTarget.Keys.Single());
            Assert.Equal(Tuple.Create("2", "3"), comparer.Differences["b"]);
        }

        [Fact]
        public void ComparableSets_AreEqualWithTheSameItemsInAnyOrder()
        {
            Assert.Equal(new ComparableSet<string> { "a", "b" }, new ComparableSet<string> { "b", "a" });
            // Counts matter: a,a,b differs both from a,b and from a,b,b, though all three hold the
            // same distinct items; a set never equals an object that is not a set.
            Assert.NotEqual(new ComparableSet<string> { "a", "a", "b" }, new ComparableSet<string> { "a", "b" });
            Assert.NotEqual(new ComparableSet<string> { "a", "a", "b" }, new ComparableSet<string> { "a", "b", "b" });
            Assert.NotEqual(new ComparableSet<string> { "a", "c" }, new ComparableSet<string> { "a", "b" });
            Assert.False(new ComparableSet<string> { "a" }.Equals((object)"a"));
        }

        [Fact]
        public void FilesEnumerator_ListsFilesAndTheMatchesOfEachFolderPattern()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Ui.Folder, "enumerated", "sub")).Parent.FullName;
            foreach (string name in new[] { "a.xml", "b.txt", "c.log", Path.Combine("sub", "d.xml") })
                File.WriteAllText(Path.Combine(folder, name), string.Empty);
            var enumerator = new FilesEnumerator();

            // Two entries for the same folder, with *.xml and *.txt, both apply, so a.xml and
            // b.txt are listed but not sub/d.xml; c.log comes in by its own path.
            enumerator.Add(folder, new PathEntryAttributes(true, "*.xml"));
            enumerator.Add(folder, new PathEntryAttributes(true, "*.txt"));
            enumerator.Add(Path.Combine(folder, "c.log"), new PathEntryAttributes());
            enumerator.PrepareFileList();
            Assert.Equal(new[] { "a.xml", "b.txt", "c.log" }, enumerator.Paths.Select(Path.GetFileName).OrderBy(name => name));

            enumerator.Remove(Path.Combine(folder, "c.log"));
            enumerator.Remove(folder);
            // Added again with both patterns in one string and true as the third argument, the
            // folder also yields sub/d.xml; removing c.log a second time throws.
            enumerator.Add(folder, new PathEntryAttributes(true, "*.xml;*.txt", true));
            enumerator.PrepareFileList();
            Assert.Equal(new[] { "a.xml", "b.txt", "d.xml" }, enumerator.Paths.Select(Path.GetFileName).OrderBy(name => name));
            Assert.Throws<InvalidOperationException>(() => enumerator.Remove(Path.Combine(folder, "c.log")));
        }

        [Fact]
        public void FileChangeHandler_IsCalledAfterItsFileChanges_AndNotAfterItIsUnsubscribed()
        {
            string watched = Ui.WriteFile("watched.txt", "1"), other = Ui.WriteFile("other.txt", "1");
            int calls = 0;
            Guid handler = FileChangeTrackingManager.RegisterFileHandler(watched, (type, path, newPath) => calls++);
            Guid otherHandler = FileChangeTrackingManager.RegisterFileHandler(other, (type, path, newPath) => { });

            File.WriteAllText(watched, "2");
            // The loop calls NotifySubscribers every 50 ms, for at most 100 rounds or five
            // seconds, until the handler has run once.
            for (int wait = 0; wait < 100 && calls == 0; wait++)
            {
                Thread.Sleep(50);
                FileChangeTrackingManager.NotifySubscribers();
            }
            Assert.NotEqual(0, calls);

            FileChangeTrackingManager.UnsubscribeChangeHandler(watched, handler);
            // calls is reset so only this phase counts; after a write, a one-second wait and a
            // notification, the unsubscribed handler must not have run.
            calls = 0;
            File.WriteAllText(watched, "3");
            Thread.Sleep(1000);
            FileChangeTrackingManager.NotifySubscribers();
            Assert.Equal(0, calls);

            // A change recorded before its folder's last handler goes is dropped; the others arrive.
            string elsewhere = Path.Combine(Directory.CreateDirectory(Path.Combine(Ui.Folder, "elsewhere")).FullName, "elsewhere.txt");
            // elsewhere.txt sits in its own folder. Both files change, then other's handler, the
            // last one left in Ui.Folder, is removed before NotifySubscribers; the change to
            // elsewhere.txt still arrives.
            File.WriteAllText(elsewhere, "1");
            Guid elsewhereHandler = FileChangeTrackingManager.RegisterFileHandler(elsewhere, (type, path, newPath) => calls++);
            File.WriteAllText(other, "2");
            File.WriteAllText(elsewhere, "2");
            Thread.Sleep(1000);
            FileChangeTrackingManager.UnsubscribeChangeHandler(other, otherHandler);
            FileChangeTrackingManager.NotifySubscribers();
            Assert.NotEqual(0, calls);
            FileChangeTrackingManager.UnsubscribeChangeHandler(elsewhere, elsewhereHandler);
            // A notification never equals a plain path string.
            Assert.False(new FileChangeNotification(other, FileChangeType.FileChanged).Equals((object)other));
        }

        [Fact]
        public void AppConfigManager_RejectsAMissingOrWronglyTypedSection()
        {
            // The Xompare section gives id as its default key; a missing section, or one of
            // another type such as appSettings, throws.
            Assert.Equal("id", new AppConfigManager<XompareConfigSection>(XompareConfigSection.SectionName).Configuration.DefaultKey);
            Assert.Throws<ConfigurationErrorsException>(() => new AppConfigManager<XompareConfigSection>("NoSuchSection"));
            Assert.Throws<ConfigurationErrorsException>(() => new AppConfigManager<XompareConfigSection>("appSettings"));
        }

        [Fact]
        public void Strings_AreShortenedAroundTheMiddle_AndLoseTheirLineEnds()
        {
            Assert.Equal("short", "short".ToShortenedNotation());
            // The 46-character string keeps its first 15 and last 15 characters around " ... ",
            // and the 20-character one its first 7 and last 7; a short string stays whole.
            Assert.Equal("abcdefghijklmno ... FGHIJKLMNOPQRST", "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRST".ToShortenedNotation());
            Assert.Equal("abcdefg ... nopqrst", "abcdefghijklmnopqrst".ToShortenedNotation());
            // Each CR and each LF becomes one space, so CR LF gives two.
            Assert.Equal("a  b c", "a\r\nb\nc".EliminateEols());
        }

        [Fact]
        public void MiscUtils_AdjustCaptions_AndTakeAnElementsOwnValue()
        {
            // With both flags set, spaces, tabs and line ends go and letters are lowered, which
            // turns " A b\tC\r\n1" into abc1; with neither flag the text is unchanged. For an
            // XName, both the namespace N S and the local name NaMe change.
            Assert.Equal("abc1", MiscUtils.AdjustCaption(" A b\tC\r\n1", true, true));
            Assert.Equal(" A b", MiscUtils.AdjustCaption(" A b", false, false));
            Assert.Equal("{ns}name", MiscUtils.AdjustCaption(XName.Get("NaMe", "N S"), true, true).ToString());

            // The element's own leading text is taken, not a child's text or the text after a
            // child; a leaf gives its whole text.
            Assert.Equal("own", MiscUtils.GetElementSingleValue(XElement.Parse("<a>own<b>child</b>tail</a>")));
            Assert.Equal("abc", MiscUtils.GetElementSingleValue(XElement.Parse("<a>abc<b>b</b></a>")));
            Assert.Equal("own", MiscUtils.GetElementSingleValue(XElement.Parse("<a>own<b/></a>")));
            Assert.Equal("leaf", MiscUtils.GetElementSingleValue(XElement.Parse("<a>leaf</a>")));
        }
    }
}
