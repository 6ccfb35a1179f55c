// Stand-in for the app server that serves the session contract KNmRldefBD.ServiceReference.IKNmRldefWCF,
// which can't be had here. It keeps everything in memory: records are text lines kept per provider name,
// shared by all sessions while the process runs, and each session remembers its user and company.
namespace KNmRldefWCF
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Text;
    using System.Threading;
    using KNmRldefBD.ServiceReference;

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            KNmRldefWCF.Open(port);
            Console.WriteLine("KNmRldefWCF stand-in listening on net.tcp://127.0.0.1:" + port + "/KNmRldefWCF");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KNmRldefWCF : IKNmRldefWCF
    {
        static readonly Dictionary<string, List<string>> Providers = new Dictionary<string, List<string>>();
        string user;
        string company;

        public static ServiceHost Open(int port)
        {
            ServiceHost host = new ServiceHost(typeof(KNmRldefWCF));
            host.AddServiceEndpoint(typeof(IKNmRldefWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://127.0.0.1:" + port + "/KNmRldefWCF");
            host.Open();
            return host;
        }

        static string Item(object[] items, int index)
        {
            return items != null && items.Length > index ? Convert.ToString(items[index]) : "";
        }

        static int Add(string provider, IEnumerable<string> records)
        {
            lock (Providers)
            {
                List<string> list;
                if (!Providers.TryGetValue(provider, out list))
                {
                    Providers[provider] = list = new List<string>();
                }
                list.AddRange(records);
                return list.Count;
            }
        }

        static List<string> Read(string provider)
        {
            lock (Providers)
            {
                List<string> list;
                if (!Providers.TryGetValue(provider ?? "", out list) || list.Count == 0)
                {
                    throw new FaultException("Provider '" + provider + "' holds no records");
                }
                return list.ToList();
            }
        }

        void LoggedIn()
        {
            if (user == null)
            {
                throw new FaultException("No login in this session yet");
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string name = Item(pDataIN, 0), password = Item(pDataIN, 1);
            List<string> missing = new List<string>();
            if (name == "") missing.Add("user");
            if (password == "") missing.Add("password");
            pDataOUT = null;
            pStError = "";
            if (missing.Count > 0)
            {
                pStError = "Login refused: " + string.Join(" and ", missing) + " missing";
                return 1;
            }
            user = name;
            pDataOUT = new object[] { user };
            return 0;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            LoggedIn();
            company = Item(pDataIN, 0);
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            LoggedIn();
            pDataOUT = new object[] { user, company }.Concat(pDataIN).ToArray();
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            LoggedIn();
            return DateTime.Now;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            LoggedIn();
            string[] lines = Encoding.UTF8.GetString((byte[])Delta).Split('\n');
            Add(ProviderName, lines.Select(l => l.TrimEnd('\r')).Where(l => l != ""));
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            LoggedIn();
            List<string> found = Read(ProviderName).Where(r => r.Contains(CommandText ?? "")).ToList();
            if (Count >= 0)
            {
                found = found.Take(Count).ToList();
            }
            RecsOut = found.Count;
            return Encoding.UTF8.GetBytes(string.Join("\n", found));
        }

        public object AS_GetProviderNames()
        {
            LoggedIn();
            lock (Providers)
            {
                return string.Join(",", Providers.Keys);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            LoggedIn();
            return Read(ProviderName).Count;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            LoggedIn();
            return Read(ProviderName).FirstOrDefault(r => r.StartsWith(Convert.ToString(Row), StringComparison.Ordinal));
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            LoggedIn();
            return Read(ProviderName).Count(r => r.Contains(Item(Data, 0)));
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            LoggedIn();
            Read(ProviderName);
            lock (Providers)
            {
                OwnerData = Providers[ProviderName].RemoveAll(r => r.Contains(CommandText ?? ""));
            }
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            LoggedIn();
            Add("Salidas", new[] { pStCodProg + ";" + user });
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            LoggedIn();
            List<string> programs;
            lock (Providers)
            {
                programs = Providers.ContainsKey("Programas") ? Providers["Programas"].ToList() : new List<string>();
            }
            pDataOUT = pArrPrograma.Select(p =>
            {
                string code = p + ";";
                string record = programs.FirstOrDefault(r => r.StartsWith(code, StringComparison.Ordinal));
                return (object)(record == null ? "" : record.Substring(code.Length));
            }).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            LoggedIn();
            return Add("RMT", new[] { string.Join(";", pDataIN) });
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            LoggedIn();
            string provider = Item(pDataIN, 0);
            pDataOUT = null;
            pStError = "";
            if (provider == "")
            {
                pStError = "No provider given";
                return 1;
            }
            string[] records = pDataIN.Skip(1).Select(Convert.ToString).ToArray();
            Add(provider, records);
            pDataOUT = new object[] { records.Length };
            return 0;
        }

        public object Consultar(object[] pParametrosIn, out object[] pParametrosOut)
        {
            LoggedIn();
            string text = Item(pParametrosIn, 1);
            pParametrosOut = Read(Item(pParametrosIn, 0)).Where(r => r.Contains(text)).ToArray<object>();
            return pParametrosOut.Length;
        }
    }
}
