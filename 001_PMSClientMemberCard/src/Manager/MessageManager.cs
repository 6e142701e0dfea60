/*
 * Process-wide FIFO of text lines. SocketServer adds timestamped lines and MainForm's timer drains
 * them into the window.
 */
using System;
using System.Collections.Generic;

namespace PMS.Client.MemberCard.Manager
{
    public class MessageManager
    {
        private static MessageManager manager;

        private Queue<String> messageQueue;

        private MessageManager()
        {
            this.messageQueue = new Queue<String>();
        }

        public static MessageManager GetInstance()
        {
            if (manager == null)
            {
                manager = new MessageManager();
            }
            return manager;
        }

        public void AddMessage(String message)
        {
            this.messageQueue.Enqueue(message);
        }

        public String GetMessage()
        {
            // Dequeue throws InvalidOperationException on an empty queue, so check HasMoreMessage
            // first, as the drain loop does.
            return this.messageQueue.Dequeue();
        }

        public bool HasMoreMessage()
        {
            return this.messageQueue.Count != 0;
        }
    }
}
