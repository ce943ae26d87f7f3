/*
 * Exercises FileComparerForm and FileComparerLogic against small folder trees written into a fresh
 * random temp folder for each test and deleted afterwards. The UI tests find each pane's controls
 * by name through the Panes table. They raise the protected Control handlers by reflection, so
 * Enter presses and double clicks run without user input. The export tests build a Parameter over
 * an old and a new tree, then check which relative paths end up in the save folder. The last test
 * pins down FileInfoComparer's full and name-only equality rules.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FileComparer.Logic;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FileComparer.Test
{
    /// <summary>
    /// One test for each job of the program, each on its own small folders in a temp folder.
    /// </summary>
    [TestClass()]
    public class FileComparerJobsTest
    {
        /// <summary>
        /// Per-test scratch folder: CreateRoot sets it before each test and DeleteRoot removes it
        /// after, so every path made by Write lives under it.
        /// </summary>
        private string root;

        [TestInitialize()]
        public void CreateRoot()
        {
            // A random name keeps each test's files apart from leftovers of earlier runs.
            root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
        }

        [TestCleanup()]
        public void DeleteRoot()
        {
            // Recursive delete is required because tests leave nested folders and files, and a
            // non-recursive delete throws on a non-empty folder.
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Creates the parent folders first so nested paths such as "sub/b.txt" work, and returns
        /// the full path. WriteAllText overwrites an existing file, which the update export test
        /// relies on.
        /// </summary>
        private string Write(string relativePath, string text)
        {
            var path = Path.Combine(root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // OnKeyDown and OnDoubleClick are protected members of Control, hence the NonPublic
            // lookup on typeof(Control); invoking one raises the matching event for the handlers
            // the form attached.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        private static string[] Names(ListView listView)
        {
            // Item Text is the first column, the entry's name.
            return listView.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static string[] SavedFiles(string savePath)
        {
            // Returns paths relative to savePath, with forward slashes and in ordinal order, so
            // they can be compared with a fixed array. The +1 skips the separator, so
            // "...\save\common\c.txt" becomes "common/c.txt".
            return Directory.GetFiles(savePath, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(savePath.Length + 1).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        private void WriteFolderWithSubAndFile()
        {
            // Gives root one folder "sub" and one 3-byte file "a.txt"; the listing tests expect
            // the folder first, then the file.
            Write("sub/b.txt", "b");
            Write("a.txt", "abc");
        }

        /// <summary>
        /// Each row names a pane's path box, list view and back button. form.Controls[name]
        /// searches direct children and returns null for an unknown name, so these must match the
        /// form's control names.
        /// </summary>
        private static readonly string[][] Panes =
        {
            new[] { "txtOldPath", "listViewOldFiles", "btnOldBack" },
            new[] { "txtNewPath", "listViewNewFiles", "btnNewBack" }
        };

        /// <summary>
        /// Caps each UI test at 30 seconds, so a stuck form fails the test instead of hanging the
        /// run.
        /// </summary>
        [TestMethod(), Timeout(30000)]
        public void StartAndListFolder()
        {
            WriteFolderWithSubAndFile();
            using (var form = new FileComparerForm())
            {
                foreach (var pane in Panes)
                {
                    var box = form.Controls[pane[0]];
                    var listView = (ListView)form.Controls[pane[1]];
                    box.Text = root;
                    // Pressing Enter in the path box is what makes the pane list that folder.
                    Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));

                    CollectionAssert.AreEqual(new[] { "sub", "a.txt" }, Names(listView));
                    // Column 1 is the size, empty for a folder and "3" for the 3-byte file; column
                    // 3 holds the full path for folders only.
                    Assert.AreEqual("", listView.Items[0].SubItems[1].Text);
                    Assert.AreEqual(Path.Combine(root, "sub"), listView.Items[0].SubItems[3].Text);
                    Assert.AreEqual("3", listView.Items[1].SubItems[1].Text);
                    Assert.AreEqual("", listView.Items[1].SubItems[3].Text);
                }
            }
        }

        [TestMethod(), Timeout(30000)]
        public void OpenFolderByDoubleClick()
        {
            WriteFolderWithSubAndFile();
            var sub = Path.Combine(root, "sub");
            using (var form = new FileComparerForm())
            {
                form.Show();
                foreach (var pane in Panes)
                {
                    var box = form.Controls[pane[0]];
                    var listView = (ListView)form.Controls[pane[1]];
                    box.Text = root;
                    Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));

                    // Double-clicking the file entry must leave the path and the listing
                    // unchanged; only a folder entry navigates.
                    listView.Items[1].Selected = true;
                    Raise(listView, "OnDoubleClick", EventArgs.Empty);
                    Assert.AreEqual(root, box.Text);
                    CollectionAssert.AreEqual(new[] { "sub", "a.txt" }, Names(listView));

                    // Clears the file's selection so only the folder is selected when the double
                    // click fires.
                    listView.Items[1].Selected = false;
                    listView.Items[0].Selected = true;
                    Raise(listView, "OnDoubleClick", EventArgs.Empty);
                    Assert.AreEqual(sub, box.Text);
                    CollectionAssert.AreEqual(new[] { "b.txt" }, Names(listView));
                }
            }
        }

        [TestMethod(), Timeout(30000)]
        public void UpOneLevelByBackButton()
        {
            WriteFolderWithSubAndFile();
            // The assertion compares strings exactly, so the typed path and the expected parent
            // both use backslashes.
            var backslashRoot = root.Replace('/', '\\');
            using (var form = new FileComparerForm())
            {
                form.Show();
                foreach (var pane in Panes)
                {
                    var box = form.Controls[pane[0]];
                    // No Enter is raised here; the back button works from the box's text alone,
                    // going from root\sub up to root and listing it.
                    box.Text = backslashRoot + @"\sub";
                    ((Button)form.Controls[pane[2]]).PerformClick();

                    Assert.AreEqual(backslashRoot, box.Text);
                    CollectionAssert.AreEqual(new[] { "sub", "a.txt" }, Names((ListView)form.Controls[pane[1]]));
                }
            }
        }

        private void WriteOldAndNewTrees()
        {
            // Covers every case: identical files, a same-length file with a changed last byte,
            // old-only and new-only files and folders, and a common folder holding one changed
            // file and one unchanged file.
            Write("old/same.txt", "abc");
            Write("new/same.txt", "abc");
            Write("old/changed.txt", "abc");
            Write("new/changed.txt", "abd");
            Write("old/only-old.txt", "o");
            Write("new/added.txt", "n");
            Write("old/gone/g.txt", "g");
            Write("new/added-dir/inner.txt", "i");
            Write("old/common/c.txt", "abc");
            Write("new/common/c.txt", "xbc");
            Write("old/common/kept.txt", "k");
            Write("new/common/kept.txt", "k");
        }

        [TestMethod()]
        public void ExportUpdateSavesNewAndChanged()
        {
            WriteOldAndNewTrees();
            var save = Path.Combine(root, "save");
            var parameter = new Parameter(new DirectoryInfo(Path.Combine(root, "old")), new DirectoryInfo(Path.Combine(root, "new")),
                save, new DirectoryInfoComparer(), new FileInfoComparer());
            new FileComparerLogic().GetUpdateFolder(parameter);
            Assert.AreEqual("abd", System.IO.File.ReadAllText(Path.Combine(save, "changed.txt")));

            // A second export into the same save folder overwrites the earlier output.
            Write("new/changed.txt", "abe");
            // Second run after another content change: the save folder must show the new content
            // and exactly these four paths, with the unchanged files and the old-only entries left
            // out.
            new FileComparerLogic().GetUpdateFolder(parameter);
            CollectionAssert.AreEqual(new[] { "added-dir/inner.txt", "added.txt", "changed.txt", "common/c.txt" }, SavedFiles(save));
            Assert.AreEqual("abe", System.IO.File.ReadAllText(Path.Combine(save, "changed.txt")));
        }

        [TestMethod()]
        public void ExportDeleteSavesWhatOnlyOldHas()
        {
            WriteOldAndNewTrees();
            var save = Path.Combine(root, "save");
            var parameter = new Parameter(new DirectoryInfo(Path.Combine(root, "old")), new DirectoryInfo(Path.Combine(root, "new")),
                save, new DirectoryInfoComparer(), new FileInfoComparer(true));
            new FileComparerLogic().GetDeleteFolder(parameter);
            // Running twice checks that a repeat into an existing save folder neither fails nor
            // adds extra files.
            new FileComparerLogic().GetDeleteFolder(parameter);

            // Changed files are absent because the name-only comparer treats them as equal;
            // gone/g.txt keeps its folder.
            CollectionAssert.AreEqual(new[] { "gone/g.txt", "only-old.txt" }, SavedFiles(save));
        }

        [TestMethod()]
        public void FileInfoComparerRules()
        {
            // otherName differs only by name, otherLength is one byte longer, and otherByte has
            // the same length with a different last byte. sameBytes sits in another folder, which
            // shows that the folder plays no part in equality.
            var file = new FileInfo(Write("a/x.txt", "abc"));
            var otherName = new FileInfo(Write("b/y.txt", "abc"));
            var otherLength = new FileInfo(Write("c/x.txt", "abcd"));
            var otherByte = new FileInfo(Write("d/x.txt", "abd"));
            var sameBytes = new FileInfo(Write("e/x.txt", "abc"));
            var full = new FileInfoComparer();
            var nameOnly = new FileInfoComparer(true);

            // A name mismatch is unequal in both modes; full mode also needs equal length and
            // bytes, while name-only ignores content.
            Assert.IsFalse(full.Equals(file, otherName));
            Assert.IsFalse(nameOnly.Equals(file, otherName));
            Assert.IsFalse(full.Equals(file, otherLength));
            Assert.IsFalse(full.Equals(file, otherByte));
            Assert.IsTrue(full.Equals(file, sameBytes));
            Assert.IsTrue(nameOnly.Equals(file, otherLength));
            Assert.IsTrue(nameOnly.Equals(file, otherByte));
        }
    }
}
