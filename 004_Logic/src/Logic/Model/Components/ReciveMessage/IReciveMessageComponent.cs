using Calvalin.Mbm.Framework;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// NewSmsFlag is settable on its own. The animation and sound calls below take no message
    /// argument and do not change it through this interface.
    /// </summary>
    internal interface IReciveMessageComponent : IModelComponent
    {
        /// <summary>
        /// Gets or sets a value indicating whether [new SMS flag].
        /// </summary>
        /// <value><c>true</c> if [new SMS flag]; otherwise, <c>false</c>.</value>
        bool NewSmsFlag { get; set; }

        /// <summary>
        /// Invokes the new SMS animation.
        /// </summary>
        void InvokeNewSmsAnimation();

        /// <summary>
        /// Plays the new SMS sound.
        /// </summary>
        void PlayNewSmsSound();
    }
}
