// Stand-in for ABP's localization (no ABP package is served for .NET Framework): dictionary based
// sources that extensions with their own dictionary providers extend.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Abp.Localization.Dictionaries;
using Abp.Localization.Sources;

namespace Abp.Localization.Dictionaries
{
    public class LocalizationDictionary : Dictionary<string, string>
    {
        public LocalizationDictionary(string cultureName)
        {
            CultureName = cultureName;
        }

        public string CultureName { get; }
    }

    public interface ILocalizationDictionaryProvider
    {
        IDictionary<string, LocalizationDictionary> Dictionaries { get; }
        void Initialize(string sourceName);
    }

    public interface IDictionaryBasedLocalizationSource : ILocalizationSource
    {
        void Extend(LocalizationDictionary dictionary);
    }

    public class DictionaryBasedLocalizationSource : IDictionaryBasedLocalizationSource
    {
        private readonly Dictionary<string, LocalizationDictionary> _dictionaries = new Dictionary<string, LocalizationDictionary>();

        public DictionaryBasedLocalizationSource(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>Loads the dictionaries of every extension configured for this source.</summary>
        public void Initialize(Configuration.Startup.ILocalizationConfiguration configuration)
        {
            foreach (var extension in configuration.Sources.Extensions.Where(e => e.SourceName == Name))
            {
                extension.DictionaryProvider.Initialize(Name);
                foreach (var dictionary in extension.DictionaryProvider.Dictionaries.Values)
                {
                    Extend(dictionary);
                }
            }
        }

        public void Extend(LocalizationDictionary dictionary)
        {
            if (!_dictionaries.TryGetValue(dictionary.CultureName, out var existing))
            {
                _dictionaries[dictionary.CultureName] = existing = new LocalizationDictionary(dictionary.CultureName);
            }
            foreach (var text in dictionary)
            {
                existing[text.Key] = text.Value;
            }
        }

        public string GetString(string name)
        {
            _dictionaries.TryGetValue(CultureInfo.CurrentUICulture.Name, out var dictionary);
            dictionary = dictionary ?? _dictionaries.Values.FirstOrDefault(d => d.ContainsKey(name));
            // When the current culture's dictionary lacks the name, the bare name comes back. ABP
            // also tries the parent and default cultures and, by default, returns the name wrapped
            // as "[name]".
            return dictionary != null && dictionary.TryGetValue(name, out var text) ? text : name;
        }
    }
}

namespace Abp.Localization.Sources
{
    public interface ILocalizationSource
    {
        string Name { get; }
        string GetString(string name);
    }

    public class LocalizationSourceExtensionInfo
    {
        public LocalizationSourceExtensionInfo(string sourceName, ILocalizationDictionaryProvider dictionaryProvider)
        {
            SourceName = sourceName;
            DictionaryProvider = dictionaryProvider;
        }

        public string SourceName { get; }
        public ILocalizationDictionaryProvider DictionaryProvider { get; }
    }

    public interface ILocalizationSourceList : IList<ILocalizationSource>
    {
        IList<LocalizationSourceExtensionInfo> Extensions { get; }
    }

    public class LocalizationSourceList : List<ILocalizationSource>, ILocalizationSourceList
    {
        public IList<LocalizationSourceExtensionInfo> Extensions { get; } = new List<LocalizationSourceExtensionInfo>();
    }
}

namespace Abp.Configuration.Startup
{
    public interface ILocalizationConfiguration
    {
        ILocalizationSourceList Sources { get; }
    }

    public class LocalizationConfiguration : ILocalizationConfiguration
    {
        public ILocalizationSourceList Sources { get; } = new LocalizationSourceList();
    }
}
