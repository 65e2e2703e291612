/*
 * Checks two copy helpers and a splash form manager. The constructor builds src/a.txt and
 * src/sub/b.txt under a unique temporary root, which Dispose deletes after each test.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SyncServer2;
using Xunit;

public class SyncServer2Tests : IDisposable
{
    private readonly string _root = Path.Combine(Path.GetTempPath(), "sync-" + Guid.NewGuid().ToString("N"));

    public SyncServer2Tests()
    {
        Directory.CreateDirectory(Path.Combine(_root, "src", "sub"));
        File.WriteAllText(Path.Combine(_root, "src", "a.txt"), "a");
        File.WriteAllText(Path.Combine(_root, "src", "sub", "b.txt"), "b");
    }

    public void Dispose() => Directory.Delete(_root, true);

    [Fact]
    public void DoCopy_copies_a_file_into_a_folder_and_fails_on_a_missing_source()
    {
        var target = Directory.CreateDirectory(Path.Combine(_root, "dst")).FullName;

        Assert.True(CopyFileorFolder.DoCopy(Path.Combine(_root, "src", "a.txt"), target));
        Assert.Equal("a", File.ReadAllText(Path.Combine(target, "a.txt")));
        // A missing source gives false rather than an exception.
        Assert.False(CopyFileorFolder.DoCopy(Path.Combine(_root, "missing.txt"), target));
    }

    [Fact]
    public void CopyFolder_puts_the_tree_under_its_own_name_and_overwrites()
    {
        var target = Path.Combine(_root, "dst");
        // A stale file is placed where CopyFolder will write, so the assertions show it was
        // overwritten.
        Directory.CreateDirectory(Path.Combine(target, "src"));
        File.WriteAllText(Path.Combine(target, "src", "a.txt"), "old");

        new CopyFileorFolder().CopyFolder(Path.Combine(_root, "src"), target);

        Assert.Equal("a", File.ReadAllText(Path.Combine(target, "src", "a.txt")));
        Assert.Equal("b", File.ReadAllText(Path.Combine(target, "src", "sub", "b.txt")));
    }

    [Fact]
    public void SplashScreenManager_shows_then_closes_the_form()
    {
        var form = new Form();
        var splash = new SplashScreenManager(form);

        splash.ShowLoading();
        Assert.True(form.IsHandleCreated);
        // Visible is read on the form's own thread through Invoke.
        Assert.True((bool)form.Invoke(new Func<bool>(() => form.Visible)));

        splash.CloseWaitForm();
        // Polls up to 5000 ms for the form to hide rather than asserting at once.
        Assert.True(SpinWait.SpinUntil(() => !form.Visible, 5000));
    }
}
