/*
 * Contracts for clock-driven objects, armature proxies and string-keyed event dispatch; an
 * armature proxy dispatches EventObject payloads and exposes its armature and animation.
 */
namespace DragonBones
{
    public interface IAnimatable
    {
        void AdvanceTime(float passedTime);

        WorldClock clock { get; set; }
    }

    public interface IArmatureProxy : IEventDispatcher<EventObject>
    {
        void _onClear();

        void Dispose(bool disposeProxy);

        Armature armature { get; }

        Animation anim { get; }
    }

    public interface IEventDispatcher<T>
    {
        bool HasEventListener(string type);

        void AddEventListener(string type, ListenerDelegate<T> listener);

        void RemoveEventListener(string type, ListenerDelegate<T> listener);

        void DispatchEvent(string type, T eventObject);
    }

    /// <summary>
    /// Listeners receive the type string along with the payload, so one delegate can serve several
    /// event types.
    /// </summary>
    public delegate void ListenerDelegate<T>(string type, T eventObject);
}
