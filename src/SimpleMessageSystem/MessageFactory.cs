/*
 * Creates a message of the requested type with its parameterless constructor.
 */
namespace SimpleMessageSystem
{
    public static class MessageFactory
    {
        public static T GetMessage<T>() where T : Message, new()
        {
            return new T();
        }
    }
}
