using System;
using Microsoft.VisualBasic;

namespace LanneNix
{
    internal static partial class Funzioni
    {
        /// <summary>
        /// Sends each pending "Check In" row of tabellaRichiesteCamereSky to the CheckIn service; a
        /// room the service accepts (id_esito "0") is recorded in tabellaStatoCamereSky. Every row
        /// sent keeps the service's answer in esito and the room's PIN in pin.
        /// </summary>
        public static void g_CheckIn()
        {
            //Check-in delle camere richieste
            DAO.DBEngine dBEngine = new DAO.DBEngine();
            DAO.Database dbwork;
            dbwork = dBEngine.OpenDatabase(PercorsoDB);

            DAO.Recordset rstwork = RichiesteInAttesa(dbwork, "Check In");

            CheckIn.CheckIn servizio = My.MyProject.WebServices.CheckIn;
            servizio.Url = IndirizzoServizio(servizio.Url);

            try
            {
                while (!rstwork.EOF)
                {
                    string camera = rstwork.Fields["camera"].Value.ToString();
                    string data = rstwork.Fields["data"].Value.ToString();
                    string descrEsito = "";
                    string pin = "";

                    string idEsito = servizio.checkin(My.MyProject.Forms.Avvio.CodiceHotel.Text, My.MyProject.Forms.Avvio.IDChiaveHotel.Text, camera, data, ref descrEsito, ref pin);
                    if (idEsito == "0") InserisciCheckInStatoCamere(camera, descrEsito, data);

                    rstwork.Edit();
                    rstwork.Fields["esito"].Value = descrEsito;
                    rstwork.Fields["pin"].Value = pin;
                    rstwork.Update();
                    rstwork.MoveNext();
                }
                dbwork.Close();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Sends each pending "Check Out" row of tabellaRichiesteCamereSky to the CheckOut service; a
        /// room the service lets go (id_esito "0") is removed from tabellaStatoCamereSky. Every row
        /// sent keeps the service's answer in esito.
        /// </summary>
        public static void g_CheckOut()
        {
            //Check-out delle camere richieste
            DAO.DBEngine dBEngine = new DAO.DBEngine();
            DAO.Database dbwork;
            dbwork = dBEngine.OpenDatabase(PercorsoDB);

            DAO.Recordset rstwork = RichiesteInAttesa(dbwork, "Check Out");

            CheckOut.CheckOut servizio = My.MyProject.WebServices.CheckOut;
            servizio.Url = IndirizzoServizio(servizio.Url);

            try
            {
                while (!rstwork.EOF)
                {
                    string camera = rstwork.Fields["camera"].Value.ToString();
                    string descrEsito = "";

                    string idEsito = servizio.checkout(My.MyProject.Forms.Avvio.CodiceHotel.Text, My.MyProject.Forms.Avvio.IDChiaveHotel.Text, camera, rstwork.Fields["data"].Value.ToString(), ref descrEsito);
                    if (idEsito == "0") RimuoviCheckInStatoCamere(camera);

                    rstwork.Edit();
                    rstwork.Fields["esito"].Value = descrEsito;
                    rstwork.Update();
                    rstwork.MoveNext();
                }
                dbwork.Close();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Reads the hotel's events from the GetEvents service into Griglia and appends them to
        /// tabellarighesky.
        /// </summary>
        public static void g_GetEvents()
        {
            //Scarica gli eventi e li registra
            GetEvents.GetEvents servizio = My.MyProject.WebServices.GetEvents;
            servizio.Url = IndirizzoServizio(servizio.Url);

            try
            {
                GetEvents.evento[] eventi = servizio.getevents(My.MyProject.Forms.Avvio.CodiceHotel.Text, My.MyProject.Forms.Avvio.IDChiaveHotel.Text, My.MyProject.Forms.Avvio.CodiceUtente.Text);

                My.MyProject.Forms.Avvio.Griglia.Rows.Clear();
                foreach (GetEvents.evento evento in eventi ?? new GetEvents.evento[0])
                {
                    My.MyProject.Forms.Avvio.Griglia.Rows.Add(evento.descrizione_evento, evento.data_acquisto, evento.tipo_evento, evento.costo, evento.descr_camera);
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message);
                Environment.Exit(0);
            }

            // SalvaEventiSuDB reads the columns from the first row, so it runs only when there is one.
            if (My.MyProject.Forms.Avvio.Griglia.Rows.Count > 0) SalvaEventiSuDB();
        }

        private static DAO.Recordset RichiesteInAttesa(DAO.Database dbwork, string operazione)
        {
            string sSql = "PARAMETERS pOperazione Text ( 255 ); select * from tabellaRichiesteCamereSky where operazione = pOperazione and esito is null ";

            DAO.QueryDef qdwork = dbwork.CreateQueryDef("", sSql);
            qdwork.Parameters["pOperazione"].Value = operazione;
            return qdwork.OpenRecordset();
        }

        /// <summary>
        /// The services' addresses come from the settings; the DNS field of tabellaconfigurazionisky,
        /// when given, replaces their server (host and port).
        /// </summary>
        private static string IndirizzoServizio(string indirizzo)
        {
            string dns = My.MyProject.Forms.Avvio.DNS.Text;
            if (dns == "") return indirizzo;
            Uri uri = new Uri(indirizzo);
            return uri.Scheme + "://" + dns + uri.PathAndQuery;
        }
    }
}
