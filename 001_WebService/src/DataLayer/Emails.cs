/*
 * Writes one row for each sent e-mail and returns its new row id.
 */
using Models;

namespace DataLayer
{
    /// <summary>The record of the e-mails sent.</summary>
    public class Emails
    {
        /// <summary>Keeps the e-mail's record; its id.</summary>
        public int? createEmail(Email email)
        {
            // last_insert_rowid() runs on the INSERT's own connection; its long result is cast to
            // int, and null fields are stored as NULL.
            return (int)Database.Scalar("INSERT INTO Emails (ReceiverEmail, CCEmail, Subject, Body, SenderName, EmailType, IsSuccess, Exception) " +
                "VALUES (@receiver, @cc, @subject, @body, @sender, @type, @success, @exception); SELECT last_insert_rowid()",
                ("@receiver", email.ReceiverEmail), ("@cc", email.CCEmail), ("@subject", email.Subject), ("@body", email.Body), ("@sender", email.SenderName),
                ("@type", email.EmailType), ("@success", email.IsSuccess), ("@exception", email.Exception));
        }
    }
}
