using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace wifiExchange
{
    /// <summary>
    /// Lists the profiles shared under a searched SSID and shares new ones, skipping any already
    /// stored by hash or by SSID and password.
    /// </summary>
    class Form1 : Form //Main window: search shared profiles by SSID and share new ones
    {
        private DBConnect db = new DBConnect();
        private TextBox searchBox = new TextBox();
        private ListView results = new ListView();
        private TextBox ssidBox = new TextBox();
        private TextBox securityBox = new TextBox();
        private TextBox typeBox = new TextBox();
        private TextBox passwordBox = new TextBox();

        public Form1()
        {
            InitializeComponent();
            // The connection stays open for the window's lifetime, so both buttons rely on Load
            // having run.
            Load += (sender, e) => db.OpenConnection();
            FormClosed += (sender, e) => db.CloseConnection();
        }

        private void InitializeComponent()
        {
            Text = "wifiExchange";
            ClientSize = new Size(540, 340);
            searchBox.SetBounds(10, 10, 200, 20);
            Button searchButton = new Button { Text = "Search", Location = new Point(220, 8) };
            searchButton.Click += searchButton_Click;
            results.View = View.Details;
            results.SetBounds(10, 40, 520, 150);
            foreach (string column in new[] { "SSID", "Security", "Type", "Password", "Last update" })
                results.Columns.Add(column, 100);
            Controls.AddRange(new Control[] { searchBox, searchButton, results });

            //one labelled box a field of the profile to share
            string[] labels = { "SSID", "Security", "Type", "Password" };
            TextBox[] boxes = { ssidBox, securityBox, typeBox, passwordBox };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(10, 203 + 28 * i), Width = 70 });
                boxes[i].SetBounds(80, 200 + 28 * i, 200, 20);
                Controls.Add(boxes[i]);
            }
            Button shareButton = new Button { Text = "Share", Location = new Point(80, 310) };
            shareButton.Click += shareButton_Click;
            Controls.Add(shareButton);
        }

        //List the profiles shared under the SSID searched for
        private void searchButton_Click(object sender, EventArgs e)
        {
            // Cleared first so repeated searches do not pile up rows.
            results.Items.Clear();
            foreach (Profile p in db.Select(searchBox.Text))
                results.Items.Add(new ListViewItem(new[] { p.getSSid(), p.getSecuritySettings(), p.getType(), p.getPassword(), p.getLastUpdate() }));
        }

        //Share the profile unless it is in the database already
        private void shareButton_Click(object sender, EventArgs e)
        {
            string ssid = ssidBox.Text, security = securityBox.Text, type = typeBox.Text, password = passwordBox.Text;
            // Lowercase hex of the 16-byte MD5, always 32 characters.
            string md5Hash = "";
            using (MD5 md5 = MD5.Create())
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(ssid + security + type + password)))
                    md5Hash += b.ToString("x2");

            // Either match counts as a duplicate, so a profile whose security or type changed is
            // still refused if its SSID and password are known.
            if (db.entryExists(md5Hash) || db.entryExists(ssid, password))
            {
                MessageBox.Show("Profile already shared.");
            }
            else if (db.Insert(ssid, security, type, password, md5Hash))
            {
                MessageBox.Show("Profile shared.");
            }
        }
    }
}
