/*
 * Posts a UTF-8 text body to a URI over HTTP/1.1 and records whether the server answered.
 * MessageSent is cleared on each post and set only after GetResponse returns, so a step that
 * throws leaves it false. The mock sends nothing and never changes its flag.
 */
using System;
using System.Net;
using System.IO;

namespace Calvalin.Mbm.ModelComponent
{
    internal class WebCommunication : IWebCommunication
    {
        private bool mMessageSent = false;
        public bool MessageSent
        {
            get { return mMessageSent; }
            set { }
        }

        public void PostHttpMessage(Uri uri, string message)
        {
            mMessageSent = false;

            HttpWebRequest lRequest = (HttpWebRequest)WebRequest.Create(uri);
            lRequest.Method = "POST";
            lRequest.ProtocolVersion = HttpVersion.Version11;
            // Timeout is in milliseconds and bounds both GetRequestStream and GetResponse.
            lRequest.Timeout = 7000; //7s

            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.NORMAL, "HTTP protocol version: {0}", lRequest.ProtocolVersion.ToString());

            string postData = message.ToString();
            byte[] bytearray = System.Text.Encoding.UTF8.GetBytes(postData);

            // This is the UTF-8 byte count, not the character count; for example, "é" is one
            // character but 2 bytes.
            lRequest.ContentLength = bytearray.Length;
            Stream requeststream = lRequest.GetRequestStream();
            requeststream.Write(bytearray, 0, bytearray.Length);
            requeststream.Close();

            HttpWebResponse lResponse = (HttpWebResponse)lRequest.GetResponse();
            // GetResponse throws for error status codes, so reaching this line means the server
            // sent a success response.
            mMessageSent = true;
            MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.HIPHOP, "Partner server status: " + lResponse.StatusDescription);

            lResponse.Close();
        }
    }

    internal class WebCommunicationMock : IWebCommunication
    {
        public bool MessageSent { get; set; }

        public void PostHttpMessage(Uri uri, string message)
        {

        }
    }
}
