using System.Linq;
using Models;

namespace DataLayer
{
    /// <summary>The SMS texts, one per template name and language.</summary>
    public class SMSRepo
    {
        /// <summary>The template's text and gateway template id in that language (English when none is given); null when
        /// there is none.</summary>
        public SMSContentList GetSMSTemplateContent(string languageCode, string templateName)
        {
            return Database.Query("SELECT TemplateContent, TemplateId FROM SMSTemplates WHERE LanguageCode = coalesce(@language, 'en') COLLATE NOCASE AND TemplateName = @name",
                r => new SMSContentList { TemplateContent = Database.Text(r, "TemplateContent"), TemplateId = Database.Text(r, "TemplateId") },
                ("@language", languageCode), ("@name", templateName)).FirstOrDefault();
        }
    }
}
