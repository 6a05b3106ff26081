/*
 * Prepares and starts the app: applies pending database migrations, rewrites the user settings,
 * then shows the login dialog and opens the main window only if login ends with OK.
 */
using System;
using System.Configuration;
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
                // Runs before any form opens, so the tables exist when LoginForm syncs the
                // catalogue.
                db.Database.Migrate();
            }

            // Mono's Save() stores "" for each user setting not yet assigned in the process: assign each its own value.
            foreach (SettingsProperty property in Properties.Settings.Default.Properties)
            {
                if (property.Attributes[typeof(UserScopedSettingAttribute)] != null)
                {
                    Properties.Settings.Default[property.Name] = Properties.Settings.Default[property.Name];
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            using (var loginForm = new LoginForm())
            {
                // Cancelling or closing the dialog returns from Main and ends the process without
                // opening MainForm.
                if (loginForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            Application.Run(new MainForm());
        }
    }
}
