/*
 * Sets up xUnit plumbing for the D03 main window. A fixture starts socat, which joins a
 * pseudo-terminal at a temp path to a Python board script. A wrapper resets the shared CGlobalVar
 * serial and DAC settings, then builds FormMain300 and reaches its private fields and handlers by
 * reflection. Tests in the "board" collection share one fixture, so they reuse one port and one
 * environment file, which SetApplied rewrites whenever a test wants new conditions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using D03;
using Xunit;

namespace D03.Tests
{
    /// <summary>
    /// The board stand-in (stubs/board/board.py) behind socat on a pty, shared by the tests that
    /// talk to modules: modules 1-4 present, module 4 with a blank ID block.
    /// </summary>
    public sealed class BoardFixture : IDisposable
    {
        public readonly string Com;
        public readonly string EnvFile;
        private readonly Process m_socat;

        public BoardFixture()
        {
            // The process id in the tag keeps concurrent test processes from sharing the pty link
            // and the env file.
            string tag = "d03-test-" + Process.GetCurrentProcess().Id;
            Com = Path.Combine(Path.GetTempPath(), tag + "-com");
            EnvFile = Path.Combine(Path.GetTempPath(), tag + "-env.txt");
            // Writes the file before socat starts, so it already holds P=0 and T=25 when the
            // script is launched with --env pointing at it.
            SetApplied(0, 25);
            string board = Path.Combine(Station.RepoRoot, "stubs", "board", "board.py");
            ProcessStartInfo info = new ProcessStartInfo("socat",
                string.Format("pty,raw,echo=0,link={0} \"EXEC:python3 {1} --modules 1-4 --blank 4 --env {2}\"", Com, board, EnvFile));
            info.UseShellExecute = false;
            m_socat = Process.Start(info);
            // Waits up to 100 × 50 ms = 5 s for the link to appear; if it never does, the
            // constructor still returns without error.
            for (int i = 0; i < 100 && !File.Exists(Com); i++)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>Pressure and temperature the stand-in applies from now on.</summary>
        public void SetApplied(double p, double t)
        {
            // InvariantCulture keeps the decimal point a dot, e.g. SetApplied(101.5, 25) writes
            // "P=101.5\nT=25\n" even under a comma locale.
            File.WriteAllText(EnvFile, string.Format(System.Globalization.CultureInfo.InvariantCulture, "P={0}\nT={1}\n", p, t));
        }

        public void Dispose()
        {
            // Kill throws if socat has already exited; the exception is swallowed so the rest of
            // the cleanup still runs.
            try { m_socat.Kill(); } catch { }
            File.Delete(EnvFile);
            // Also removes the files the form may have written beside the executable, so later
            // runs start without them.
            foreach (string name in Station.ProgramFiles)
            {
                File.Delete(Station.FileBeside(name));
            }
        }
    }

    /// <summary>
    /// Tests marked [Collection("board")] share one BoardFixture instance and do not run in
    /// parallel with each other.
    /// </summary>
    [CollectionDefinition("board")]
    public class BoardCollection : ICollectionFixture<BoardFixture>
    {
    }

    /// <summary>
    /// FormMain300 as Program.Main builds it, with the program's files beside it fresh, and access
    /// to its controls and handlers.
    /// </summary>
    public sealed class Station : IDisposable
    {
        public static readonly string[] ProgramFiles = { "DefaultMain.cfg", "MainCalSet.ini", "SetDacRef.ini", "CalData.zls", "DefaultFacCfg.cfg" };
        public readonly FormMain300 Form;

        public static string RepoRoot
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // Climbs one parent per pass from the output directory; TrimEnd stops a trailing
                // separator from making GetDirectoryName return the same directory.
                while (!File.Exists(Path.Combine(dir, "stubs", "board", "board.py")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                }
                return dir;
            }
        }

        /// <summary>Puts the shipped files beside the program and removes what it wrote before.</summary>
        public static void FreshFiles()
        {
            foreach (string name in ProgramFiles)
            {
                File.Delete(Path.Combine(Application.StartupPath, name));
            }
            // Only these two are restored, from copies in the test output directory and only when
            // present; the other three stay absent.
            foreach (string name in new[] { "DefaultFacCfg.cfg", "CalData.zls" })
            {
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
                if (File.Exists(shipped))
                {
                    File.Copy(shipped, Path.Combine(Application.StartupPath, name), true);
                }
            }
        }

        /// <summary>A new main window on the given port (null: a port that is not there), by default with fresh files.</summary>
        public Station(string com, bool fresh = true)
        {
            if (fresh)
            {
                FreshFiles();
            }
            // Closes the shared port left open by an earlier Station before the port settings are
            // replaced.
            CGlobalVar.m_SerialComu.m_SerialMain.Close();
            CGlobalVar.stic_strCom = com ?? "/dev/d03-no-such-port";
            CGlobalVar.stic_strBps = "9600";
            CGlobalVar.stic_strParity = "None";
            // New read and write RAM objects, so no values from a previous window carry over.
            CGlobalVar.RamCFG_300_W = new tag_RAM(49);
            CGlobalVar.RamCFG_300_R = new tag_RAM(49);
            // Set before the form is built, so every Station starts with the same DAC limits.
            CGlobalVar.DAC_MinV = 1894;
            CGlobalVar.DAC_MaxV = 9984;
            CGlobalVar.DAC_MinI = 2082;
            CGlobalVar.DAC_MaxI = 9984;
            Form = new FormMain300();
        }

        public T Get<T>(string field)
        {
            // A wrong field name makes GetField return null, and the call then throws
            // NullReferenceException.
            return (T)typeof(FormMain300).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public void Set(string field, object value)
        {
            typeof(FormMain300).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, value);
        }

        public object Call(string method, params object[] args)
        {
            try
            {
                Type[] types = Array.ConvertAll(args, a => a == null ? typeof(object) : a.GetType());
                // Tries the overload matching the runtime types of args, with null counted as
                // object; failing that, it looks up by name alone, which throws
                // AmbiguousMatchException when several overloads exist.
                MethodInfo info = typeof(FormMain300).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, types, null)
                    ?? typeof(FormMain300).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
                return info.Invoke(Form, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the method's own exception so assertions see its type; the stack trace
                // restarts here.
                throw e.InnerException;
            }
        }

        /// <summary>Runs an event handler the way a click runs it.</summary>
        public void Click(string handler)
        {
            Call(handler, Form, EventArgs.Empty);
        }

        public string Text(string control)
        {
            return Get<Control>(control).Text;
        }

        public ListView List
        {
            get { return Get<ListView>("m_listView_main"); }
        }

        public string Cell(int row, int column)
        {
            // Column 0 is the item's own text, because SubItems[0] is the item itself.
            return List.Items[row].SubItems[column].Text;
        }

        public void Dispose()
        {
            CGlobalVar.m_SerialComu.m_SerialMain.Close();
            Form.Dispose();
        }

        /// <summary>Selects a combo box item by its text, as the operator does.</summary>
        public void Select(string combo, string text)
        {
            ComboBox box = Get<ComboBox>(combo);
            // IndexOf gives -1 for text not in the list, which clears the selection instead of
            // throwing.
            box.SelectedIndex = box.Items.IndexOf(text);
        }

        public void Type(string edit, string text)
        {
            Get<TextBox>(edit).Text = text;
        }

        /// <summary>A control of any form by its name.</summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants; throws IndexOutOfRangeException when no control has the
            // name and takes the first when several do.
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static string FileBeside(string name)
        {
            return Path.Combine(Application.StartupPath, name);
        }
    }
}
