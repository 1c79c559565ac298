/*
 * Posts a string message over HTTP to a URI, with a settable MessageSent flag.
 */
using System;

namespace Calvalin.Mbm.ModelComponent
{
    public interface IWebCommunication
    {
        bool MessageSent { get; set; }

        void PostHttpMessage(Uri uri, string message);
    }
}
