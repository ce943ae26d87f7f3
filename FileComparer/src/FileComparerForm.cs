/*
 * Shows two directory trees side by side, an old one and a new one, and exports what differs
 * between them. Each side has a path box, a picker button, a Back button and a list view. Every
 * way of moving around (picking, typing plus Enter, double-clicking a folder, going Back) ends in
 * FillListView. FillListView asks the shared logic object for the folder's subfolders and files
 * and rebuilds that list. The two export buttons check both typed paths, ask for a save folder,
 * pack everything into a Parameter and pass it to the logic. Every event handler catches
 * exceptions and shows their message in a box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FileComparer.Logic;
using FileComparer.Entity;

namespace FileComparer
{
    public class FileComparerForm : Form
    {
        private TextBox txtOldPath;
        private Label lblOldPath;
        private TextBox txtNewPath;
        private Label lblNewPath;
        private Button btnOldPath;
        private Button btnNewPath;
        private Button btnExportUpdate;
        private Button btnExportDelete;
        /// <summary>
        /// One dialog serves all four folder pickers. Its ShowNewFolderButton setting stays set
        /// between uses, which is why GetPath sets it on every call.
        /// </summary>
        private FolderBrowserDialog folderBrowserDialog;
        private ListView listViewOldFiles;
        private ListView listViewNewFiles;
        private Button btnOldBack;
        private Button btnNewBack;
        /// <summary>
        /// Shared logic instance used for listing folders and for both exports.
        /// </summary>
        private readonly FileComparerLogic fileComparerLogic = new FileComparerLogic();
        private System.ComponentModel.IContainer components = null;
        #region 窗体

        public FileComparerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// FullRowSelect lets a click on any column select the row. The double-click handlers read
        /// the selected row's fourth column, so this matters there.
        /// </summary>
        private void FileComParerForm_Load(object sender, EventArgs e)
        {
            listViewOldFiles.FullRowSelect = true;
            listViewNewFiles.FullRowSelect = true;
        }

        private void InitializeData()
        {
            var NewPath = @"C:\Documents and Settings\Administrator\桌面\新建文件夹\new";
            var OldPath = @"C:\Documents and Settings\Administrator\桌面\新建文件夹\old";
            txtNewPath.Text = NewPath;
            txtOldPath.Text = OldPath;
            FillListView(listViewNewFiles, NewPath);
            FillListView(listViewOldFiles, OldPath);
        }

        /// <summary>
        /// Checks the old path and then the new path with Directory.Exists, and stops at the first
        /// one that fails with an error naming that path. Only then does it ask where to save. If
        /// the save dialog is cancelled, GetPath returns empty and nothing is exported.
        /// </summary>
        private void btnExportUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                var OldPath = txtOldPath.Text.Trim();
                var NewPath = txtNewPath.Text.Trim();
                if (!pathIsExists(OldPath))
                {
                    MessageBox.Show(string.Format("路径{0}不正确！",OldPath), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if(!pathIsExists(NewPath))
                {
                    MessageBox.Show(string.Format("路径{0}不正确！", NewPath), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                folderBrowserDialog.ShowNewFolderButton = true;
                var SavePath = GetPath(true);

                if (!string.IsNullOrEmpty(SavePath))
                {
                    var DirComparer = new DirectoryInfoComparer();
                    var FileComparer = new FileInfoComparer();

                    // A new pair of comparers is built for each export, so no comparer state
                    // carries over from one click to the next.
                    this.fileComparerLogic.GetUpdateFolder(new Parameter(new DirectoryInfo(OldPath), new DirectoryInfo(NewPath),SavePath, DirComparer, FileComparer));
                    MessageBox.Show("导出成功!");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Follows the same checks as the update export. It differs in two ways: it builds
        /// FileInfoComparer with true, and it calls GetDeleteFolder instead of GetUpdateFolder.
        /// </summary>
        private void btnExportDelete_Click(object sender, EventArgs e)
        {
            try
            {
                var OldPath = txtOldPath.Text.Trim();
                var NewPath = txtNewPath.Text.Trim();
                if (!pathIsExists(OldPath))
                {
                    MessageBox.Show(string.Format("路径{0}不正确！", OldPath), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (!pathIsExists(NewPath))
                {
                    MessageBox.Show(string.Format("路径{0}不正确！", NewPath), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                folderBrowserDialog.ShowNewFolderButton = true;
                var SavePath = GetPath(true);
                if (!string.IsNullOrEmpty(SavePath))
                {
                    var DirComparer = new DirectoryInfoComparer();
                    var FileComparer = new FileInfoComparer(true);

                    this.fileComparerLogic.GetDeleteFolder(new Parameter(new DirectoryInfo(OldPath), new DirectoryInfo(NewPath), SavePath, DirComparer, FileComparer));

                    MessageBox.Show("删除目录导出成功！");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// The path box is set before the list is filled. If listing fails, the box shows the
        /// picked path while the list has already been cleared.
        /// </summary>
        private void btnNewPath_Click(object sender, EventArgs e)
        {
            try
            {
                var path = GetPath(false);
                if (!string.IsNullOrEmpty(path))
                {
                    txtNewPath.Text = path;
                    FillListView(listViewNewFiles, path);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void btnOldPath_Click(object sender, EventArgs e)
        {
            try
            {
                var path = GetPath(false);
                if (!string.IsNullOrEmpty(path))
                {
                    txtOldPath.Text = path;
                    FillListView(listViewOldFiles, path);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Turns the logic's folder listing into rows with four columns: Name, Size, Time, Path.
        /// Folder rows come first, with an empty Size and their full path in the Path column. File
        /// rows have an empty Path. The double-click handlers use that empty Path to tell files
        /// apart from folders.
        /// </summary>
        protected IList<ListViewItem> GetListViewItems(string path)
        {
            var FolderItem = this.fileComparerLogic.GetFolder(path);

            IList<ListViewItem> items = new List<ListViewItem>();
            var Folders = FolderItem.Folders;
            var Files = FolderItem.Files;
            ListViewItem item;
            foreach (Folder folder in Folders)
            {
                item = new ListViewItem(folder.Name);
                item.SubItems.Add("");
                // Times use minute precision in the form "yyyy-MM-dd HH:mm", so two entries within
                // the same minute show the same Time.
                item.SubItems.Add(folder.Date.ToString("yyyy-MM-dd HH:mm"));
                item.SubItems.Add(folder.FolderPath);
                items.Add(item);
            }
            foreach (Entity.File file in Files)
            {
                item = new ListViewItem(file.Name);
                item.SubItems.Add(file.Size.ToString());
                item.SubItems.Add(file.Date.ToString("yyyy-MM-dd HH:mm"));
                item.SubItems.Add("");
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Only Cancel counts as no choice. Any other result returns SelectedPath.
        /// </summary>
        protected string GetPath(bool isShowNewFolderButton)
        {
            folderBrowserDialog.ShowNewFolderButton = isShowNewFolderButton;
            DialogResult result = folderBrowserDialog.ShowDialog();
            if (result == DialogResult.Cancel)
                return string.Empty;
            else
                return folderBrowserDialog.SelectedPath;
        }
        private void listViewOldFiles_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // SelectedItems[0] throws when nothing is selected. The catch below turns that
                // into a message box. For a file row, SubItems[3] is empty, so the double-click
                // does nothing.
                string folderPath = listViewOldFiles.SelectedItems[0].SubItems[3].Text;
                if (!string.IsNullOrEmpty(folderPath))
                {
                    // The list is filled before the path box changes. If the folder can't be
                    // listed, the box keeps the last good path.
                    FillListView(listViewOldFiles, folderPath);
                    txtOldPath.Text = folderPath;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void listViewNewFiles_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                string folderPath = listViewNewFiles.SelectedItems[0].SubItems[3].Text;
                if (!string.IsNullOrEmpty(folderPath))
                {
                    FillListView(listViewNewFiles, folderPath);
                    txtNewPath.Text = folderPath;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Items and columns are both cleared before GetListViewItems runs. An exception from the
        /// logic therefore leaves this list empty and columnless, and the caller's catch shows the
        /// message. The Details view is set on every fill, so the four columns appear in the order
        /// they are added.
        /// </summary>
        protected void FillListView(ListView listview, string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                listview.Items.Clear();
                listview.Columns.Clear();
                listview.View = View.Details;
                IList<ListViewItem> items = GetListViewItems(path);
                listview.Items.AddRange(items.ToArray());
                listview.Columns.Add("Name", 200, HorizontalAlignment.Left);
                listview.Columns.Add("Size", 60, HorizontalAlignment.Left);
                listview.Columns.Add("Time", 130, HorizontalAlignment.Left);
                listview.Columns.Add("Path", 130, HorizontalAlignment.Left);
            }
            else
            {
                // This is reached only from callers that don't check for empty first, because the
                // handlers above already skip empty paths.
                MessageBox.Show("路径不能为空！");
            }
        }
        /// <summary>
        /// Works from the path box text, not from what the list shows. A path typed without
        /// pressing Enter is used as it stands. When GetParentPath returns empty, nothing happens.
        /// </summary>
        private void btnOldBack_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimming here and in the export handlers makes leading or trailing spaces in the
                // box harmless.
                var path = txtOldPath.Text.Trim();
                if (!string.IsNullOrEmpty(path))
                {
                    var parentPath = GetParentPath(path);
                    if (!string.IsNullOrEmpty(parentPath))
                    {
                        FillListView(listViewOldFiles, parentPath);
                        txtOldPath.Text = parentPath;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void btnNewBack_Click(object sender, EventArgs e)
        {
            try
            {
                var path = txtNewPath.Text.Trim();
                if (!string.IsNullOrEmpty(path))
                {

                    var parentPath = GetParentPath(path);
                    if (!string.IsNullOrEmpty(parentPath))
                    {
                        FillListView(listViewNewFiles, parentPath);
                        txtNewPath.Text = parentPath;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Cuts at the last backslash: "C:\a\b" gives "C:\a"; "C:\a" and "C:\" give "C:\". Without a
        /// backslash, or with one only at the start, it returns empty and the Back buttons do
        /// nothing. A trailing backslash only strips itself, so "C:\a\" gives "C:\a".
        /// </summary>
        protected string GetParentPath(string path)
        {
            int index = path.LastIndexOf('\\');
            if (index > 0)
            {
                return path.Substring(0, path[index - 1] == ':' ? index + 1 : index);
            }
            return string.Empty;
        }

        /// <summary>
        /// Only Enter triggers a reload. Writing the trimmed text back makes the box show exactly
        /// the path that was listed.
        /// </summary>
        private void txtOldPath_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    var path = txtOldPath.Text.Trim();
                    if (!string.IsNullOrEmpty(path))
                    {
                        // Setting Text to the trimmed value drops any spaces the user typed around
                        // the path.
                        txtOldPath.Text = path;
                        FillListView(listViewOldFiles, path);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtNewPath_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    var path = txtNewPath.Text.Trim();
                    if (!string.IsNullOrEmpty(path))
                    {
                        txtNewPath.Text = path;
                        FillListView(listViewNewFiles, path);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Directory.Exists returns false for a file path, an empty string or a folder that can't
        /// be reached, instead of throwing. The export handlers therefore show their own error text
        /// for all of these cases.
        /// </summary>
        private bool pathIsExists(string path)
        {
            return Directory.Exists(path);

        }
        #endregion

        /// <summary>
        /// Disposing components only when disposing is true keeps the finalizer path from touching
        /// managed objects. The base class then disposes the controls that were added to the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control and wires every event handler used above, including
        /// Load. The constructor must call this before any handler can run, because each handler
        /// uses these fields.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileComparerForm));
            this.txtOldPath = new System.Windows.Forms.TextBox();
            this.lblOldPath = new System.Windows.Forms.Label();
            this.txtNewPath = new System.Windows.Forms.TextBox();
            this.lblNewPath = new System.Windows.Forms.Label();
            this.btnExportUpdate = new System.Windows.Forms.Button();
            this.btnExportDelete = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.listViewOldFiles = new System.Windows.Forms.ListView();
            this.listViewNewFiles = new System.Windows.Forms.ListView();
            this.btnNewBack = new System.Windows.Forms.Button();
            this.btnOldBack = new System.Windows.Forms.Button();
            this.btnNewPath = new System.Windows.Forms.Button();
            this.btnOldPath = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtOldPath
            // 
            this.txtOldPath.Location = new System.Drawing.Point(65, 25);
            this.txtOldPath.Name = "txtOldPath";
            this.txtOldPath.Size = new System.Drawing.Size(286, 21);
            this.txtOldPath.TabIndex = 0;
            this.txtOldPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtOldPath_KeyDown);
            // 
            // lblOldPath
            // 
            this.lblOldPath.AutoSize = true;
            this.lblOldPath.Location = new System.Drawing.Point(6, 34);
            this.lblOldPath.Name = "lblOldPath";
            this.lblOldPath.Size = new System.Drawing.Size(53, 12);
            this.lblOldPath.TabIndex = 1;
            this.lblOldPath.Text = "Old Path";
            // 
            // txtNewPath
            // 
            this.txtNewPath.Location = new System.Drawing.Point(481, 25);
            this.txtNewPath.Name = "txtNewPath";
            this.txtNewPath.Size = new System.Drawing.Size(289, 21);
            this.txtNewPath.TabIndex = 0;
            this.txtNewPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNewPath_KeyDown);
            // 
            // lblNewPath
            // 
            this.lblNewPath.AutoSize = true;
            this.lblNewPath.Location = new System.Drawing.Point(424, 34);
            this.lblNewPath.Name = "lblNewPath";
            this.lblNewPath.Size = new System.Drawing.Size(53, 12);
            this.lblNewPath.TabIndex = 1;
            this.lblNewPath.Text = "New Path";
            // 
            // btnExportUpdate
            // 
            this.btnExportUpdate.Location = new System.Drawing.Point(599, 460);
            this.btnExportUpdate.Name = "btnExportUpdate";
            this.btnExportUpdate.Size = new System.Drawing.Size(96, 23);
            this.btnExportUpdate.TabIndex = 5;
            this.btnExportUpdate.Text = "Export Update";
            this.btnExportUpdate.UseVisualStyleBackColor = true;
            this.btnExportUpdate.Click += new System.EventHandler(this.btnExportUpdate_Click);
            // 
            // btnExportDelete
            // 
            this.btnExportDelete.Location = new System.Drawing.Point(714, 460);
            this.btnExportDelete.Name = "btnExportDelete";
            this.btnExportDelete.Size = new System.Drawing.Size(100, 23);
            this.btnExportDelete.TabIndex = 6;
            this.btnExportDelete.Text = "Export Delete";
            this.btnExportDelete.UseVisualStyleBackColor = true;
            this.btnExportDelete.Click += new System.EventHandler(this.btnExportDelete_Click);
            // 
            // listViewOldFiles
            // 
            this.listViewOldFiles.Location = new System.Drawing.Point(5, 53);
            this.listViewOldFiles.Name = "listViewOldFiles";
            this.listViewOldFiles.Size = new System.Drawing.Size(415, 392);
            this.listViewOldFiles.TabIndex = 7;
            this.listViewOldFiles.UseCompatibleStateImageBehavior = false;
            this.listViewOldFiles.DoubleClick += new System.EventHandler(this.listViewOldFiles_DoubleClick);
            // 
            // listViewNewFiles
            // 
            this.listViewNewFiles.Location = new System.Drawing.Point(426, 53);
            this.listViewNewFiles.Name = "listViewNewFiles";
            this.listViewNewFiles.Size = new System.Drawing.Size(415, 392);
            this.listViewNewFiles.TabIndex = 8;
            this.listViewNewFiles.UseCompatibleStateImageBehavior = false;
            this.listViewNewFiles.DoubleClick += new System.EventHandler(this.listViewNewFiles_DoubleClick);
            // 
            // btnNewBack
            // 
            this.btnNewBack.BackgroundImage = global::FileComparer.Properties.Resources.back11;
            this.btnNewBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNewBack.Location = new System.Drawing.Point(804, 25);
            this.btnNewBack.Name = "btnNewBack";
            this.btnNewBack.Size = new System.Drawing.Size(20, 21);
            this.btnNewBack.TabIndex = 10;
            this.btnNewBack.UseVisualStyleBackColor = true;
            this.btnNewBack.Click += new System.EventHandler(this.btnNewBack_Click);
            // 
            // btnOldBack
            // 
            this.btnOldBack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOldBack.BackgroundImage")));
            this.btnOldBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOldBack.Location = new System.Drawing.Point(384, 25);
            this.btnOldBack.Name = "btnOldBack";
            this.btnOldBack.Size = new System.Drawing.Size(21, 21);
            this.btnOldBack.TabIndex = 9;
            this.btnOldBack.UseVisualStyleBackColor = true;
            this.btnOldBack.Click += new System.EventHandler(this.btnOldBack_Click);
            // 
            // btnNewPath
            // 
            this.btnNewPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNewPath.BackgroundImage")));
            this.btnNewPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNewPath.Location = new System.Drawing.Point(776, 26);
            this.btnNewPath.Name = "btnNewPath";
            this.btnNewPath.Size = new System.Drawing.Size(22, 20);
            this.btnNewPath.TabIndex = 4;
            this.btnNewPath.UseVisualStyleBackColor = true;
            this.btnNewPath.Click += new System.EventHandler(this.btnNewPath_Click);
            // 
            // btnOldPath
            // 
            this.btnOldPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOldPath.BackgroundImage")));
            this.btnOldPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOldPath.Location = new System.Drawing.Point(354, 25);
            this.btnOldPath.Name = "btnOldPath";
            this.btnOldPath.Size = new System.Drawing.Size(24, 21);
            this.btnOldPath.TabIndex = 4;
            this.btnOldPath.UseVisualStyleBackColor = true;
            this.btnOldPath.Click += new System.EventHandler(this.btnOldPath_Click);
            // 
            // FileComparerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(850, 493);
            this.Controls.Add(this.btnNewBack);
            this.Controls.Add(this.btnOldBack);
            this.Controls.Add(this.listViewNewFiles);
            this.Controls.Add(this.listViewOldFiles);
            this.Controls.Add(this.btnExportDelete);
            this.Controls.Add(this.btnExportUpdate);
            this.Controls.Add(this.btnNewPath);
            this.Controls.Add(this.btnOldPath);
            this.Controls.Add(this.lblNewPath);
            this.Controls.Add(this.lblOldPath);
            this.Controls.Add(this.txtNewPath);
            this.Controls.Add(this.txtOldPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FileComparerForm";
            this.Text = "FileComParer";
            this.Load += new System.EventHandler(this.FileComParerForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
