/*
 * Turns autostart on or off for the current user by creating or deleting a .lnk file in the
 * Startup folder, named after the running process. The shortcut is created through the
 * WScript.Shell COM object. A shortcut that already exists is left as it is, so its target is not
 * refreshed.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace RalriNia.MyClass
{
    /// <summary>
    /// 开机自启: 在当前用户的 "启动" 文件夹放 (或删除) 指向本程序的快捷方式
    /// </summary>
    public class Shortcuts_to_auto_boot
    {
        private string ShortcutPath()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            // The file name comes from the process name, so a renamed executable looks for,
            // creates and deletes a different shortcut file.
            return Path.Combine(folder, Process.GetCurrentProcess().ProcessName + ".lnk");
        }

        public void SetMeAutoStart(bool onOff)
        {
            string path = ShortcutPath();
            if (onOff)
            {
                if (!File.Exists(path))
                {
                    string exe = Process.GetCurrentProcess().MainModule.FileName;
                    dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
                    dynamic shortcut = shell.CreateShortcut(path);
                    shortcut.TargetPath = exe;
                    shortcut.WorkingDirectory = Path.GetDirectoryName(exe);
                    shortcut.Save();
                }
            }
            else if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
