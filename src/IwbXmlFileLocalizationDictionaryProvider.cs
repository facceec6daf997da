/*
 * Loads each *.xml file of one folder into a LocalizationDictionary keyed by its culture.
 * DictionaryBasedLocalizationSource calls Initialize and then merges every entry of Dictionaries
 * into its own texts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Abp.Localization.Dictionaries;

namespace WePlatform.Localization
{
    /// <summary>
    /// Reads the texts of a source from the XML files of a folder, in ABP's format:
    /// &lt;localizationDictionary culture=".."&gt;&lt;texts&gt;&lt;text name=".." value=".."/&gt;...
    /// </summary>
    public class IwbXmlFileLocalizationDictionaryProvider : ILocalizationDictionaryProvider
    {
        private readonly string _directoryPath;

        public IwbXmlFileLocalizationDictionaryProvider(string directoryPath)
        {
            _directoryPath = directoryPath;
        }

        public IDictionary<string, LocalizationDictionary> Dictionaries { get; } = new Dictionary<string, LocalizationDictionary>();

        public void Initialize(string sourceName)
        {
            Refresh(sourceName);
        }

        /// <summary>Reloads the dictionaries from the files.</summary>
        public void Refresh(string sourceName)
        {
            // Clearing first means that a culture whose file was removed is dropped on refresh
            // rather than kept.
            Dictionaries.Clear();
            foreach (var file in Directory.GetFiles(_directoryPath, "*.xml"))
            {
                var root = XDocument.Load(file).Root;
                // A file without a culture attribute gives a null CultureName, and using that as a
                // key below throws.
                var dictionary = new LocalizationDictionary((string)root.Attribute("culture"));
                foreach (var text in root.Elements("texts").Elements("text"))
                {
                    // The value attribute wins, and the element text is used only when the
                    // attribute is absent. A repeated name keeps its last value.
                    dictionary[(string)text.Attribute("name")] = (string)text.Attribute("value") ?? text.Value;
                }
                // Two files with the same culture do not merge: the one read last replaces the
                // whole dictionary.
                Dictionaries[dictionary.CultureName] = dictionary;
            }
        }
    }
}
