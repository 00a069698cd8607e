/*
 * An empty base type for the payloads that SMS passes to listeners.
 */
namespace SimpleMessageSystem
{
    public class Message
    {
    }
}
