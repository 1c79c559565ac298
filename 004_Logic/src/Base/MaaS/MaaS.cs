/*
 * Lists the states a MaaaSim activation can be in, from Unknown through Disconnected.
 */
namespace Calvalin.Mbm.ModelComponent
{
    public enum MaaaSimActivationStates { Unknown, Connecting, Activating, Connected, Disconnected }
}
