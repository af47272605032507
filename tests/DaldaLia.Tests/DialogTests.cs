/*
 * Drives each command's modal dialog the way a user would. A WinForms timer is started before the
 * command runs, and its first tick that finds a visible open form stops the timer and hands that
 * form to an answer action. The action fills controls and clicks a button. Each test then checks
 * the text the command echoed and the entities left in model space. Choose also copies the combo
 * box items into a field, so a test can assert what the dialog offered.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace DaldaLia.Tests
{
    /// <summary>The dialogs, answered from a timer as a user would answer them.</summary>
    public class DialogTests
    {
        /// <summary>
        /// Starts the timer before Cad.Run, because the command blocks inside its dialog and only
        /// ticks that fire during that time can answer it.
        /// </summary>
        static string RunAnswering(Action<Form> answer, string drawing, params string[] lines)
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                        if (form.Visible)
                        {
                            // Stopping first means each run answers one form only; a later tick
                            // cannot click into the same or a following dialog.
                            timer.Stop();
                            answer(form);
                            // Leaves the loop right after answering, since the answer may close
                            // the form and so change Application.OpenForms.
                            return;
                        }
                };
                timer.Start();
                // The using block disposes the timer once Cad.Run returns; if no form ever became
                // visible, the timer ticks harmlessly until then.
                return Cad.Run(drawing, lines);
            }
        }

        static T Control<T>(Form form, string name) where T : Control
        {
            // Searching all children finds controls inside nested containers. Single throws when
            // the name is missing or found twice, so a renamed control fails the test at once.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>What the block list offered when it was answered.</summary>
        string offered;

        Action<Form> Choose(string block)
        {
            return form =>
            {
                // Reads the items before setting Text, so offered holds the list as shown; for
                // Cad.Blocks this is "Pfeil Schild".
                offered = string.Join(" ", Control<ComboBox>(form, "cmbBlockName").Items.Cast<string>());
                Control<ComboBox>(form, "cmbBlockName").Text = block;
                Control<Button>(form, "btnOK").PerformClick();
            };
        }

        [Fact]
        public void BlocklisteInsertsTheChosenBlockWithItsAttributesTurned()
        {
            string output = RunAnswering(Choose("Schild"), Cad.Blocks, "Blockliste");
            Assert.Equal("Pfeil Schild", offered);
            Assert.Contains("Sie haben sich für OK entschieden!", output);
            Assert.Contains("Der Blockname ist: Schild - " + Cad.Block("Schild").ObjectId, output);
            Assert.Contains("Block gezeichnet!", output);
            BlockReference reference = Cad.Model<BlockReference>().Single();
            Assert.Equal("(0,0,0) 1", reference.Position + " " + reference.Rotation);
            Assert.Equal(new[] { "NR 123 (0,0,0) 1", "TEXT 123 (1.2622064772,-0.8104534588,0) 1" },
                reference.Select(id => (AttributeReference)id.Open(OpenMode.ForRead)).Select(a => a.Tag + " " + a.TextString + " " + a.Position + " " + a.Rotation));
        }

        [Fact]
        public void BlocklisteAbbrechenInsertsNothing()
        {
            string output = RunAnswering(form => Control<Button>(form, "btnCancel").PerformClick(), Cad.Blocks, "Blockliste");
            Assert.DoesNotContain("Block gezeichnet!", output);
            Assert.Empty(Cad.Model<Entity>());
        }

        [Fact]
        public void MessenExListePlacesTheChosenBlockAlongTheLine()
        {
            // Expects three blocks 3 units apart at x = 4, 7 and 10, the last at the line's end
            // point (10,0).
            RunAnswering(Choose("Pfeil"), Cad.TwoLines + Cad.Blocks, "MessenEx", "7", "1,0", "10,0", "l", "Nein", "3", "");
            Assert.Equal("(4,0,0) (7,0,0) (10,0,0)", string.Join(" ", Cad.Model<BlockReference>().Select(b => b.Position)));
            Assert.All(Cad.Model<BlockReference>(), b => Assert.Equal(Cad.Block("Pfeil").ObjectId, b.BlockTableRecord));
        }

        [Fact]
        public void MessenTeilenReportsOkAndEndsEitherWay()
        {
            // With OK the confirmation line comes straight before the end line; with Cancel only
            // the end line is printed.
            string output = RunAnswering(form => Control<Button>(form, "btnOK").PerformClick(), null, "MessenTeilen");
            Assert.Contains("Sie haben sich für OK entschieden!\nMessenTeilen - ENDE", output);
            output = RunAnswering(form => Control<Button>(form, "btnCancel").PerformClick(), null, "MessenTeilen");
            Assert.DoesNotContain("entschieden", output);
            Assert.Contains("MessenTeilen - ENDE", output);
        }
    }
}
