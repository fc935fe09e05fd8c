/*
 * Reads and writes a local DAO database on behalf of the startup form Avvio, and checks server
 * certificates. TrovaParametri reads the first row of tabellaconfigurazionisky, copies its
 * connection values into Avvio's text boxes, runs the routines chosen by the operazione field and
 * ends the process. SalvaEventiSuDB copies the rows of Avvio's Griglia into tabellarighesky.
 * InserisciCheckInStatoCamere and RimuoviCheckInStatoCamere add, update or delete a room's row in
 * tabellaStatoCamereSky. Each method opens its own connection from PercorsoDB, so that path must
 * be set before any of them is called.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace LanneNix
{
    internal static partial class Funzioni
    {
        /// <summary>
        /// Every method here passes this path to OpenDatabase, so it must be assigned before the
        /// first call.
        /// </summary>
        public static string PercorsoDB;         //Percorso del database

        //Percorso dove risiede il certificato del sistema sky
        //necessario affinche il web service possa autenticarsi con Sky
        public static string PercorsoCertificato = My.MyProject.Application.Info.DirectoryPath + "\\certificato.cer";

        /// <summary>
        /// Only the first row of tabellaconfigurazionisky is read. The operazione comparisons are
        /// exact string matches. Each matching branch ends with Environment.Exit, so at most one
        /// branch runs and control never returns to the caller. A value that matches none of them
        /// falls through to the final Close, and the method returns normally.
        /// </summary>
        public static void TrovaParametri()
        {
            //Carica i parametri e seleziona il servizio da invocare
            //in base all'interrogazione di tabellaconfigurazionisky

            DAO.DBEngine dBEngine = new DAO.DBEngine();
            DAO.Database dbwork;
            dbwork = dBEngine.OpenDatabase(PercorsoDB);

            DAO.Recordset rstwork;

            string sSql;

            sSql = " select * from tabellaconfigurazionisky ";

            rstwork = dbwork.OpenRecordset(sSql);
            // With an empty configuration table no fields are read and no service runs; only the
            // database is closed.
            if (rstwork.RecordCount > 0)
            {
                //Imposta i valori

                rstwork.MoveFirst();

                //Codice utente		:	Codice dell'utente abilitato per la richiesta 
                //					ai servizi sky
                My.MyProject.Forms.Avvio.CodiceUtente.Text = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(rstwork.Fields["CodiceUtente"].Value);

                //Codice hotel		:	Identificativo dell'hotel abilitato per la 
                //					richiesta	servizi sky
                My.MyProject.Forms.Avvio.CodiceHotel.Text = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(rstwork.Fields["CodiceHotel"].Value);

                //ID Chiave hotel	:	Identificativo dell'i	PMS per la 
                //					richiesta	servizi sky
                My.MyProject.Forms.Avvio.IDChiaveHotel.Text = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(rstwork.Fields["IDChiaveHotel"].Value);

                //DNS				:	Indirizzo ip del server per la 
                //					richiesta	servizi sky	
                My.MyProject.Forms.Avvio.DNS.Text = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(rstwork.Fields["DNS"].Value);

                //Avvia il servizio corretto 
                if (rstwork.Fields["operazione"].Value.ToString() == "")
                {
                    // An empty operazione runs all three operations in this fixed order: check-in,
                    // check-out, then event retrieval.
                    g_CheckIn();
                    g_CheckOut();
                    g_GetEvents();

                    // This connection is closed before ImpostaStatoApplicazioneVerde opens its own
                    // connection to the same file to write the status flag.
                    dbwork.Close();

                    ImpostaStatoApplicazioneVerde();

                    Environment.Exit(0);
                }

                if (rstwork.Fields["operazione"].Value.ToString() == "Get Events")
                {
                    g_GetEvents();

                    dbwork.Close();

                    ImpostaStatoApplicazioneVerde();

                    Environment.Exit(0);
                }

                if (rstwork.Fields["operazione"].Value.ToString() == "Check In")
                {
                    g_CheckIn();

                    dbwork.Close();

                    ImpostaStatoApplicazioneVerde();

                    Environment.Exit(0);
                }

                if (rstwork.Fields["operazione"].Value.ToString() == "Check Out")
                {
                    g_CheckOut();

                    dbwork.Close();

                    ImpostaStatoApplicazioneVerde();

                    Environment.Exit(0);
                }

                // Esci runs no operation. It only marks the application status and exits.
                if (rstwork.Fields["operazione"].Value.ToString() == "Esci")
                {
                    dbwork.Close();

                    ImpostaStatoApplicazioneVerde();

                    Environment.Exit(0);
                }
            }
            dbwork.Close();
        }

        /// <summary>
        /// If the TLS handshake reports no policy errors, the certificate is accepted as is.
        /// Otherwise it is accepted only when its hash string equals that of the certificato.cer
        /// file next to the executable. The comparison ignores case because both sides are hex
        /// text.
        /// </summary>
        public static bool RemoteCertificateValidationCallback(object sender,
                                            X509Certificate certificate,
                                            X509Chain chain,
                                            SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None) return true;
            // A missing local certificate file, or no certificate from the server, makes every
            // certificate that has policy errors fail.
            if (certificate == null || !File.Exists(PercorsoCertificato)) return false;
            X509Certificate atteso = X509Certificate.CreateFromCertFile(PercorsoCertificato);
            return string.Equals(certificate.GetCertHashString(), atteso.GetCertHashString(), StringComparison.OrdinalIgnoreCase);
        }

        public static void SalvaEventiSuDB()
        {
            DAO.DBEngine dBEngine = new DAO.DBEngine();
            DAO.Database db;
            db = dBEngine.OpenDatabase(PercorsoDB);

            string sSql;

            sSql = " select * from tabellarighesky ";

            DAO.Recordset Rs;
            Rs = db.OpenRecordset(sSql);
            try
            {
                int t;
                // The column count is taken from the cells of the first row. The loop below then
                // uses it to index the grid's header columns.
                int TotaleColonne = My.MyProject.Forms.Avvio.Griglia.Rows[0].Cells.Count - 1;

                // A header that is never found leaves its index at 0, so that field is filled from
                // the first column.
                int ColonnaDescrizione = 0;
                int ColonnaData = 0;
                int ColonnaRiferimentoConto = 0;
                int ColonnaTipoEvento = 0;
                int ColonnaImporto = 0;

                for (int i = 0; i <= TotaleColonne; i++)
                {
                    if (My.MyProject.Forms.Avvio.Griglia.Columns[i].HeaderText == "descrizione_evento") ColonnaDescrizione = i;
                    if (My.MyProject.Forms.Avvio.Griglia.Columns[i].HeaderText == "data_acquisto") ColonnaData = i;
                    if (My.MyProject.Forms.Avvio.Griglia.Columns[i].HeaderText == "tipo_evento") ColonnaTipoEvento = i;
                    if (My.MyProject.Forms.Avvio.Griglia.Columns[i].HeaderText == "costo") ColonnaImporto = i;
                    if (My.MyProject.Forms.Avvio.Griglia.Columns[i].HeaderText == "descr_camera") ColonnaRiferimentoConto = i;
                }

                if (My.MyProject.Forms.Avvio.Griglia.Rows.Count >= 1)
                {
                    // The counter runs from 1 to Rows.Count and reads row t-1, so each grid row,
                    // including the last, is added once as a new record.
                    for (t = 1; t <= My.MyProject.Forms.Avvio.Griglia.Rows.Count; t++)
                    {
                        Rs.AddNew();
                        string Datawork;
                        Datawork = My.MyProject.Forms.Avvio.Griglia.Rows[t - 1].Cells[ColonnaData].Value.ToString();
                        Rs.Fields["descrizione_evento"].Value = My.MyProject.Forms.Avvio.Griglia.Rows[t - 1].Cells[ColonnaDescrizione].Value.ToString();
                        Rs.Fields["data_acquisto"].Value = Datawork;
                        // Datawork is taken as digits in year-month-day-hour-minute-second order.
                        // Characters 7–8, 5–6 and 1–4 are joined as day/month/year for the date.
                        // The raw string is also kept in data_acquisto.
                        Rs.Fields["data"].Value = DateAndTime.DateValue(Strings.Right(Strings.Left(Datawork, 8), 2) + "/" + Strings.Right(Strings.Left(Datawork, 6), 2) + "/" + Strings.Left(Datawork, 4));
                        // The last six characters become hour.minute.second. For example, a string
                        // ending in 143022 gives "14.30.22".
                        Rs.Fields["ora"].Value = DateAndTime.TimeValue(Strings.Left(Strings.Right(Datawork, 6), 2) + "." + Strings.Left(Strings.Right(Datawork, 4), 2) + "." + Strings.Right(Datawork, 2));
                        Rs.Fields["tipo_evento"].Value = My.MyProject.Forms.Avvio.Griglia.Rows[t - 1].Cells[ColonnaTipoEvento].Value.ToString();
                        Rs.Fields["costo"].Value = My.MyProject.Forms.Avvio.Griglia.Rows[t - 1].Cells[ColonnaImporto].Value.ToString();
                        Rs.Fields["descr_camera"].Value = My.MyProject.Forms.Avvio.Griglia.Rows[t - 1].Cells[ColonnaRiferimentoConto].Value.ToString();
                        // Each new row starts with an empty stato.
                        Rs.Fields["stato"].Value = "";
                        Rs.Update();
                    }
                }
                db.Close();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message);
                // Any failure while copying shows the message and ends the whole process. Rows
                // already passed to Update stay in the table.
                Environment.Exit(0);
            }
        }

        public static void ImpostaStatoApplicazioneVerde()
        {
            //Imposta lo stato dell'applicazione 
            DAO.DBEngine dBEngine = new DAO.DBEngine();
            DAO.Database dbwork;
            dbwork = dBEngine.OpenDatabase(PercorsoDB);

            DAO.Recordset rstwork;
            string sSql;

            sSql = " select * from tabellaconfigurazionisky ";

            rstwork = dbwork.OpenRecordset(sSql);

            try
            {
                // Only the first configuration row gets statoApplicazione set to "Verde". With an
                // empty table nothing is written.
                if (rstwork.RecordCount > 0)
                {
                    rstwork.MoveFirst();
                    rstwork.Edit();
                    rstwork.Fields["statoApplicazione"].Value = "Verde";

                    rstwork.Update();
                }
                dbwork.Close();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message);
                Environment.Exit(0);
            }
        }

        public static void InserisciCheckInStatoCamere(string Camera, string Esito, string data)
        {
            //Registra il check-in della camera
            DateTime dataevento = DateAndTime.DateValue(Strings.Right(Strings.Left(data, 8), 2) + "/" + Strings.Right(Strings.Left(data, 6), 2) + "/" + Strings.Left(data, 4));
            // Both values are parsed before the database is opened, and outside the try. A
            // malformed string therefore throws to the caller instead of reaching the message-box
            // handler.
            DateTime oracheckin = DateAndTime.TimeValue(Strings.Left(Strings.Right(data, 6), 2) + "." + Strings.Left(Strings.Right(data, 4), 2) + "." + Strings.Right(data, 2));

            DAO.DBEngine dBEngine = new DAO.DBEngine();
            DAO.Database dbwork;
            dbwork = dBEngine.OpenDatabase(PercorsoDB);

            DAO.Recordset rstwork;
            string sSql;

            // The room is passed as a DAO query parameter, so its text is never spliced into the
            // SQL.
            sSql = "PARAMETERS pCamera Text ( 255 ); select * from tabellaStatoCamereSky where camera = pCamera ";

            DAO.QueryDef qdwork = dbwork.CreateQueryDef("", sSql);
            qdwork.Parameters["pCamera"].Value = Camera;
            rstwork = qdwork.OpenRecordset();

            try
            {
                // Each room is meant to keep a single row. When no row matches, one is inserted;
                // otherwise the current, first matching row is overwritten.
                if (rstwork.RecordCount == 0) rstwork.AddNew(); else rstwork.Edit();

                rstwork.Fields["camera"].Value = Camera;
                rstwork.Fields["data"].Value = dataevento;
                rstwork.Fields["ora"].Value = oracheckin;
                // The outcome is stored inside the status text. For example, Esito "OK" is stored
                // as "Attivo (OK)".
                rstwork.Fields["stato"].Value = "Attivo (" + Esito + ")";

                rstwork.Update();

                dbwork.Close();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message);
                Environment.Exit(0);
            }
        }

        public static void RimuoviCheckInStatoCamere(string Camera)
        {
            //Rimuove il check-in della camera
            DAO.DBEngine dBEngine = new DAO.DBEngine();
            DAO.Database dbwork;
            dbwork = dBEngine.OpenDatabase(PercorsoDB);

            DAO.Recordset rstwork;
            string sSql;

            // This is the same parameterized room lookup that InserisciCheckInStatoCamere uses.
            sSql = "PARAMETERS pCamera Text ( 255 ); select * from tabellaStatoCamereSky where camera = pCamera ";

            DAO.QueryDef qdwork = dbwork.CreateQueryDef("", sSql);
            qdwork.Parameters["pCamera"].Value = Camera;
            rstwork = qdwork.OpenRecordset();

            try
            {
                if (rstwork.RecordCount > 0)
                {
                    rstwork.MoveFirst();
                    // Every matching row is deleted, not only the first. MoveNext after each
                    // Delete steps past the removed record until EOF.
                    while (!rstwork.EOF)
                    {
                        rstwork.Delete();
                        rstwork.MoveNext();
                    }
                }
                // A room with no row is not an error: the connection is simply closed.
                dbwork.Close();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message);
                Environment.Exit(0);
            }
        }
    }
}
