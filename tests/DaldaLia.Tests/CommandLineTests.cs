/*
 * Drives the plug-in's greeting, command lookup and prompt commands through Cad.Run, which opens a
 * fresh drawing, types the given lines with echo on and returns the whole transcript. Each test
 * then asserts on substrings of that transcript, and several commands are often chained in one
 * run. One test skips the host and drives the plug-in's prompt wrapper directly against
 * CommandLine.
 */
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using InputPrompts = DaldaLia.ApplicationServices.CommandLinePrompts;

namespace DaldaLia.Tests
{
    /// <summary>Start and the prompts: keywords, the default on Enter, no match, Esc.</summary>
    public class CommandLineTests
    {
        [Fact]
        public void LoadingPrintsTheNotice()
        {
            Assert.Contains("SoltaTec's Tools werden geladen ...", Cad.Run(null));
        }

        [Fact]
        public void HelloWorldGivesTheSign()
        {
            Assert.Contains("Sign von -5 ist -1!", Cad.Run(null, "HelloWorld", "-5"));
        }

        [Fact]
        public void HelloNameGreets()
        {
            Assert.Contains("Hello Anna!\nDer PromptResult war: OK!", Cad.Run(null, "HelloName", "Anna"));
        }

        [Fact]
        public void CommandNamesIgnoreCaseAndUnknownOnesAreReported()
        {
            // The host looks commands up ignoring case, so helloworld runs HelloWorld, while an
            // unknown name is reported and the loop goes on to the next line.
            string output = Cad.Run(null, "helloworld", "7", "gibtsnicht");
            Assert.Contains("Sign von 7 ist 1!", output);
            Assert.Contains("Unbekannter Befehl \"gibtsnicht\"", output);
        }

        [Fact]
        public void GK1MatchesAKeywordRefusesOtherWordsAndReportsNoMatchAndTheCancel()
        {
            // Each GK1 outcome is only checked for presence in the shared transcript, so the order
            // of the assertions is free.
            string output = Cad.Run(null, "GK1", "ja", "GK1", "vielleicht", "n", "GK1", "", "GK1", "\u001b");
            Assert.Contains("KW - Benutzeingabe war Schlüsselwort: Ja", output);
            Assert.Contains("KW - Benutzeingabe war Schlüsselwort: Nein", output);
            Assert.Contains("None - Falsches Schlüsselwort! ", output);
            Assert.Contains("ESC - Benutzer hat abgebrochen", output);
        }

        [Fact]
        public void GK2AndGK3TakeAKeywordOrAnyWord()
        {
            string output = Cad.Run(null, "GK2", "n", "GK2", "hallo", "GK3", "n", "GK3", "vielleicht");
            Assert.Contains("Ihre eingabe war: Nein\n", output);
            Assert.Contains("Ihre eingabe war: hallo\n", output);
            Assert.Contains("Your answer was: No!", output);
            Assert.Contains("Your answer was: vielleicht!", output);
        }

        [Fact]
        public void AKeywordTypedAfterGetKeywordIsMatchedAnew()
        {
            Cad.Open(null);
            // Nothing from Host.Run sets up the command line here, so the test opens a drawing and
            // sets CommandLine.In and Out itself; GetKeyword reads ja, then GetPoint reads nein.
            CommandLine.In = new StringReader("ja\nnein\n");
            CommandLine.Out = new StringWriter();
            InputPrompts prompts = new InputPrompts { KeyWordList = "Ja Nein", UseKeyWordList = true };
            prompts.InitializeUserInput();
            string keyword = "";
            prompts.GetKeyword("Zeigen", ref keyword);
            Point3d point;
            Assert.Equal(InputPrompts.PromptResult.KeyWord, prompts.GetPoint("Punkt", out point));
            // The keyword must come from the second answer, Nein, and not stay from the first.
            Assert.Equal("Nein", prompts.KeyWord);
        }

        [Fact]
        public void PZ3TakesKeywordsAtBothPointsWithTheDefaultOnEnter()
        {
            // The three runs answer tor at the first point, a point and then Enter at the second,
            // and a cancel; the last check requires that none of them drew a line.
            string output = Cad.Run(null, "PZ3", "tor", "PZ3", "1,1", "", "PZ3", "\u001b");
            Assert.Contains("Benutzeingabe war Schlüsselwort: Tor", output);
            Assert.Contains("Benutzeingabe war Schlüsselwort: Furz", output);
            Assert.Contains("Benutzer hat abgebrochen", output);
            Assert.Empty(Cad.Model<Autodesk.AutoCAD.DatabaseServices.Line>());
        }

        [Fact]
        public void OZ1TakesAKeywordOrTheCancel()
        {
            // The typed te is expected to give TEst, as it covers that keyword's two leading
            // capitals.
            string output = Cad.Run(null, "OZ1", "te", "OZ1", "\u001b");
            Assert.Contains("Benutzeingabe war Schlüsselwort: TEst", output);
            Assert.Contains("Benutzer hat abgebrochen", output);
        }
    }
}
