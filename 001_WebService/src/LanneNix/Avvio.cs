/*
 * A form whose Load handler sets the database path from the settings, installs the certificate
 * check, and then hands control to Funzioni.TrovaParametri.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace LanneNix
{
    public partial class Avvio : Form
    {
        public Avvio()
        {
            InitializeComponent();
        }

        private void Avvio_Load(object sender, EventArgs e)
        {
            //Legge i parametri ed esegue l'operazione richiesta
            Funzioni.PercorsoDB = My.MySettings.Default.PercorsoDB;
            // The callback is process-wide, so it applies to every later HTTPS request, including
            // the web service calls.
            ServicePointManager.ServerCertificateValidationCallback = Funzioni.RemoteCertificateValidationCallback;
            Funzioni.TrovaParametri();
        }
    }
}
