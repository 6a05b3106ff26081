using System;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using BranoRia.branoria;
using BranoRia.calrivio.login;

namespace BranoRia
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            using (var db = new BranoRiaDbContext())
            {
                db.Database.Migrate();
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            using (var loginForm = new LoginForm())
            {
                if (loginForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            Application.Run(new MainForm());
        }
    }
}
