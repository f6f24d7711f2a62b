using DevExpress.Xpo;
using K3Daten;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace K3FileManager.Tests
{
    // Starts the program through its Main on one UI thread; tests act on its window as a user would.
    public static class Ui
    {
        public static readonly Form Window;
        public static FileManager Manager => FileManager.Instance();

        static Ui()
        {
            Thread thread = new Thread(() => typeof(FileManager).Assembly.EntryPoint.Invoke(null, null)) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The control loads itself on its Load event. Until the window's Load events are over, Mono's Invoke runs a call
            // at once on the calling thread, beside the UI thread's own work: wait until the window takes calls.
            if (!SpinWait.SpinUntil(() => FileManager._instance?.Parent is Form form && form.InvokeRequired, 60000))
                throw new TimeoutException("The program's window did not open within a minute.");
            Window = (Form)FileManager._instance.Parent;
        }

        public static T Run<T>(Func<T> f)
        {
            if (!Window.InvokeRequired) return f();
            IAsyncResult call = Window.BeginInvoke(f);
            if (!call.AsyncWaitHandle.WaitOne(60000)) throw new TimeoutException("The program's window did not answer within a minute.");
            return (T)Window.EndInvoke(call);
        }

        public static void Run(Action a) => Run(() => { a(); return true; });

        // An action that opens a dialog; the test answers the dialog, then waits for the action to end.
        public class Pending
        {
            internal readonly TaskCompletionSource<bool> Done = new TaskCompletionSource<bool>();

            public void Wait() => Assert.True(Done.Task.Wait(30000), "The action did not end within 30 s: a dialog of it is still open.");
        }

        public static Pending Begin(Action a)
        {
            Pending pending = new Pending();
            Window.BeginInvoke((Action)(() =>
            {
                try { a(); pending.Done.SetResult(true); }
                catch (Exception e) { pending.Done.SetException(e); }
            }));
            return pending;
        }

        public static Form WaitForDialog()
        {
            Form dialog = null;
            SpinWait.SpinUntil(() => (dialog = Run(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Window && f.Visible))) != null, 20000);
            Assert.NotNull(dialog);
            return dialog;
        }

        public static T Find<T>(Control root, Func<T, bool> match = null) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T t && (match == null || match(t))) return t;
                T inner = Find(c, match);
                if (inner != null) return inner;
            }
            return null;
        }

        public static void Click(Control root, string text) => Run(() => Find<Button>(root, b => b.Text.Replace("&", "") == text).PerformClick());

        // Answers the next dialog with one of its buttons.
        public static void Answer(string button) => Click(WaitForDialog(), button);

        // Types the file names into the open file dialog and opens them.
        public static void OpenFiles(params string[] paths)
        {
            Form dialog = WaitForDialog();
            Run(() => Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = string.Join(" ", paths.Select(p => "\"" + p + "\"")));
            Click(dialog, "Open");
        }

        // Walks the folder dialog's tree from "My Computer" down to the folder and confirms it.
        public static void ChooseFolder(string path)
        {
            Form dialog = WaitForDialog();
            Run(() =>
            {
                TreeView tree = Find<TreeView>(dialog);
                TreeNode node = tree.Nodes[0].Nodes[1];
                string current = null;
                foreach (string part in path.Split('/'))
                {
                    current = current == null ? "/" : current.TrimEnd('/') + "/" + part;
                    node.Expand();
                    node = node.Nodes.Cast<TreeNode>().First(n => (n.Tag as string) == current || n.Text == part);
                }
                tree.SelectedNode = node;
            });
            Click(dialog, "OK");
        }

        public static T Field<T>(string name) => (T)typeof(FileManager).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Manager);

        public static List<T> All<T>() where T : DevExpress.Xpo.XPLiteObject => Run(() => new XPQuery<T>(XpoDefault.Session).ToList());

        public static string NewFolder(params string[] files)
        {
            string dir = Path.Combine(Path.GetTempPath(), "k3test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, file)));
                File.WriteAllText(Path.Combine(dir, file), "Inhalt von " + file + new string('x', 500));
            }
            return dir;
        }

        public static object Call(string handler, params object[] args) =>
            Run(() => typeof(FileManager).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Manager, args));

        // Empties the store and reloads the grid.
        public static void Reset() => Run(() =>
        {
            foreach (Type t in new[] { typeof(centralGeneratedDocuments), typeof(centralGeneratedDocumentsResolved), typeof(centralStorageEngine), typeof(tblTeilnehmer), typeof(tblTarifeTeilnehmer) })
                XpoDefault.Session.Delete(((System.Collections.IEnumerable)Activator.CreateInstance(typeof(XPQuery<>).MakeGenericType(t), XpoDefault.Session)).Cast<object>().ToList());
            Manager.loadForm(true);
        });
    }
}
