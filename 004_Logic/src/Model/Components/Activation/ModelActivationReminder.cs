
namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// This interface represent the Activation Reminder model behavior
    /// </summary>
    internal interface IActivationNotificationComponent: IModelComponent
    {
        /// <summary>
        /// Starts the motification.
        /// </summary>
        void StartNotification();

        void StopNotification();
    }

    internal interface IActivationReminderComponent: IModelComponent
    {
        /// <summary>
        /// Updates the activation reminder data.
        /// </summary>
        void UpdateActivationReminderData();
    }

    /// <summary>
    /// Public, unlike the two internal interfaces above. AssemblyVersion is a plain string, and no
    /// format is enforced here.
    /// </summary>
    public interface IAssemblyCommunication
    {
        string AssemblyVersion { get; set; }
    }
}
