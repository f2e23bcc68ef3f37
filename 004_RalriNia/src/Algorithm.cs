/*
 * Static helpers with no shared state. One converts a GDI+ bitmap into a WPF image source and
 * frees the native handle it creates. One lists every file under a folder, recursing into
 * subfolders. The rest form a chain, NetTimeNormal → GetNetDateTime → GetNetDateTimeStr, that
 * reads the Date header of a fixed web address and checks whether the local date has fallen behind
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RalriNia
{
    //System.Drawing.Bitmap→→→→→→System.Windows.Media.ImageSource；
    class Algorithm
    {
        /// <summary>
        /// Releases the GDI bitmap handle that GetHbitmap allocates; that native handle is not
        /// reclaimed by garbage collection, so each conversion must free it.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        public static ImageSource BitmapToImageSource(System.Drawing.Bitmap bitmap)
        {
            // GetHbitmap creates a new native bitmap on every call, and the caller owns it.
            IntPtr hBitmap = bitmap.GetHbitmap();
            ImageSource imageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                hBitmap,
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions()
            );
            // With SetLastError set, the parameterless Win32Exception picks up the error code left
            // by the failed DeleteObject call.
            if (!DeleteObject(hBitmap))
            {
                throw new Win32Exception();
            }
            return imageSource;
        }

        /// <summary>
        /// Returns null only when the folder is missing; an empty folder gives an empty list. The
        /// current folder's files come first, then each subfolder's files in depth-first order, all
        /// as full paths.
        /// </summary>
        public static List<string> GetFilePaths(string dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                return null;
            }
            List<string> path = new List<string>();

            DirectoryInfo root = new DirectoryInfo(dirPath);
            FileInfo[] files = root.GetFiles();
            foreach (FileInfo file in files)
            {
                path.Add(file.FullName);
            }

            DirectoryInfo[] dirs = root.GetDirectories();
            if (dirs.Length > 0)
            {
                for (int i = 0; i < dirs.Length; i++)
                {
                    List<string> dirPaths = GetFilePaths(dirs[i].FullName);
                    // A subfolder removed between listing and recursion comes back as null and is
                    // skipped.
                    if (dirPaths != null)
                    {
                        foreach (string path2 in dirPaths)
                        {
                            path.Add(path2);
                        }
                    }
                }
            }
            return path;
        }


        /// <summary>
        /// Both an empty string and null map to null, so a failed or header-less request yields
        /// null rather than an exception; a malformed header would still throw from
        /// Convert.ToDateTime.
        /// </summary>
        public static DateTime? GetNetDateTime()
        {
            string DatetimeStr = GetNetDateTimeStr();
            if (DatetimeStr == null || DatetimeStr.Length == 0)
            {
                return null;
            }
            DateTime Datetime = Convert.ToDateTime(DatetimeStr);
            return Datetime;
        }

        /// <summary>
        /// Returns the Date response header, or an empty string when the header is absent or any
        /// exception occurs, including the timeout; if the key appeared twice, the last match would
        /// win.
        /// </summary>
        public static string GetNetDateTimeStr()
        {
            System.Net.WebRequest request = null;
            System.Net.WebResponse response = null;
            WebHeaderCollection headerCollection = null;
            string datetimestr = string.Empty;
            try
            {
                request = System.Net.WebRequest.Create("https://www.baidu.com");
                // The timeout is in milliseconds, so 3 seconds.
                request.Timeout = 3000;
                request.Credentials = CredentialCache.DefaultCredentials;
                response = request.GetResponse();
                headerCollection = response.Headers;
                foreach (string i in headerCollection.AllKeys)
                {
                    if (i == "Date")
                    {
                        datetimestr = headerCollection[i];
                    }
                }
                return datetimestr;
            }
            catch (Exception)
            {
                return datetimestr;
            }
            finally
            {
                // These cleanup steps run after the return value is already fixed, so clearing the
                // header collection does not affect the string handed back.
                if (request != null)
                {
                    request.Abort();
                }
                if (response != null)
                {
                    response.Close();
                }
                if (headerCollection != null)
                {
                    headerCollection.Clear();
                }
            }
        }

        /// <summary>
        /// Compares calendar days only. It returns true when the local day is the same as or later
        /// than the network day, false when it is earlier, and null when network time is
        /// unavailable; for example, local day 4 against network day 5 of the same month gives
        /// false.
        /// </summary>
        public static bool? NetTimeNormal()
        {
            DateTime? dt_Net = GetNetDateTime();
            if (dt_Net != null)
            {
                // The time of day is dropped, so any gap within the same day counts as normal.
                DateTime dt_Local = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                DateTime dt_Net1 = new DateTime(dt_Net.Value.Year, dt_Net.Value.Month, dt_Net.Value.Day);

                // 网络时间在当前时间后面
                if (dt_Local < dt_Net1)
                {
                    return false;
                }
                // 网络时间在当前时间前面
                else
                {
                    return true;
                }
            }
            else
            {
                return null;
            }
        }
    }
}
