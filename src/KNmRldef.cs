namespace KNmRldefBD
{
	using System;

	[global::System.Runtime.InteropServices.ProgIdAttribute("KNmRldefBD.KNmRldef")]
	[global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[global::System.Runtime.InteropServices.GuidAttribute("8324D3F9-92DD-494F-B641-175208DFDEF7")]
	[global::System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class KNmRldef : IComServiceClient, global::Midas.IAppServer, IDisposable
    {
        private ServiceReference.IKNmRldefWCF com;


      
        object g_data_in;
        object g_data_out;
        string g_Txterror;

        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        string g_valueA;
        string g_valueB;

      
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object __Result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (__Result == null)
                {
                    return global::System.DBNull.Value;
                }
                else
                {
                    return __Result;
                }


            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object __Result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (__Result == null)
                {
                    return global::System.DBNull.Value;
                }
                else
                {
                    return __Result;
                }
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object __Result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (__Result == null)
                {
                    return global::System.DBNull.Value;
                }
                else
                {
                    return __Result;
                }
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        
       
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
            {
                CommandText = "";
            }
            if (Params is global::System.DBNull)
            {
                Params = "";
            }
            object[] Params_;
            if (Params is object[] && !(Params is global::System.DBNull))
            {
                Params_ = (object[])Params;
            }
            else
            {
                Params_ = new object[1];
                Params_[0] = Params;
            }
            try
            {
                object __Result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref Params_, ref OwnerData);
                Params = "";
                return __Result;
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object __Result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref Params_, ref OwnerData);
                Params = "";
                return __Result;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object __Result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref Params_, ref OwnerData);
                Params = "";
                return __Result;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+ex.Message);
            }
        }
        
      
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] Data_;
            if (!(Data is global::System.DBNull))
            {
                Data_ = (object[])Data;
            }
            else
            {
                Data_ = new object[1];
                Data_[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, Data_);
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, Data_);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+ex.Message);
            }
        }
        
      
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+ex.Message);
            }
        }
        
      
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+ex.Message);
            }
        }
        
        
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+ex.Message);
            }
        }
        
        
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+ex.Message);
            }
        }

        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                object[] p_data_in_;
                p_data_in_ = (object[])p_data_in;
                object[] ll_p_data_out;
                int __Result = com.ProgramLogin(p_data_in_, out ll_p_data_out, out p_txtError);
                p_data_out = ll_p_data_out;
                return __Result;
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 1;
            }
            catch (TimeoutException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 1;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
        }
        
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] TempDataIn;
            if (pDataIN is global::System.DBNull)
            {
                TempDataIn = new object[1];
                TempDataIn[0] = "";
            }
            else
            {
                TempDataIn = (object[])pDataIN;
            }
            try
            {
                object[] TEMP_pDataOUT;
                int __Result = com.Generic(TempDataIn, out TEMP_pDataOUT);
                pDataOUT = TEMP_pDataOUT;
                return __Result;
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+ex.Message);
            }
        }
        
        public System.DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +ex.Message);
            }
        }
        
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +ex.Message);
            }
        }
        
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] pArrPrograma_;
                pArrPrograma_ = (object[])pArrPrograma;
                object[] TEMP_pDataOUT;
                com.BuscarPathProgramaArreglo(pArrPrograma_, pStParams, pStTipUsua, pStCodUsua, out TEMP_pDataOUT);
                pDataOUT = TEMP_pDataOUT;
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +ex.Message);
            }
        }
        
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] pDataIN_;
                pDataIN_ = (object[])pDataIN;
                return com.GenerarRMT(pDataIN_);
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +ex.Message);
            }
        }
        
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] pDataIN_;
                pDataIN_ = (object[])pDataIN;
                com.AsignaEmpresa(pDataIN_);
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +ex.Message);
            }
        }
        
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] pDataIN_;
                pDataIN_ = (object[])pDataIN;
                object[] TEMP_pDataOUT;
                int __Result = com.EjecutarSQL(pDataIN_, out TEMP_pDataOUT, out pStError);
                pDataOUT = TEMP_pDataOUT;
                return __Result;
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object[] pDataIN_;
                pDataIN_ = (object[])pDataIN;
                object[] TEMP_pDataOUT;
                int __Result = com.EjecutarSQL(pDataIN_, out TEMP_pDataOUT, out pStError);
                pDataOUT = TEMP_pDataOUT;
                return __Result;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object[] pDataIN_;
                pDataIN_ = (object[])pDataIN;
                object[] TEMP_pDataOUT;
                int __Result = com.EjecutarSQL(pDataIN_, out TEMP_pDataOUT, out pStError);
                pDataOUT = TEMP_pDataOUT;
                return __Result;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +ex.Message);
            }
        }
        
        public object Consultar(object pParametrosIn, out object pParametrosOut)
        {
            try
            {
                object[] pParametrosIn_;
                pParametrosIn_ = (object[])pParametrosIn;
                object[] ll_pParametrosOut;
                object __Result = com.Consultar(pParametrosIn_, out ll_pParametrosOut);
                pParametrosOut = ll_pParametrosOut;
                return __Result;
            }
            catch (global::System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (global::System.ServiceModel.CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+"  " +ex.Message);
            }
        }

        private void InicializaServer()
        {
            Set_Appserver(g_valueA, g_valueB);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }

        public void Set_Appserver( string valueA, string valueB)
        {
            g_valueA = valueA;
            g_valueB = valueB;

            if (com != null)
            {
                ((global::System.ServiceModel.IClientChannel)com).Abort();
            }
            com = new KactusDiscovery.ServiceWrapper<ServiceReference.IKNmRldefWCF>(valueA, valueB).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        public void Dispose()
        {
            // Verifique que el canal se haya inicializado.
            if (this.com != null)
            {
                // Si el canal está en estado Error, se debe interrumpir la comunicación.
                if (((global::System.ServiceModel.IClientChannel)this.com).State == global::System.ServiceModel.CommunicationState.Faulted)
                {
                    ((global::System.ServiceModel.IClientChannel)this.com).Abort();
                }
                else
                {
                    // De lo contrario, se debe cerrar el canal.
                    ((global::System.ServiceModel.IClientChannel)this.com).Close();
                }
            }
        }

    }

    [global::System.Runtime.InteropServices.GuidAttribute("22AF1198-F20F-414D-820C-600F526E402C")]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IComServiceClient
    {

        void Set_Appserver(string valueA, string valueB);

        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        System.DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        object Consultar(object pParametrosIn, out object pParametrosOut);
    }
}

namespace KNmRldefBD.ServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmRldefWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IKNmRldefWCF
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmRldefWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmRldefWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmRldefWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmRldefWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/AS_GetParams", ReplyAction="http://kactus/IKNmRldefWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmRldefWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/AS_Execute", ReplyAction="http://kactus/IKNmRldefWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);


        [global::System.ServiceModel.OperationContractAttribute(Action = "http://kactus/IKNmRldefWCF/ProgramLogin", ReplyAction = "http://kactus/IKNmRldefWCF/ProgramLoginResponse")]
        [global::System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/Generic", ReplyAction="http://kactus/IKNmRldefWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmRldefWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmRldefWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmRldefWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/GenerarRMT", ReplyAction="http://kactus/IKNmRldefWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmRldefWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmRldefWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmRldefWCF/Consultar", ReplyAction="http://kactus/IKNmRldefWCF/ConsultarResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        object Consultar(object[] pParametrosIn, out object[] pParametrosOut);


    }
}
