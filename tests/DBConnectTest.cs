using System;
using Xunit;

namespace wifiExchange.Tests
{
    //Runs DBConnect against the MariaDB of schema.sql on this machine
    public class DBConnectTest
    {
        private DBConnect db;
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own SSID and never sees rows
        /// from other tests or runs.
        /// </summary>
        private string ssid = "test-" + Guid.NewGuid().ToString("N");

        public DBConnectTest()
        {
            // Process-wide, and reset here before every test because the last test points it
            // elsewhere.
            Environment.SetEnvironmentVariable("DB_SERVER", "127.0.0.1");
            db = new DBConnect();
            Assert.True(db.OpenConnection());
        }

        [Fact]
        public void SharedProfileComesBackFromSelect()
        {
            db.Insert(ssid, "WPA2-PSK", "Infrastructure", "secret", ssid + "-hash");

            Profile p = Assert.Single(db.Select(ssid));
            Assert.Equal(ssid, p.getSSid());
            Assert.Equal("WPA2-PSK", p.getSecuritySettings());
            Assert.Equal("Infrastructure", p.getType());
            Assert.Equal("secret", p.getPassword());
            // Escaped slashes keep '/' literal whatever the culture's date separator.
            Assert.Equal(DateTime.Today.ToString(@"dd\/MM\/yyyy"), p.getLastUpdate());
        }

        [Fact]
        public void EntryExistsFindsOnlyTheSharedProfile()
        {
            db.Insert(ssid, "WEP", "Ad hoc", "secret", ssid + "-hash");

            Assert.True(db.entryExists(ssid + "-hash"));
            Assert.False(db.entryExists(ssid + "-other"));
            Assert.True(db.entryExists(ssid, "secret"));
            Assert.False(db.entryExists(ssid, "other"));
        }

        [Fact]
        public void SelectReturnsEveryProfileOfTheSsid()
        {
            db.Insert(ssid, "WPA2-PSK", "Infrastructure", "first", ssid + "-1");
            db.Insert(ssid, "WPA2-PSK", "Infrastructure", "second", ssid + "-2");

            // Two rows under one SSID with different hashes both come back.
            Assert.Equal(2, db.Select(ssid).Count);
            Assert.Empty(db.Select(ssid + "-unknown"));
        }

        [Fact]
        public void OpenConnectionFailsWhenNoServerAnswers()
        {
            // Proves the local server answers, so the failure below comes from the changed address
            // alone.
            Assert.True(db.OpenConnection());
            Environment.SetEnvironmentVariable("DB_SERVER", "127.0.0.2");
            Assert.False(new DBConnect().OpenConnection());
        }
    }
}
