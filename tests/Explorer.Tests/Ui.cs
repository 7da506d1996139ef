using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GARTARA.Configuration;
using GARTARA.Explorer.WF;

namespace Explorer.Tests
{
    /// <summary>
    /// Reaches the Explorer's designer fields, and answers the dialogs it shows modally (message
    /// boxes included) from a timer, as a user would, so that no test waits on one.
    /// </summary>
    static class Ui
    {
        public static readonly Type ProgramType = typeof(Main).Assembly.GetType("GARTARA.Explorer.WF.Program");

        public static string RepoRoot
        {
            get
            {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "All.slnx")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        static FieldInfo FieldOf(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null)
                    return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        /// <summary>A field of the object, or a static field when o is a Type.</summary>
        public static T F<T>(object o, string name)
        {
            Type type = o as Type;
            return (T)FieldOf(type ?? o.GetType(), name).GetValue(type == null ? o : null);
        }

        public static void SetStatic(Type type, string name, object value)
        {
            FieldOf(type, name).SetValue(null, value);
        }

        public static object Call(object o, string name, params object[] args)
        {
            Type type = o as Type ?? o.GetType();
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (m != null)
                    return m.Invoke(o is Type ? null : o, args);
            }
            throw new MissingMethodException(type.Name, name);
        }

        public static void Click(object o, string button)
        {
            F<Button>(o, button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Runs act; each dialog shown meanwhile (any form but the main window) is recorded ("Type: caption | message") and
        /// answered: answer gives the text of the button to press, or null to close the dialog.
        /// </summary>
        public static List<string> Answering(Action act, Func<Form, string> answer)
        {
            List<string> seen = new List<string>();
            HashSet<Form> handled = new HashSet<Form>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!f.Visible || f is Main || handled.Contains(f))
                            continue;
                        handled.Add(f);
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        seen.Add(f.GetType().Name + ": " + f.Text + (text == null ? "" : " | " + text.GetValue(f)));
                        string b = answer(f);
                        Button button = b == null ? null : AllControls(f).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == b);
                        if (button != null)
                            button.PerformClick();
                        else
                            f.Close();
                    }
                };
                timer.Start();
                act();
                Application.DoEvents();
            }
            return seen;
        }

        public static List<string> Answering(Action act, string button)
        {
            return Answering(act, f => button);
        }

        static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        public static TreeView Tree(Main main)
        {
            return F<TreeView>(F<HostsAndAppsControl>(main, "hostsAndAppsControl"), "treeView");
        }

        public static TreeNode Node(Main main, string text)
        {
            return Tree(main).Nodes.Cast<TreeNode>().SelectMany(h => new[] { h }.Concat(h.Nodes.Cast<TreeNode>())).FirstOrDefault(n => n.Text == text);
        }

        public static void Select(Main main, string text)
        {
            Tree(main).SelectedNode = Node(main, text);
            Application.DoEvents();
        }
    }

    /// <summary>
    /// A configuration store of its own in a temporary folder, with a shared host holding one
    /// application, a private host, a renameable host holding a redirection, and the legacy
    /// Cassini ASP.NET 1.x host holding one application.
    /// </summary>
    public class StoreFixture : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "explorer-tests-" + Guid.NewGuid().ToString("N"));
        public readonly string Site;
        public static readonly Guid ShopID = new Guid("11111111-1111-1111-1111-111111111111");
        public static readonly Guid BlogID = new Guid("22222222-2222-2222-2222-222222222222");
        public static readonly Guid RedirID = new Guid("33333333-3333-3333-3333-333333333333");
        public static readonly Guid CassiniID = new Guid("44444444-4444-4444-4444-444444444444");
        public static readonly Guid TeamHostID = new Guid("55555555-5555-5555-5555-555555555555");

        public StoreFixture()
        {
            Environment.SetEnvironmentVariable(Metabase.ConfigFolderVariable, Folder);
            Site = Directory.CreateDirectory(Path.Combine(Folder, "site")).FullName;
            File.WriteAllText(Path.Combine(Site, "default.aspx"), "hi");
            Metabase.RegisterApplication(RuntimeVersion.v4, false, true, GARTARA.Framework.ProcessIdentity.Default, App(ShopID, "Shop", 8081), null);
            Metabase.RegisterApplication(RuntimeVersion.v4, false, false, GARTARA.Framework.ProcessIdentity.NetworkService, App(BlogID, "Blog", 8082), null);
            RedirectionConfigEntry redir = new RedirectionConfigEntry { ID = RedirID, RedirectToUri = new Uri("http://example.org/new/"), RedirectionCode = RedirectCode.Found302 };
            redir.ListenAddresses.Add(new ListenAddress("http://*:8083/"));
            Metabase.RegisterInHost(Metabase.NewHostEntry(TeamHostID, "Team host", RuntimeVersion.v4, false, GARTARA.Framework.ProcessIdentity.Default, false), redir);
            Metabase.RegisterLegacyCassiniApp(CassiniID, true, "Old Cassini", 8084, "legacy", Site, "default.aspx", false);
        }

        WebAppConfigEntry App(Guid id, string name, int port)
        {
            WebAppConfigEntry app = new WebAppConfigEntry { ID = id, ApplicationName = name, PhysicalDirectory = Site };
            app.ListenAddresses.Add(new ListenAddress(String.Format("http://*:{0}/", port)));
            return app;
        }

        public HostProcessConfigEntry Host(Guid hostID)
        {
            return Metabase.GetHostProcesses().Find(h => h.HostID == hostID);
        }

        public HostProcessConfigEntry HostOf(Guid endpointID)
        {
            return Metabase.GetHostProcesses().Find(h => h.Applications.Exists(a => a.ID == endpointID) || h.Redirections.Exists(r => r.ID == endpointID));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(Metabase.ConfigFolderVariable, null);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
