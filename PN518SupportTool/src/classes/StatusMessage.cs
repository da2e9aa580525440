using System.Collections;
using System.Collections.Generic;
using BraviNor;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// Result of one operation of the tool: the library status, the text shown to the user, the
    /// kind of outcome, and the trace and display messages gathered on the way, in order.
    /// Enumerating it walks those messages.
    /// </summary>
    public class StatusMessage : IEnumerable<Message>
    {
        /**********************Attributes*********************************************/
        private Status_t status;
        private string information;
        private LogEventType type;
        private List<Message> messages;

        /***************************Constructor*********************************************/
        public StatusMessage() : this(new Status_t(), "", LogEventType.COMMAND_STATUS_SUCCESS, null)
        {
        }

        public StatusMessage(Status_t status, string information, LogEventType type) : this(status, information, type, null)
        {
        }

        /// <summary>
        /// The list is copied, and null is stored as an empty list.
        /// </summary>
        public StatusMessage(Status_t status, string information, LogEventType type, List<Message> messages)
        {
            this.status = status;
            this.information = information;
            this.type = type;
            this.messages = messages == null ? new List<Message>() : new List<Message>(messages);
        }

        /************************************accessors******************************************/
        public LogEventType getType()
        {
            return type;
        }

        public void setType(LogEventType type)
        {
            this.type = type;
        }

        public string getInformation()
        {
            return information;
        }

        public void setInformation(string information)
        {
            this.information = information;
        }

        public Status_t getStatus()
        {
            return status;
        }

        public void setStatus(Status_t status)
        {
            this.status = status;
        }

        public void addMessage(Message message)
        {
            messages.Add(message);
        }

        /// <summary>
        /// Returns the first message with the given key, or null when none has it.
        /// </summary>
        public Message getMessage(KeyMessage key)
        {
            foreach (Message message in messages)
            {
                if (message.getKey() == key)
                    return message;
            }
            return null;
        }

        /// <summary>
        /// Returns the live list of messages.
        /// </summary>
        public List<Message> getMessage()
        {
            return messages;
        }

        public IEnumerator<Message> GetEnumerator()
        {
            return messages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
