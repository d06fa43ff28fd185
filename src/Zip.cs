/*
 * Builds and extracts zip archives with SharpZipLib. Both methods return false rather than
 * throwing when input is missing or any exception occurs. UnZipFile skips any entry whose path
 * resolves outside the target folder, and it deletes the archive once every entry is read. The
 * update manager calls UnZipFile to unpack downloaded resources beside the zip.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

public class Zip
{
    /// <summary>
    /// Packs only the top-level files of dirPath, each under its bare file name, so subfolders are
    /// left out.
    /// </summary>
    public static bool ZipFile(string dirPath, string zipFilePath)
    {
        if (dirPath == string.Empty)
        {
            return false;
        }

        if (!Directory.Exists(dirPath))
        {
            return false;
        }

        if (zipFilePath == string.Empty)
        {
            // An empty target is derived from the folder name. For example, "a/b/" becomes
            // "a/b.zip".
            if (dirPath.EndsWith("/"))
            {
                dirPath = dirPath.Substring(0, dirPath.Length - 1);
            }

            zipFilePath = dirPath + ".zip";
        }

        try
        {
            string[] filenames = Directory.GetFiles(dirPath);
            using (ZipOutputStream s = new ZipOutputStream(File.Create(zipFilePath)))
            {
                // 9 is SharpZipLib's highest compression level.
                s.SetLevel(9);

                byte[] buffer = new byte[4096];
                foreach (string file in filenames)
                {
                    ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                    entry.DateTime = System.DateTime.Now;
                    s.PutNextEntry(entry);

                    using (FileStream fs = File.OpenRead(file))
                    {
                        int sourceBytes;
                        do
                        {
                            // Copies in 4 KB blocks. The loop ends once a read returns 0.
                            sourceBytes = fs.Read(buffer, 0, buffer.Length);
                            s.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);
                    }
                }
                s.Finish();
                s.Close();
            }
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    public static bool UnZipFile(string zipFilePath, string unZipDir)
    {
        if (zipFilePath == string.Empty)
        {
            return false;
        }

        if (!File.Exists(zipFilePath))
        {
            return false;
        }

        if (unZipDir == string.Empty)
        {
            // Defaults to a folder named after the archive. For example, "/p/5.zip" becomes
            // "/p/5".
            unZipDir = zipFilePath.Replace(Path.GetFileName(zipFilePath), Path.GetFileNameWithoutExtension(zipFilePath));
        }

        if (!unZipDir.EndsWith("//"))
        {
            unZipDir += "//";
        }

        if (!Directory.Exists(unZipDir))
        {
            Directory.CreateDirectory(unZipDir);
        }

        try
        {
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipFilePath)))
            {
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Entry names such as "../x" that resolve outside unZipDir are skipped, not
                    // written.
                    if (!IsInsideDir(unZipDir, unZipDir + theEntry.Name))
                    {
                        continue;
                    }

                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);
                    // Creates the entry's subfolders before writing the file. Entries with an
                    // empty file name, which are folders, only create directories.
                    if (directoryName.Length > 0)
                    {
                        Directory.CreateDirectory(unZipDir + directoryName);
                    }
                    if (!directoryName.EndsWith("//"))
                    {
                        directoryName += "//";
                    }
                    if (fileName != string.Empty)
                    {
                        using (FileStream streamWriter = File.Create(unZipDir + theEntry.Name))
                        {

                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // Reads only the current entry's data in 2 KB blocks until the
                                // stream reports 0 for that entry.
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }

                        }
                    }
                }
            }
            // Runs only after every entry has been processed. If an exception occurs first, the
            // archive stays on disk and the method returns false.
            File.Delete(zipFilePath);
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    private static bool IsInsideDir(string baseDir, string path)
    {
        // Normalizes the base to exactly one trailing separator so "/p/res" does not match
        // "/p/res2/x". Comparison is ordinal and case-sensitive.
        string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(path);
        return full.StartsWith(root, System.StringComparison.Ordinal);
    }
}
