// Stand-in for Volo.Abp.VirtualFileSystem (not served here): the embedded files of each module's
// assembly, read through the manifest that GenerateEmbeddedFilesManifest writes.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.FileProviders;

namespace Volo.Abp.VirtualFileSystem;

public class AbpVirtualFileSystemOptions
{
    public VirtualFileSetList FileSets { get; } = new();
}

public class VirtualFileSetList : List<Assembly>
{
    public void AddEmbedded<T>()
    {
        this.AddIfNotContains(typeof(T).Assembly);
    }

    /// <summary>
    /// One provider over every set's files, or those below <paramref name="root"/>.
    /// </summary>
    public IFileProvider GetFileProvider(string root = null)
    {
        return new CompositeFileProvider(this
            .Where(a => root == null || new ManifestEmbeddedFileProvider(a).GetDirectoryContents(root).Exists)
            .Select(a => root == null ? new ManifestEmbeddedFileProvider(a) : new ManifestEmbeddedFileProvider(a, root)));
    }
}
