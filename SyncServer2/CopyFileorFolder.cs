/*
 * Copies a file or a whole directory tree into a target folder. DoCopy hands one source and target
 * to the Windows shell's SHFileOperation with FO_COPY and reports success when it returns zero.
 * CopyFolder walks the source with System.IO instead, recursing into subfolders and overwriting
 * existing files. Its errors are only shown in a message box, never returned.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SyncServer2
{
    public class CopyFileorFolder
    {
        #region 外部声明
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        static extern int SHFileOperation(ref SHFILEOPSTRUCT FileOp);

        /// <summary>
        /// Sequential layout must match the native SHFILEOPSTRUCT field order, or the shell reads
        /// the wrong fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            [MarshalAs(UnmanagedType.U4)]
            public int wFunc;
            /// <summary>
            /// The shell reads pFrom and pTo as lists ended by a double null, so DoCopy appends one
            /// "\0" to the terminator the marshaller adds.
            /// </summary>
            public string pFrom;
            public string pTo;
            public short fFlags;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        //传入源文件或文件夹，目标文件或文件夹，来执行粘贴复制操作
        const int FO_COPY = 0x0002;
        //无提示 
        const int FOF_SILENT = 0x0004;
        //允许撤销 
        const int FOF_ALLOWUNDO = 0x0044;
        #endregion


        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="strSource">源文件</param>
        /// <param name="strTarget">目标文件/文件夹</param>
        public static bool DoCopy(string strSource, string strTarget)
        {
            //SHFileOperation实例化结构
            SHFILEOPSTRUCT shcopy = new SHFILEOPSTRUCT();
            //wFunc赋值复制操作
            shcopy.wFunc = FO_COPY;
            //pFrom赋值源文件,必须用\0结束
            shcopy.pFrom = strSource + "\0";
            //pTo赋值目标文件,必须用\0结束
            shcopy.pTo = strTarget + "\0";
            //fFlag赋值标志:无提示
            shcopy.fFlags = FOF_SILENT;
            //执行复制
            return SHFileOperation(ref shcopy) == 0;
        }

        /// <summary>
        /// Places `from` inside `to` under its own name: from C:\a\b and to D:\x give D:\x\b\, so
        /// C:\a\b\f.txt lands at D:\x\b\f.txt.
        /// </summary>
        public void CopyFolder(string from, string to)
        {
            try
            {
                // 如果源不是一个文件
                if (!File.Exists(from))
                {
                    // 如果目的地文件夹不存在，则创建
                    if (!Directory.Exists(to))
                    {
                        Directory.CreateDirectory(to);
                    }
                    // 设定完整的目标文件路径
                    to = Path.Combine(to, Path.GetFileName(from));
                    // If `from` is neither file nor folder, both folders are still created before
                    // GetFileSystemEntries throws into the catch below.
                    if (Directory.Exists(from))
                    {
                        // The trailing separator is needed because the file copy below joins the
                        // name by plain concatenation, not Path.Combine.
                        to += Path.DirectorySeparatorChar;
                    }

                    if (!Directory.Exists(to))
                    {
                        Directory.CreateDirectory(to);   // 创建完整的目标文件路径
                    }

                    // 获取源文件夹中的文件列表以进行循环
                    foreach (string fs in Directory.GetFileSystemEntries(from))
                    {
                        if (Directory.Exists(fs))
                        {
                            // Each recursive call has its own try, so a failing subfolder shows a
                            // message and the loop continues with the next entry.
                            CopyFolder(fs, to);  //递归
                        }
                        else
                        {
                            File.Copy(fs, to + Path.GetFileName(fs), true);     // 循环拷贝文件，可覆盖
                        }
                    }
                }
                else
                {
                    // 设定完整的目标文件路径
                    string filePath = Path.Combine(to, Path.GetFileName(from));
                    // 拷贝源文件内容进目标文件，则覆盖
                    File.Copy(from, filePath, true);
                }
            }
            catch (Exception ex)
            {
                // Files copied before the failure stay in place.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
