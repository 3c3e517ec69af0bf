/*
 * Static helpers for file trees, text files and Android manifest XML, built on System.IO and
 * System.Xml and logging through Unity's Debug. The directory helpers empty a tree while sparing
 * entries whose names contain "svn", strip ".svn" folders, and copy or move trees. The text
 * helpers read a file into a list of lines or append one line. Each Update method loads an XML
 * file, rewrites matching attributes in memory and saves the result back to the same path, doing
 * nothing when the file is absent.
 */
using System;
using System.Collections;
using UnityEngine;
using System.IO;
using System.Xml;

/// <summary>
/// Holds no state, and every member is static.
/// </summary>
public class Function
{
    /// <summary>
    /// Empties dir depth-first but never deletes dir itself. Any file or folder whose name contains
    /// "svn" (e.g. ".svn" or "svnlog.txt") is skipped, and so is everything inside a skipped
    /// folder.
    /// </summary>
    public static void DeleteFolder(string dir)
    {
        foreach (string d in Directory.GetFileSystemEntries(dir))
        {
            if (File.Exists(d))
            {
                if (Path.GetFileName(d).Contains("svn"))
                {
                    continue;
                }

                FileInfo fi = new FileInfo(d);
                // Attributes is a flags value whose text reads like "ReadOnly, Archive". The text
                // check finds ReadOnly in any combination, and resetting to Normal lets
                // File.Delete remove a read-only file instead of throwing.
                if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    fi.Attributes = FileAttributes.Normal;
                File.Delete(d);
            }
            else
            {
                if (Path.GetFileName(d).Contains("svn"))
                {
                    continue;
                }

                DirectoryInfo subDir = new DirectoryInfo(d);
                // Recurses only into a folder that has entries, then counts again after the
                // recursion, because svn entries it spared keep the folder non-empty.
                if (subDir.GetFileSystemInfos().Length != 0)
                {
                    DeleteFolder(subDir.FullName);
                }

                // A folder that still holds an svn entry stays.
                if (subDir.GetFileSystemInfos().Length == 0)
                {
                    Directory.Delete(d);
                }
            }
        }
    }

    public static void DeleteFile(string fileNameDir)
    {
        // The path is logged on every call; a second line is logged only when the file exists and
        // is deleted, and a missing path is otherwise ignored.
        Debug.Log(fileNameDir);
        if (File.Exists(fileNameDir))
        {
            Debug.Log("DeleteFile");
            FileInfo fi = new FileInfo(fileNameDir);
            if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                fi.Attributes = FileAttributes.Normal;
            File.Delete(fileNameDir);
        }
    }

    public static void FindAllSVNFolder(string path)
    {
        // Recurses into each child before testing it, so the tree is walked depth-first. A
        // directory whose path ends with ".svn" is then removed together with everything under it.
        string[] newUrl = Directory.GetDirectories(path);
        foreach (var u in newUrl)
        {
            FindAllSVNFolder(u);
            if (u.EndsWith(".svn"))
            {
                DirectoryInfo svnDirectory = new DirectoryInfo(u);
                // The folder and every file under it are reset to Normal first, because recursive
                // Directory.Delete fails on read-only files.
                svnDirectory.Attributes = FileAttributes.Normal;
                foreach (FileInfo fi in svnDirectory.GetFiles("*", SearchOption.AllDirectories))
                    fi.Attributes = FileAttributes.Normal;
                Directory.Delete(u, true);
                Debug.Log(u);
            }
        }
    }

    public static void CopyDirectory(string sourcePath, string destinationPath)
    {
        DirectoryInfo info = new DirectoryInfo(sourcePath);
        // CreateDirectory succeeds when the folder already exists, so copying into an existing
        // destination only adds to it.
        Directory.CreateDirectory(destinationPath);
        foreach (FileSystemInfo fsi in info.GetFileSystemInfos())
        {
            String destName = Path.Combine(destinationPath, fsi.Name);

            // File.Copy is called without overwrite, so a file of the same name already at the
            // destination throws and stops the copy partway.
            if (fsi is System.IO.FileInfo) //如果是文件，复制文件
                File.Copy(fsi.FullName, destName);
            else //如果是文件夹，新建文件夹，递归
            {
                Directory.CreateDirectory(destName);
                CopyDirectory(fsi.FullName, destName);
            }
        }
    }

    public static void RenameDirectory(string sourcePath, string newPath)
    {
        try
        {
            // Directory.Move can also move the tree to another parent. Any failure, such as a
            // missing source or an existing target, is only logged, and the method returns
            // normally.
            Directory.Move(sourcePath, newPath);
        }
        catch (Exception err)
        {
            Debug.Log(err.Message);
        }
    }

    public static void CopyFile(string sourcePath, string destinationPath)
    {
        // A missing source is skipped without a log; an existing destination throws because
        // overwrite is not allowed.
        if (File.Exists(sourcePath))
        {
            File.Copy(sourcePath, destinationPath);
        }
    }

    public static void UpdateXMLMetaData(string xmlPath, string searchName, string changeValue)
    {
        if (System.IO.File.Exists(xmlPath))
        {
            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, Load does not fetch external DTDs or entities the file
            // refers to.
            doc.XmlResolver = null;
            doc.Load(xmlPath);

            // Sets android:value on every meta-data element whose android:name equals searchName
            // exactly. GetAttribute matches the qualified name as written, so the file must use
            // the android prefix. With no match, the file is still saved.
            foreach (XmlElement element in doc.GetElementsByTagName("meta-data"))
            {
                if (element.GetAttribute("android:name") == searchName)
                    element.SetAttribute("android:value", changeValue);
                        
            }



            doc.Save(xmlPath);
        }
    }

    public static void UpdateXMLPackageName(string xmlPath, string packageName)
    {
        // The literal placeholder is replaced wherever it appears in the listed attributes. For
        // example, an authorities value of "${PACKAGE_NAME}.fileprovider" with packageName
        // "com.example.app" becomes "com.example.app.fileprovider".
        string modifyString = "${PACKAGE_NAME}";
        if (System.IO.File.Exists(xmlPath))
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlPath);
            foreach (XmlElement element in doc.GetElementsByTagName("data"))
            {
                // GetAttribute returns an empty string for an absent attribute, so Contains is
                // false and elements lacking it are left as they are; the same holds for every
                // check below.
                string schemeString = element.GetAttribute("android:scheme");
                if (schemeString.Contains(modifyString))
                {
                    element.SetAttribute("android:scheme", schemeString.Replace(modifyString, packageName));
                }

                string hostString = element.GetAttribute("android:host");
                if (hostString.Contains(modifyString))
                {
                    element.SetAttribute("android:host", hostString.Replace(modifyString, packageName));
                }
            }

            // Provider elements have three attributes rewritten: authorities, process and
            // writePermission.
            foreach (XmlElement element in doc.GetElementsByTagName("provider"))
            {
                string schemeString = element.GetAttribute("android:authorities");
                if (schemeString.Contains(modifyString))
                {
                    element.SetAttribute("android:authorities", schemeString.Replace(modifyString, packageName));
                }

                string hostString = element.GetAttribute("android:process");
                if (hostString.Contains(modifyString))
                {
                    element.SetAttribute("android:process", hostString.Replace(modifyString, packageName));
                }

                string hostString2 = element.GetAttribute("android:writePermission");
                if (hostString2.Contains(modifyString))
                {
                    element.SetAttribute("android:writePermission", hostString2.Replace(modifyString, packageName));
                }
            }

            foreach (XmlElement element in doc.GetElementsByTagName("service"))
            {
                string hostString = element.GetAttribute("android:process");
                if (hostString.Contains(modifyString))
                {
                    element.SetAttribute("android:process", hostString.Replace(modifyString, packageName));
                }
            }

            foreach (XmlElement element in doc.GetElementsByTagName("action"))
            {
                string hostString = element.GetAttribute("android:name");
                if (hostString.Contains(modifyString))
                {
                    element.SetAttribute("android:name", hostString.Replace(modifyString, packageName));
                }
            }

            // On activity elements, both taskAffinity and name are rewritten.
            foreach (XmlElement element in doc.GetElementsByTagName("activity"))
            {
                string schemeString = element.GetAttribute("android:taskAffinity");
                if (schemeString.Contains(modifyString))
                {
                    element.SetAttribute("android:taskAffinity", schemeString.Replace(modifyString, packageName));
                }

                string hostString = element.GetAttribute("android:name");
                if (hostString.Contains(modifyString))
                {
                    element.SetAttribute("android:name", hostString.Replace(modifyString, packageName));
                }
            }

            // Permission declarations and permission requests both get the same android:name
            // substitution.
            foreach (XmlElement element in doc.GetElementsByTagName("uses-permission"))
            {
                string hostString = element.GetAttribute("android:name");
                if (hostString.Contains(modifyString))
                {
                    element.SetAttribute("android:name", hostString.Replace(modifyString, packageName));
                }
            }
            
            foreach (XmlElement element in doc.GetElementsByTagName("permission"))
            {
                string hostString = element.GetAttribute("android:name");
                if (hostString.Contains(modifyString))
                {
                    element.SetAttribute("android:name", hostString.Replace(modifyString, packageName));
                }
            }

            doc.Save(xmlPath);
        }
    }

    public static void UpdateUmengShareQQKey(string xmlPath, string qqKey)
    {
        // Fixed android:name fragment that identifies the activity to change.
        string packageName = "com.umeng.qq.tencent.AuthActivity";
        if (System.IO.File.Exists(xmlPath))
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlPath);

            // The path starts at a root element named manifest, so only activity elements directly
            // under its application element are searched.
            XmlNodeList xNodes = doc.SelectNodes("manifest/application/activity");
            foreach (XmlElement element in xNodes)
            {
                string hostString = element.GetAttribute("android:name");
                if (hostString.Contains(packageName))
                {
                    XmlNodeList filterNodes = element.SelectNodes("intent-filter[1]/*");
                    foreach (XmlElement node in filterNodes)          
                    {  
                        string scheme =  node.GetAttribute("android:scheme"); 
                        if (scheme.Contains("tencent"))   
                        {  
                            // The whole scheme is replaced, not just the prefix, so a scheme of
                            // "tencent" plus an old key becomes "tencent" followed by qqKey.
                            node.SetAttribute("android:scheme",  "tencent" + qqKey);  
                        } 
                    }  
                }
            }

            doc.Save(xmlPath);
        }
    }

    /// <summary>
    /// Same search as the method above with a different activity fragment and marker; a matching
    /// scheme becomes "qqPay" followed by gameId.
    /// </summary>
    public static void UpdateCcpayGameId(string xmlPath, string gameId)
    {
        string packageName = "com.lion.ccpay.app.user.QQPayActivity";
        if (System.IO.File.Exists(xmlPath))
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlPath);

            XmlNodeList xNodes = doc.SelectNodes("manifest/application/activity");
            foreach (XmlElement element in xNodes)
            {
                string hostString = element.GetAttribute("android:name");
                if (hostString.Contains(packageName))
                {
                    XmlNodeList filterNodes = element.SelectNodes("intent-filter[1]/*");
                    foreach (XmlElement node in filterNodes)          
                    {  
                        string scheme =  node.GetAttribute("android:scheme"); 
                        if (scheme.Contains("qqPay"))   
                        {  
                            node.SetAttribute("android:scheme",  "qqPay" + gameId);  
                        } 
                    }  
                }
            }

            doc.Save(xmlPath);
        }
    }

    /// <summary>
    /// Same search pattern; a matching scheme becomes "tencent" followed by qqId.
    /// </summary>
    public static void UpdateYYBQQPayId(string xmlPath, string qqId)
    {
        string packageName = "com.tencent.tauth.AuthActivity";
        if (System.IO.File.Exists(xmlPath))
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlPath);

            XmlNodeList xNodes = doc.SelectNodes("manifest/application/activity");
            foreach (XmlElement element in xNodes)
            {
                string hostString = element.GetAttribute("android:name");
                if (hostString.Contains(packageName))
                {
                    XmlNodeList filterNodes = element.SelectNodes("intent-filter[1]/*");
                    foreach (XmlElement node in filterNodes)          
                    {  
                        string scheme =  node.GetAttribute("android:scheme"); 
                        if (scheme.Contains("tencent"))   
                        {  
                            node.SetAttribute("android:scheme",  "tencent" + qqId);  
                        } 
                    }  
                }
            }

            doc.Save(xmlPath);
        }
    }

    public static void UpdateYYBWeixinPayId(string xmlPath, string weixinId)
    {
        // Matched as a fragment anywhere in android:name, so a name carrying any package before it
        // still qualifies.
        string packageName = ".wxapi.YYBWXEntryActivity";
        if (System.IO.File.Exists(xmlPath))
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlPath);

            XmlNodeList xNodes = doc.SelectNodes("manifest/application/activity");
            foreach (XmlElement element in xNodes)
            {
                string hostString = element.GetAttribute("android:name");
                if (hostString.Contains(packageName))
                {
                    XmlNodeList filterNodes = element.SelectNodes("intent-filter[1]/*");
                    foreach (XmlElement node in filterNodes)          
                    {  
                        string scheme =  node.GetAttribute("android:scheme"); 
                        if (scheme.Contains("wx"))   
                        {  
                            // Unlike the other methods, no prefix is added: any scheme containing
                            // "wx" is replaced by weixinId as given.
                            node.SetAttribute("android:scheme",  weixinId);  
                        } 
                    }  
                }
            }

            doc.Save(xmlPath);
        }
    }

    public static void UpdateQihooAppKey(string xmlPath, string appKey)
    {
        string packageName = "com.qihoo.gamecenter.sdk.activity.QhDeepLinkActivity";
        if (System.IO.File.Exists(xmlPath))
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlPath);

            XmlNodeList xNodes = doc.SelectNodes("manifest/application/activity");
            foreach (XmlElement element in xNodes)
            {
                string hostString = element.GetAttribute("android:name");
                if (hostString.Contains(packageName))
                {
                    XmlNodeList filterNodes = element.SelectNodes("intent-filter[1]/*");
                    foreach (XmlElement node in filterNodes)          
                    {  
                        string scheme =  node.GetAttribute("android:scheme"); 
                        // Here the scheme only selects the node and is left unchanged; the node's
                        // android:host is set to appKey.
                        if (scheme.Contains("qihoosdkgame"))   
                        {  
                            node.SetAttribute("android:host",  appKey);  
                        } 
                    }  
                }
            }

            doc.Save(xmlPath);
        }
    }

    /// <summary>
    /// Same search pattern; a matching scheme becomes "dcnspsdk" followed by appId.
    /// </summary>
    public static void UpdateDownjoyAppId(string xmlPath, string appId)
    {
        string packageName = "com.downjoy.activity.SdkActivity";
        if (System.IO.File.Exists(xmlPath))
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlPath);

            XmlNodeList xNodes = doc.SelectNodes("manifest/application/activity");
            foreach (XmlElement element in xNodes)
            {
                string hostString = element.GetAttribute("android:name");
                if (hostString.Contains(packageName))
                {
                    XmlNodeList filterNodes = element.SelectNodes("intent-filter[1]/*");
                    foreach (XmlElement node in filterNodes)          
                    {  
                        string scheme =  node.GetAttribute("android:scheme"); 
                        if (scheme.Contains("dcnspsdk"))   
                        {  
                            node.SetAttribute("android:scheme",  "dcnspsdk" + appId);  
                        } 
                    }  
                }
            }

            doc.Save(xmlPath);
        }
    }
    
    /// <summary>
    /// Opens path + "//" + name rather than using Path.Combine. Returns one string per line without
    /// line terminators, an empty list for an empty file, or null when opening fails, so callers
    /// must check for null.
    /// </summary>
    public static ArrayList LoadFile(string path, string name)
    {
        StreamReader sr = null;
        try
        {
            sr = File.OpenText(path + "//" + name);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            //路径与名称未找到文件则直接返回空
            return null;
        }

        string line;
        ArrayList arrlist = new ArrayList();
        // ReadLine returns null only at the end of the stream, which ends the loop.
        while ((line = sr.ReadLine()) != null)
        {
            //一行一行的读取
            //将每一行的内容存入数组链表容器中
            arrlist.Add(line);
        }

        //关闭流
        sr.Close();
        //销毁流
        sr.Dispose();
        return arrlist;
    }

    /// <summary>
    /// Appends info and a newline to path + "//" + name, creating the file when it is absent;
    /// calling it with "a" then "b" leaves two lines, a then b. The folder must already exist.
    /// </summary>
    public static void CreateFile(string path, string name, string info)
    {
        //文件流信息
        StreamWriter sw;
        FileInfo fi = new FileInfo(path + "//" + name);
        if (!fi.Exists)
        {
            //如果此文件不存在则创建
            sw = fi.CreateText();
        }
        else
        {
            //如果此文件存在则打开
            sw = fi.AppendText();
        }

        //以行的形式写入信息
        sw.WriteLine(info);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();
    }
}
