// Stand-in for Volo.Abp.Localization (not served here): JSON resources read from the embedded files
// Localization/<Name>/en.json ({ "culture": "en", "texts": { "key": "text" } }).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Volo.Abp.VirtualFileSystem;

namespace Volo.Abp.Localization;

[AttributeUsage(AttributeTargets.Class)]
public class LocalizationResourceNameAttribute : Attribute
{
    public LocalizationResourceNameAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; }
}

public class AbpLocalizationOptions
{
    /// <summary>
    /// The resource of a page or view that names none.
    /// </summary>
    public Type DefaultResourceType { get; set; }
}

public class JsonStringLocalizerFactory : IStringLocalizerFactory
{
    private readonly IFileProvider _files;
    private readonly ConcurrentDictionary<string, Dictionary<string, string>> _texts = new();

    public JsonStringLocalizerFactory(IOptions<AbpVirtualFileSystemOptions> options)
    {
        _files = options.Value.FileSets.GetFileProvider();
    }

    public IStringLocalizer Create(Type resourceSource)
    {
        var name = resourceSource.GetCustomAttribute<LocalizationResourceNameAttribute>()?.Name ?? resourceSource.Name;
        return new JsonStringLocalizer(_texts.GetOrAdd(name, Read));
    }

    public IStringLocalizer Create(string baseName, string location) => new JsonStringLocalizer(_texts.GetOrAdd(baseName, Read));

    private Dictionary<string, string> Read(string name)
    {
        // This stub always reads en.json, whatever the current UI culture, and caches it by
        // resource name. ABP's localizer picks texts by the current culture and falls back to
        // parent cultures.
        var file = _files.GetFileInfo($"Localization/{name}/en.json");
        if (!file.Exists)
        {
            return new Dictionary<string, string>();
        }

        using var stream = file.CreateReadStream();
        using var document = JsonDocument.Parse(stream);
        return document.RootElement.GetProperty("texts").EnumerateObject().ToDictionary(p => p.Name, p => p.Value.GetString());
    }
}

public class JsonStringLocalizer : IStringLocalizer
{
    private readonly Dictionary<string, string> _texts;

    public JsonStringLocalizer(Dictionary<string, string> texts)
    {
        _texts = texts;
    }

    public LocalizedString this[string name] =>
        _texts.TryGetValue(name, out var text) ? new LocalizedString(name, text) : new LocalizedString(name, name, true);

    public LocalizedString this[string name, params object[] arguments]
    {
        get
        {
            var text = this[name];
            return new LocalizedString(name, string.Format(text.Value, arguments), text.ResourceNotFound);
        }
    }

    public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) => _texts.Select(t => new LocalizedString(t.Key, t.Value));
}
