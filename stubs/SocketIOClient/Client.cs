// Stand-in for the old SocketIO4Net client (SocketIOClient, SocketIOClient.Messages), which no registry serves:
// the calls that Platypus makes, handed on to SocketIoClientDotNet (Quobject).
using System;
using Newtonsoft.Json.Linq;
using Quobject.SocketIoClientDotNet.Client;
using SocketIOClient.Messages;

namespace SocketIOClient
{
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string message) { Message = message; }
        public string Message { get; }
    }

    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(IMessage message) { Message = message; }
        public IMessage Message { get; }
    }

    public class Client
    {
        readonly Socket m_socket;
        public Client(string url)
        {
            m_socket = IO.Socket(url, new IO.Options { AutoConnect = false });
            m_socket.On(Socket.EVENT_CONNECT, () => Opened?.Invoke(this, EventArgs.Empty));
            m_socket.On(Socket.EVENT_DISCONNECT, () => SocketConnectionClosed?.Invoke(this, EventArgs.Empty));
            m_socket.On(Socket.EVENT_ERROR, data => Error?.Invoke(this, new ErrorEventArgs(Convert.ToString(data))));
            m_socket.On(Socket.EVENT_MESSAGE, data => Message?.Invoke(this, new MessageEventArgs(new JsonEncodedEventMessage(data))));
        }
        public event EventHandler Opened;
        public event EventHandler<MessageEventArgs> Message;
        public event EventHandler SocketConnectionClosed;
        public event EventHandler<ErrorEventArgs> Error;
        public void On(string eventName, Action<IMessage> action) => m_socket.On(eventName, data => action(new JsonEncodedEventMessage(data)));
        public void Connect() => m_socket.Connect();
        public void Emit(string eventName, object payload) => m_socket.Emit(eventName, JObject.FromObject(payload));
        public void Close() => m_socket.Close();
    }
}

namespace SocketIOClient.Messages
{
    public interface IMessage
    {
        JsonEncodedEventMessage Json { get; }
    }

    /// <summary>The arguments of one event, as JSON.</summary>
    public class JsonEncodedEventMessage : IMessage
    {
        readonly object m_first;
        public JsonEncodedEventMessage(object first) { m_first = first; }
        public JsonEncodedEventMessage Json => this;
        public T GetFirstArgAs<T>() => m_first is JToken token ? token.ToObject<T>() : JToken.FromObject(m_first).ToObject<T>();
    }
}
