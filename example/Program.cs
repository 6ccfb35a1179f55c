// Does the COM client's part: creates KNmRldef, points it at the app server given as host and port, logs in and calls each job once.
namespace Example
{
    using System;
    using System.Text;
    using KNmRldefBD;

    public static class Program
    {
        public static void Main(string[] args)
        {
            // Connection and login state live inside this one KNmRldef object, so every call below
            // goes through the same session.
            KNmRldef app = new KNmRldef();
            // args[0] is the host and args[1] the port, so running without both arguments throws
            // before any call is made.
            app.Set_Appserver(args[0], args[1]);
            // ownerData and param are reused for every call that takes them by ref; param starts
            // as DBNull.Value, which the tests show is accepted where a parameter is optional.
            object dataOut, ownerData = null, param = DBNull.Value;
            string error;
            int count;
            // Login comes first because the tests show that calls made before it fail.
            Console.WriteLine("ProgramLogin: " + app.ProgramLogin(new object[] { "ana", "secreta" }, out dataOut, out error) + " " + ((object[])dataOut)[0] + " " + error);
            app.AsignaEmpresa(new object[] { "ACME" });
            Console.WriteLine("AsignaEmpresa: ACME");
            // The delta is UTF-8 text with one record per line, so this adds the records "1;Ana"
            // and "2;Luis" to the Clientes provider.
            app.AS_ApplyUpdates("Clientes", Encoding.UTF8.GetBytes("1;Ana\n2;Luis"), 0, out count, ref ownerData);
            Console.WriteLine("AS_ApplyUpdates: errors " + count);
            // A Count of -1 asks for every record and an empty CommandText matches every record;
            // the records come back as UTF-8 bytes joined by newlines.
            object records = app.AS_GetRecords("Clientes", -1, out count, 0, "", ref param, ref ownerData);
            Console.WriteLine("AS_GetRecords: " + count + " " + Encoding.UTF8.GetString((byte[])records).Replace("\n", " | "));
            Console.WriteLine("AS_GetProviderNames: " + app.AS_GetProviderNames());
            Console.WriteLine("AS_GetParams: " + app.AS_GetParams("Clientes", ref ownerData));
            Console.WriteLine("AS_RowRequest: " + app.AS_RowRequest("Clientes", "2;", 0, ref ownerData));
            Console.WriteLine("AS_DataRequest: " + app.AS_DataRequest("Clientes", new object[] { "Ana" }));
            // The tests show that this removes the records holding "Luis" and puts the number
            // removed (here 1) into ownerData.
            app.AS_Execute("Clientes", "Luis", ref param, ref ownerData);
            Console.WriteLine("AS_Execute: removed " + ownerData);
            Console.WriteLine("Generic: " + app.Generic(new object[] { "a", "b" }, out dataOut) + " " + string.Join(",", (object[])dataOut));
            Console.WriteLine("BuscarFechaServidor: " + app.BuscarFechaServidor());
            app.ActualizarSalidas("NM001");
            records = app.AS_GetRecords("Salidas", -1, out count, 0, "NM001", ref param, ref ownerData);
            Console.WriteLine("ActualizarSalidas: " + Encoding.UTF8.GetString((byte[])records));
            // Programas records are "code;path", so the lookup below gives C:\Nomina\NM001.exe for
            // NM001 and an empty string for NM002.
            app.AS_ApplyUpdates("Programas", Encoding.UTF8.GetBytes("NM001;C:\\Nomina\\NM001.exe"), 0, out count, ref ownerData);
            app.BuscarPathProgramaArreglo(new object[] { "NM001", "NM002" }, "", "U", "ana", out dataOut);
            Console.WriteLine("BuscarPathProgramaArreglo: " + string.Join(",", (object[])dataOut));
            Console.WriteLine("GenerarRMT: " + app.GenerarRMT(new object[] { "RMT", "2026", "12" }));
            // The first item names the provider and the rest are records, so dataOut[0] is the
            // count added, here 2.
            Console.WriteLine("EjecutarSQL: " + app.EjecutarSQL(new object[] { "Nomina", "1;100", "2;200" }, out dataOut, out error) + " " + ((object[])dataOut)[0]);
            Console.WriteLine("Consultar: " + app.Consultar(new object[] { "Nomina", "200" }, out dataOut) + " " + string.Join(",", (object[])dataOut));
            // The tests show that any call after Dispose throws a COMException.
            app.Dispose();
        }
    }
}
