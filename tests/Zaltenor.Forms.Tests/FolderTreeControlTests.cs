/*
 * Runs FolderTreeControl inside a real shown Form and pumps the message loop until its
 * asynchronous loading settles. Show builds the control, optionally sets a startup path, hooks
 * PrepareUnboundNodes, and records every PathSelected path in reported. It then waits until the
 * focused root node is expanded. The tests set SelectedPath, send keys through the protected
 * OnKeyUp, or add child nodes to a .pst root. They then check node names, the reported paths, and
 * that the tree's update lock is released. The constructor builds folders a and b/c under a unique
 * temp folder; Dispose closes the form before deleting it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace Zaltenor.Forms.Tests
{
    public class FolderTreeControlTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ftc-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> reported = new List<string>();
        private Form form;

        public FolderTreeControlTests()
        {
            // b is created before a, so the a, b order asserted later does not merely repeat
            // creation order.
            Directory.CreateDirectory(Path.Combine(dir, "b", "c"));
            Directory.CreateDirectory(Path.Combine(dir, "a"));
        }

        public void Dispose()
        {
            form?.Dispose();
            Directory.Delete(dir, true);
        }

        private static void Pump(Func<bool> until)
        {
            // Runs at most 3000 rounds of 10 ms, about 30 seconds, and then returns without
            // failing; the caller's asserts report a timeout.
            for (int i = 0; i < 3000 && !until(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private FolderTreeControl Show(string startupPath, EventHandler<PrepareExtraNodesArgs> prepare = null)
        {
            var tree = new FolderTreeControl { Dock = DockStyle.Fill };
            if (startupPath != null)
                tree.SetStartupPath(startupPath);
            // When prepare is null, this += changes nothing.
            tree.PrepareUnboundNodes += prepare;
            tree.PathSelected += (s, e) => reported.Add(e.Path);
            form = new Form();
            form.Controls.Add(tree);
            form.Show();
            TreeListNode root = null;
            // root is assigned inside the lambda so it is still available after pumping; the
            // Assert.True below catches a timeout.
            Pump(() => (root = tree.Tree.TreeList.FocusedNode) != null && root.Expanded);
            Assert.True(root.Expanded);
            return tree;
        }

        private static List<string> Names(TreeListNode node)
        {
            var names = new List<string>();
            foreach (TreeListNode child in node.Nodes)
                names.Add(child.Text);
            return names;
        }

        [Fact]
        public void SelectedPathExpandsDownToTheFolderAndReportsIt()
        {
            FolderTreeControl tree = Show(null);
            string target = Path.Combine(dir, "b", "c");

            // No pumping follows, so the assertions expect setting SelectedPath to expand, focus
            // and report synchronously.
            tree.SelectedPath = target;

            TreeListNode node = tree.Tree.TreeList.FocusedNode;
            Assert.Equal(target, tree.SelectedItem.Path);
            Assert.Equal(target, reported[reported.Count - 1]);
            Assert.True(node.ParentNode.Expanded);
            // The grandparent of c is the node for dir, whose children must be exactly a and b.
            Assert.Equal(new[] { "a", "b" }, Names(node.ParentNode.ParentNode));
            Assert.False(tree.Tree.IsUpdateLocked);
        }

        [Fact]
        public void EnterReportsTheFocusedFolderAndF5ReloadsIt()
        {
            FolderTreeControl tree = Show(null);
            tree.SelectedPath = dir;
            TreeListNode node = tree.Tree.TreeList.FocusedNode;
            node.Expanded = true;
            // The folder is created after expansion, so it must not show up until the reload
            // below.
            Directory.CreateDirectory(Path.Combine(dir, "new"));
            Assert.Equal(new[] { "a", "b" }, Names(node));
            reported.Clear();
            // OnKeyUp is protected on Control, so reflection calls it to simulate a key release
            // without real input.
            var onKeyUp = typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance);

            onKeyUp.Invoke(tree.Tree.TreeList, new object[] { new KeyEventArgs(Keys.Enter) });
            onKeyUp.Invoke(tree.Tree.TreeList, new object[] { new KeyEventArgs(Keys.F5) });

            // Exactly one report, from Enter; F5 adds no report but reloads, so "new" now appears.
            Assert.Equal(new[] { dir }, reported);
            Assert.Equal(new[] { "a", "b", "new" }, Names(node));
        }

        [Fact]
        public void MailFileRootReportsItsOwnPathAndAsksForItsFolders()
        {
            string file = Path.Combine(dir, "mail.pst");
            // An empty file is enough for the root item, which the handler receives as a
            // PstFileItem.
            File.WriteAllText(file, "");
            var asked = new List<ITreeDataItem>();
            FolderTreeControl tree = Show(file, (s, e) =>
            {
                asked.Add(e.Item);
                if (e.Item is PstFileItem)
                    ((FolderTreeControl)s).Tree.AppendTreeNode(e.Node, new PstFileItem("Inbox"));
            });

            Assert.Equal(file, reported[0]);
            Assert.Equal("mail.pst", tree.Tree.TreeList.FocusedNode.Text);
            Assert.Equal(new[] { "Inbox" }, Names(tree.Tree.TreeList.FocusedNode));
            // The handler must be asked exactly once, for the root.
            Assert.IsType<PstFileItem>(Assert.Single(asked));
            Assert.False(tree.Tree.IsUpdateLocked);
        }
    }
}
