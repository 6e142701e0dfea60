using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Answers, from the message loop of a modal dialog, each dialog that the forms under test open,
    /// in order, and keeps their titles; a dialog with no answer left is closed.
    /// </summary>
    internal class Dialogs : IDisposable
    {
        public List<string> Titles = new List<string>();

        private Queue<Action<Form>> answers;

        private List<Form> seen = new List<Form>();

        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public Dialogs(params Action<Form>[] answers)
        {
            this.answers = new Queue<Action<Form>>(answers);
            this.timer.Interval = 50;
            this.timer.Tick += this.timer_Tick;
            this.timer.Start();
        }

        /// <summary>
        /// Runs a test's steps on a thread of their own: Application.Exit, which MainForm calls once
        /// it is closed, ends every later message loop of the thread that it ran on.
        /// </summary>
        public static void OnOwnThread(Action steps)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    steps();
                }
                catch (Exception exc)
                {
                    error = exc;
                }
            });
            thread.Start();
            thread.Join();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static Action<Form> Password(string password)
        {
            return form => Fill(form, "passwordTxt", password, "okBtn");
        }

        /// <summary>
        /// Types the text into the named box and clicks the named button.
        /// </summary>
        public static void Fill(Form form, string boxName, string text, string buttonName)
        {
            form.Controls.Find(boxName, true)[0].Text = text;
            ((Button)form.Controls.Find(buttonName, true)[0]).PerformClick();
        }

        /// <summary>
        /// Clicks an item of the main menu, e.g. 1, 0 for 工具 → 选项.
        /// </summary>
        public static void ClickMenu(Form form, int menu, int item)
        {
            ((ToolStripMenuItem)form.MainMenuStrip.Items[menu]).DropDownItems[item].PerformClick();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !this.seen.Contains(f)).ToList())
            {
                this.seen.Add(form);
                this.Titles.Add(form.Text);
                Action<Form> answer = this.answers.Count > 0 ? this.answers.Dequeue() : f => f.Close();
                // Posted, so that the timer can answer a dialog that the answer itself opens.
                form.BeginInvoke(answer, form);
            }
        }

        public void Dispose()
        {
            this.timer.Dispose();
        }
    }
}
