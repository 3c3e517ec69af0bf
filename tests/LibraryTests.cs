/*
 * Exercises the file, manifest, web-view URL and ordered-dictionary helpers against a scratch
 * folder under Application.persistentDataPath. The constructor creates the "lib" root, and PathOf
 * joins a relative path onto it. Write creates any parent folders before writing text, then
 * returns the full path so a caller can set attributes on it or pass it on. Each test builds its
 * own tree with Write, then checks the results of Function, UniWebViewHelper or DictionaryEx on
 * disk or in memory. L1 and L2 share the root but use separate sub-paths.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LibraryTests : World
{
    /// <summary>
    /// Scratch folder for every test. It is created in the constructor, so PathOf and Write can
    /// assume it exists.
    /// </summary>
    readonly string root;

    public LibraryTests()
    {
        root = Path.Combine(Application.persistentDataPath, "lib");
        Directory.CreateDirectory(root);
    }

    string PathOf(string relative) => Path.Combine(root, relative);

    string Write(string relative, string text = "x")
    {
        // Creating the parent folder first lets callers pass nested paths such as d/sub/a.txt,
        // since File.WriteAllText throws when the folder is missing.
        Directory.CreateDirectory(Path.GetDirectoryName(PathOf(relative)));
        File.WriteAllText(PathOf(relative), text);
        return PathOf(relative);
    }

    [Fact]
    public void L1_FileTools()
    {
        // A read-only file inside the folder checks that DeleteFolder clears it too. Afterwards
        // the folder itself remains but holds no entries.
        File.SetAttributes(Write("d/ro.txt"), FileAttributes.ReadOnly);
        Write("d/sub/a.txt");
        Function.DeleteFolder(PathOf("d"));
        Assert.Empty(Directory.GetFileSystemEntries(PathOf("d")));
        // svn entries and the folders holding them stay, the rest goes, also under a path that names svn.
        Write("svn/d/.svn/e");
        Write("svn/d/sub/.svn/e");
        Write("svn/d/sub/a.txt");
        Write("svn/d/a.txt");
        Function.DeleteFolder(PathOf("svn/d"));
        Assert.True(File.Exists(PathOf("svn/d/.svn/e")) && File.Exists(PathOf("svn/d/sub/.svn/e")));
        Assert.False(File.Exists(PathOf("svn/d/a.txt")) || File.Exists(PathOf("svn/d/sub/a.txt")));

        string ro = Write("ro.txt");
        File.SetAttributes(ro, FileAttributes.ReadOnly);
        // DeleteFile on a read-only file must log text containing DeleteFile and still remove the
        // file.
        Assert.Contains("DeleteFile", Logs(() => Function.DeleteFile(ro)));
        Assert.False(File.Exists(ro));

        Write("s/.svn/e");
        Write("s/sub/.svn/e");
        Write("s/sub/keep.txt");
        // The .svn folders go at every depth, while an ordinary file beside a nested one stays.
        Function.FindAllSVNFolder(PathOf("s"));
        Assert.False(Directory.Exists(PathOf("s/.svn")) || Directory.Exists(PathOf("s/sub/.svn")));
        Assert.True(File.Exists(PathOf("s/sub/keep.txt")));

        Write("c/a.txt", "A");
        Write("c/sub/b.txt", "B");
        // Copying recurses, so the nested sub/b.txt must arrive with its content.
        Function.CopyDirectory(PathOf("c"), PathOf("c2"));
        Assert.Equal("A", File.ReadAllText(PathOf("c2/a.txt")));
        Assert.Equal("B", File.ReadAllText(PathOf("c2/sub/b.txt")));

        Function.RenameDirectory(PathOf("c2"), PathOf("c3"));
        Assert.True(File.Exists(PathOf("c3/sub/b.txt")) && !Directory.Exists(PathOf("c2")));
        // Renaming c2 a second time, after it is gone, logs text containing the missing source
        // path.
        Assert.Contains(PathOf("c2"), Logs(() => Function.RenameDirectory(PathOf("c2"), PathOf("c4"))));

        Function.CopyFile(PathOf("c/a.txt"), PathOf("a.txt"));
        // A missing source is ignored, so no b.txt appears.
        Function.CopyFile(PathOf("none"), PathOf("b.txt"));
        Assert.Equal("A", File.ReadAllText(PathOf("a.txt")));
        Assert.False(File.Exists(PathOf("b.txt")));

        // Loading a file that does not exist yet returns null and logs text starting with "Error:
        // ".
        Assert.StartsWith("Error: ", Logs(() => Assert.Null(Function.LoadFile(root, "n.txt"))));
        Function.CreateFile(root, "n.txt", "one");
        Function.CreateFile(root, "n.txt", "two");
        // CreateFile adds one line per call rather than overwriting, so LoadFile returns both
        // lines in write order.
        Assert.Equal(new object[] { "one", "two" }, Function.LoadFile(root, "n.txt").ToArray());
    }

    /// <summary>
    /// Token that UpdateXMLPackageName replaces. No occurrence may be left after patching.
    /// </summary>
    const string Placeholder = "${PACKAGE_NAME}";

    /// <summary>
    /// Builds one activity with a single intent-filter, so each update method has to find its
    /// activity by android:name.
    /// </summary>
    static string Activity(string name, string data) =>
        $"<activity android:name=\"{name}\"><intent-filter><action android:name=\"v\"/>{data}</intent-filter></activity>";

    /// <summary>
    /// The host defaults to h. Only the deep-link activity passes its own host.
    /// </summary>
    static string Data(string scheme, string host = "h") => $"<data android:scheme=\"{scheme}\" android:host=\"{host}\"/>";

    [Fact]
    public void L2_ManifestPatching()
    {
        // Eleven attributes begin with the placeholder: two permissions, three provider
        // attributes, the service process, and the activity name, task affinity, action, scheme
        // and host. The count below checks exactly these.
        string manifest = Write("AndroidManifest.xml",
            "<manifest xmlns:android=\"http://schemas.android.com/apk/res/android\">" +
            $"<uses-permission android:name=\"{Placeholder}.p1\"/><permission android:name=\"{Placeholder}.p2\"/><application>" +
            "<meta-data android:name=\"KEY\" android:value=\"old\"/><meta-data android:name=\"OTHER\" android:value=\"keep\"/>" +
            $"<provider android:authorities=\"{Placeholder}.a\" android:process=\"{Placeholder}:p\" android:writePermission=\"{Placeholder}.w\"/>" +
            $"<service android:process=\"{Placeholder}:s\"/>" +
            $"<activity android:name=\"{Placeholder}.M\" android:taskAffinity=\"{Placeholder}.t\"><intent-filter>" +
            $"<action android:name=\"{Placeholder}.act\"/>{Data(Placeholder + "s", Placeholder + "h")}</intent-filter></activity>" +
            Activity("com.umeng.qq.tencent.AuthActivity", Data("tencentOLD")) +
            Activity("com.lion.ccpay.app.user.QQPayActivity", Data("qqPayOLD")) +
            Activity("com.tencent.tauth.AuthActivity", Data("tencentOLD")) +
            Activity("a.wxapi.YYBWXEntryActivity", Data("wxOLD") + Data("http")) +
            Activity("com.qihoo.gamecenter.sdk.activity.QhDeepLinkActivity", Data("qihoosdkgame", "old")) +
            Activity("com.downjoy.activity.SdkActivity", Data("dcnspsdkOLD")) +
            Activity("other.Activity", Data("tencentOLD")) +
            "</application></manifest>");

        Function.UpdateXMLMetaData(manifest, "KEY", "new");
        Function.UpdateXMLPackageName(manifest, "com.x.y");
        Function.UpdateUmengShareQQKey(manifest, "U1");
        Function.UpdateCcpayGameId(manifest, "C2");
        Function.UpdateYYBQQPayId(manifest, "Y3");
        Function.UpdateYYBWeixinPayId(manifest, "W4");
        Function.UpdateQihooAppKey(manifest, "Q5");
        Function.UpdateDownjoyAppId(manifest, "D6");
        // Patching a missing file must not create it, which is checked at the end.
        Function.UpdateXMLMetaData(PathOf("none.xml"), "KEY", "new");

        string s = File.ReadAllText(manifest);
        Assert.DoesNotContain(Placeholder, s);
        // The new name is counted only where it directly follows a quote. Eleven such occurrences
        // split the text into twelve pieces, giving 11.
        Assert.Equal(11, s.Split("\"com.x.y").Length - 1);
        // Patches rewrite a scheme suffix (OLD becomes U1, C2, Y3 or D6), a whole scheme (W4) or a
        // host (Q5). The http data beside the wx entry and the OLD scheme under other.Activity
        // stay, so only activities with the expected names change.
        foreach (string part in new[] {
            "\"KEY\" android:value=\"new\"", "\"OTHER\" android:value=\"keep\"", "\"tencentU1\"", "\"qqPayC2\"",
            "\"tencentY3\"", "\"W4\"", "\"http\"", "\"qihoosdkgame\" android:host=\"Q5\"", "\"dcnspsdkD6\"",
            "\"tencentOLD\"" })
            Assert.Contains(part, s);
        Assert.False(File.Exists(PathOf("none.xml")));
    }

    [Fact]
    public void L3_WebViewUrls()
    {
        Assert.Equal("file:///android_asset/Sub/a.html", UniWebViewHelper.StreamingAssetURLForPath("Sub/a.html"));
        Assert.Equal("file://" + Application.persistentDataPath + "/Sub/a.html",
            UniWebViewHelper.PersistentDataURLForPath("Sub/a.html"));
    }

    [Fact]
    public void L4_DictionaryEx()
    {
        var d = new DictionaryEx<string, int>();
        d.Add("b", 1);
        d.Add("a", 2);
        d["c"] = 3;
        d["b"] = 9;
        // mList keeps first-insertion order. Setting b to 9 through the indexer leaves it first,
        // while setting the new key c appends it.
        Assert.Equal(new[] { "b", "a", "c" }, d.mList);
        Assert.Equal(9, d["b"]);
        // Removing an absent key returns false and leaves both the count and the list at 3.
        Assert.False(d.Remove("z"));
        Assert.Equal(3, d.Count);
        Assert.Equal(3, d.mList.Count);
        // Removal also drops the key from mList, keeping the list and the entries in step.
        Assert.True(d.Remove("a"));
        Assert.Equal(new[] { "b", "c" }, d.mList);
        Assert.False(d.ContainsKey("a"));
        // Clear empties both the order list and the entries.
        d.Clear();
        Assert.Empty(d.mList);
        Assert.Empty(d);
    }
}
