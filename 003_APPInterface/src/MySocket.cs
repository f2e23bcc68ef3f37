/*
 * Holds a TcpClient together with a BinaryReader and BinaryWriter built over its single
 * NetworkStream, so callers read and write binary values through br and bw. Close should be the
 * last call: it closes and disposes both wrappers, then the socket and the client.
 */
using System.IO;
using System.Net.Sockets;

namespace APP_Interface
{
    /// <summary>
    /// 网络会话实体（流信息，客户端）
    /// </summary>
    internal class MySocket
    {
        public TcpClient client { get; private set; }

        public BinaryReader br { get; private set; }

        public BinaryWriter bw { get; private set; }

        public MySocket(TcpClient client)
        {
            this.client = client;
            //　获取client的网络io流
            NetworkStream ns = client.GetStream();
            //　存储到MySocket对象属性中
            br = new BinaryReader(ns);
            bw = new BinaryWriter(ns);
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
