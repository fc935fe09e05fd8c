using System.Collections.Generic;
using Microsoft.Data.Sqlite;
using Models;

namespace DataLayer
{
    /// <summary>The texts of items, one per language and property (see Translations in Schema.sql).</summary>
    public class Translations
    {
        /// <summary>The texts that a new item of the type starts with: each of its properties in each language, empty.</summary>
        public List<Translation> GetDefaultTranslations(string objectType)
        {
            return Database.Query(
                "SELECT 0 AS TranslationID, l.LanguageID, l.LanguageCode, p.ObjectType, p.PropertyName, '' AS PropertyValue " +
                "FROM TranslationProperties p CROSS JOIN Languages l WHERE p.ObjectType = @type ORDER BY l.LanguageID, p.PropertyName",
                r => { Translation t = Read(r); t.Action = ActionOptions.Create; return t; }, ("@type", objectType));
        }

        internal static Translation Read(SqliteDataReader r)
        {
            return new Translation
            {
                TranslationID = Database.Int(r, "TranslationID").Value,
                LanguageID = Database.Int(r, "LanguageID") ?? 0,
                LanguageCode = Database.Text(r, "LanguageCode"),
                ObjectType = Database.Text(r, "ObjectType"),
                PropertyName = Database.Text(r, "PropertyName"),
                PropertyValue = Database.Text(r, "PropertyValue")
            };
        }

        /// <summary>
        /// Saves the item's texts: each replaces the one of its language (by code, else by LanguageID) and property,
        /// and one whose Action is Delete is removed.
        /// </summary>
        internal static void Save(string objectType, int objectID, List<Translation> translations)
        {
            foreach (Translation t in translations ?? new List<Translation>())
            {
                var values = new (string, object)[] { ("@type", objectType), ("@id", objectID), ("@code", t.LanguageCode), ("@language", t.LanguageID),
                    ("@property", t.PropertyName), ("@value", t.PropertyValue) };
                const string code = "COALESCE(@code, (SELECT LanguageCode FROM Languages WHERE LanguageID = @language))";
                if (t.Action == ActionOptions.Delete)
                    Database.Execute("DELETE FROM Translations WHERE ObjectType = @type AND ObjectID = @id AND LanguageCode = " + code + " AND PropertyName = @property", values);
                else
                    Database.Execute("INSERT INTO Translations (ObjectType, ObjectID, LanguageCode, PropertyName, PropertyValue) VALUES (@type, @id, " + code + ", @property, @value) " +
                        "ON CONFLICT (ObjectType, ObjectID, LanguageCode, PropertyName) DO UPDATE SET PropertyValue = excluded.PropertyValue", values);
            }
        }
    }
}
