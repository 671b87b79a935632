using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;
using System.Data;
using System.Security.Cryptography;

namespace wifiExchange
{
    class DBConnect
    {
        private MySqlConnection connection;
        private string server;
        private string database;
        private string uid;
        private SecureString password = new SecureString();

        //Constructor
        public DBConnect()
        {
            Initialize();
        }

        //Initialize values
        private void Initialize()
        {
            foreach (char c in "DB_PASSWORD")
                password.AppendChar(c);

            server = Environment.GetEnvironmentVariable("DB_SERVER") ?? "db-host.example";
            database = "sample_wifi_ex_db";
            uid = "sample_user";

            
            string connectionString;
            connectionString = "SERVER=" + server + ";" + "DATABASE=" +
            database + ";" + "UID=" + uid + ";" + "PASSWORD=" + System.Text.Encoding.UTF8.GetString(retrieveSecureString(password)) + ";";
            
            connection = new MySqlConnection(connectionString);
        }

        private byte[] retrieveSecureString(SecureString sc)
        {
            IntPtr valuePtr = IntPtr.Zero;
            byte[] data = null;
            try
            {
                valuePtr = Marshal.SecureStringToGlobalAllocAnsi(sc);
                unsafe
                {
                    byte* bytePtr = (byte*)valuePtr.ToPointer();
                    byte* tmp = bytePtr;

                    while (*tmp++ != 0)
                    { }

                    int count = (int)(tmp - bytePtr - 1);
                    data = new byte[count];

                    for(int i = 0; i < count; i++) // trying to copy each byte seperatly
                    {
                        data[i] = bytePtr[i];
                    }
                }
            }

            finally
            {
                Marshal.ZeroFreeGlobalAllocAnsi(valuePtr);
            }
            return data;
        }

        //open connection to database
        public bool OpenConnection()
        {
            CloseConnection();
            try
            {
                connection.Open();
                return true;
            }
            catch (MySqlException ex)
            {
                //When handling errors, you can your application's response based 
                //on the error number.
                //The two most common error numbers when connecting are as follows:
                //0: Cannot connect to server.
                //1045: Invalid user name and/or password.
                switch (ex.Number)
                {
                    case 0:
                        MessageBox.Show("Cannot connect to server.  Contact administrator");
                        break;

                    case 1045:
                        MessageBox.Show("Invalid username/password, please try again");
                        break;
                }
                return false;
            }
        }

        //Close connection
        public bool CloseConnection()
        {
            try
            {
                connection.Close();
                return true;
            }
            catch (MySqlException ex)
            {
                MessageBox.Show("Cannot connect to server.");
                return false;
            }
        }

        //Insert statement
        public bool Insert(String ssid, String securitySettings, String type, String password, String md5Hash, String region = "not set")
        {
            string query = "INSERT INTO wifi_profile (ssid_wifi_profile, sec_set_wifi_profile,type_wifi_profile,pass_wifi_profile,region_wifi_profile,md5Hash_wifi_profile,lastUpdate_wifi_profile) "
                    + "VALUES(@ssid,@securitySettings,@type,@password,@region,@md5Hash,@lastUpdate)";
            
            if (this.connection.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    //create command and assign the query and connection from the constructor
                    using (MySqlCommand cmd = new MySqlCommand(query, connection))
                    {
                        cmd.Parameters.AddWithValue("@ssid", ssid);
                        cmd.Parameters.AddWithValue("@securitySettings", securitySettings);
                        cmd.Parameters.AddWithValue("@type", type);
                        cmd.Parameters.AddWithValue("@password", password);
                        cmd.Parameters.AddWithValue("@region", region);
                        cmd.Parameters.AddWithValue("@md5Hash", md5Hash);
                        cmd.Parameters.AddWithValue("@lastUpdate", DateTime.Today.ToString(@"dd\/MM\/yyyy"));

                        //Execute command
                        cmd.ExecuteNonQuery();
                    }
                    return true;
                }
                catch (MySqlException ex)
                {
                    MessageBox.Show("Cannot store the profile: " + ex.Message);
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Connection to server lost");
                return false;
            }
        }
        public bool entryExists(String md5Hash)
        {

            string query = @"
            select * from wifi_profile
                where(md5Hash_wifi_profile=@md5Hash)";
            bool result = true;


            if (this.connection.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    //create command and assign the query and connection from the constructor
                    using (MySqlCommand cmd = new MySqlCommand(query, connection))
                    {
                        cmd.Parameters.AddWithValue("@md5Hash", md5Hash);
                        if (cmd.ExecuteScalar() == null) result = false;
                    }
                    return result;
                }
                catch (MySqlException ex)
                {
                    MessageBox.Show("Cannot connect to server.");
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Connection to server lost");
                return false;
            }
        }
        public bool entryExists(String key1,String key2)
        {

            string query = @"
            select * from wifi_profile
                where(ssid_wifi_profile=@key1 and pass_wifi_profile=@key2)";
            bool result = true;
            

            if (this.connection.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    //create command and assign the query and connection from the constructor
                    using (MySqlCommand cmd = new MySqlCommand(query, connection))
                    {
                        cmd.Parameters.AddWithValue("@key1", key1);
                        cmd.Parameters.AddWithValue("@key2", key2);
                        if (cmd.ExecuteScalar() == null) result = false;
                    }
                    return result;
                }
                catch (MySqlException ex)
                {
                    MessageBox.Show("Cannot connect to server.");
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Connection to server lost.");
                return false;
            }
        }

        //Select statement
        public List<Profile> Select(String srch)
        {
            string query = "SELECT * FROM wifi_profile where ssid_wifi_profile=@srch";
            //Create a list to store the result
            List<Profile> list = new List<Profile>();
            

            if (this.connection.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    //Create Command
                    MySqlCommand cmd = new MySqlCommand(query, connection);
                    cmd.Parameters.AddWithValue("@srch", srch);
                    //Create a data reader and Execute the command
                    MySqlDataReader dataReader = cmd.ExecuteReader();

                    //Read the data and store them in the list
                    while (dataReader.Read())
                    {
                        Profile p = new Profile(dataReader[1] as string, dataReader[2] as string, dataReader[3] as string, dataReader[4] as string, dataReader[7] as string);
                        list.Add(p);
                    }

                    //close Data Reader
                    dataReader.Close();

                    //return list to be displayed
                    return list;
                }
                catch (MySqlException ex)
                {
                    MessageBox.Show("Cannot connect to server.");
                }
            }
            else
            {
                MessageBox.Show("Connection to Server lost");
            }
            return list;
        }
    }
}
