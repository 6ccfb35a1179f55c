namespace KNmRldefBD.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.Text;
    using Xunit;

    // Drives KNmRldef as the COM client does, against the stand-in app server hosted in-process.
    public class KNmRldefTests
    {
        /// <summary>
        /// Static initializers run in textual order, so Port has to be assigned before Host, which
        /// opens on it.
        /// </summary>
        static readonly int Port = FreePort();
        /// <summary>
        /// Every test that uses the default port talks to this one host, so its records outlive
        /// each test.
        /// </summary>
        static readonly ServiceHost Host = KNmRldefWCF.KNmRldefWCF.Open(Port);

        /// <summary>
        /// Binding to port 0 lets the OS pick a free port. Reading it and stopping the listener
        /// leaves a port number with nothing on it, which the server can then open or a test can
        /// use as an unreachable address.
        /// </summary>
        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Only points the client at the server. The no-server test shows that a failed connection
        /// surfaces at the first call rather than here.
        /// </summary>
        static KNmRldef Connect(int port)
        {
            KNmRldef app = new KNmRldef();
            app.Set_Appserver("127.0.0.1", port.ToString());
            return app;
        }

        /// <summary>
        /// A port of 0 selects the shared host. The login must return 0, with dataOut holding just
        /// the user name.
        /// </summary>
        static KNmRldef Login(int port = 0)
        {
            KNmRldef app = Connect(port == 0 ? Port : port);
            object dataOut;
            string error;
            Assert.Equal(0, app.ProgramLogin(new object[] { "ana", "secreta" }, out dataOut, out error));
            Assert.Equal(new object[] { "ana" }, dataOut);
            return app;
        }

        static void Apply(KNmRldef app, string provider, string records)
        {
            int errors;
            object ownerData = null;
            Assert.Equal(DBNull.Value, app.AS_ApplyUpdates(provider, Encoding.UTF8.GetBytes(records), 0, out errors, ref ownerData));
            Assert.Equal(0, errors);
        }

        /// <summary>
        /// param is copied into a local object so it can go by ref; the records come back as UTF-8
        /// bytes and are decoded to newline-joined text.
        /// </summary>
        static string GetRecords(KNmRldef app, string provider, int count, string commandText, object param, out int recsOut)
        {
            object ownerData = null;
            return Encoding.UTF8.GetString((byte[])app.AS_GetRecords(provider, count, out recsOut, 0, commandText, ref param, ref ownerData));
        }

        [Fact]
        public void ProgramLogin_without_a_server_returns_1_with_the_connection_error()
        {
            object dataOut;
            string error;
            // A fresh free port has no listener, so login returns 1. The error text starts with
            // "Could not connect to" plus the endpoint address, the message ServiceWrapper builds
            // from a SocketException.
            Assert.Equal(1, Connect(FreePort()).ProgramLogin(new object[] { "ana", "secreta" }, out dataOut, out error));
            Assert.StartsWith("Could not connect to net.tcp://127.0.0.1:", error);
        }

        [Fact]
        public void ProgramLogin_refused_returns_1_with_the_servers_message()
        {
            object dataOut;
            string error;
            using (KNmRldef app = Connect(Port))
            {
                // The server's own pStError comes through unchanged; with only the password empty,
                // it names just the password.
                Assert.Equal(1, app.ProgramLogin(new object[] { "ana", "" }, out dataOut, out error));
                Assert.Equal("Login refused: password missing", error);
            }
        }

        [Fact]
        public void Calls_before_login_or_on_an_unknown_provider_throw_the_faults_message()
        {
            object ownerData = null;
            using (KNmRldef app = Connect(Port))
            {
                // Without a login the server faults, and that fault's text becomes the
                // COMException message.
                Assert.Equal("No login in this session yet", Assert.Throws<COMException>(() => app.AS_GetProviderNames()).Message);
            }
            using (KNmRldef app = Login())
            {
                // Nadie has never been given records, so the server's read fails with its fault
                // text.
                Assert.Equal("Provider 'Nadie' holds no records", Assert.Throws<COMException>(() => app.AS_GetParams("Nadie", ref ownerData)).Message);
            }
        }

        [Fact]
        public void AS_ApplyUpdates_adds_the_delta_lines_and_answers_DBNull()
        {
            using (KNmRldef app = Login())
            {
                // The server drops a trailing \r from each line and discards empty lines. This
                // delta therefore yields exactly 2 records despite the \r\n and the final newline.
                Apply(app, "Clientes", "1;Ana\r\n2;Luis\n");
                object ownerData = null;
                Assert.Equal(2, app.AS_GetParams("Clientes", ref ownerData));
            }
        }

        [Fact]
        public void AS_GetRecords_returns_the_first_Count_records_that_hold_CommandText()
        {
            using (KNmRldef app = Login())
            {
                Apply(app, "Empleados", "1;Ana\n2;Luis\n3;Ana Maria");
                int recsOut;
                // Matching is by substring, so "Ana" hits "1;Ana" and "3;Ana Maria". A Count of 1
                // keeps only the first of these, while -1 keeps both.
                Assert.Equal("1;Ana", GetRecords(app, "Empleados", 1, "Ana", new object[] { "p" }, out recsOut));
                Assert.Equal(1, recsOut);
                Assert.Equal("1;Ana\n3;Ana Maria", GetRecords(app, "Empleados", -1, "Ana", new object[] { "p" }, out recsOut));
                Assert.Equal(2, recsOut);
            }
        }

        [Fact]
        public void DBNull_and_null_arguments_go_on_as_empty_strings()
        {
            using (KNmRldef app = Login())
            {
                Apply(app, "Vacios", "a\nb");
                int recsOut;
                // A null CommandText matches every record, and a DBNull param is accepted.
                Assert.Equal("a\nb", GetRecords(app, "Vacios", -1, null, DBNull.Value, out recsOut));
                // A DBNull Data arrives as an empty string, which every record contains, so both
                // records are counted.
                Assert.Equal(2, app.AS_DataRequest("Vacios", DBNull.Value));
                object dataOut;
                // DBNull arrives as a one-element array holding "". So the count is 1, and dataOut
                // is the user, a null company (no AsignaEmpresa in this session) and "".
                Assert.Equal(1, app.Generic(DBNull.Value, out dataOut));
                Assert.Equal(new object[] { "ana", null, "" }, dataOut);
            }
        }

        [Fact]
        public void AS_GetProviderNames_lists_the_providers()
        {
            using (KNmRldef app = Login())
            {
                Apply(app, "Bancos", "01;Central");
                // Contains rather than Equal, because providers added by other tests share the
                // same server dictionary.
                Assert.Contains("Bancos", ((string)app.AS_GetProviderNames()).Split(','));
            }
        }

        [Fact]
        public void AS_RowRequest_returns_the_first_row_that_starts_with_Row()
        {
            using (KNmRldef app = Login())
            {
                Apply(app, "Cargos", "10;Gerente\n20;Analista\n20;Auxiliar");
                object ownerData = null;
                // Two rows start with "20;" and the first in insertion order wins. No row starts
                // with "40;", which gives null.
                Assert.Equal("20;Analista", app.AS_RowRequest("Cargos", "20;", 0, ref ownerData));
                Assert.Null(app.AS_RowRequest("Cargos", "40;", 0, ref ownerData));
            }
        }

        [Fact]
        public void AS_DataRequest_counts_the_records_that_hold_the_data()
        {
            using (KNmRldef app = Login())
            {
                Apply(app, "Sedes", "1;Bogota Norte\n2;Cali\n3;Bogota Sur");
                // "Bogota" appears in records 1 and 3.
                Assert.Equal(2, app.AS_DataRequest("Sedes", new object[] { "Bogota" }));
            }
        }

        [Fact]
        public void AS_Execute_removes_the_records_that_hold_CommandText()
        {
            using (KNmRldef app = Login())
            {
                Apply(app, "Turnos", "1;Noche\n2;Dia\n3;Noche larga");
                object ownerData = null, param = null;
                // Removes "1;Noche" and "3;Noche larga", so ownerData gets 2 and only "2;Dia"
                // remains.
                app.AS_Execute("Turnos", "Noche", ref param, ref ownerData);
                Assert.Equal(2, ownerData);
                Assert.Equal(1, app.AS_GetParams("Turnos", ref ownerData));
            }
        }

        [Fact]
        public void AsignaEmpresa_sets_the_company_that_Generic_returns_before_the_data()
        {
            using (KNmRldef app = Login())
            {
                app.AsignaEmpresa(new object[] { "ACME" });
                object dataOut;
                Assert.Equal(2, app.Generic(new object[] { "x", 7 }, out dataOut));
                // The return is the input's length (2), and the output puts the session's user and
                // company before the input items.
                Assert.Equal(new object[] { "ana", "ACME", "x", 7 }, dataOut);
            }
        }

        [Fact]
        public void BuscarFechaServidor_returns_the_servers_time()
        {
            using (KNmRldef app = Login())
            {
                // Server and test run on the same machine, so one minute either way leaves room
                // for the call's delay.
                Assert.InRange(app.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            }
        }

        [Fact]
        public void ActualizarSalidas_records_the_program_and_user()
        {
            using (KNmRldef app = Login())
            {
                app.ActualizarSalidas("NM900");
                int recsOut;
                // The Salidas record is the program code joined by ";" to the logged-in user.
                Assert.Equal("NM900;ana", GetRecords(app, "Salidas", -1, "NM900", null, out recsOut));
            }
        }

        [Fact]
        public void BuscarPathProgramaArreglo_finds_each_programs_path()
        {
            using (KNmRldef app = Login())
            {
                Apply(app, "Programas", "NM100;/opt/nm100\nNM1;/opt/nm1");
                object paths;
                app.BuscarPathProgramaArreglo(new object[] { "NM1", "NM2" }, "", "U", "ana", out paths);
                // The lookup matches the code followed by ";", so "NM100;/opt/nm100" does not
                // count for NM1. NM2 has no record and gets an empty string.
                Assert.Equal(new object[] { "/opt/nm1", "" }, paths);
            }
        }

        [Fact]
        public void GenerarRMT_adds_a_record_and_returns_the_count()
        {
            using (KNmRldef app = Login())
            {
                // The RMT list is shared across tests, so only the step matters: each call adds
                // one record and returns the list's new length.
                int first = app.GenerarRMT(new object[] { "RMT", 2026 });
                Assert.Equal(first + 1, app.GenerarRMT(new object[] { "RMT", 2027 }));
                int recsOut;
                // The record is the input items joined with ";".
                Assert.Equal("RMT;2027", GetRecords(app, "RMT", -1, "2027", null, out recsOut));
            }
        }

        [Fact]
        public void EjecutarSQL_adds_the_records_or_says_the_provider_is_missing()
        {
            using (KNmRldef app = Login())
            {
                object dataOut;
                string error;
                // Everything after the provider name is added as records, so dataOut holds their
                // count, 2.
                Assert.Equal(0, app.EjecutarSQL(new object[] { "Nomina", "1;100", "2;200" }, out dataOut, out error));
                Assert.Equal(new object[] { 2 }, dataOut);
                // An empty provider name is refused with return code 1 and error text instead of a
                // fault.
                Assert.Equal(1, app.EjecutarSQL(new object[] { "" }, out dataOut, out error));
                Assert.Equal("No provider given", error);
            }
        }

        [Fact]
        public void Consultar_returns_the_matching_records()
        {
            using (KNmRldef app = Login())
            {
                Apply(app, "Conceptos", "100;Sueldo\n200;Auxilio\n300;Sueldo integral");
                object found;
                // "Sueldo" appears in records 100 and 300, which come back in insertion order.
                Assert.Equal(2, app.Consultar(new object[] { "Conceptos", "Sueldo" }, out found));
                Assert.Equal(new object[] { "100;Sueldo", "300;Sueldo integral" }, found);
            }
        }

        [Fact]
        public void Dispose_closes_the_channel()
        {
            KNmRldef app = Login();
            app.Dispose();
            object dataOut;
            // Once disposed, the client can no longer reach the server, and the call throws a
            // COMException.
            Assert.Throws<COMException>(() => app.Generic(new object[] { "x" }, out dataOut));
        }

        [Fact]
        public void A_dropped_connection_reconnects_and_logs_in_again()
        {
            // This test runs its own host on a separate port, so closing that host leaves the
            // shared one untouched.
            int port = FreePort();
            ServiceHost host = KNmRldefWCF.KNmRldefWCF.Open(port);
            using (KNmRldef app = Login(port))
            {
                Apply(app, "Reconexion", "uno");
                // Closing and reopening the host ends the old session, which loses the login that
                // the server keeps per session.
                host.Close();
                host = KNmRldefWCF.KNmRldefWCF.Open(port);
                int recsOut;
                // The read still succeeds, so the client must have reconnected and logged in
                // again. The record survives because the server's dictionary is static and
                // outlives the host.
                Assert.Equal("uno", GetRecords(app, "Reconexion", -1, "", null, out recsOut));
            }
            host.Close();
        }
    }
}
