/*
 * Builds one shared HttpClient from the embedded App.config: ApiBaseUrl becomes its base address
 * and MyApiKey its x-api-key header. A missing resource or setting throws inside the static
 * constructor, so the first access to Instance fails with TypeInitializationException.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Xml.Linq;
using System.Linq;




namespace VideoScaler;

public static class ApiClient
{
    public static HttpClient Instance { get; }

    static ApiClient()
    {
        using Stream stream =
            Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream("VideoScaler.App.config")
            ?? throw new InvalidOperationException(
                "Embedded configuration resource 'VideoScaler.App.config' was not found.");

        var config = XDocument.Load(stream);

        // Walks the root, then appSettings, then the first add element whose key matches, then its
        // value. A null at any step falls through to the throw.
        string GetSetting(string key) =>
            config.Root?
                .Element("appSettings")?
                .Elements("add")
                .FirstOrDefault(e => (string)e.Attribute("key") == key)?
                .Attribute("value")?
                .Value
            ?? throw new InvalidOperationException($"Configuration setting '{key}' was not found.");



        string baseUrl = GetSetting("ApiBaseUrl");
        string apiKey = GetSetting("MyApiKey");

        // new Uri throws if the setting is not an absolute URI.
        Instance = new HttpClient
        {
            BaseAddress = new Uri(baseUrl)
        };

        Instance.DefaultRequestHeaders.Add("x-api-key", apiKey);


    }
}
