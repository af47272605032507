using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

namespace DaldaLia.Tests
{
    /// <summary>The commands that read and write the drawing.</summary>
    public class DrawingTests
    {
        [Fact]
        public void PZ2DrawsARedLineThatTheScreenLists()
        {
            string output = Cad.Run(null, "PZ2", "0,0", "3,4");
            Assert.Contains("Linie gezeichnet!", output);
            // The listing shows the new line's object id in parentheses, its end points and colour
            // index 1.
            Assert.Contains("(7) Line (0,0,0) - (3,4,0) Farbe 1", output);
            Line line = Cad.Model<Line>().Single();
            Assert.Equal("(0,0,0) (3,4,0) 1", line.StartPoint + " " + line.EndPoint + " " + line.ColorIndex);
        }

        [Fact]
        public void PZ3DrawsTheLineBetweenTwoPoints()
        {
            Cad.Run(null, "PZ3", "1,1", "4,5");
            Line line = Cad.Model<Line>().Single();
            Assert.Equal("(1,1,0) (4,5,0)", line.StartPoint + " " + line.EndPoint);
        }

        [Fact]
        public void OZ1ReportsThePickedObjectAfterRefusingANumberThatNamesNone()
        {
            // "99" names no object, so the prompt repeats, and the next answer "(8)" is accepted.
            string output = Cad.Run(Cad.TwoLines, "OZ1", "99", "(8)");
            Assert.Contains("Objekt zeigen [TEst/Tor]: 99\nKein Objekt gefunden.", output);
            Assert.Contains("Objekt mit ID: (8)", output);
        }

        [Fact]
        public void ObjektZeigenCountsTheSelectionOrReportsNone()
        {
            // Three runs in one session cover a two-object selection, an empty answer and Escape.
            // The asserts use Contains, so their order does not tie each message to a particular
            // run.
            string output = Cad.Run(Cad.TwoLines, "ObjektZeigen", "7 8", "ObjektZeigen", "", "ObjektZeigen", "\u001b");
            Assert.Contains("ObjectID: (7)\nAnzahl der Objekte: 2", output);
            Assert.Contains("Befehl abgebrochen!", output);
            Assert.Contains("Leider keine Objekte gewählt!", output);
        }

        [Fact]
        public void GARLENIAMtextAndMtextTestAddTheExampleText()
        {
            Cad.Run(null, "GARLENIAMtext", "MtextTest");
            // Both commands add the same text at the origin, so a count of 2 shows that each added
            // exactly one.
            Assert.Equal(2, Cad.Model<MText>().Count(t => t.Location.ToString() == "(0,0,0)"
                && t.Contents == "This is an example of adding MTEXT to modelspace of the active drawing in the editor"));
        }

        [Fact]
        public void WABListsTheNamedBlocksWithoutLayouts()
        {
            string output = Cad.Run(Cad.Blocks, "WAB");
            Assert.Contains("Befehl: WAB\nPfeil\nSchild\n", output);
            // Names containing "_Space" are layout blocks, so their absence shows those are
            // skipped.
            Assert.DoesNotContain("_Space", output);
        }

        [Fact]
        public void WAARListsTheAttributesOfTheBlockReferences()
        {
            string output = Cad.Run(Cad.Blocks, db =>
            {
                BlockReference reference = new BlockReference(new Point3d(1, 1, 0), Cad.Block("Schild").ObjectId);
                // The reference goes into model space before its two attributes are appended, so
                // WAAR finds it together with its attributes.
                Cad.Block(BlockTableRecord.ModelSpace).AppendEntity(reference);
                reference.AppendAttribute(new AttributeReference { Tag = "NR", TextString = "7" });
                reference.AppendAttribute(new AttributeReference { Tag = "TEXT", TextString = "Tür" });
            }, "WAAR");
            Assert.Contains("Blockname: Schild\nNR - 7\nTEXT - Tür", output);
        }

        static string Betonpruefung(string textPoint, string direction, params string[] readings)
        {
            // Answer order: the command, centre "0,0", the text point, the readings, an empty line
            // that ends the readings, then the direction.
            return Cad.Run(null, new[] { "Betonprüfung", "0,0", textPoint }.Concat(readings).Concat(new[] { "", direction }).ToArray());
        }

        [Fact]
        public void BetonpruefungGivesTheClassAndDrawsCircleHatchAndText()
        {
            // Sum 30+32+34 = 96 and the mean is 32; direction "o" corrects this to Rm 27, which
            // falls in C 20/25.
            string output = Betonpruefung("5,1", "o", "30", "32", "34");
            Assert.Contains("Summe = 96, berechneter Mittelwert Rm = 27\nBetongüte = C 20/25", output);
            Circle circle = Cad.Model<Circle>().Single();
            // A unit circle at the centre; the text sits 1.5 to its right with MiddleLeft
            // attachment, because the text point (5,1) lies to the right.
            Assert.Equal("(0,0,0) 1", circle.Center + " " + circle.Radius);
            Assert.Contains("Hatch Muster SOLID Rand " + circle.ObjectId, output);
            MText text = Cad.Model<MText>().Single();
            Assert.Equal("C 20/25 %%p6 (1.5,0,0) 2 MiddleLeft", text.Contents + " " + text.Location + " " + text.TextHeight + " " + text.Attachment);
        }

        [Fact]
        public void BetonpruefungTakesHorrizontalOnEnterAndDrawsNothingAfterEsc()
        {
            // An empty direction leaves the mean 32 uncorrected, which gives C 25/30.
            Assert.Contains("Rm = 32\nBetongüte = C 25/30", Betonpruefung("5,1", "", "30", "32", "34"));
            // Escape at the readings prompt ends the command before anything is drawn.
            Cad.Run(null, "Betonprüfung", "0,0", "5,1", "30", "\u001b");
            Assert.Empty(Cad.Model<Entity>());
        }

        /// <summary>
        /// The same reading maps to different Rm values by direction, e.g. 24 gives 18 for "o", 27
        /// for "u" and 20 for "b". With "h", 14 and 62 stay unchanged. Below C 12/15 the text
        /// starts with a warning.
        /// </summary>
        [Theory]
        [InlineData("14", "h", 14, "ACHTUNG! Güte schlechter als C 12/15 %%p4\\A1;{\\H0.68x;\\S5^;}")]
        [InlineData("24", "o", 18, "C 12/15 %%p4\\A1;{\\H0.68x;\\S5^;}")]
        [InlineData("40", "o", 36, "C 25/30 %%p6\\A1;{\\H0.68x;\\S5^;}")]
        [InlineData("50", "o", 47, "C 35/45 %%p7")]
        [InlineData("60", "o", 58, "C 45/55 %%p7\\A1;{\\H0.68x;\\S5^;}")]
        [InlineData("24", "u", 27, "C 20/25 %%p6")]
        [InlineData("40", "u", 42, "C 30/37 %%p7")]
        [InlineData("24", "b", 20, "C 16/20 %%p6")]
        [InlineData("30", "b", 27, "C 20/25 %%p6")]
        [InlineData("50", "b", 48, "C 35/45 %%p7")]
        [InlineData("30", "n", 32, "C 25/30 %%p6\\A1;{\\H0.68x;\\S5^;}")]
        [InlineData("50", "n", 51, "C 40/50 %%p7\\A1;{\\H0.68x;\\S5^;}")]
        [InlineData("62", "h", 62, "C 50/60 %%p8")]
        public void BetonpruefungCorrectsEachDirectionAndBandAndClassifies(string reading, string direction, int rm, string text)
        {
            Assert.Contains("Rm = " + rm + "\n", Betonpruefung("5,1", direction, reading));
            Assert.Equal(text, Cad.Model<MText>().Single().Contents);
        }

        /// <summary>
        /// The text goes 1.5 from the centre on the side of the text point, with its attachment
        /// facing the circle.
        /// </summary>
        [Theory]
        [InlineData("-5,1", "(-1.5,0,0) MiddleRight")]
        [InlineData("1,5", "(0,1.5,0) BottomCenter")]
        [InlineData("1,-5", "(0,-1.5,0) TopCenter")]
        public void BetonpruefungPutsTheTextTowardsTheTextPoint(string textPoint, string placed)
        {
            Betonpruefung(textPoint, "", "30");
            MText text = Cad.Model<MText>().Single();
            Assert.Equal(placed, text.Location + " " + text.Attachment);
        }
    }
}
