using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace D03.Tests
{
    /// <summary>
    /// Answers the modal boxes a handler opens: a WinForms timer on the test's thread
    /// finds each open modal form and gives it the answer chosen for it.
    /// </summary>
    static class Dialogs
    {
        /// <summary>Text of a message box (Mono keeps it in the form's msgbox_text field), else the form's caption.</summary>
        public static string TextOf(Form form)
        {
            // When the field is absent the caption is used instead.
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field != null ? (string)field.GetValue(form) : form.Text;
        }

        /// <summary>Runs action; each modal form is answered by decide (None: not yet). Returns the texts seen.</summary>
        public static List<string> Answer(Action action, Func<Form, string, DialogResult> decide)
        {
            List<string> seen = new List<string>();
            HashSet<Form> known = new HashSet<Form>();
            // A WinForms timer ticks on this thread's message loop, and ShowDialog runs that loop,
            // so ticks still arrive while a handler waits on a modal box.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Copied first, because answering a form closes it and changes
                // Application.OpenForms during the loop.
                foreach (Form form in new List<Form>(OpenForms()))
                {
                    // The main form and hidden forms are not answered.
                    if (!form.Modal || !form.Visible)
                    {
                        continue;
                    }
                    string text = TextOf(form);
                    // Each box's text is recorded once, however many ticks decide returns None for
                    // it.
                    if (known.Add(form))
                    {
                        seen.Add(text);
                    }
                    DialogResult answer = decide(form, text);
                    if (answer != DialogResult.None)
                    {
                        // Forgotten after answering so that a reopened instance is recorded again.
                        known.Remove(form);
                        // Setting DialogResult on a modal form closes it.
                        form.DialogResult = answer;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopped in finally so a failing action leaves no timer answering later tests'
                // boxes.
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }

        /// <summary>Every box answered OK.</summary>
        public static List<string> AnswerOk(Action action)
        {
            return Answer(action, (form, text) => DialogResult.OK);
        }

        /// <summary>Answers a Save/Open file box with a full path: types it and presses Save/Open.</summary>
        public static DialogResult ChooseFile(Form form, string path)
        {
            // The file name box is the first control whose exact type is ComboBox in DropDown
            // style.
            foreach (Control control in form.Controls)
            {
                ComboBox box = control as ComboBox;
                if (box != null && box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    box.Text = path;
                    break;
                }
            }
            foreach (Control control in form.Controls)
            {
                if (control is Button && (control.Text == "Save" || control.Text == "Open"))
                {
                    ((Button)control).PerformClick();
                }
            }
            // None keeps Answer from setting DialogResult; the pressed button closes the box
            // itself.
            return DialogResult.None;
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }
    }
}
