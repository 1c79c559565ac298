/*
 * Puts pausing the current thread behind an interface; the timeout is in milliseconds.
 */
namespace Calvalin.Mbm.ModelComponent
{
    public interface IThreadCommunication
    {
        void Sleep(int millisecondsTimeout);
    }
}
