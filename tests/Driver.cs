using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LicenseAccountConsole;
using LicenseAccountConsole.Configuration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LicenseAccountConsole.Tests
{
    /// <summary>
    /// While it lives, every modal window that opens is handled from the message loop: a message
    /// box is read and closed, any other dialog goes to the next handler (or is closed).
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// This is the WinForms Timer, so it ticks on the UI thread only while messages are pumped,
        /// for example inside ShowDialog's modal loop or during DoEvents.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 50 };
        /// <summary>
        /// Makes each modal form be handled once, although it stays open across many ticks.
        /// </summary>
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        /// <summary>
        /// Dialogs other than message boxes take these handlers in the order they were given.
        /// </summary>
        private readonly Queue<Action<Form>> _handlers;
        public readonly List<string> Messages = new List<string>();

        public Dialogs(params Action<Form>[] handlers)
        {
            _handlers = new Queue<Action<Form>>(handlers);
            _timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Modal && form.Visible && _seen.Add(form))
                    {
                        // BeginInvoke lets the tick return first, so the form is handled from its
                        // own modal message loop.
                        form.BeginInvoke((Action)(() => Handle(form)));
                    }
                }
            };
            _timer.Start();
        }

        private void Handle(Form form)
        {
            // A message box is found by its runtime type name and its text is read from the
            // private field msgbox_text. This works only where MessageBox.Show displays a Form of
            // that type.
            if (form.GetType().Name == "MessageBoxForm")
            {
                Messages.Add(Ui.Get<string>(form, "msgbox_text"));
                form.Close();
            }
            else if (_handlers.Count > 0)
            {
                // The handler must close the form itself; the form is already in _seen, so it will
                // not be handled again and its ShowDialog would keep waiting.
                _handlers.Dequeue()(form);
            }
            else
            {
                // Closes modal dialogs nobody expected, so they do not hang the test.
                form.Close();
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    public static class Ui
    {
        private const BindingFlags cALL = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// A Type target reads a static field. The loop walks base types because GetField never
        /// returns a base class's private fields. A missing field throws MissingFieldException.
        /// </summary>
        public static T Get<T>(object target, string name)
        {
            for (Type type = target as Type ?? target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, cALL);
                if (field != null)
                {
                    return (T)field.GetValue(target is Type ? null : target);
                }
            }
            throw new MissingFieldException(name);
        }

        public static void Set(object target, string name, object value)
        {
            for (Type type = target as Type ?? target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, cALL);
                if (field != null)
                {
                    field.SetValue(target is Type ? null : target, value);
                    return;
                }
            }
            throw new MissingFieldException(name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            // Picks the first method whose name and parameter count match, so overloads with equal
            // counts are not told apart. Base classes' private methods are not searched, and a
            // missing method makes First throw InvalidOperationException.
            MethodInfo method = type.GetMethods(cALL).First(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                // Unwraps the reflection wrapper so tests see the exception the called method
                // threw.
                throw e.InnerException;
            }
        }

        public static void Click(object form, string item)
        {
            // item names a ToolStripItem field of the form. DoEvents then processes the messages
            // the click queued.
            Get<ToolStripItem>(form, item).PerformClick();
            Application.DoEvents();
        }

        public static IEnumerable<Control> All(Control parent)
        {
            // Depth-first: each control comes before its own descendants, then its next sibling.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in All(child))
                {
                    yield return grandchild;
                }
            }
        }

        /// <summary>Rows of a list view, each as its column texts joined by '|'.</summary>
        public static string[] Rows(ListView list)
        {
            // An item with columns "A" and "B" gives "A|B".
            return list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        /// <summary>Makes the glossary language the saved one, as the Options dialog does.</summary>
        public static void UseLanguage(string language)
        {
            LMOptionConfiguration option = LMOptionConfiguration.getInstance();
            option.strLanguage = language;
            // Saves the language into the shared option configuration that the next main window is
            // opened with.
            option.saveConfiguration();
        }
    }

    /// <summary>The license service stand-in, started on a free port with the sample state.</summary>
    public sealed class Service : IDisposable
    {
        public readonly int Port;
        private readonly Process _process;

        public Service()
        {
            // Binding to port 0 makes the system choose a free port; it is read and released so
            // the child process can use it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            _process = Process.Start(new ProcessStartInfo("mono", "LicenseService.exe " + Port + " sample.xml")
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            while (!_process.StandardOutput.ReadLine().Contains("listening"))
            {
            }
        }

        /// <summary>Sends a request as the console does and returns the answer line.</summary>
        public string Send(string request, string data = "")
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                // data is inserted without escaping and must already be well-formed XML.
                // UploadString sends it as a POST.
                return client.UploadString("http://localhost:" + Port + "/",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><dss_service revision=\"0001\"><request name=\"" + request + "\"/><data>" + data + "</data></dss_service>");
            }
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.Kill();
            }
            _process.WaitForExit();
        }
    }

    /// <summary>
    /// A service with the sample state and the main window opened on it as Program does, shown
    /// with its first console, in the language given.
    /// </summary>
    public abstract class ConsoleTest : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so every test gets a new service with the untouched
        /// sample state.
        /// </summary>
        protected readonly Service Service = new Service();
        protected LAFrmMain Main;

        protected void Open(string language = "ENU")
        {
            // Must come before the LAFrmMain constructor so the new window opens in this language.
            Ui.UseLanguage(language);
            Main = new LAFrmMain(Service.Port);
            Main.Show();
            Application.DoEvents();
        }

        protected LAFrmConsole ActiveConsole
        {
            get { return (LAFrmConsole)Main.ActiveMdiChild; }
        }

        protected TreeView Tree
        {
            get { return Ui.Get<TreeView>(ActiveConsole, "treeView"); }
        }

        /// <summary>Selects the tree node at the path of indexes below the root, as a click does.</summary>
        protected void Select(params int[] path)
        {
            // Indexes start below the first root node. Select(1, 0) picks the first child of the
            // root's second child, and Select() picks the root itself.
            TreeNode node = Tree.Nodes[0];
            foreach (int index in path)
            {
                node = node.Nodes[index];
            }
            // Setting SelectedNode raises the tree's selection events, and DoEvents lets the
            // console finish handling them.
            Tree.SelectedNode = node;
            Application.DoEvents();
        }

        public virtual void Dispose()
        {
            // Main is null when the test never called Open.
            if (Main != null)
            {
                Main.Close();
                Application.DoEvents();
            }
            Service.Dispose();
            // Resets the saved language so the next test starts from ENU.
            Ui.UseLanguage("ENU");
        }
    }
}
