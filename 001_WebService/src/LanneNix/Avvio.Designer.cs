namespace LanneNix
{
    partial class Avvio
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CodiceUtente = new System.Windows.Forms.TextBox();
            this.CodiceHotel = new System.Windows.Forms.TextBox();
            this.IDChiaveHotel = new System.Windows.Forms.TextBox();
            this.DNS = new System.Windows.Forms.TextBox();
            this.Griglia = new System.Windows.Forms.DataGridView();
            this.descrizione_evento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.data_acquisto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tipo_evento = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.costo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descr_camera = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Griglia)).BeginInit();
            this.SuspendLayout();
            // 
            // CodiceUtente
            // 
            this.CodiceUtente.Location = new System.Drawing.Point(12, 12);
            this.CodiceUtente.Name = "CodiceUtente";
            this.CodiceUtente.Size = new System.Drawing.Size(140, 20);
            // 
            // CodiceHotel
            // 
            this.CodiceHotel.Location = new System.Drawing.Point(158, 12);
            this.CodiceHotel.Name = "CodiceHotel";
            this.CodiceHotel.Size = new System.Drawing.Size(140, 20);
            // 
            // IDChiaveHotel
            // 
            this.IDChiaveHotel.Location = new System.Drawing.Point(304, 12);
            this.IDChiaveHotel.Name = "IDChiaveHotel";
            this.IDChiaveHotel.Size = new System.Drawing.Size(140, 20);
            // 
            // DNS
            // 
            this.DNS.Location = new System.Drawing.Point(450, 12);
            this.DNS.Name = "DNS";
            this.DNS.Size = new System.Drawing.Size(140, 20);
            // 
            // Griglia
            // 
            this.Griglia.AllowUserToAddRows = false;
            this.Griglia.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.descrizione_evento,
            this.data_acquisto,
            this.tipo_evento,
            this.costo,
            this.descr_camera});
            this.Griglia.Location = new System.Drawing.Point(12, 38);
            this.Griglia.Name = "Griglia";
            this.Griglia.ReadOnly = true;
            this.Griglia.Size = new System.Drawing.Size(578, 250);
            // 
            // descrizione_evento
            // 
            this.descrizione_evento.HeaderText = "descrizione_evento";
            this.descrizione_evento.Name = "descrizione_evento";
            // 
            // data_acquisto
            // 
            this.data_acquisto.HeaderText = "data_acquisto";
            this.data_acquisto.Name = "data_acquisto";
            // 
            // tipo_evento
            // 
            this.tipo_evento.HeaderText = "tipo_evento";
            this.tipo_evento.Name = "tipo_evento";
            // 
            // costo
            // 
            this.costo.HeaderText = "costo";
            this.costo.Name = "costo";
            // 
            // descr_camera
            // 
            this.descr_camera.HeaderText = "descr_camera";
            this.descr_camera.Name = "descr_camera";
            // 
            // Avvio
            // 
            this.ClientSize = new System.Drawing.Size(602, 300);
            this.Controls.Add(this.CodiceUtente);
            this.Controls.Add(this.CodiceHotel);
            this.Controls.Add(this.IDChiaveHotel);
            this.Controls.Add(this.DNS);
            this.Controls.Add(this.Griglia);
            this.Name = "Avvio";
            this.Text = "LanneNix";
            this.Load += new System.EventHandler(this.Avvio_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Griglia)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.TextBox CodiceUtente;
        internal System.Windows.Forms.TextBox CodiceHotel;
        internal System.Windows.Forms.TextBox IDChiaveHotel;
        internal System.Windows.Forms.TextBox DNS;
        internal System.Windows.Forms.DataGridView Griglia;
        internal System.Windows.Forms.DataGridViewTextBoxColumn descrizione_evento;
        internal System.Windows.Forms.DataGridViewTextBoxColumn data_acquisto;
        internal System.Windows.Forms.DataGridViewTextBoxColumn tipo_evento;
        internal System.Windows.Forms.DataGridViewTextBoxColumn costo;
        internal System.Windows.Forms.DataGridViewTextBoxColumn descr_camera;
    }
}
