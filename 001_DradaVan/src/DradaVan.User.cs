/*
 * Wraps one accepted TcpClient connection: the constructor opens the client's NetworkStream once,
 * builds a BinaryReader and a BinaryWriter over that same stream, and names the session by the
 * remote endpoint text. Close releases the reader, the writer, the socket and then the client, in
 * that order.
 */
using System.IO;
using System.Net.Sockets;

namespace DradaVan
{
    public partial class DradaVan
    {
        /// <summary>
        /// TCP 服务器模式下连接进来的一台激光器（网络会话实体：流信息，客户端）
        /// </summary>
        public class User
        {
            public TcpClient client { get; private set; }

            public BinaryReader br { get; private set; }

            public BinaryWriter bw { get; private set; }

            public string userName;

            public User(TcpClient client)
            {
                this.client = client;
                NetworkStream ns = client.GetStream();
                br = new BinaryReader(ns);
                bw = new BinaryWriter(ns);
                userName = client.Client.RemoteEndPoint.ToString();
            }

            public void Close()
            {
                br.Close();
                br.Dispose();
                bw.Close();
                bw.Dispose();
                client.Client.Close();
                client.Client.Dispose();
                client.Close();
            }
        }
    }
}
