/*
 * Generates two folders of 10,000 text files each, named 0.txt to 9999.txt, to serve as input for
 * comparing an old and a new directory. The two test methods write the same fixed text repeated
 * six times, except that CreateOldFile appends the loop index to every 100th file, so exactly 100
 * old files (indices 0, 100, …, 9900) differ from their new counterparts. Neither method asserts
 * anything; a run passes unless a file operation throws. The methods share no state and can run in
 * either order.
 */
using System;
using System.Text;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FileComparer.Test
{
    /// <summary>
    ///这是 FileComparerTest 的测试类，旨在
    ///包含所有 FileComparerTest 单元测试
    ///</summary>
    [TestClass()]
    public class FileComparerTest
    {
        /// <summary>
        ///获取或设置测试上下文，上下文提供
        ///有关当前测试运行及其功能的信息。
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }
        /// <summary>
        /// Backing field for TestContext, set by the test framework; neither test method reads it.
        /// </summary>
        private TestContext testContextInstance;

        /// <summary>
        ///CreateOldFile 的测试
        ///</summary>
        [TestMethod()]
        public void CreateOldFile()
        {
            // Hard-coded target folder; it must already exist, because FileInfo.Create throws
            // DirectoryNotFoundException rather than creating missing directories.
            string oldPath = @"C:\Documents and Settings\Administrator\桌面\新建文件夹\Test\old";
            int i = 0;

            // Runs for i = 0 through 9999, so exactly 10,000 files are produced.
            while (i < 10000)
            {
                // The file name is the bare index, for example folder\42.txt, matching the names
                // CreateNewFile uses so that the two folders pair up file by file.
                FileInfo myFileInfo = new FileInfo(oldPath + @"\" + i + ".txt");

                // Deletes any file left from a previous run so that each run starts each file
                // empty.
                if (myFileInfo.Exists)
                {
                    myFileInfo.Delete();
                }

                // Create opens the file for writing; the using block below disposes the stream
                // even if Write throws.
                FileStream fs1 = myFileInfo.Create();
                using (fs1)
                {
                    // Base text shared byte-for-byte with CreateNewFile; any edit here must be
                    // mirrored there, or every pair of files will differ.
                    string str = "aaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDdddffffffffffff";

                    // Marks every 100th file, 100 in all, as different from its counterpart in the
                    // new folder.
                    if (i % 100 == 0)
                    {
                        // For example, at i = 300 the text gains the suffix 300; because the
                        // string is then repeated six times, the digits appear six times in the
                        // file.
                        str += i;
                    }

                    // GetBytes never emits the byte-order mark, even with the true flag, so the
                    // file holds only the UTF-8 text, six copies of str back to back.
                    Byte[] fileByte = new UTF8Encoding(true).GetBytes(str + str + str + str + str + str);
                    fs1.Write(fileByte, 0, fileByte.Length);
                    fs1.Close();
                }

                i++;
            }

        }

        /// <summary>
        ///CreateNewFile 的测试
        ///</summary>
        [TestMethod()]
        public void CreateNewFile()
        {
            // Counterpart folder to the old path; it must also exist before the run.
            string newPath = @"C:\Documents and Settings\Administrator\桌面\新建文件夹\Test\new";
            int i = 0;

            while (i < 10000)
            {
                FileInfo myFileInfo = new FileInfo(newPath + @"\" + i + ".txt");
                if (myFileInfo.Exists)
                {
                    myFileInfo.Delete();
                }

                FileStream fs1 = myFileInfo.Create();
                using (fs1)
                {
                    string str = "aaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDdddffffffffffffaaaaaaaaaaaaaaaaaaaaaaaa中中中中" +
                            "aaaaaaaaaaaaaaaadddddddddddddddddddDDDdddffffffffffff";

                    // Unlike CreateOldFile, no index is appended here, so every file in this
                    // folder has identical content.
                    Byte[] fileByte = new UTF8Encoding(true).GetBytes(str + str + str + str + str +str);
                    fs1.Write(fileByte, 0, fileByte.Length);
                    fs1.Close();
                }

                i++;
            }
        }
    }
}
