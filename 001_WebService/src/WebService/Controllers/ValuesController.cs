/*
 * Handles Web API calls that register users keyed by contact number, look them up, save location
 * reports and routes, and list reports by user or from the last hour. The duplicate contact check
 * goes through the Entity Framework context, while every other query and insert opens its own
 * SqlConnection with parameterized SQL on the separately configured RoadioDB connection string.
 * Reports are stamped with the server's time as seconds since midnight plus a short date string,
 * and the past hour lookup relies on that split to query one or two day windows. Inserts answer
 * with status text: "Row Added" when one row is written, "Nothing Added" otherwise.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using WebService.Models;

namespace WebService.Controllers
{
    public class ValuesController : ApiController
    {
        /// <summary>
        /// Entity Framework context created with each controller instance; used only for the
        /// duplicate contact check in validateAndRegUser.
        /// </summary>
        private RoadioDBEntities3 db = new RoadioDBEntities3();

        /// <summary>
        /// Read once, when the class is first used. It names a different connection entry from the
        /// context's, so the duplicate check and the inserts see the same users only when both
        /// entries reach the same database.
        /// </summary>
        private static string connString = ConfigurationManager.ConnectionStrings["RoadioDB"].ConnectionString;

        [HttpPost]
        public string validateAndRegUser(User userObj)
        {
            string output;
            
         
                    // Any existing row with the same contact number, even one, blocks
                    // registration; the insert runs only when the list is empty.
                    var result =db.Users.Where(x => x.U_Contact == userObj.U_Contact).ToList();
                    if (result.Count == 0)
                    {
                        // Passes registerUser's status text straight back, so the caller gets "Row
                        // Added", "Nothing Added" or the duplicate message.
                        output=registerUser(userObj);
                        return output;
                    }
                    else
                    {
                        return "This contact number already exists. Use another contact number";
                    }
               
        }

        //Adding New User

        public string registerUser(User userObj)
        {
            SqlConnection con = new SqlConnection(connString);
            string command = "insert into Users(U_Contact,U_Name,U_Email) values(@contact,@name,@email)";
            con.Open();
            SqlCommand comm = new SqlCommand(command, con);
            // Null contact, name or email are sent as empty strings, so a partly filled User still
            // inserts without DBNull values.
            comm.Parameters.AddWithValue("@contact", userObj.U_Contact ?? "");
            comm.Parameters.AddWithValue("@name", userObj.U_Name ?? "");
            comm.Parameters.AddWithValue("@email", userObj.U_Email ?? "");
            // ExecuteNonQuery returns the number of rows affected; a single-row insert gives 1 on
            // success, and any other count yields "Nothing Added".
            int result = comm.ExecuteNonQuery();
            if (result == 1)
            {
                con.Close();
                return "Row Added";
            }
            else
            {
                con.Close();
                return "Nothing Added";
            }

        }

        //get User Info

        public object getUserInfo(string contactNum)
        {
            // Returns a User filled from the first matching row, or null when the contact is
            // unknown. Only one row is read even if several share the number, and the returned
            // object's Reports and Routes are the empty sets from its constructor.
            User userObj = new User();
            SqlConnection con = new SqlConnection(connString);
            string command = "select U_Id,U_Contact,U_Name,U_Email from Users where U_Contact=@contact";
            SqlCommand comm = new SqlCommand(command, con);
            // A null contact number is searched as an empty string.
            comm.Parameters.AddWithValue("@contact", contactNum ?? "");
            con.Open();
            SqlDataReader reader = comm.ExecuteReader();
            if (reader.Read())
            {
                userObj.U_Name = reader["U_Name"].ToString();
                // U_Id goes through text and int.Parse; a NULL column becomes "" and would throw
                // FormatException here.
                userObj.U_Id = int.Parse(reader["U_Id"].ToString());
                userObj.U_Contact = reader["U_Contact"].ToString();
                // A NULL email comes back as an empty string, because DBNull converts to "" with
                // ToString.
                userObj.U_Email = reader["U_Email"].ToString();
                con.Close();
                return userObj;
            }
            else
            {
                con.Close();
                return null;
            }
        }

        //Save Reports

        [HttpPost]
        public string saveReports(Report reportObj)
        {
            // The server clock sets the stored date and time, so any R_time or R_date sent by the
            // client is ignored. The date uses the current culture's short date pattern, the same
            // call pastHourReports makes when it builds its query dates, so the text values match.
            string date = (DateTime.Now).ToString("d");
            string time = (DateTime.Now).ToString("HH:mm:ss");
            string[] timeSplitter = time.Split(':');

            int hours = int.Parse(timeSplitter[0]);
            int minutes = int.Parse(timeSplitter[1]);
            int seconds = int.Parse(timeSplitter[2]);

            // Seconds since midnight, from 0 to 86399. For example, 14:05:30 gives 14*3600 + 5*60
            // + 30 = 50730.
            int TimeInSeconds = (hours * 3600) + (minutes * 60) + (seconds);

            SqlConnection con = new SqlConnection(connString);
            string command = "insert into Reports(R_type,R_lat,R_long,R_time,R_date,pic_name,U_contact,verify_status) values(@type,@lat,@long,@time,@date,@pic,@contact,@status)";

            con.Open();
            SqlCommand comm = new SqlCommand(command, con);
            comm.Parameters.AddWithValue("@type", reportObj.R_type ?? "");
            // Latitude and longitude are doubles on the model and cannot be null, so they need no
            // fallback.
            comm.Parameters.AddWithValue("@lat", reportObj.R_lat);
            comm.Parameters.AddWithValue("@long", reportObj.R_long);
            comm.Parameters.AddWithValue("@time", TimeInSeconds);
            comm.Parameters.AddWithValue("@date", date);
            comm.Parameters.AddWithValue("@pic", reportObj.pic_name ?? "");
            comm.Parameters.AddWithValue("@contact", reportObj.U_contact ?? "");
            comm.Parameters.AddWithValue("@status", reportObj.verify_status ?? "");
            int result = comm.ExecuteNonQuery();
            if (result == 1)
            {
                con.Close();
                return "Row Added";
            }
            else
            {
                con.Close();
                return "Nothing Added";
            }

        }

        //Get User Reports

        public object getUserReports(string contactNum)
        {
            // The column order fixes the order of values passed to Rows.Add below, and each value
            // from the reader is converted to its column's type as it is added.
            DataTable data = new DataTable();
            
            data.Columns.Add("R_type", typeof(string));
            data.Columns.Add("R_lat", typeof(float));
            data.Columns.Add("R_long", typeof(float));
            data.Columns.Add("R_time", typeof(int));
            data.Columns.Add("R_date", typeof(string));
            data.Columns.Add("pic_name", typeof(string));
            data.Columns.Add("verify_status", typeof(string));
            
            SqlConnection con = new SqlConnection(connString);
            string command = "select R_type,R_lat,R_long,R_time,R_date,pic_name,verify_status from Reports where U_contact=@contact";
            SqlCommand comm = new SqlCommand(command, con);
            comm.Parameters.AddWithValue("@contact", contactNum ?? "");
            con.Open();
            SqlDataReader reader = comm.ExecuteReader();
            // When the user has no reports, this returns null rather than an empty table.
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    data.Rows.Add(reader["R_type"], reader["R_lat"], reader["R_long"], reader["R_time"], reader["R_date"], reader["pic_name"], reader["verify_status"]);

                }
                con.Close();
                return data;
            }
            else
            {
                con.Close();
                return null;
            }
        }

        //Register Route

        [HttpPost]
        public string registerRoute(Route routeObj)
        {
            // Stores the source and destination coordinates for a contact number; the contact is
            // not looked up in Users here.
            SqlConnection con = new SqlConnection(connString);
            string command = "insert into Routes(Source_latitude,Source_longitude,Des_latitude,Des_longitude,U_contact) values(@srcLat,@srcLong,@desLat,@desLong,@contact)";
            con.Open();
            SqlCommand comm = new SqlCommand(command, con);
            comm.Parameters.AddWithValue("@srcLat", routeObj.Source_latitude);
            comm.Parameters.AddWithValue("@srcLong", routeObj.Source_longitude);
            comm.Parameters.AddWithValue("@desLat", routeObj.Des_latitude);
            comm.Parameters.AddWithValue("@desLong", routeObj.Des_longitude);
            comm.Parameters.AddWithValue("@contact", routeObj.U_contact ?? "");
            int result = comm.ExecuteNonQuery();
            if (result == 1)
            {
                con.Close();
                return "Row Added";
            }
            else
            {
                con.Close();
                return "Nothing Added";
            }
        }

        //Test
        [HttpGet]
        public string Ret()
        {
            // Returns a constant string and touches no database.
            string text = "Jalvelin";
            return text;
        }
       
        //Past One Hour Reports

        [HttpGet]
        public object pastHourReports()
        {

            // R_time is a string column here, unlike in getUserReports, so the integer seconds are
            // stored as text. The column order matches this method's SELECT list, with
            // verify_status before pic_name.
            DataTable data = new DataTable();

            data.Columns.Add("R_type", typeof(string));
            data.Columns.Add("R_lat", typeof(float));
            data.Columns.Add("R_long", typeof(float));
            data.Columns.Add("R_time", typeof(string));
            data.Columns.Add("R_date", typeof(string));
            data.Columns.Add("verify_status", typeof(string));
            data.Columns.Add("pic_name", typeof(string));

            //Current Date
            string currentDate = (DateTime.Now).ToString("d");

            //Date for one day back
            string oldDate = (DateTime.Now).AddDays(-1).ToString("d");

            //Current Time

            string currentTime = (DateTime.Now).ToString("HH:mm:ss");
            string[] timeSplitter = currentTime.Split(':');

            int Hours = int.Parse(timeSplitter[0]);
            int Minutes = int.Parse(timeSplitter[1]);
            int Seconds = int.Parse(timeSplitter[2]);

            // This is the same seconds-since-midnight scale that saveReports stores.
            int TimeInSeconds = (Hours * 3600) + (Minutes * 60) + (Seconds);

            // This is the start of the one-hour window. It is negative whenever the current time
            // is before 01:00:00.
            int oneHourBehind = TimeInSeconds - 3600;


            // The window crosses midnight. For example, at 00:20:15 TimeInSeconds is 1215 and
            // oneHourBehind is -2385, so two ranges are queried: yesterday from 84015 to 86399 and
            // today from 0 to 1215.
            if (oneHourBehind < 0)
            {
                // Hours is 0 in this branch, so this equals TimeInSeconds + 86400 - 3600: the same
                // clock time one hour earlier, on the previous day.
                int PreSeconds = (23 * 3600) + (Minutes * 60) + (Seconds);
                // The last second of a day. BETWEEN includes both ends, so a report at exactly
                // 86399 is kept.
                int End = 86399;
                int startingPoint = 0;
                int lastPoint = (Minutes * 60) + Seconds;

                SqlConnection con1 = new SqlConnection(connString);
                string command1 = "select R_type,R_lat,R_long,R_time,R_date,verify_status,pic_name from Reports where R_time Between @start and @end and R_date=@date";
                SqlCommand comm1 = new SqlCommand(command1, con1);
                comm1.Parameters.AddWithValue("@start", PreSeconds);
                comm1.Parameters.AddWithValue("@end", End);
                comm1.Parameters.AddWithValue("@date", oldDate);
                con1.Open();
                SqlDataReader reader1 = comm1.ExecuteReader();

                if (reader1.HasRows)
                {
                    while (reader1.Read())
                    {
                        data.Rows.Add(reader1["R_type"], reader1["R_lat"], reader1["R_long"], reader1["R_time"], reader1["R_date"], reader1["verify_status"], reader1["pic_name"]);
                    }
                }
                // The first reader must be closed before the second command runs on the same
                // connection, because a SqlConnection without multiple active result sets allows
                // only one open reader.
                reader1.Close();

                string command2 = "select R_type,R_lat,R_long,R_time,R_date,verify_status,pic_name from Reports where R_time Between @start and @end and R_date=@date";
                SqlCommand comm2 = new SqlCommand(command2, con1);
                comm2.Parameters.AddWithValue("@start", startingPoint);
                comm2.Parameters.AddWithValue("@end", lastPoint);
                comm2.Parameters.AddWithValue("@date", currentDate);
                SqlDataReader reader2 = comm2.ExecuteReader();

                if (reader2.HasRows)
                {
                    while (reader2.Read())
                    {
                        data.Rows.Add(reader2["R_type"], reader2["R_lat"], reader2["R_long"], reader2["R_time"], reader2["R_date"], reader2["verify_status"], reader2["pic_name"]);
                    }
                }
                con1.Close();

                // The table is returned even when both ranges are empty, whereas the single-range
                // branch returns a message string instead.
                return data;


            }
            else
            {
                SqlConnection con = new SqlConnection(connString);
                string command = "select R_type,R_lat,R_long,R_time,R_date,verify_status,pic_name from Reports where R_time Between @start and @end and R_date=@date";
                SqlCommand comm = new SqlCommand(command, con);
                // For example, at 14:30:00 the range is 48600 to 52200 on today's date.
                comm.Parameters.AddWithValue("@start", oneHourBehind);
                comm.Parameters.AddWithValue("@end", TimeInSeconds);
                comm.Parameters.AddWithValue("@date", currentDate);
                con.Open();
                SqlDataReader reader = comm.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        data.Rows.Add(reader["R_type"], reader["R_lat"], reader["R_long"], reader["R_time"], reader["R_date"], reader["verify_status"], reader["pic_name"]);
                    }
                    con.Close();
                    return data;

                }
                else
                {
                    con.Close();
                    // With no rows, this returns a plain string instead of a DataTable, so callers
                    // must handle both result shapes.
                    return "No report found in the past hour.";
                }
            }
        }
    }
}
