-- Database, table and user that src/DBConnect.cs works with
CREATE DATABASE IF NOT EXISTS sample_wifi_ex_db;
CREATE TABLE IF NOT EXISTS sample_wifi_ex_db.wifi_profile (
    id_wifi_profile INT AUTO_INCREMENT PRIMARY KEY,
    ssid_wifi_profile TEXT,
    sec_set_wifi_profile TEXT,
    type_wifi_profile TEXT,
    pass_wifi_profile TEXT,
    region_wifi_profile TEXT,
    md5Hash_wifi_profile TEXT,
    lastUpdate_wifi_profile TEXT
);
CREATE USER IF NOT EXISTS 'sample_user'@'%' IDENTIFIED BY 'DB_PASSWORD';
GRANT SELECT, INSERT ON sample_wifi_ex_db.* TO 'sample_user'@'%';
