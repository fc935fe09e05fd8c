-- LanneNix database (SQLite in place of the Access file; the DAO stand-in reads and writes it).
-- tabellaconfigurazionisky: its first row holds the parameters and the operation of a run
-- ("" all, "Check In", "Check Out", "Get Events", "Esci"); the run writes "Verde" in statoApplicazione.
create table tabellaconfigurazionisky (CodiceUtente text, CodiceHotel text, IDChiaveHotel text, DNS text, operazione text, statoApplicazione text);
-- Rooms to check in or out (operazione "Check In" / "Check Out", data as yyyyMMddHHmmss); a run
-- handles the rows without esito and writes the service's answer into esito (and the PIN).
create table tabellaRichiesteCamereSky (camera text, data text, operazione text, esito text, pin text);
-- Rooms checked in at the service.
create table tabellaStatoCamereSky (camera text, data datetime, ora datetime, stato text);
-- Events read from the service.
create table tabellarighesky (descrizione_evento text, data_acquisto text, data datetime, ora datetime, tipo_evento text, costo text, descr_camera text, stato text);
