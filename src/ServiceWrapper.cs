namespace KactusDiscovery
{
    using System;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;
    using System.ServiceModel;

    // Opens a WCF session channel to the app server: valueA is its host, valueB its port,
    // and the service's path is the contract's name without its leading I.
    public class ServiceWrapper<T>
    {
        public ServiceWrapper(string valueA, string valueB)
        {
            string service = typeof(T).Name.StartsWith("I") ? typeof(T).Name.Substring(1) : typeof(T).Name;
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/" + service));
            Channel = (T)new LazyChannel(factory).GetTransparentProxy();
        }

        public T Channel { get; private set; }

        // Mono's net.tcp channel connects as soon as it is created; this one, as in WCF, connects on its first call,
        // so that a server that can't be reached fails that call with an EndpointNotFoundException.
        private class LazyChannel : RealProxy, IRemotingTypeInfo
        {
            private readonly ChannelFactory<T> factory;
            private T channel;

            public LazyChannel(ChannelFactory<T> factory) : base(typeof(T))
            {
                this.factory = factory;
            }

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o)
            {
                return fromType.IsAssignableFrom(typeof(T)) || fromType.IsAssignableFrom(typeof(IClientChannel));
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object[] args = call.Args;
                if (channel == null && call.MethodBase.DeclaringType != typeof(T))
                {
                    // Never opened: as a WCF channel in its Created state, there is nothing to close or abort.
                    object state = call.MethodName == "get_State" ? (object)CommunicationState.Created : null;
                    return new ReturnMessage(state, args, args.Length, call.LogicalCallContext, call);
                }
                try
                {
                    if (channel == null)
                    {
                        channel = factory.CreateChannel();
                    }
                    object result = call.MethodBase.Invoke(channel, args);
                    return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException ex)
                {
                    return new ReturnMessage(ex.InnerException, call);
                }
                catch (SocketException ex)
                {
                    return new ReturnMessage(new EndpointNotFoundException("Could not connect to " + factory.Endpoint.Address + ": " + ex.Message, ex), call);
                }
            }
        }
    }
}
