/*
 * Shows one window for editing a single configuration record: three text boxes supply code, name
 * and values, and three buttons hand them to a new ConfigService for add, modify or delete. Each
 * click reports the returned flag in a message box, and delete reads only the code box.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace M_P_SYSCONFIG
{
    public class MainForm : Form
    {
        //所有ConfigService共用的连接, 来自App.config
        public static SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["SysConfig"].ConnectionString);
        private TextBox txtCode = new TextBox();
        private TextBox txtName = new TextBox();
        private TextBox txtValues = new TextBox();

        public MainForm()
        {
            Text = "M_P_SYSCONFIG";
            ClientSize = new Size(290, 140);
            // Rows sit 30 pixels apart, and each box spans x 70 to 280 inside the 290-wide client
            // area.
            AddBox("Code", txtCode, 10);
            AddBox("Name", txtName, 40);
            AddBox("Values", txtValues, 70);
            AddButton("Add", 10, delegate { Report(new ConfigService().AddConfig(GetConfig()), "Added", "Add failed"); });
            AddButton("Modify", 100, delegate { Report(new ConfigService().Modify(GetConfig()), "Modified", "Modify failed"); });
            AddButton("Delete", 190, delegate { Report(new ConfigService().DeleteByconfigCode(txtCode.Text), "Deleted", "Delete failed"); });
        }

        private void AddBox(string label, TextBox box, int top)
        {
            // Placed 3 pixels lower than its box so the label text lines up with the box text.
            Controls.Add(new Label { Text = label, Location = new Point(10, top + 3), AutoSize = true });
            box.SetBounds(70, top, 210, 20);
            Controls.Add(box);
        }

        private void AddButton(string text, int left, EventHandler click)
        {
            // At the default width of 75, buttons at x 10, 100 and 190 leave 15-pixel gaps.
            Button button = new Button { Text = text, Location = new Point(left, 105) };
            button.Click += click;
            Controls.Add(button);
        }

        //由三个文本框组成Config
        private Config GetConfig()
        {
            Config config = new Config();
            config.ConfigCode = txtCode.Text;
            config.ConfigName = txtName.Text;
            config.ConfigValues = txtValues.Text;
            return config;
        }

        private void Report(bool flag, string done, string failed)
        {
            MessageBox.Show(flag ? done : failed);
        }

        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
