/*
 * Exercises the reboot prompt on files written by Machine.Reset: each test builds a fresh form,
 * finds its controls by name and checks texts, buttons, the countdown and window mirroring.
 * Anything done while the prompt is up runs from its Shown event, because ShowDialog blocks until
 * the form closes. Private members are reached through reflection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Agent.Tests
{
    /// <summary>
    /// These open the prompt, so they need a display (xvfb-run).
    /// </summary>
    public class FormRebootTests
    {
        static FormReboot Prompt(params string[] config)
        {
            // The files are written before the form is built, because the texts and mirroring
            // checked below are read without the form ever being shown.
            Machine.Reset(5, config);
            return new FormReboot();
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; with no match the index throws, and a control of
            // another type fails the cast.
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Shows the prompt, does what is asked once it is shown, and returns its answer.
        /// </summary>
        static DialogResult Answer(FormReboot form, Action<FormReboot> whenShown)
        {
            // The handler must end the dialog, by a click or by setting DialogResult, or
            // ShowDialog never returns.
            form.Shown += (sender, e) => whenShown(form);
            return form.ShowDialog();
        }

        [Fact]
        public void TheTextsComeFromTheResources()
        {
            FormReboot form = Prompt("[OtherInfo]", "Culture=en");

            Assert.Equal("Restart", form.Text);
            Assert.Equal("A new certificate has been downloaded. The computer must restart to use it.", Find<Label>(form, "labelInfo").Text);
            Assert.Equal("The computer restarts in", Find<Label>(form, "labelRemain").Text);
            Assert.Equal("seconds.", Find<Label>(form, "labelSecond").Text);
            Assert.Equal("Prompt", Find<GroupBox>(form, "groupBoxPrompt").Text);
            Assert.Equal("Reboot Now", Find<Button>(form, "buttonReboot").Text);
            Assert.Equal("Cancel", Find<Button>(form, "buttonCancel").Text);
        }

        [Fact]
        public void TheButtonsAnswerOkAndCancel()
        {
            Assert.Equal(DialogResult.OK, Answer(Prompt(), form => Find<Button>(form, "buttonReboot").PerformClick()));
            Assert.Equal(DialogResult.Cancel, Answer(Prompt(), form => Find<Button>(form, "buttonCancel").PerformClick()));
        }

        [Fact]
        public void TheCountdownFromThirtyEndsInOk()
        {
            FormReboot form = Prompt();
            Label time = Find<Label>(form, "labelTime");
            MethodInfo tick = typeof(FormReboot).GetMethod("timer_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal("30", time.Text);

            string afterOneTick = null;
            DialogResult answer = Answer(form, shown =>
            {
                // One tick takes the label from 30 to 29; writing 0 into it then makes the next
                // tick close the form with OK, as the count is taken from the label.
                tick.Invoke(shown, new object[] { null, EventArgs.Empty });
                afterOneTick = time.Text;
                time.Text = "0";
                tick.Invoke(shown, new object[] { null, EventArgs.Empty });
            });
            Assert.Equal("29", afterOneTick);
            Assert.Equal(DialogResult.OK, answer);
        }

        [Fact]
        public void HideButtonHidesBothButtonsOnce()
        {
            // The flag is static, so the test expects the prompt to clear it after hiding the
            // buttons, which leaves later prompts with both buttons.
            TCEngine.m_bHideButton = true;
            bool rebootVisible = true, cancelVisible = true;
            Answer(Prompt(), form =>
            {
                rebootVisible = Find<Button>(form, "buttonReboot").Visible;
                cancelVisible = Find<Button>(form, "buttonCancel").Visible;
                // With both buttons hidden, setting DialogResult is what closes the modal form.
                form.DialogResult = DialogResult.Cancel;
            });

            Assert.False(rebootVisible);
            Assert.False(cancelVisible);
            Assert.False(TCEngine.m_bHideButton);
        }

        [Fact]
        public void RightToLeftMirrorsTheWindow()
        {
            PropertyInfo createParams = typeof(Control).GetProperty("CreateParams", BindingFlags.NonPublic | BindingFlags.Instance);
            const int WS_EX_LAYOUTRTL = 0x400000;

            FormReboot form = Prompt("[OtherInfo]", "RightToLeft=True");
            // Masking keeps only the mirroring bit, so the result is the bit itself for
            // RightToLeft=True and 0 for False.
            Assert.Equal(WS_EX_LAYOUTRTL, ((CreateParams)createParams.GetValue(form)).ExStyle & WS_EX_LAYOUTRTL);

            form = Prompt("[OtherInfo]", "RightToLeft=False");
            Assert.Equal(0, ((CreateParams)createParams.GetValue(form)).ExStyle & WS_EX_LAYOUTRTL);
        }
    }
}
