namespace wifiExchange
{
    class Profile //Class to create a profile object for storing db info
    {
        private string ssid;
        private string securitySettings;
        private string type;
        private string password;
        private string lastUpdate;
        
        public Profile(string s, string ss, string t, string ps, string ldt)//constructor for the profile
        {
            ssid = s;
            securitySettings = ss;
            type = t;
            password = ps;
            lastUpdate = ldt;
        }

        //getter methods
        public string getSSid() { return ssid; }
        public string getSecuritySettings() { return securitySettings; }
        public string getType() { return type; }
        public string getPassword() { return password; }
        public string getLastUpdate() { return lastUpdate; }
    }
}
