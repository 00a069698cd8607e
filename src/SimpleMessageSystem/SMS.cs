/*
 * A static publish-subscribe hub shared by all callers. AddListner stores a callback under a
 * message kind and returns an id counting up from 1. RemoveListner drops entries by that id.
 * SendMessage calls the callbacks of that kind in registration order.
 */
using System;
using System.Collections.Generic;

namespace SimpleMessageSystem
{
    public static class SMS
    {
        private class Listner
        {
            public uint Id;
            public MessageType Type;
            public Action<Message> Callback;
        }

        private static List<Listner> _listners = new List<Listner>();
        private static uint _lastId;

        public static uint AddListner(Action<Message> callback, MessageType type, bool flag)
        {
            _lastId++;
            _listners.Add(new Listner { Id = _lastId, Type = type, Callback = callback });
            return _lastId;
        }

        public static void RemoveListner(uint id)
        {
            _listners.RemoveAll(l => l.Id == id);
        }

        public static void SendMessage(MessageType type, Message message = null)
        {
            // Looping over a copy lets a callback add or remove listeners. The Contains check
            // skips a listener removed earlier in the same send. Listeners added during the send
            // wait for the next one.
            foreach (Listner listner in _listners.ToArray())
            {
                if (listner.Type == type && _listners.Contains(listner))
                {
                    listner.Callback(message);
                }
            }
        }
    }
}
