using System;

namespace Calvalin.Mbm.Model
{
    /// <summary>
    /// The model of an application: created by the ModelFactory and run by the application.
    /// </summary>
    public interface IModel : IDisposable
    {
        event ModelEventHandler ModelEvent;

        /// <summary>
        /// False if the application must not start (e.g. another instance runs).
        /// </summary>
        bool CheckIfTheApplicationShouldStart();

        /// <summary>
        /// Called when the application has run.
        /// </summary>
        void PostRun();

        /// <summary>
        /// Initializes the model and its components.
        /// </summary>
        void InitializeBackground();
    }
}
