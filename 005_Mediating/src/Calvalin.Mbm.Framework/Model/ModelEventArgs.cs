using System;

namespace Calvalin.Mbm.Model
{
    /// <summary>
    /// A model event: a message (what happened or what the view should do) and an optional parameter.
    /// </summary>
    public class ModelEventArgs : EventArgs
    {
        public ModelEventArgs(string message)
            : this(message, null)
        {
        }

        public ModelEventArgs(string message, object param)
        {
            Message = message;
            Param = param;
        }

        public string Message { get; private set; }

        public object Param { get; private set; }
    }
}
