using System;
using System.Windows.Forms;
using Xunit;

namespace DaldaLia.Tests
{
    /// <summary>The dialogs, closed from a timer as a user would close them.</summary>
    public class DialogTests
    {
        static string RunAnswering(Action<Form> answer, string drawing, params string[] lines)
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                        if (form.Visible)
                        {
                            timer.Stop();
                            answer(form);
                            return;
                        }
                };
                timer.Start();
                return Cad.Run(drawing, lines);
            }
        }

        static void Press(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        [Fact]
        public void MessenTeilenShowsTheDialogAndReportsOk()
        {
            string output = RunAnswering(form => Press(form, "btnOK"), null, "MessenTeilen");
            Assert.Contains("Sie haben sich für OK entschieden!", output);
            Assert.Contains("MessenTeilen - ENDE", output);
        }
    }
}
