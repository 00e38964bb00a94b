/*
 * Drives Form1 from a WinForms timer, which ticks on the UI thread even while a modal dialog or
 * message box runs its own loop. Each tick finds the newest visible window other than Form1. Once
 * that window has stayed open ten ticks, the tick reads and confirms a message box, applies the
 * next queued file or folder answer, or cancels. Db runs setup and cleanup SQL against a named
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dapper;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NhaCungCapDuoc.Tests
{
    // Opens Form1 as Main does and answers its dialogs as a user would: message boxes are read and
    // closed with OK, file and folder dialogs get the answers given beforehand, in order.
    sealed class User : IDisposable
    {
        /// <summary>
        /// Started before Form1 is created, so message boxes shown while the form opens are
        /// answered too. That first message is why tests skip one.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 100 };
        readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        /// <summary>
        /// Counts the ticks each dialog has been seen; acting exactly at the tenth, about a second
        /// in, lets it settle and acts only once.
        /// </summary>
        readonly Dictionary<Form, int> ticksOpen = new Dictionary<Form, int>();
        public readonly List<string> Messages = new List<string>();
        public readonly Form1 Form;

        public User()
        {
            timer.Tick += (s, e) => Answer();
            timer.Start();
            Form = new Form1();
            Form.Show();
        }

        public User ChooseFile(string path)
        {
            answers.Enqueue(dialog =>
            {
                // The exact ComboBox type with DropDown style is the editable file-name box; the
                // type check excludes subclasses.
                dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Press(dialog, "Open");
            });
            return this;
        }

        public User ChooseFolder(string path)
        {
            answers.Enqueue(dialog =>
            {
                var tree = dialog.Controls.OfType<TreeView>().Single();
                var computer = Open(Open(tree.Nodes, "Desktop").Nodes, "My Computer");
                // Splits the full path on '/', so only Unix-style paths work. The child of My
                // Computer that lists the first part is taken as the root, and each node is
                // expanded so its children load.
                var parts = Path.GetFullPath(path).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                var node = computer.Nodes.Cast<TreeNode>().Select(Expand).First(n => n.Nodes.Cast<TreeNode>().Any(c => c.Text == parts[0]));
                foreach (var part in parts)
                    node = Open(node.Nodes, part);
                tree.SelectedNode = node;
                Press(dialog, "OK");
            });
            return this;
        }

        public void Click(string button) => ((Button)Form.Controls.Find(button, true).Single()).PerformClick();

        public void Type(string textBox, string text) => Form.Controls.Find(textBox, true).Single().Text = text;

        void Answer()
        {
            // answered once it has settled, as a user would: Mono's file dialog goes on reading its folder at first
            var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Form && f.Visible);
            if (dialog == null)
                return;
            ticksOpen[dialog] = ticksOpen.TryGetValue(dialog, out var ticks) ? ticks + 1 : 1;
            if (ticksOpen[dialog] != 10)
                return;
            // A private field of Mono's message box; its presence tells a message box apart from
            // other dialogs.
            var message = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (message != null)
            {
                Messages.Add((string)message.GetValue(dialog));
                Press(dialog, "OK");
            }
            else if (answers.Count > 0)
                answers.Dequeue()(dialog);
            else
                Press(dialog, "Cancel");
        }

        static TreeNode Expand(TreeNode node)
        {
            node.Expand();
            return node;
        }

        static TreeNode Open(TreeNodeCollection nodes, string text) => Expand(nodes.Cast<TreeNode>().Single(n => n.Text == text));

        static void Press(Form dialog, string text) => dialog.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();

        public void Dispose()
        {
            // The timer goes first, so no tick runs against a disposed form.
            timer.Dispose();
            Form.Dispose();
        }
    }

    static class Db
    {
        /// <summary>
        /// Each call opens its own connection from the named connection string, and Execute returns
        /// the affected row count.
        /// </summary>
        public static int Execute(string database, string sql, object parameters = null)
        {
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings[database].ConnectionString))
                return connection.Execute(sql, parameters);
        }

        public static T Scalar<T>(string database, string sql, object parameters = null)
        {
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings[database].ConnectionString))
                return connection.ExecuteScalar<T>(sql, parameters);
        }
    }
}
