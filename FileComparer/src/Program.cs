/*
 * Starts the Windows Forms application by running FileComparerForm on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace FileComparer
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FileComparerForm());
        }
    }
}
