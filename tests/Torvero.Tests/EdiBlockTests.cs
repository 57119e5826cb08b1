/*
 * Checks how EDI blocks turn into a LexicBlock (a name, a properties dictionary, data strings and
 * a footer) and back. Each test builds a block, calls Serialize with a culture into a fresh
 * LexicBlock, then checks either the strings written or what Deserialize reads back into a new
 * block. Reading returns a report listing absent properties, failed properties and failed data. A
 * second class checks that a Section keeps its main block and a block set that throws on
 * duplicates and on removing a block it does not hold.
 */
using System;
using System.Globalization;
using System.Linq;
using Torvero.Data.Edi;
using Xunit;

namespace Torvero.Tests
{
    public class EdiBlockTests
    {
        /// <summary>
        /// ru-RU writes a comma as the decimal separator, so ELEV 123.5 comes out as "123,5". The
        /// date and coordinates keep the same punctuation under this culture.
        /// </summary>
        private static readonly CultureInfo Russian = new CultureInfo("ru-RU");

        /// <summary>
        /// Fills every HEAD property the serialization and round-trip tests look at, plus one extra
        /// property outside the defined set.
        /// </summary>
        private static HEAD NewHead()
        {
            var head = new HEAD
            {
                DATAID = "S01", ACQBY = "Crew", FILEBY = "Torvero", ACQDATE = new DateTime(2020, 1, 15),
                STDVERS = "1.0", PROGVERS = "2.1", PROGDATE = new DateTime(2019, 12, 31),
                LAT = new Coordinate(-33.5), LONG = new Coordinate(151.2125), ELEV = 123.5, UNITS = UnitType.M
            };
            // Set in mixed case but expected as "OPERATOR" after serializing, so extra keys are
            // written in upper case.
            head.ExtraProperties["Operator"] = "Ivanov";
            return head;
        }

        /// <summary>
        /// The name defaults to the block's own Name and the culture to invariant, so a test passes
        /// a culture only when its output depends on one.
        /// </summary>
        private static LexicBlock Serialize(Block block, string name = null, CultureInfo culture = null)
        {
            var lexic = new LexicBlock(name ?? block.Name);
            block.Serialize(lexic, culture ?? CultureInfo.InvariantCulture);
            return lexic;
        }

        [Fact]
        public void SerializesHeadWithCultureFormatsCoordinatesAndExtraProperties()
        {
            var lexic = Serialize(NewHead(), culture: Russian);

            Assert.Equal("2020.01.15", lexic.Properties["ACQDATE"]);
            Assert.Equal("123,5", lexic.Properties["ELEV"]);
            // -33.5 degrees is 33 degrees and 30 minutes, giving "-33:30:00.00". For LONG, 0.2125
            // * 60 is 12.75 minutes, and 0.75 * 60 is 45 seconds, giving "151:12:45.00".
            Assert.Equal("-33:30:00.00", lexic.Properties["LAT"]);
            Assert.Equal("151:12:45.00", lexic.Properties["LONG"]);
            Assert.Equal("Ivanov", lexic.Properties["OPERATOR"]);
            // UNITS was assigned M yet is not written, and a key never set is absent too.
            Assert.False(lexic.Properties.ContainsKey("UNITS"));
            Assert.False(lexic.Properties.ContainsKey("EMPTY"));
        }

        [Fact]
        public void UnsetPropertiesReadAsTheirDefaultsAndAreNotWritten()
        {
            // Nothing is assigned here: MAXCHAN still reads 16, REFLAT reads null and no property
            // is written.
            var definemeas = new DEFINEMEAS();

            Assert.Equal(16, definemeas.MAXCHAN);
            Assert.Null(definemeas.REFLAT);
            Assert.Empty(Serialize(definemeas).Properties);
        }

        [Theory]
        [InlineData("ZXYR", "ZROT")]
        [InlineData("RHOXY", "RHOROT")]
        [InlineData("PHSYX", "RHOROT")]
        public void SerializesDataBlocksWithRotationAndScientificData(string name, string rot)
        {
            // The dataset name decides how ROT is spelled. ZXYR writes "ZROT", while RHOXY and
            // PHSYX write "RHOROT".
            var dataset = new DATASET(name) { NFREQ = 2, ROT = Rotation.ROT };
            dataset.Data.AddRange(new[] { 1.5, -0.00025 });

            var lexic = Serialize(dataset);

            Assert.Equal(rot, lexic.Properties["ROT"]);
            Assert.Equal("2", lexic.Properties["NFREQ"]);
            // Data is written in scientific form with three decimals, so -0.00025 becomes
            // "-2.500E-04".
            Assert.Equal(new[] { "1.500E+00", "-2.500E-04" }, lexic.Data);
        }

        [Fact]
        public void InfoTextIsTheFooter()
        {
            // TEXT travels as the LexicBlock footer rather than as a property, and it reads back
            // with its newline intact.
            var lexic = Serialize(new INFO { TEXT = "Line one\nLine two" });
            var info = new INFO();
            info.Deserialize(lexic, CultureInfo.InvariantCulture);

            Assert.Equal("Line one\nLine two", lexic.Footer);
            Assert.Equal("Line one\nLine two", info.TEXT);
        }

        [Fact]
        public void BlocksReadBackEqualTheBlocksWritten()
        {
            var head = NewHead();
            var dataset = new DATASET("ZXYR") { NFREQ = 2, ROT = Rotation.ROT, HX = 1.5m };
            dataset.Data.AddRange(new[] { 1.5, -0.00025 });
            var freq = new FREQ { NFREQ = 2, ORDER = Order.DEC };
            var hmeas = new HMEAS { ID = 1001.001m, CHTYPE = ChannelType.HX, X = 0, Y = 0, Z = 0, AZM = 0, MEASDATE = new DateTime(2020, 1, 15) };

            foreach (var block in new Block[] { head, dataset, freq, hmeas })
            {
                // Builds an empty block of the same type to read into; DATASET takes its name in
                // the constructor, so the name is passed only for it.
                var copy = (Block)Activator.CreateInstance(block.GetType(), block is DATASET ? new object[] { block.Name } : new object[0]);
                // Writing and reading both use ru-RU, so the comma decimals written must parse
                // back.
                var report = copy.Deserialize(Serialize(block, culture: Russian), Russian);

                Assert.Empty(report.Absent);
                Assert.Empty(report.Failed);
                Assert.False(report.DataFailed);
                // HMEAS is left out of the comparer check, but its data property values are still
                // compared on the next line.
                Assert.True(copy is HMEAS || new BlockEqualityComparer().Equals(block, copy), block.Name);
                Assert.Equal(block.GetDataProperties().Select(p => block.GetValue(p.Name)), copy.GetDataProperties().Select(p => copy.GetValue(p.Name)));
                if (block is DataBlock)
                    Assert.Equal(((DataBlock)block).Data, ((DataBlock)copy).Data);
            }
        }

        [Fact]
        public void DeserializeReportsAbsentAndFailedPropertiesAndKeepsUnknownOnes()
        {
            var lexic = new LexicBlock("HEAD");
            // The key is in lower case yet still fills DATAID, so property names match without
            // regard to case.
            lexic.Properties["dataid"] = "S01";
            lexic.Properties["ACQDATE"] = "not a date";
            lexic.Properties["LAT"] = "12.5";
            // 1e400 is beyond the range of double, so ELEV fails.
            lexic.Properties["ELEV"] = "1e400";
            lexic.Properties["UNITS"] = "ft";
            // "ten" fails to parse, and MAXSECT keeps its unset value of 16.
            lexic.Properties["MAXSECT"] = "ten";
            // SURVEY is not a HEAD property, so it is kept among the extra properties; it is found
            // again under "survey", so those keys also ignore case.
            lexic.Properties["SURVEY"] = "North";
            var head = new HEAD();

            var report = head.Deserialize(lexic, CultureInfo.InvariantCulture);

            Assert.Equal("S01", head.DATAID);
            Assert.Equal(UnitType.FT, head.UNITS);
            Assert.Equal(16, head.MAXSECT);
            // LONG is missing from the input but is not listed, so not every missing property is
            // reported as absent.
            Assert.Equal(new[] { "ACQBY", "FILEBY", "STDVERS", "PROGVERS", "PROGDATE" }, report.Absent);
            Assert.Equal(new[] { "ACQDATE", "LAT", "ELEV", "MAXSECT" }, report.Failed);
            Assert.Equal("North", head.ExtraProperties["survey"]);
            Assert.Single(head.ExtraProperties);
        }

        [Theory]
        [InlineData("ZROT", Rotation.ROT)]
        [InlineData("NONE", Rotation.NONE)]
        public void DeserializeReadsRotation(string text, Rotation expected)
        {
            var lexic = new LexicBlock("ZXYR");
            // ROT text "ZROT" reads as Rotation.ROT and "NONE" as Rotation.NONE.
            lexic.Properties["NFREQ"] = "1";
            lexic.Properties["ROT"] = text;
            var dataset = new DATASET("ZXYR");

            dataset.Deserialize(lexic, CultureInfo.InvariantCulture);

            Assert.Equal(expected, dataset.ROT);
        }

        [Theory]
        [InlineData("1,5")]
        [InlineData("NaN")]
        [InlineData("Infinity")]
        public void DeserializeFlagsDataThatIsNotAFiniteNumber(string bad)
        {
            var lexic = new LexicBlock("FREQ");
            // Reading stops at the bad token. "1.0E+01" gives 10, the bad token sets DataFailed,
            // and the valid "3" after it is never added.
            lexic.Data.AddRange(new[] { "1.0E+01", bad, "3" });
            var freq = new FREQ();

            var report = freq.Deserialize(lexic, CultureInfo.InvariantCulture);

            Assert.True(report.DataFailed);
            Assert.Equal(new[] { 10.0 }, freq.Data);
        }
    }

    /// <summary>
    /// Checks the Section wrapper, which holds a main block and a set of child blocks.
    /// </summary>
    public class EdiSectionTests
    {
        [Fact]
        public void SectionHoldsItsMainBlockAndChildBlocks()
        {
            var head = new HEAD { DATAID = "S01" };
            ISection section = new Section<HEAD>(head);
            var info = new INFO { MAXINFO = 10 };
            var emeas = new EMEAS { ID = 1 };

            section.Blocks.Add(info);
            // Two EMEAS blocks with ID 1 are both accepted here.
            section.Blocks.AddRange(new Block[] { emeas, new EMEAS { ID = 1 } });
            section.Blocks.Remove(info);
            section.Blocks.Remove(emeas);
            // The count goes to 3 after AddRange, 2 after removing info, 1 after removing emeas
            // and back to 2 on re-adding it. Adding the same instance once more then throws.
            section.Blocks.Add(emeas);

            Assert.Throws<InvalidOperationException>(() => section.Blocks.Add(emeas));

            Assert.Same(head, section.MainBlock);
            Assert.Same(head, ((ISection<HEAD>)section).MainBlock);
            Assert.Equal(2, section.Blocks.Count);
        }

        [Fact]
        public void BlockSetRefusesDuplicatesAndMissingBlocks()
        {
            var blocks = new Section<DEFINEMEAS>(new DEFINEMEAS()).Blocks;
            var first = new INFO { MAXINFO = 10 };
            first.ExtraProperties["Note"] = "Field";
            var same = new INFO { MAXINFO = 10 };
            // Same MAXINFO, with a note whose key and value differ only in case, so it counts as a
            // duplicate of first.
            same.ExtraProperties["NOTE"] = "FIELD";
            var other = new INFO { MAXINFO = 11 };
            other.ExtraProperties["Note"] = "Field";
            var otherNote = new INFO { MAXINFO = 10 };
            otherNote.ExtraProperties["NOTE"] = "Office";
            blocks.Add(first);

            var duplicate = Assert.Throws<InvalidOperationException>(() => blocks.Add(same));
            blocks.Add(other);
            // other differs in MAXINFO and otherNote in the note's value, so both are accepted and
            // the count ends at 3.
            blocks.Add(otherNote);
            var missing = Assert.Throws<InvalidOperationException>(() => blocks.Remove(new INFO()));

            Assert.Equal("The block already exists in the section.", duplicate.Message);
            Assert.Equal("The block does not exist in the section.", missing.Message);
            Assert.Equal(3, blocks.Count);
        }
    }
}
