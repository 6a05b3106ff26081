/*
 * Each test instance starts from a fresh temporary database and fixed settings. All Windows Forms
 * work is queued onto one long-lived STA thread, and reflection helpers reach private fields and
 * handlers of forms. WhenShown answers dialogs by polling open forms from a timer, so it must be
 * called inside Ui before the action that opens the dialog. Backend runs a Python stub server on a
 * free local port and points backend_url at it.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using BranoRia.Properties;
using BranoRia.pdv.produto;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BranoRia.Tests
{
    /// <summary>Each test gets a new database and the settings the program starts with.</summary>
    public abstract class TestBase
    {
        /// <summary>
        /// Set as certificate_subject. VendaTests replaces it with another subject to reach the
        /// missing-certificate message.
        /// </summary>
        public const string Certificado = "CN=BRANORIA TESTE";

        protected TestBase()
        {
            // xUnit builds a new class instance per test, so each test gets its own GUID-named
            // directory. Settings.Default is shared by every test, so it is reset here; that
            // sharing is also why parallel runs are disabled.
            Settings.Default["db_dir_path"] = Path.Combine(Path.GetTempPath(), "branoria-" + Guid.NewGuid().ToString("N"));
            Settings.Default.nfce_serie = "1";
            Settings.Default.nfce_ultimo_numero = "0";
            Settings.Default.nfce_homolog = true;
            Settings.Default.certificate_subject = Certificado;
            Settings.Default.printer_name = "Termica";
            using (var db = new BranoRiaDbContext())
            {
                db.Database.Migrate();
            }
        }

        internal static void Catalogo(params Produto[] produtos)
        {
            using (var db = new BranoRiaDbContext())
            {
                db.Produtos.AddRange(produtos);
                db.SaveChanges();
            }
        }

        internal static Produto NovoProduto(string id, string codigo, string ean, string descricao, decimal valor)
        {
            return new Produto { id = id, codigo = codigo, ean = ean, ncm = "19059090", descricao = descricao, unidade = "UN", valor_unitario = valor };
        }

        /// <summary>A private field, or a control of a form.</summary>
        internal static T Get<T>(object o, string name)
        {
            // GetField returns null for an unknown name, so a typo shows up as a
            // NullReferenceException. Private fields of base classes aren't found.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        internal static object Call(object o, string name, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception with its original stack, not the reflection
                // wrapper.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static readonly BlockingCollection<Action> filaUi = IniciarUi();

        private static BlockingCollection<Action> IniciarUi()
        {
            var fila = new BlockingCollection<Action>();
            // Windows Forms needs an STA thread. This single one runs queued actions one at a
            // time, in order, for the whole test run, and as a background thread it doesn't keep
            // the process alive.
            var thread = new Thread(() =>
            {
                foreach (var acao in fila.GetConsumingEnumerable()) acao();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return fila;
        }

        /// <summary>
        /// Runs forms code on the one UI thread that all tests share, as the program has one (Mono
        /// posts await continuations to the first UI thread).
        /// </summary>
        internal static void Ui(Action action)
        {
            Exception erro = null;
            using (var feito = new ManualResetEventSlim())
            {
                filaUi.Add(() =>
                {
                    // Catching here keeps the consumer loop alive for later tests. The exception
                    // is carried back and rethrown on the test thread.
                    try { action(); }
                    catch (Exception e) { erro = e; }
                    feito.Set();
                });
                feito.Wait();
            }
            if (erro != null)
            {
                ExceptionDispatchInfo.Capture(erro).Throw();
            }
        }

        /// <summary>Acts once on the next visible form that matches, e.g. a modal dialog.</summary>
        internal static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            // A Windows Forms timer ticks on the thread that created it, and only while that
            // thread pumps messages, for instance inside a modal dialog's loop.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    // Disposed before act, so the same form isn't handled twice if act runs a
                    // nested message loop.
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        internal static void WhenShown<T>(Action<T> act) where T : Form
        {
            WhenShown(f => f is T, f => act((T)f));
        }
    }

    /// <summary>The cloud-service stand-in of stubs/backend, on a free port of this machine.</summary>
    public sealed class Backend : IDisposable
    {
        private readonly Process server;

        public Backend()
        {
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            // Binding port 0 lets the system pick a free port. The listener then releases it so
            // the server can take it.
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string dir = Path.GetDirectoryName(typeof(Backend).Assembly.Location);
            // Walks up from the test assembly's directory to the first directory that contains
            // stubs.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            server = Process.Start(new ProcessStartInfo("python3", Path.Combine(dir, "stubs", "backend", "server.py") + " " + port)
            {
                UseShellExecute = false
            });
            // Tries up to 100 times, 100 ms apart, until the server accepts a connection.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            Settings.Default["backend_url"] = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            server.Kill();
        }
    }
}
