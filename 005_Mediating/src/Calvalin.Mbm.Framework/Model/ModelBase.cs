namespace Calvalin.Mbm.Model
{
    /// <summary>
    /// Base of the application models.
    /// </summary>
    public abstract class ModelBase : IModel
    {
        public event ModelEventHandler ModelEvent;

        protected bool IsInitialized { get; set; }

        protected bool IsDisposed { get; set; }

        public abstract bool CheckIfTheApplicationShouldStart();

        public abstract void PostRun();

        public abstract void InitializeBackground();

        public abstract void Dispose();

        protected void FireModelEvent(string message)
        {
            FireModelEvent(this, new ModelEventArgs(message));
        }

        protected void FireModelEvent(string message, object param)
        {
            FireModelEvent(this, new ModelEventArgs(message, param));
        }

        /// <summary>
        /// Passes on a model event, e.g. one of a component of the model.
        /// </summary>
        protected void FireModelEvent(object sender, ModelEventArgs e)
        {
            ModelEventHandler handler = ModelEvent;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
